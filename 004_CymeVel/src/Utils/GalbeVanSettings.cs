/*
 * Keeps the app's user settings as one lazily created shared instance, stored as indented JSON in
 * AppData.dat inside the app's data folder. On first access, Current reads that file. If the file
 * is absent, it builds the instance by copying same-named properties from Settings.Default and
 * then writes it out through Save. Callers change properties on Current and must call Save
 * themselves, since nothing is written automatically after the first load.
 */
using CymeVel.Model;
using CymeVel.Properties;
using Newtonsoft.Json;
using System;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Windows;
using SVModel;
using System.Windows.Forms;

namespace CymeVel.Utils
{
    public class GalbeVanSettings
    {
        public string BrokerageImportAddressMatchingOption { get; set; }
        public string PrevUsername { get; set; }
        public string LogisticareStandardStandardTripSheetStyle { set; get; }
        public bool IncludeWillCallOffset { get; set; } = false;
        /// <summary>
        /// Five optional trip sheet definitions; they stay null until a caller sets them or the
        /// file supplies them.
        /// </summary>
        public TripSheetDef TripSheetDefA0 { get; set; } = null;
        public TripSheetDef TripSheetDefA1 { get; set; } = null;
        public TripSheetDef TripSheetDefA2 { get; set; } = null;
        public TripSheetDef TripSheetDefA3 { get; set; } = null;
        public TripSheetDef TripSheetDefA4 { get; set; } = null;
        public OTPSetup OTPSetup { get; set; }
        public LogisticareTripSheetHeader LogisticareStandardHeader1 { get; set; } = null;
        public string SelectedCustomTripSheet { get; set; }
        public string SelectedCustomBillingSheet { get; set; }

        /// <summary>
        /// Cached instance shared by every caller of Current; it is filled once and then returned
        /// as is.
        /// </summary>
        private static GalbeVanSettings current;
        public static GalbeVanSettings Current
        {
            get
            {
                if (current == null)
                {
                    if (!File.Exists(SettingsFilePath))
                    {
                        current = new GalbeVanSettings();
                        try
                        {
                            // Copies each Settings.Default value by reflection onto the property
                            // of the same name here; names with no match here are skipped.
                            foreach (SettingsProperty property in Settings.Default.Properties)
                            {
                                Type appSettingsType = Settings.Default.GetType();
                                Type thisType = current.GetType();
                                var settingValue = appSettingsType.GetProperty(property.Name)
                                                    .GetValue(Settings.Default);

                                var prop = thisType.GetProperty(property.Name);
                                if (prop != null)
                                {
                                    prop.SetValue(current, settingValue);
                                }
                            }
                            // Writes the copied values so later starts take the file branch; if
                            // any step above throws, the exception is swallowed and the partly
                            // filled instance is still returned.
                            current.Save();
                        }
                        catch
                        {
                        }
                    }
                    else
                    {
                        try
                        {
                            current = JsonConvert.DeserializeObject<GalbeVanSettings>(File.ReadAllText(SettingsFilePath));
                        }
                        catch
                        {
                            // A file that can't be parsed is deleted, so this session gets
                            // defaults and the next start rebuilds the file from Settings.Default.
                            try
                            {
                                if (File.Exists(SettingsFilePath))
                                {
                                    File.Delete(SettingsFilePath);
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }

                        // Covers both a failed parse and a file whose JSON is the literal null,
                        // giving default values.
                        if (current == null)
                        {
                            current = new GalbeVanSettings();
                        }
                    }
                }
                return current;
            }
        }
        public static string SettingsFilePath => Path.Combine(((App)System.Windows.Application.Current).AppDataFolder, "AppData.dat");

        /// <summary>
        /// Private so instances are made only inside this class or by deserialization.
        /// </summary>
        private GalbeVanSettings() { }

        public void Save()
        {
            try
            {
                var json = JsonConvert.SerializeObject(this, Formatting.Indented);
                File.WriteAllText(SettingsFilePath, json);
            }
            catch (Exception exc)
            {
                // Failures are shown in a dialog and not rethrown, so callers can't tell whether
                // the write succeeded.
                System.Windows.Forms.MessageBox.Show(exc.Message, "File Load Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
