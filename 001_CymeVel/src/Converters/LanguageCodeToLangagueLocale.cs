/*
 * Maps a language code to that language's summary text from the app's language table, using the
 * DefaultNotificationLanguage setting when the code is null or empty.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Globalization;
using System.Linq;
using System.Web;

namespace CymeVel.Converters
{
    class LanguageCodeToLangagueLocale : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var langDict = App.Current.ClientInfo.LanguageCodes;
            string langCode = "en-US";
            try
            {
                // SingleOrDefault throws when several settings match, and the catch turns that
                // into en-US; when none match it returns null, replacing the en-US preset.
                langCode = App.Current.Settings.Where(x => x.Type == "DefaultNotificationLanguage").Select(x => x.Value).SingleOrDefault();
            }
            catch
            {
                langCode = "en-US"; //Default English language
            }

            if (value == null)
            {
                try
                {
                    return App.Current.DictLanguages[langCode].LanguageSummary;
                }
                catch (Exception ex)
                {
                    // A default code that is missing or not in the table falls back to the English
                    // entry.
                    return App.Current.DictLanguages["en-US"].LanguageSummary;
                }
            }
            try
            {
                if (value != null)
                {
                    if (string.IsNullOrEmpty(value.ToString()))
                    {
                        return App.Current.DictLanguages[langCode].LanguageSummary;
                    }
                    else
                    {
                        return App.Current.DictLanguages[value.ToString()].LanguageSummary;
                    }
                }
                
                return App.Current.DictLanguages[value.ToString()].LanguageSummary;
            }
            catch
            {
                // Any failed lookup, such as a code absent from the table, shows empty text
                // instead of throwing.
                return string.Empty;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
