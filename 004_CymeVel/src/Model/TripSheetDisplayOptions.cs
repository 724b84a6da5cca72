/*
 * Process-wide trip-sheet and billing-sheet display settings held in static properties. The
 * persisted ones are read lazily from GalbeVanSettings.Current on first get and cached in a static
 * field. Their setters write back to the settings and call Save at once, so each assignment
 * persists immediately. DisplayTripCost and DisplayServiceDate are plain static values that are
 * not stored in the settings.
 */
using CymeVel.Utils;
using System;

namespace CymeVel.Model
{
    [Serializable]
    public static class TripSheetDisplayOptions
    {
        /// <summary>
        /// Saved in settings by member name, so renaming a member makes a stored value fail to
        /// parse and fall back to Standard on the next load.
        /// </summary>
        public enum LogisticareStyle
        {
            Standard,
            Arizona,
            Virginia,
            Maine,
            AHCCCSArizona,
            RhodeIsland,
            HICF1500,
            FT295,
            FT296,
            MTMTX,
            SETRANS,
            ParatransitPTS,
            AHCCCSArizona2,
            Access2Care
        }

        public static bool DisplayTripCost
        {
            get; set;
        }

        public static bool DisplayServiceDate
        {
            get; set;
        }

        private static LogisticareStyle? _LogisticareLogSheetStyle;

        public static LogisticareStyle LogisticareLogSheetStyle
        {
            get
            {
                // Loads once: a stored value that is empty, or that Enum.Parse rejects, yields
                // Standard, and that fallback is cached but not written back. Enum.Parse here is
                // case-sensitive and also accepts numeric text, so "3" gives Maine.
                if (!_LogisticareLogSheetStyle.HasValue)
                {
                    if (string.IsNullOrEmpty(GalbeVanSettings.Current.LogisticareStandardStandardTripSheetStyle))
                    {
                        _LogisticareLogSheetStyle = LogisticareStyle.Standard;
                    }
                    else
                    {
                        try { _LogisticareLogSheetStyle = (LogisticareStyle)Enum.Parse(typeof(LogisticareStyle), GalbeVanSettings.Current.LogisticareStandardStandardTripSheetStyle); }
                        catch { _LogisticareLogSheetStyle = LogisticareStyle.Standard; }
                    }
                }

                return _LogisticareLogSheetStyle.Value;
            }
            set
            {
                // Stores the member name, for example "Virginia", and saves the settings right
                // away.
                _LogisticareLogSheetStyle = value;
                GalbeVanSettings.Current.LogisticareStandardStandardTripSheetStyle = _LogisticareLogSheetStyle.ToString();
                GalbeVanSettings.Current.Save();
            }
        }

        private static CymeVel.Model.LogisticareTripSheetHeader _LogisticareStandardHeader;

        public static CymeVel.Model.LogisticareTripSheetHeader LogisticareStandardHeader
        {
            get
            {
                // The first get loads the stored header, or creates and saves a default one if
                // none is stored. The handler is attached only here, once while this field is
                // unset, so every later property change on this instance saves the whole header
                // again.
                if (_LogisticareStandardHeader == null)
                {
                    _LogisticareStandardHeader = GalbeVanSettings.Current.LogisticareStandardHeader1;
                    if (_LogisticareStandardHeader == null)
                    {
                        _LogisticareStandardHeader = new CymeVel.Model.LogisticareTripSheetHeader();
                        GalbeVanSettings.Current.LogisticareStandardHeader1 = _LogisticareStandardHeader;
                        GalbeVanSettings.Current.Save();
                    }
                    _LogisticareStandardHeader.PropertyChanged += _LogisticareStandardHeader_PropertyChanged;
                }
                return _LogisticareStandardHeader;
            }
        }

        private static void _LogisticareStandardHeader_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            GalbeVanSettings.Current.LogisticareStandardHeader1 = _LogisticareStandardHeader;
            GalbeVanSettings.Current.Save();
        }

        private static Guid? _SelectedCustomTripSheetReportId;

        public static Guid? SelectedCustomTripSheetReportId
        {
            get
            {
                // Parses the stored text only while no id is cached; text that Guid.TryParse
                // rejects leaves the result null, and it is parsed again on the next get.
                if (!_SelectedCustomTripSheetReportId.HasValue && !string.IsNullOrEmpty(GalbeVanSettings.Current.SelectedCustomTripSheet))
                {
                    Guid parsedGuide;
                    if (Guid.TryParse(GalbeVanSettings.Current.SelectedCustomTripSheet, out parsedGuide))
                    {
                        _SelectedCustomTripSheetReportId = parsedGuide;
                    }
                }

                return _SelectedCustomTripSheetReportId;
            }
            set
            {
                // Assigning null clears only the cached id and leaves the stored text, so the next
                // get parses that text again.
                _SelectedCustomTripSheetReportId = value;
                if (_SelectedCustomTripSheetReportId.HasValue)
                {
                    GalbeVanSettings.Current.SelectedCustomTripSheet = _SelectedCustomTripSheetReportId.ToString();
                    GalbeVanSettings.Current.Save();
                }
            }
        }

        private static Guid? _SelectedCustomBillingSheetReportId;

        public static Guid? SelectedCustomBillingSheetReportId
        {
            get
            {
                // Same load rule as SelectedCustomTripSheetReportId, but using the billing-sheet
                // setting.
                if (!_SelectedCustomBillingSheetReportId.HasValue && !string.IsNullOrEmpty(GalbeVanSettings.Current.SelectedCustomBillingSheet))
                {
                    Guid parsedGuide;
                    if (Guid.TryParse(GalbeVanSettings.Current.SelectedCustomBillingSheet, out parsedGuide))
                    {
                        _SelectedCustomBillingSheetReportId = parsedGuide;
                    }
                }
                return _SelectedCustomBillingSheetReportId;
            }
            set
            {
                // A non-null id is written as its standard Guid text and saved; null changes only
                // the cache.
                _SelectedCustomBillingSheetReportId = value;
                if (_SelectedCustomBillingSheetReportId.HasValue)
                {
                    GalbeVanSettings.Current.SelectedCustomBillingSheet = _SelectedCustomBillingSheetReportId.ToString();
                    GalbeVanSettings.Current.Save();
                }
            }
        }
    }
}
