/*
 * A WPF control for viewing and changing the client's settings, which are kept in App.Settings and
 * sent to the service through the Service2 proxy. When the control is built, the user's
 * ExcludeLinks list is split into names hidden from view and names that can't be edited, and the
 * value editors are disabled if "Settings" can't be edited. Choosing a setting shows either a
 * free-text box or a combo box of fixed values, depending on its Type, and for some types a
 * missing value is written to the server as a default. The update button checks the entered value
 * and sends it. The completion handler copies _updValue into the selected setting, shows a message
 * unless isInitialUpdate is set, and then reloads the settings list. _updValue and isInitialUpdate
 * are shared between each update request and its completion, so they must be set before
 * UpdateSettingAsync is called.
 */
using CymeVel.SVServiceReference2;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace CymeVel.User_Controls
{
    public partial class SettingsControl : UserControl
    {
        /// <summary>
        /// Holds the value most recently sent to UpdateSettingAsync; on success the completion
        /// handler writes it into the setting that is selected at that moment.
        /// </summary>
        string _updValue;
        /// <summary>
        /// We need this flag to be sure that the updateseeting call has been made on startup or real update.
        /// </summary>
        bool isInitialUpdate;

        /// <summary>
        /// Entries without a leading "*"; for example "Reports,*Settings" gives ["Reports"] here
        /// and ["Settings"] in _unEditableLinks.
        /// </summary>
        string[] _unViewAbleLinks;
        /// <summary>
        /// Entries that began with "*", with the star removed.
        /// </summary>
        string[] _unEditableLinks;

        public SettingsControl()
        {
            InitializeComponent();

            _unViewAbleLinks = ((App)Application.Current).User.ExcludeLinks.Split(',').Where(e => !e.StartsWith("*")).ToArray();
            _unEditableLinks = ((App)Application.Current).User.ExcludeLinks.Split(',').Where(e => e.StartsWith("*")).Select(a => a.Substring(1)).ToArray();

            // Must run after InitializeComponent and after the arrays are built, because it reads
            // _unEditableLinks and changes named controls.
            checkPermissions();

            this.Loaded += new RoutedEventHandler(SettingsControl_Loaded);
        }

        private void checkPermissions()
        {
            // The match ignores case, so "*settings" in ExcludeLinks also locks the editors.
            if (_unEditableLinks.Any(a => string.Equals(a, "Settings", StringComparison.InvariantCultureIgnoreCase)))
            {
                textBoxValue.IsEnabled = false;
                comboBoxValidValues.IsEnabled = false;
            }
        }

        void SettingsControl_Loaded(object sender, RoutedEventArgs e)
        {

           

            // In the designer there is no running App or user, so nothing below is read.
            if (DesignerProperties.GetIsInDesignMode(this)) return;


            // WPF refuses to set ItemsSource while the Items collection has entries, so a single
            // placeholder item from the markup is removed first.
            if (this.comboBoxSettings.Items.Count == 1)
                this.comboBoxSettings.Items.Clear();

            // Assign to ItemsSourt and set to the first one
            this.comboBoxSettings.ItemsSource = ((App)Application.Current).Settings;
            // Selecting index 0 raises SelectionChanged, so the first setting's description and
            // editor show at once.
            this.comboBoxSettings.SelectedIndex = 0;
        }



        /// <summary>
        /// Shows the selected setting's description and its editor, either the text box or the
        /// value combo box, depending on Type. Every exception is swallowed by the outer catch,
        /// which leaves the controls as they were.
        /// </summary>
        void comboBoxSettings_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            try
            {
                // If nothing is selected, reading Description throws and the outer catch ends the
                // method.
                var selSetting = (Setting1)comboBoxSettings.SelectedItem;
                textBlockDescription.Text = selSetting.Description;


                if (selSetting.Type == "PickupTimeCalcMode")
                {
                    textBoxValue.Visibility = System.Windows.Visibility.Collapsed;
                    comboBoxValidValues.Visibility = Visibility.Visible;

                    string[] PickupTimeCalcModeValues = { "StaticValue", "CalculateValue" };
                    comboBoxValidValues.ItemsSource = PickupTimeCalcModeValues;

                    try
                    {
                        // Single throws when the stored value is not exactly one of the two modes;
                        // the empty catch then leaves no item selected.
                        comboBoxValidValues.SelectedItem = PickupTimeCalcModeValues.Where(x => x == selSetting.Value).Single();
                    }
                    catch { }
                }
                else if (selSetting.Type == "ProximityAlertsTriggerETAorSPUT")
                {
                    textBoxValue.Visibility = System.Windows.Visibility.Collapsed;
                    comboBoxValidValues.Visibility = Visibility.Visible;

                    string[] ProximityAlertsTriggerETAorSPUTValues = { "ETA", "SPUT" };
                    comboBoxValidValues.ItemsSource = ProximityAlertsTriggerETAorSPUTValues;

                    try
                    {
                        // When the stored value is not "ETA" or "SPUT" (for example "N/A"), Single
                        // throws and the catch writes "ETA" to the server as a default.
                        comboBoxValidValues.SelectedItem = ProximityAlertsTriggerETAorSPUTValues.Where(x => x == selSetting.Value).Single();
                    }
                    catch
                    {
                        var newSetting = new Setting1 { Type = selSetting.Type };
                        newSetting.Value = "ETA";

                        _updValue = newSetting.Value;
                        // Tells the completion handler not to show the success message for this
                        // automatic write.
                        isInitialUpdate = true;

                        var proxy = ((App)Application.Current).GetService2Proxy();
                        proxy.UpdateSettingCompleted += service2Proxy_UpdateSettingCompleted;
                        proxy.UpdateSettingAsync(((App)Application.Current).User.SVClientId, ((App)Application.Current).User.Email, newSetting);

                        // The combo box shows "ETA" at once, before the server answers.
                        comboBoxValidValues.SelectedItem = "ETA";
                    }
                }


                else if (selSetting.Type == "ProximityAlertsMinutesBeforeETA" && selSetting.Value == "N/A")
                {
                    // Only an "N/A" value takes this branch; any other value for this type falls
                    // through to the plain text editor below.
                    var newSetting = new Setting1 { Type = selSetting.Type };
                    newSetting.Value = "15";

                    _updValue = newSetting.Value;
                    isInitialUpdate = true;

                    var proxy = ((App)Application.Current).GetService2Proxy();
                    proxy.UpdateSettingCompleted += service2Proxy_UpdateSettingCompleted;
                    proxy.UpdateSettingAsync(((App)Application.Current).User.SVClientId, ((App)Application.Current).User.Email, newSetting);

                    // Change view to text for now.
                    textBoxValue.Visibility = System.Windows.Visibility.Visible;
                    comboBoxValidValues.Visibility = Visibility.Collapsed;
                    textBoxValue.Text = "15";

                }

                else if (selSetting.Type == "DefaultNotificationLanguage")
                {
                    List<SVModel.TwilioLanguageCodes> codesAndLanguages = ((App)Application.Current).ClientInfo.LanguageCodes;

                    List<string> list = new List<string>();

                    foreach(var cal in codesAndLanguages)
                    {
                        // Each entry reads "summary: code", for example "English: en-US";
                        // btnUpdate_Click splits on ':' to get the code back.
                        list.Add(String.Format("{0}: {1}", cal.LanguageSummary, cal.Code));
                    }

                    
                    comboBoxValidValues.ItemsSource = list;

                    textBoxValue.Visibility = System.Windows.Visibility.Collapsed;
                    comboBoxValidValues.Visibility = Visibility.Visible;


                    // A missing value or "N/A" (in any case) is replaced with en-US both locally
                    // and on the server.
                    if (string.IsNullOrEmpty(selSetting.Value) || selSetting.Value.Equals("N/A", StringComparison.OrdinalIgnoreCase))
                    {
                        // Single throws unless exactly one entry contains "en-US"; the outer catch
                        // would then skip the server update.
                        comboBoxValidValues.SelectedItem = list.Where(l => l.Contains("en-US")).Single();

                        var newSetting = new Setting1 { Type = selSetting.Type };
                        newSetting.Value = "en-US";

                        _updValue = newSetting.Value;
                        isInitialUpdate = true;

                        // update the value, obvisously...
                        selSetting.Value = newSetting.Value;

                        var proxy = ((App)Application.Current).GetService2Proxy();
                        proxy.UpdateSettingCompleted += service2Proxy_UpdateSettingCompleted;
                        proxy.UpdateSettingAsync(((App)Application.Current).User.SVClientId, ((App)Application.Current).User.Email, newSetting);

                    }

                    
                    // Picks the one entry whose text contains the stored code; if no entry or more
                    // than one entry matches, Single throws and the outer catch ends the method.
                    comboBoxValidValues.SelectedItem = list.Where(l => l.Contains(selSetting.Value)).Single(); ;

                }



                else
                {
                    // Othervise just change view to text
                    textBoxValue.Visibility = System.Windows.Visibility.Visible;
                    comboBoxValidValues.Visibility = Visibility.Collapsed;
                    // Every other type is edited as free text that shows the stored value as it
                    // is.
                    textBoxValue.Text = selSetting.Value;
                }

                // Reached only when nothing above throws.
                this.Cursor = Cursors.Arrow;
            }
            catch { }

        }

        /// <summary>
        /// Builds a new Setting1 of the selected Type with a value taken from the editor that type
        /// uses, checks that value, and sends it. isInitialUpdate is left as it is, so a success
        /// message follows unless an automatic default write is still waiting.
        /// </summary>
        private void btnUpdate_Click(object sender, RoutedEventArgs e)
        {

            // Checked again here so that no request is sent even if the editors were enabled by
            // some other path.
            if (_unEditableLinks.Any(a => string.Equals(a, "Settings", StringComparison.InvariantCultureIgnoreCase)))
            {
                MessageBox.Show("You don't have permission to update Settings");
                return;
            }


            var selSetting = (Setting1)comboBoxSettings.SelectedItem;

            var newSetting = new Setting1 { Type = selSetting.Type };

            if (selSetting.Type == "PickupTimeCalcMode" || selSetting.Type == "ProximityAlertsTriggerETAorSPUT")
            {
                try
                {
                    // With no item selected, SelectedItem is null and ToString throws, which shows
                    // the prompt.
                    newSetting.Value = comboBoxValidValues.SelectedItem.ToString();
                }
                catch
                {
                    MessageBox.Show("Select a value from the value combo box.");
                    return;
                }
            }

            else if (selSetting.Type == "DefaultNotificationLanguage")
            {
                try
                {
                    // "English: en-US" splits into "English" and " en-US", and the trim gives
                    // "en-US"; text with no ':' throws on parse[1] and shows the prompt.
                    var parse = comboBoxValidValues.SelectedItem.ToString().Split(':');
                    newSetting.Value = parse[1].Trim();
                }
                catch
                {
                    MessageBox.Show("Select a value from the value combo box.");
                    return;
                }
            }

            else if (selSetting.Type == "ProximityAlertsMinutesBeforeETA")
            {
                int digitsOnly;
                // When parsing fails, digitsOnly is 0 and the value is rejected below.
                Int32.TryParse(textBoxValue.Text, out digitsOnly);

                // Positive numbers are range-checked; zero, negatives and non-numeric text are
                // rejected. For example, 3 and 101 are rejected and 15 is accepted.
                if (digitsOnly > 0)
                {
                    if (digitsOnly < 5 || digitsOnly > 100)
                    {
                        MessageBox.Show("The allowed time is between 5 and 100 minutes.");
                        return;
                    }

                    // The text is stored as typed, not the parsed number.
                    newSetting.Value = textBoxValue.Text;
                }
                else
                {
                    MessageBox.Show("The allowed time is between 5 and 100 minutes.");
                    return;
                }

            }

            else
            {
                // Free-text settings are sent without any check.
                newSetting.Value = textBoxValue.Text;
            }

            _updValue = newSetting.Value;

            var proxy = ((App)Application.Current).GetService2Proxy();
            proxy.UpdateSettingCompleted += service2Proxy_UpdateSettingCompleted;
            // A completion handler is attached on each request, before the call is sent.
            proxy.UpdateSettingAsync(((App)Application.Current).User.SVClientId, ((App)Application.Current).User.Email, newSetting);
        }


        /// <summary>
        /// Reports a service error or a false result. On success it writes _updValue into the combo
        /// box's current selection and shows a message only for updates the user made. The settings
        /// list is reloaded in all three cases.
        /// </summary>
        void service2Proxy_UpdateSettingCompleted(object sender, UpdateSettingCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message);
            }
            else if(!e.Result)
            {
                // The failure text comes from the service's reply.
                MessageBox.Show(e.errorMsg);
            }
            else
            {
               ((Setting1)comboBoxSettings.SelectedItem).Value = _updValue;

                // isInitialUpdate is cleared only on a successful completion; after an error it
                // stays set, and the next successful update also shows no message.
                if (!isInitialUpdate) 
                {
                    MessageBox.Show("Setting updated successfully!");
                    
                }
                else
                {
                    isInitialUpdate = false;
                }                   
            }

            GetSettings();
        }

        /// <summary>
        /// Asks the service again for the client's settings and shows the wait cursor until
        /// myProxy_GetSettings1Completed sets it back.
        /// </summary>
        void GetSettings()
        {
            var proxy = ((App)Application.Current).GetService2Proxy();
            proxy.GetSettings1Completed += new EventHandler<GetSettings1CompletedEventArgs>(myProxy_GetSettings1Completed);
            proxy.GetSettings1Async(((App)Application.Current).User.SVClientId);
            this.Cursor = Cursors.Wait;
        }

        void myProxy_GetSettings1Completed(object sender, GetSettings1CompletedEventArgs e)
        {
            ((App)Application.Current).Settings = e.Result;
            this.Cursor = Cursors.Arrow;
        }


        private void btnSettingsHistory_Click(object sender, RoutedEventArgs e)
        {
            ShowSettingHistory();
        }

        private void ShowSettingHistory()
        {

            
            // Opens the change-log window for the Settings table; ShowDialog blocks until the user
            // closes it.
            var Dlg = new CymeVel.PopupWindows.ChangesChildWindow()
            {
                HeaderText = "Settings History ",
                ObjectId = 0,
                Table = SVModel.ChangeLog.ETableName.Settings
            };
            Dlg.ShowDialog();
        }

        private void labelSettingHistory_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Hand cursor and underline make the label look like a link while the mouse is over
            // it.
            this.Cursor = System.Windows.Input.Cursors.Hand;
            ((TextBlock)sender).TextDecorations = TextDecorations.Underline;
        }

        private void lableSettingHistory_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Arrow;
            ((TextBlock)sender).TextDecorations = null;
        }

        private void labelSettingHistory_Click(object sender, MouseButtonEventArgs e)
        {
            ShowSettingHistory();
        }

        private void btnSettingsHistory_MouseEnter(object sender, MouseEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Hand;
        }

        private void btnSettingsHistory_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Arrow;
        }
    }
}
