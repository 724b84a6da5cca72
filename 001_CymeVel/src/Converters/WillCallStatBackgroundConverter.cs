/*
 * Turns a will-call status value into a background brush for a WPF binding. The brush is a
 * three-stop gradient that runs from white to a colour and back to white, and the middle colour
 * depends on the status. WasWillCall gets yellow, IsWillCall gets the colour with red 0 and green
 * and blue 0xCC, and GeoCodeIssue gets red. Any other status, or a value that is not that enum,
 * yields null, and ConvertBack hands its value back unchanged.
 */
using CymeVel.Model;
using System;
using System.Windows.Data;
using System.Windows.Media;

namespace CymeVel.Converters
{
      public class WillCallStatBackgroundConverter : IValueConverter
      {
            public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                  try
                  {
                        // A value of another type fails this unboxing cast, and so does null; the
                        // catch below turns either exception into a null brush.
                        SchTrip.WillCallStatus willCallStatus = (SchTrip.WillCallStatus)value;

                        if (willCallStatus == SchTrip.WillCallStatus.WasWillCall)
                        {
                              GradientStopCollection collection = new GradientStopCollection();
                              GradientStop stop1 = new GradientStop();
                              GradientStop stop2 = new GradientStop();
                              GradientStop stop3 = new GradientStop();

                              // Offsets run from 0 to 1 along the gradient axis. The colour peaks
                              // at 0.5 and is back to white at 0.875, so the last eighth, from
                              // 0.875 to 1, stays plain white.
                              stop1.Offset = 0;
                              stop2.Offset = 0.5;
                              stop3.Offset = 0.875;

                              stop1.Color = Colors.White;
                              stop2.Color = Colors.Yellow;
                              stop3.Color = Colors.White;

                              collection.Add(stop1);
                              collection.Add(stop2);
                              collection.Add(stop3);

                              // An angle of 90 degrees runs the gradient from top to bottom, so
                              // the coloured band lies horizontally across the element.
                              return new LinearGradientBrush(collection, 90);
                        }
                        else if (willCallStatus == SchTrip.WillCallStatus.IsWillCall)
                        {
                              GradientStopCollection collection = new GradientStopCollection();
                              GradientStop stop1 = new GradientStop();
                              GradientStop stop2 = new GradientStop();
                              GradientStop stop3 = new GradientStop();

                              stop1.Offset = 0;
                              stop2.Offset = 0.5;
                              stop3.Offset = 0.875;

                              stop1.Color = Colors.White;
                              stop2.Color = Color.FromArgb(0xFF, 0x00, 0xCC, 0xCC);
                              stop3.Color = Colors.White;

                              collection.Add(stop1);
                              collection.Add(stop2);
                              collection.Add(stop3);

                              return new LinearGradientBrush(collection, 90);
                        }
                        else if (willCallStatus == SchTrip.WillCallStatus.GeoCodeIssue)
                        {
                              GradientStopCollection collection = new GradientStopCollection();
                              GradientStop stop1 = new GradientStop();
                              GradientStop stop2 = new GradientStop();
                              GradientStop stop3 = new GradientStop();

                              stop1.Offset = 0;
                              stop2.Offset = 0.5;
                              stop3.Offset = 0.875;

                              stop1.Color = Colors.White;
                              stop2.Color = Colors.Red;
                              stop3.Color = Colors.White;

                              collection.Add(stop1);
                              collection.Add(stop2);
                              collection.Add(stop3);

                              // An angle of 0 runs this gradient from left to right, so the red
                              // band stands vertically, unlike the bands of the other two
                              // statuses.
                              return new LinearGradientBrush(collection, 0);
                        }
                        else
                        {
                              // A null result means no brush is supplied for statuses other than
                              // the three handled above.
                              return null;
                        }

                  }
                  catch
                  {
                        // Any exception, mostly from the cast, gives null instead of reaching the
                        // binding engine.
                        return null;
                  }
            }
            public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                  // No mapping from brush back to status is done; the incoming value is returned
                  // as it is.
                  return (value);
            }

      }
}
