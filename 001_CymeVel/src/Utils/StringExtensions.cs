/*
 * Formats any object according to one of the Constants.StringFormat choices. The value's ToString
 * text is parsed as a date or a decimal and reformatted using the current culture; text that does
 * not parse yields an empty string, and value must be non-null.
 */
namespace CymeVel.Utils
{
    using System;

    public static class StringExtensions
    {
        public static string ToString(this object value, Constants.StringFormat format)
        {
            DateTime date;
            decimal number;
            string formattedString = string.Empty;
            string valueString = value.ToString();
            switch (format)
            {
                case Constants.StringFormat.DateFormat:
                    // Dates and times use the culture's short patterns rather than the pattern
                    // text stored in the enum's descriptions.
                    if (DateTime.TryParse(valueString, out date))
                        formattedString = date.ToShortDateString();
                    break;
                case Constants.StringFormat.TimeFormat:
                    if (DateTime.TryParse(valueString, out date))
                        formattedString = date.ToShortTimeString();
                    break;
                case Constants.StringFormat.Currency:
                    if (decimal.TryParse(valueString, out number))
                        formattedString = string.Format("{0:C}", number);
                    break;
                case Constants.StringFormat.NumberPrecision:
                    // For example, 3.456 gives "3.46", 2.50 gives "2.5", and 7 gives "7".
                    if (decimal.TryParse(valueString, out number))
                        formattedString = number.ToString("0.##");
                    break;
                default:
                    // None returns the plain ToString text unchanged.
                    formattedString = value.ToString();
                    break;
            }
            return formattedString;
        }
    }
}
