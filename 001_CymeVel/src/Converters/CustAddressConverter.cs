using System;
using System.Windows.Data;
using System.Globalization;
using System.Windows.Media;


namespace CymeVel.Converters
{
    /// <summary>
    /// Marks customers whose address lacks map coordinates with a red band; everyone else gets a
    /// transparent background.
    /// </summary>
    public class CustAddressConverter : IValueConverter
    {
        public object Convert(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            // If the value is null then simply return white as the background color
            if (value == null)
            {
                return new SolidColorBrush(Colors.White);
            }

            // Retrive the current customer from the value passed in
            SVModel.Customer cust = (SVModel.Customer)value;

            //Set up the gradient stops for the background color
            GradientStopCollection gradientStops = new GradientStopCollection();

            // Set up the three gradient stops and set the offsets to 0.0, 0.5 and 0.875
            GradientStop gradientStop1 = new GradientStop();
            GradientStop gradientStop2 = new GradientStop();
            GradientStop gradientStop3 = new GradientStop();
            gradientStop1.Offset = 0;
            gradientStop2.Offset = .5;
            gradientStop3.Offset = .875;

            // Check the current customer to see if their id is not 0 and either lat or long are 0 then
            // set the gradientstop colors to go red in the middle of the gradient line and to white
            // on the other two stops, otherwise make all stops transparent
            if ((cust.CustomerId != 0) && (cust.Latitude == 0 || cust.Longitude == 0))
            {
                gradientStop1.Color = Colors.White;
                gradientStop2.Color = Colors.Red;
                gradientStop3.Color = Colors.White;
            }
            else
            {
                gradientStop1.Color = Colors.Transparent;
                gradientStop2.Color = Colors.Transparent;
                gradientStop3.Color = Colors.Transparent;
            }

            gradientStops.Add(gradientStop1);
            gradientStops.Add(gradientStop2);
            gradientStops.Add(gradientStop3);
            // Angle 0.0 runs the gradient left to right, putting the red peak at the centre and
            // fading back to white by 0.875.
            return new LinearGradientBrush(gradientStops, 0.0);
        }
        public object ConvertBack(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
