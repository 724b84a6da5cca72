/*
 * Keeps per-user settings between runs through the .NET application settings system: the last user
 * name, the address-matching and trip-sheet choices, a trip sheet header, the OTP setup and the
 * trip sheet definitions A0 to A4. Each property reads and writes the settings store under a key
 * spelled exactly like its own name, and the app reaches them through the single Default instance.
 */
using System.Configuration;
using CymeVel.Model;
using SVModel;

namespace CymeVel.Properties
{
    /// <summary>
    /// The user's settings kept between runs (user.config). Utils.GalbeVanSettings copies these once
    /// into its own settings file, so older installs keep what they had.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized returns a wrapper whose reads and writes take a lock, so callers on
        /// different threads share this one instance.
        /// </summary>
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// The string settings have an empty default, so a new user reads an empty string, not
        /// null, until a value is saved.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string PrevUsername
        {
            // The indexer key must match the property name exactly, because the store only knows
            // the properties declared on this class; any other key throws at run time.
            get { return (string)this["PrevUsername"]; }
            set { this["PrevUsername"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string BrokerageImportAddressMatchingOption
        {
            get { return (string)this["BrokerageImportAddressMatchingOption"]; }
            set { this["BrokerageImportAddressMatchingOption"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string LogisticareStandardStandardTripSheetStyle
        {
            get { return (string)this["LogisticareStandardStandardTripSheetStyle"]; }
            set { this["LogisticareStandardStandardTripSheetStyle"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string SelectedCustomTripSheet
        {
            get { return (string)this["SelectedCustomTripSheet"]; }
            set { this["SelectedCustomTripSheet"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string SelectedCustomBillingSheet
        {
            get { return (string)this["SelectedCustomBillingSheet"]; }
            set { this["SelectedCustomBillingSheet"] = value; }
        }

        [UserScopedSetting]
        public LogisticareTripSheetHeader LogisticareStandardHeader1
        {
            get { return (LogisticareTripSheetHeader)this["LogisticareStandardHeader1"]; }
            set { this["LogisticareStandardHeader1"] = value; }
        }

        [UserScopedSetting]
        public OTPSetup OTPSetup
        {
            get { return (OTPSetup)this["OTPSetup"]; }
            set { this["OTPSetup"] = value; }
        }

        /// <summary>
        /// TripSheetDefA0 to TripSheetDefA4 are separate stored definitions, each saved and loaded
        /// under its own key.
        /// </summary>
        [UserScopedSetting]
        public TripSheetDef TripSheetDefA0
        {
            get { return (TripSheetDef)this["TripSheetDefA0"]; }
            set { this["TripSheetDefA0"] = value; }
        }

        [UserScopedSetting]
        public TripSheetDef TripSheetDefA1
        {
            get { return (TripSheetDef)this["TripSheetDefA1"]; }
            set { this["TripSheetDefA1"] = value; }
        }

        [UserScopedSetting]
        public TripSheetDef TripSheetDefA2
        {
            get { return (TripSheetDef)this["TripSheetDefA2"]; }
            set { this["TripSheetDefA2"] = value; }
        }

        [UserScopedSetting]
        public TripSheetDef TripSheetDefA3
        {
            get { return (TripSheetDef)this["TripSheetDefA3"]; }
            set { this["TripSheetDefA3"] = value; }
        }

        [UserScopedSetting]
        public TripSheetDef TripSheetDefA4
        {
            get { return (TripSheetDef)this["TripSheetDefA4"]; }
            set { this["TripSheetDefA4"] = value; }
        }
    }
}
