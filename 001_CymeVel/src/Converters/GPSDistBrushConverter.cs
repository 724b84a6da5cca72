using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace CymeVel.Converters
{
    public class GPSDistBrushConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            object temp;
            try
            {
                var y = (double?)value;

                // A null distance, or one at or inside the app's auto-arrive distance, gives no
                // brush, so the cell keeps its normal background.
                if (y == null || y <= ((App)Application.Current).AutoArriveDist)
                {
                    temp = null;
                }
                else if (y > 1)
                {
                    temp = new SolidColorBrush(Colors.Red); ;
                }
                else
                {

                    // Red peaks at the middle (0.5) and fades back to white by 0.875. The last
                    // stretch, from 0.875 to 1, stays white.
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
                    temp = new LinearGradientBrush(linearGradientBrush, 0);
                }
            }
            catch
            {
                temp = null;
            }
            return temp;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
