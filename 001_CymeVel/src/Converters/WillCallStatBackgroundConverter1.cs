/*
 * Gives a yellow-centred, top-to-bottom gradient brush when a trip's will-call status is
 * IsWillCall, and null for any other status or input. It reads the status from the SchTrip object
 * itself rather than from a bare status value, and ConvertBack passes its value back unchanged.
 */
using CymeVel.Model;
using System;
using System.Windows.Data;
using System.Windows.Media;

namespace CymeVel.Converters
{
      public class WillCallStatBackgroundConverter1 : IValueConverter
      {
            public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                  try
                  {
                        // A null value or a value that is not a SchTrip ends in an exception here
                        // or on the next line, and the catch turns that into null.
                        SchTrip trip = (SchTrip)value;

                        // Yellow marks IsWillCall here, whereas WillCallStatBackgroundConverter
                        // uses yellow for WasWillCall.
                        if (trip.WillCallStat == SchTrip.WillCallStatus.IsWillCall)
                        {
                              GradientStopCollection collection = new GradientStopCollection();
                              GradientStop stop1 = new GradientStop();
                              GradientStop stop2 = new GradientStop();
                              GradientStop stop3 = new GradientStop();

                              stop1.Offset = 0;
                              stop2.Offset = 0.5;
                              stop3.Offset = 0.875;

                              stop1.Color = Colors.White;
                              stop2.Color = Colors.Yellow;
                              stop3.Color = Colors.White;

                              collection.Add(stop1);
                              collection.Add(stop2);
                              collection.Add(stop3);

                              return new LinearGradientBrush(collection, 90);
                        }

                        // Every status other than IsWillCall falls through to here, so no brush is
                        // supplied for it.
                        return null;
                  }
                  catch
                  {
                        return null;
                  }
            }
            public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                  return (value);
            }

      }
}
