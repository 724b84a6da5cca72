/*
 * Holds one trip as read from an import source: service date, rider, pickup and dropoff places
 * with times, escorts and billing fields. It is a plain property bag with no logic, so any checks
 * or conversions happen where it is filled or read.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace SVModel {
    public class LogisticareImportTrip {
        public string Field1 { get; set; } // used for check if data is from Logisticare
        public string Field2 { get; set; }
        public string Field3 { get; set; }
        public string Field4 { get; set; }
        public string Field5 { get; set; }
        /// <summary>
        /// This is a value type, so if it is never set it stays DateTime.MinValue, as does every
        /// DateTime here; an unset date cannot be told apart from null.
        /// </summary>
        public DateTime ServiceDate { get; set; }
        public string SpaceType { get; set;}
        public string CustomerName { get; set; }
        public string DaysOfWeek { get; set; }

        public string PickupLocationName { get; set; }
        public string PickupAddress { get; set; }
        public string PickupAddress1 { get; set; }
        public string PickupComment { get; set; }
        public string PickupCity { get; set; }
        public string PickupState { get; set; }
        public string PickupZip { get; set; }
        public string PickupPhone { get; set; }
        public DateTime PickupReqTime { get; set; }

        /// <summary>
        /// Nullable, so a row with no coordinates keeps null rather than 0,0, which is a real point
        /// on the map.
        /// </summary>
        public double? PickupLat { get; set; } // for backlog, need this property
        public double? PickupLon { get; set; }

        public string DropoffLocationName { get; set; }
        public string DropoffAddress { get; set; }
        public string DropoffAddress1 { get; set; }
        public string DropoffComment { get; set; }
        public string DropoffCity { get; set; }
        public string DropoffState { get; set; }
        public string DropoffZip { get; set; }
        public string DropoffPhone { get; set; }
        /// <summary>
        /// With DropoffNoLaterThan this gives an arrival window, kept apart from PickupReqTime; no
        /// order between the two is enforced in this class.
        /// </summary>
        public DateTime DropoffNoSoonerThan { get; set; }
        public DateTime DropoffNoLaterThan { get; set; }

        public double? DropoffLat { get; set; } // for backlog, need this property
        public double? DropoffLon { get; set; }

        public DateTime DOB { get; set; } //customer
        /// <summary>
        /// Stored apart from DOB, so nothing here keeps the two in step.
        /// </summary>
        public int Age { get; set; }
        public string Gender { get; set; }
        public string HomePhone { get; set; }
        public string CoPay { get; set; } // customer
        public int NumPCA { get; set; } // how many PCAs
        public string NumPCASpactType { get; set; } // and their space type
        public string AdultEscort { get; set; } // adult Escorts
        public string ChildEscort { get; set; } // child escorts
        public double ImportMiles { get; set; }

        public string PickupComment1 { get; set; }
        public string PickupComment2 { get; set; }
        public string PickupComment3 { get; set; }
        public string PickupComment4 { get; set; }
        public string AuthNo { get; set; }
        public string ClientCode { get; set; }
        /// <summary>
        /// A plain int, so an unset id reads as 0.
        /// </summary>
        public int CustomerId { get; set; }
        public string MobilePhone { get; set; }
        public string Language { get; set; }
        public string Other { get; set; }
        public string Other1 { get; set; }
        public string OtherMulti { get; set; }
        public string Email { get; set; }
        public string FundingSource { get; set; } // used to import trip cost from backlog
        public string PayeeFundingSource { get; set; }
        /// <summary>
        /// Nullable, so a missing cost stays null and is not the same as a cost of zero.
        /// </summary>
        public decimal? TripCost { get; set; }
        public bool OrigAuthNoProvided { get; set; }
    }
}
