namespace CymeVel.Utils
{
    using System.Collections.Generic;
    using System.ComponentModel;

    public static class Constants
    {
        #region Enums

        /// <summary>
        /// Each member's Description holds the .NET format string; GetEnumDescription reads it
        /// back.
        /// </summary>
        public enum StringFormat
        {
            #region String

            /// <summary>
            /// <see cref="string"/> [Default Format]
            /// </summary>
            [Description("")]
            None,
            #endregion

            #region Dates

            /// <summary>
            /// Dates to the MM/dd/yyyy format
            /// </summary>
            [Description("MM/dd/yyyy")]
            DateFormat,

            /// <summary>
            /// Time to the short time format
            /// </summary>
            [Description("hh:mm tt")]
            TimeFormat,
            #endregion

            #region Numeric

            /// <summary>
            /// String to convert to currency
            /// </summary>
            [Description("C")]
            Currency,

            /// <summary>
            /// String reduction to two decimal precision
            /// </summary>
            [Description("0.##")]
            NumberPrecision,
            #endregion
        }

        #endregion

        public const string COLON = ":";
        public const string SPACE = " ";
        /// <summary>
        /// These suffixes join a name to a boolean text, as in "name" + ":True".
        /// </summary>
        public const string DELIMITER_TRUE = ":True";
        public const string DELIMITER_FALSE = ":False";

        /// <summary>
        /// These values are used as key names for trip fields.
        /// </summary>
        public const string NumPCA = "NumPCA";
        public const string DropoffNoLaterThan = "DropoffNoLaterThan";
        public const string PickupReqTime = "PickupReqTime";
        public const string SpaceType = "SpaceType";
        public const string PayeeFundingSource = "PayeeFundingSource";
        public const string APPT = "APPT.";
        public const string RETURN = "Return";
        /// <summary>
        /// A static mutable list; changes made to it at run time are seen by every caller.
        /// </summary>
        public static List<int> MODIVCARE_RIDE_RECEIPT_CLIENTIDS = new List<int> { 4431 };
    }
}
