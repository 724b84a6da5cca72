/*
 * Holds one row of funding-source rate data for a space type as a bindable object. Each public
 * property wraps a private field, and every setter stores the value and then raises
 * PropertyChanged with that property's name. No setter compares the old and new values, so
 * assigning the same value still notifies listeners. Required and length rules are declared as
 * data-annotation attributes and are checked only when a caller runs validation; the setters
 * themselves accept any value, including null strings.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace SVModel
{
    // *****************************
    // BUSINESS OBJECT(s)  
    //  "Funding Source Billing Item"
    // *****************************

    /// <summary>
    /// <para>  Gets or sets Funding Source rates for Space Types </para>
    /// <para>  Table: "svc.FundingSourceBillingItem"  </para>
    /// </summary>     
    public class FundingSourceBillingItem : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields keep the type defaults until set: 0 for the integers and Rate, false for
        /// the flags, Guid.Empty for rowId, null for strings and nullable members, and
        /// DateTime.MinValue for FromDate and ToDate.
        /// </summary>
        private Int32 _FundingSourceBillingItemId; // svc.FundingSourceBillingItem.FundingSourceBillingItemId
        private Int32 _BillingItemId; // svc.FundingSourceBillingItem.BillingItemId
        private Int32 _FundingSourceId; // svc.FundingSourceBillingItem.FundingSourceId
        /// <summary>
        /// Unlike the other fields, this one has no leading underscore; RowId reads and writes it.
        /// </summary>
        private Guid rowId; // svc.FundingSourceBillingItem.RowId
        private String _SpaceType; // svc.FundingSourceBillingItem.SpaceType
        private Boolean _IsDefault; // svc.FundingSourceBillingItem.IsDefault
        private Decimal _Rate; // svc.FundingSourceBillingItem.Rate
        private DateTime _FromDate; // svc.FundingSourceBillingItem.FromDate
        private DateTime _ToDate; // svc.FundingSourceBillingItem.ToDate
        /// <summary>
        /// The nullable charge and quantity fields can hold null, which stays distinct from an
        /// explicit 0 that a non-nullable default would otherwise give.
        /// </summary>
        private Decimal? _MinCharge; // svc.FundingSourceBillingItem.MinCharge
        private Decimal? _MaxCharge; // svc.FundingSourceBillingItem.MaxCharge
        private Double? _MinQty; // svc.FundingSourceBillingItem.MinQty
        private Double? _MaxQty; // svc.FundingSourceBillingItem.MaxQty
        private Double? _FreeQty; // svc.FundingSourceBillingItem.FreeQty
        private String _ProcedureCode; // svc.FundingSourceBillingItem.ProcedureCode
        private String _Description; // svc.FundingSourceBillingItem.Description
        private String _Unit; // svc.FundingSourceBillingItem.Unit
        private String _ChargeContext; // svc.FundingSourceBillingItem.ChargeContext
        private bool _IsDriverCancelCharge; // svc.FundingSourceBillingItem.IsDriverCancelCharge
        private DateTime? _ChargeFromTime;
        private DateTime? _ChargeToTime;
        private Int32? _MileageRoundingDecimalPrecision; // svc.FundingSourceBillingItem.MileageRoundingDecimalPrecision

        /// <summary>
        /// Each setter raises the change event after the field is written, so a handler that reads
        /// the property back sees the new value.
        /// </summary>
        public Int32 FundingSourceBillingItemId
        {
            get
            {
                return _FundingSourceBillingItemId;
            }
            set
            {
                _FundingSourceBillingItemId = value;
                // The literal must match the property name exactly. A listener such as a data
                // binding matches on this string, so renaming the property without changing the
                // string leaves the listener watching a name that never fires.
                OnPropertyChanged("FundingSourceBillingItemId");
            }
        }

        public Int32 BillingItemId
        {
            get
            {
                return _BillingItemId;
            }
            set
            {
                _BillingItemId = value;
                OnPropertyChanged("BillingItemId");
            }
        }

        public Int32 FundingSourceId
        {
            get
            {
                return _FundingSourceId;
            }
            set
            {
                _FundingSourceId = value;
                OnPropertyChanged("FundingSourceId");
            }
        }

        public Guid RowId
        {
            get
            {
                return rowId;
            }
            set
            {
                rowId = value;
                OnPropertyChanged("RowId");
            }
        }

        /// <summary>
        /// <para> MaxLength: 50 </para> 
        /// </summary>        
        [Required]
        [MaxLength(50)]
        public String SpaceType
        {
            get
            {
                return _SpaceType;
            }
            // The setter stores any string, even null or one longer than 50 characters. Required
            // and MaxLength(50) reject such values only when a validator is run against the
            // object, and Required also rejects an empty string unless AllowEmptyStrings is set.
            set
            {
                _SpaceType = value;
                OnPropertyChanged("SpaceType");
            }
        }


        public Boolean IsDefault
        {
            get
            {
                return _IsDefault;
            }
            set
            {
                _IsDefault = value;
                OnPropertyChanged("IsDefault");
            }
        }


        /// <summary>
        /// Rate is a decimal, so amounts such as 0.1 are kept exactly rather than as binary
        /// fractions, unlike the Double quantity members below.
        /// </summary>
        public Decimal Rate
        {
            get
            {
                return _Rate;
            }
            set
            {
                _Rate = value;
                OnPropertyChanged("Rate");
            }
        }


        /// <summary>
        /// FromDate and ToDate are plain DateTime values, and nothing checks that FromDate precedes
        /// ToDate; an unset ToDate stays at DateTime.MinValue, which is earlier than any assigned
        /// FromDate.
        /// </summary>
        public DateTime FromDate
        {
            get
            {
                return _FromDate;
            }
            set
            {
                _FromDate = value;
                OnPropertyChanged("FromDate");
            }
        }


        public DateTime ToDate
        {
            get
            {
                return _ToDate;
            }
            set
            {
                _ToDate = value;
                OnPropertyChanged("ToDate");
            }
        }


        /// <summary>
        /// MinCharge and MaxCharge are set independently; nothing here checks that MinCharge is at
        /// most MaxCharge when both are present.
        /// </summary>
        public Decimal? MinCharge
        {
            get
            {
                return _MinCharge;
            }
            set
            {
                _MinCharge = value;
                OnPropertyChanged("MinCharge");
            }
        }


        public Decimal? MaxCharge
        {
            get
            {
                return _MaxCharge;
            }
            set
            {
                _MaxCharge = value;
                OnPropertyChanged("MaxCharge");
            }
        }


        /// <summary>
        /// Quantities are Double, so arithmetic on them can carry binary rounding: 0.1 + 0.2 does
        /// not compare equal to 0.3.
        /// </summary>
        public Double? MinQty
        {
            get
            {
                return _MinQty;
            }
            set
            {
                _MinQty = value;
                OnPropertyChanged("MinQty");
            }
        }


        public Double? MaxQty
        {
            get
            {
                return _MaxQty;
            }
            set
            {
                _MaxQty = value;
                OnPropertyChanged("MaxQty");
            }
        }


        public Double? FreeQty
        {
            get
            {
                return _FreeQty;
            }
            set
            {
                _FreeQty = value;
                OnPropertyChanged("FreeQty");
            }
        }

        /// <summary>
        /// <para> MaxLength: 256 </para> 
        /// </summary>        
        [MaxLength(256)]
        public String ProcedureCode
        {
            get
            {
                return _ProcedureCode;
            }
            // As with the other length-limited strings, MaxLength(256) is metadata only, so a
            // longer value is stored and announced like any other.
            set
            {
                _ProcedureCode = value;
                OnPropertyChanged("ProcedureCode");
            }
        }

        /// <summary>
        /// <para> MaxLength: 256 </para> 
        /// </summary>        
        [MaxLength(256)]
        public String Description
        {
            get
            {
                return _Description;
            }
            set
            {
                _Description = value;
                OnPropertyChanged("Description");
            }
        }

        /// <summary>
        /// <para> MaxLength: 50 </para> 
        /// </summary>        
        [MaxLength(50)]
        public String Unit
        {
            get
            {
                return _Unit;
            }
            set
            {
                _Unit = value;
                OnPropertyChanged("Unit");
            }
        }

        /// <summary>
        /// <para> MaxLength: 50 </para> 
        /// </summary>        
        [MaxLength(50)]
        public String ChargeContext
        {
            get
            {
                return _ChargeContext;
            }
            set
            {
                _ChargeContext = value;
                OnPropertyChanged("ChargeContext");
            }
        }

        public Boolean IsDriverCancelCharge
        {
            get
            {
                return _IsDriverCancelCharge;
            }
            set
            {
                _IsDriverCancelCharge = value;
                OnPropertyChanged("IsDriverCancelCharge");
            }
        }

        /// <summary>
        /// ChargeFromTime and ChargeToTime are nullable, so unlike FromDate and ToDate they can
        /// stay empty; no ordering between them is checked.
        /// </summary>
        public DateTime? ChargeFromTime
        {
            get
            {
                return _ChargeFromTime;
            }
            set
            {
                _ChargeFromTime = value;
                OnPropertyChanged("ChargeFromTime");
            }
        }


        public DateTime? ChargeToTime
        {
            get
            {
                return _ChargeToTime;
            }
            set
            {
                _ChargeToTime = value;
                OnPropertyChanged("ChargeToTime");
            }
        }

        /// <summary>
        /// Being a nullable Int32, a null precision is distinct from a precision of 0.
        /// </summary>
        public Int32? MileageRoundingDecimalPrecision
        {
            get
            {
                return _MileageRoundingDecimalPrecision;
            }
            set
            {
                _MileageRoundingDecimalPrecision = value;
                OnPropertyChanged("MileageRoundingDecimalPrecision");
            }
        }

        /// <summary>
        /// The event stays null until a listener subscribes; OnPropertyChanged checks for that
        /// before raising it.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string name)
        {
            // Copying the delegate to a local first means a listener removed on another thread
            // between the null check and the call cannot leave the code invoking null.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                // A new PropertyChangedEventArgs is created on every set, and the sender is this
                // object, so a handler shared across many items can tell which one changed.
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
