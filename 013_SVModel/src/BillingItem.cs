/*
 * Holds one billing item's fields as change-notifying properties. Each setter stores the value in
 * its private backing field and then calls OnPropertyChanged with the property's name, which
 * raises PropertyChanged for any subscribed listeners. Setters never compare old and new values,
 * so reassigning the same value still raises the event. No value is validated, and unset fields
 * keep their type defaults (0, Guid.Empty, null, false).
 */
using System;
using System.ComponentModel;

namespace SVModel
{
    public class BillingItem : INotifyPropertyChanged
    {
        private int _BillingItemsId;
        public int BillingItemsId
        {
            get { return _BillingItemsId; }
            // The name string must match the property name exactly; a typo or a stale name left
            // after a rename makes listeners miss the change, and nothing here checks it.
            set { _BillingItemsId = value;
                OnPropertyChanged("BillingItemsId");
            }
        }




        private Guid rowId;
        public Guid RowId
        {
            get { return rowId; }
            set
            {
                rowId = value;
                OnPropertyChanged("RowId");
            }
        }

        private int _ScheduleViewerClientId;
        public int ScheduleViewerClientId
        {
            get { return _ScheduleViewerClientId; }
            set
            {
                _ScheduleViewerClientId = value;
                OnPropertyChanged("ScheduleViewerClientId");
            }
        }

        private string _Description;
        public string Description
        {
            get { return _Description; }
            set
            {
                _Description = value;
                OnPropertyChanged("Description");
            }
        }

        private string _Unit;
        public string Unit
        {
            get { return _Unit; }
            set
            {
                _Unit = value;
                OnPropertyChanged("Unit");
            }
        }

        private string _APAccount;
        public string APAccount
        {
            get { return _APAccount; }
            set
            {
                _APAccount = value;
                OnPropertyChanged("APAccount");
            }
        }

        private string _APCompany;
        public string APCompany
        {
            get { return _APCompany; }
            set
            {
                _APCompany = value;
                OnPropertyChanged("APCompany");
            }
        }

        private string _ARAccount;
        public string ARAccount
        {
            get { return _ARAccount; }
            set
            {
                _ARAccount = value;
                OnPropertyChanged("ARAccount");
            }
        }

        private string _ARCompany;
        public string ARCompany
        {
            get { return _ARCompany; }
            set
            {
                _ARCompany = value;
                OnPropertyChanged("ARCompany");
            }
        }

        private string _ARSubaccount;
        public string ARSubaccount
        {
            get { return _ARSubaccount; }
            set
            {
                _ARSubaccount = value;
                OnPropertyChanged("ARSubaccount");
            }
        }

        private string _APSubaccount;
        public string APSubaccount
        {
            get { return _APSubaccount; }
            set
            {
                _APSubaccount = value;
                OnPropertyChanged("APSubaccount");
            }
        }

        private bool _IsCopay;
        public bool IsCopay
        {
            get { return _IsCopay; }
            set
            {
                _IsCopay = value;
                OnPropertyChanged("IsCopay");
            }
        }

        /// <summary>
        /// Raised once per setter call, with this item as sender and the changed property's name in
        /// the event args.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string name)
        {
            // Copying the delegate to a local before the null check stops a handler removed
            // between check and call from causing a null reference.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                // Handlers run synchronously on the setter's thread, after the field is already
                // updated, so a throwing handler surfaces to the assigning code.
                handler(this, new PropertyChangedEventArgs(name));
            }
        }




    }
}
