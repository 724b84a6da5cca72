/*
 * WPF value converters that turn schedule model values into what the screens draw. Run, login,
 * event and early/late statuses become named button styles. Run status, GPS-free address checks
 * and on-time fractions become brushes. Trips become text for mileage and tooltips, and run ids
 * become run objects. Styles and brushes come by key from the running application's resources. Two
 * converters also read shared application state: the current schedule control and the logged-in
 * user. Most ConvertBack methods hand the value back unchanged, so these bindings only display.
 */
using CymeVel.Model;
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace CymeVel.Converters
{
    public class RunStatusConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // This opening value is what any status the switch does not list ends up with, because
            // the switch has no default branch.
            Style style = (Style)((App)(Application.Current)).Resources["GarageRed"];
            SchRun.RunStatus status = (SchRun.RunStatus)value;

            switch (status)
            {
                case SchRun.RunStatus.NotPulledOut:
                case SchRun.RunStatus.DoneWithScheduleNotPulledIn:
                    style = (Style)((App)(Application.Current)).Resources["GarageRed"];
                    break;
                case SchRun.RunStatus.PulledOut:
                case SchRun.RunStatus.Empty:
                case SchRun.RunStatus.Loaded:
                case SchRun.RunStatus.EnRoute:
                    style = (Style)((App)(Application.Current)).Resources["ButtonMDCDispatchMessage"];
                    break;
                case SchRun.RunStatus.DoneWithSchedulePulledIn:
                    style = (Style)((App)(Application.Current)).Resources["ButtonGarageInactive"];
                    break;
                case SchRun.RunStatus.Unknown:
                    style = (Style)((App)(Application.Current)).Resources["ButtonBlank"];
                    break;
            }
            return style;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }

    public class RunLoginStatusConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Style style = (Style)((App)(Application.Current)).Resources["ButtonBlank"];
            // Unboxing needs the bound value to be a SchRun.LoginStatus; the default branch gives
            // ButtonBlank for any other enum value.
            SchRun.LoginStatus status = (SchRun.LoginStatus)value;

            switch (status)
            {
                case SchRun.LoginStatus.NotLoggedIn:
                    style = (Style)((App)(Application.Current)).Resources["ButtonBlank"];
                    break;
                case SchRun.LoginStatus.LoggedIn:
                    style = (Style)((App)(Application.Current)).Resources["ButtonMessageAck"];
                    break;
                case SchRun.LoginStatus.EventsComplete:
                    style = (Style)((App)(Application.Current)).Resources["ButtonGreenCheck"];
                    break;
                case SchRun.LoginStatus.OnBreak:
                    style = (Style)((App)(Application.Current)).Resources["ButtonLunch"];
                    break;
                case SchRun.LoginStatus.OnBreakLate:
                    style = (Style)((App)(Application.Current)).Resources["ButtonLunchLate"];
                    break;
                default:
                    style = (Style)((App)(Application.Current)).Resources["ButtonBlank"];
                    break;
            }
            return style;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
    public class RunStatusBrushConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            SolidColorBrush brush = new SolidColorBrush(Colors.Transparent);
            SchRun.RunStatus status = (SchRun.RunStatus)value; 
            // Only PulledOut, Empty, EnRoute and Loaded get a visible fill. Every other status
            // stays transparent, including DoneWithScheduleNotPulledIn, which reaches the default
            // branch. Each call builds a new brush.
            switch (status)
            {
                case SchRun.RunStatus.PulledOut:
                case SchRun.RunStatus.Empty:
                    // Opaque colour given as explicit red, green and blue bytes, shared by
                    // PulledOut and Empty.
                    brush = new SolidColorBrush(Color.FromArgb(255, 124, 252, 0));
                    break;
                case SchRun.RunStatus.EnRoute:
                    brush = new SolidColorBrush(Colors.Magenta);
                    break;         
                case SchRun.RunStatus.NotPulledOut:
                case SchRun.RunStatus.DoneWithSchedulePulledIn:
                    brush = new SolidColorBrush(Colors.Transparent);
                    break;
                case SchRun.RunStatus.Loaded:
                    brush = new SolidColorBrush(Colors.Yellow);
                    break;
                case SchRun.RunStatus.Unknown:
                    brush = new SolidColorBrush(Colors.Transparent);
                    break;
                default:
                    brush = new SolidColorBrush(Colors.Transparent);
                    break;
            }
            return brush;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
    public class EventPerformStatusButtonConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            SchEvent.PerformStatus status = (SchEvent.PerformStatus)value;
            // Left null so that a status the switch does not list returns no style at all.
            Style style = null;
            switch (status)
            {
                case SchEvent.PerformStatus.Arrived:
                    style = (Style)((App)(Application.Current)).Resources["ButtonFlagBlue"];
                    break;
                case SchEvent.PerformStatus.Performed:
                    style = (Style)((App)(Application.Current)).Resources["ButtonUndoSquare"];
                    break;
                case SchEvent.PerformStatus.RequestCancel:
                    style = (Style)((App)(Application.Current)).Resources["ButtonFlagRed"];
                    break;
                case SchEvent.PerformStatus.NotArrivedOrPerformed:
                    style = (Style)((App)(Application.Current)).Resources["ButtonFlagGreen"];
                    break;
                default:
                    break;
            }
            return style;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
    public class HexColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // Expects "#AARRGGBB": the first character is dropped, then each pair is read as
                // base-16. For example, "#FF00FF00" gives alpha 255, red 0, green 255 and blue 0.
                string hexColor = value.ToString().Substring(1);
                byte alpha = System.Convert.ToByte(hexColor.Substring(0, 2), 16);
                byte red = System.Convert.ToByte(hexColor.Substring(2, 2), 16);
                byte green = System.Convert.ToByte(hexColor.Substring(4, 2), 16);
                byte blue = System.Convert.ToByte(hexColor.Substring(6, 2), 16);
                return System.Windows.Media.Color.FromArgb(alpha, red, green, blue);
            }
            catch
            {
                // A null value, a short string such as six-digit "#RRGGBB" (the last Substring
                // runs past the end) or a non-hex pair all end here as null.
                return null;
            }
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                System.Windows.Media.Color color = (System.Windows.Media.Color)value;
                // Color.ToString writes the same "#AARRGGBB" form that Convert reads, so a colour
                // survives a round trip; a value that is not a Color gives an empty string.
                return color.ToString();
            }
            catch
            {
                return string.Empty;
            }
        }
    }
    public class IsZipConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // A value that is not an NAddressLocation throws on the cast and lands in the
                // catch, giving null rather than the warning brush.
                if (string.IsNullOrEmpty(((SchAlgoLib.Model.NAddressLocation)value).Zip))
                {
                    var linearGradientBrush = new GradientStopCollection();
                    var stop1 = new GradientStop();
                    var stop2 = new GradientStop();
                    var stop3 = new GradientStop();
                    stop1.Offset = 0;
                    stop2.Offset = 0.5;
                    stop3.Offset = 0.875;
                    stop1.Color = Colors.White;
                    stop2.Color = Colors.Red;
                    stop3.Color = Colors.White;
                    linearGradientBrush.Add(stop1);
                    linearGradientBrush.Add(stop2);
                    linearGradientBrush.Add(stop3);
                    // An address with no ZIP gets the same left-to-right white-red-white gradient
                    // that the GPS distance converter uses for a middle distance.
                    return new LinearGradientBrush(linearGradientBrush, 0);
                }
                else
                {
                    return null;
                }
            }
            catch
            {
                return null;
            }
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // One-way only: any binding that tries to write back through this converter throws.
            throw new NotSupportedException();
        }
    }
    public class OdomTripMilesConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The cast sits before the try, so only failures in the subtraction below turn into
            // "N/A".
            CymeVel.Model.SchTrip trip = (CymeVel.Model.SchTrip)value;
            try
            {
                // Trip miles are dropoff odometer minus pickup odometer. A null trip or a missing
                // pickup or dropoff event throws inside the try and shows as "N/A".
                return ((trip.DropoffEvent.Odometer - trip.PickupEvent.Odometer)).ToString();
            }
            catch
            {
                return "N/A";
            }
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }

    public class OTPBarColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
                return null;

            // The bound value is a fraction, so 0.92 becomes 92 before it is compared with the
            // standard's thresholds.
            var percentage = ((double)value) * 100;

            // Three bands: below the lower threshold, from the lower to the upper threshold
            // inclusive, and above the upper threshold. Each band maps to its own application
            // brush.
            if (percentage < User_Controls.OTPStandard.OTPBelowWhichBelowStandard)
                return (System.Windows.Media.LinearGradientBrush)Application.Current.Resources["otpBelowBrush"];
            else if (percentage >= User_Controls.OTPStandard.OTPBelowWhichBelowStandard && percentage <= User_Controls.OTPStandard.OTPUpperMeetsStandard)
                return (System.Windows.Media.LinearGradientBrush)Application.Current.Resources["otpMeetsBrush"];
            else
                return (System.Windows.Media.LinearGradientBrush)Application.Current.Resources["otpExceedsBrush"];
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) => value;
    }

    public class OTPBarWidthConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Scales a fraction to a bar width of up to 500 for 1.0, cutting off the decimals, so
            // 0.92 gives 460; a null value gives 0.
            return (value == null) ? 0 : (int)((double)value * 500);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            double parsed;
            // Text that parses as a double comes back as that number; anything else is returned as
            // it came in.
            if (double.TryParse(value.ToString(), out parsed))
            {
                return parsed;
            }
            else
            {
                return value;
            }
        }
    }

    public class RunEarlyLateButtonConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Style style = null;
            // Only Late and Early get a clock style; every other on-time status falls to the blank
            // button.
            SchRun.OTPStatus otpStatus = (SchRun.OTPStatus)value;
            switch (otpStatus)
            {
                case SchRun.OTPStatus.Late:
                    style = (Style)((App)(Application.Current)).Resources["ButtonClockLate"];
                    break;
                case SchRun.OTPStatus.Early:
                    style = (Style)((App)(Application.Current)).Resources["ButtonClockEarly"];
                    break;
                default:
                    style = (Style)((App)(Application.Current)).Resources["ButtonBlank"];
                    break;
            }
            return style;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
    public class RunNameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }
            // The value must be a boxed int run id; null was already handled above.
            int runId = (int)value;
            if (((App)Application.Current).CurSchControl != null)
            {
                // Looks the id up in the current schedule's run list and returns the run object
                // itself. If two runs share an id, the first one wins; if there is no schedule or
                // no match, the result is null.
                CymeVel.Model.SchRun run = ((App)Application.Current).CurSchControl.RunList.Where(x => x.RunId == runId).FirstOrDefault();
                if (run != null)
                {
                    return run;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return null;
            }
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            CymeVel.Model.SchRun run = (CymeVel.Model.SchRun)value;
            if (run != null)
            {
                // Reverses the lookup: a selected run goes back to the binding as its RunId, and
                // no selection goes back as null.
                return run.RunId;
            }
            else
            {
                return null;
            }
        }
    }

    public class SchEventTripToolTipConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            CymeVel.Model.SchTrip trip = (CymeVel.Model.SchTrip)value;
            if (trip == null)
            {
                return "N/A";
            }
            else
            {
                string toolTip = string.Empty;
                string distanceFormat = CymeVel.Tools.UtilTool.GetMileagePrecisionToString();
                // An imported distance above zero takes priority; otherwise the estimated distance
                // is shown. Both use the shared mileage format, for example "Estimated Trip
                // Distance:12.3 miles" when that format keeps one decimal.
                toolTip = trip.ImportedDistance > 0 ? "Imported Trip Distance:" + trip.ImportedDistance.ToString(distanceFormat) + " miles" : "Estimated Trip Distance:" + trip.EstimatedDistance.ToString(distanceFormat) + " miles";
                // The charge part is left off entirely for a user whose settings hide charge
                // information.
                if (!((App)Application.Current).User.HideChargeInfo)
                {
                    if (trip.TripCharge != null && trip.TripCharge > 0)
                    {
                        // Only a charge above zero is appended, rounded to cents; for example,
                        // 15.456 adds ", $15.46".
                        toolTip += ", $" + Math.Round(trip.TripCharge.Value, 2);
                    }
                }
                return toolTip;
            }
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
