/*
 * Lets the user match a brokerage vehicle to one of the known vehicles, either by picking an
 * existing vehicle or by entering a new one. The result is left in the VehicleMergeModel that the
 * caller supplies as DataContext. Loading fills the list with the model's vehicles and pre-fills
 * the new-vehicle fields from the brokerage vehicle. Selecting a list entry writes it into
 * MatchedVehicle straight away, while the new-vehicle tab builds and stores a vehicle only after
 * all field checks pass. Save then closes the dialog with a true result in either case.
 */
using CymeVel.Model;
using SchAlgoLib.Model;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace CymeVel.PopupWindows
{
    public partial class VehicleMergeWindow : Window
    {
        VehicleMergeModel _mergeModel;
        bool _addNew = false;

        // Class Constructor.

        public VehicleMergeWindow()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            _mergeModel = this.DataContext as VehicleMergeModel;
            Title = "Merge " + _mergeModel.Brokerage + " Vehicle";
            lstVehicles.ItemsSource = new ListCollectionView(_mergeModel.Vehicles.ToList());
            // The list starts with no selection, so MatchedVehicle keeps its incoming value until
            // the user picks an entry.
            lstVehicles.SelectedIndex = -1;

            // Preselecting the first capacity type gives the later SelectedItem cast an entry to
            // read.
            cboNewCapacity.ItemsSource = ((App)Application.Current).CapacityTypeList;
            cboNewCapacity.DisplayMemberPath = "CapacityType";
            cboNewCapacity.SelectedIndex = 0;

            txtNewYear.Text = _mergeModel.BrokerageVehicle.Year;
            txtNewMake.Text = _mergeModel.BrokerageVehicle.Make;
            txtNewModel.Text = _mergeModel.BrokerageVehicle.Model;
            txtNewName.Text = _mergeModel.BrokerageVehicle.Name;
            txtNewColor.Text = _mergeModel.BrokerageVehicle.Color;
            txtNewLicensePlate.Text = _mergeModel.BrokerageVehicle.LicensePlate;
        }

        private void LstVehicles_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var listView = (ListView)sender;
            if (listView.SelectedIndex > -1)
            {
                var selectedVehicle = (GalbevanVehicle)listView.SelectedItem;
                _mergeModel.MatchedVehicle = selectedVehicle;
            }
        }

        private void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            TabItem selTab = tabAction.SelectedItem as TabItem;

            if (selTab.Name.Equals("tiNew"))
            {
                // All checks run before returning, so every failing field shows its message at
                // once.
                var hasError = false;

                lblModelError.Content = "";
                lblMakeError.Content = "";
                lblMDCLoginError.Content = "";
                lblNameError.Content = "";
                lblYearError.Content = "";

                var capacityType = ((NCapcityType)cboNewCapacity.SelectedItem).CapacityType;
                var licensePlate = txtNewLicensePlate.Text.Trim();
                var login = txtNewMDCLogin.Text.Trim();
                var name = txtNewName.Text.Trim();
                var make = txtNewMake.Text.Trim();
                var model = txtNewModel.Text.Trim();
                var color = txtNewColor.Text.Trim();
                var year = txtNewYear.Text.Trim();

                // Logins are compared trimmed and ignoring case, so " Van1 " clashes with an
                // existing "VAN1". An empty login that also matches an existing one ends with the
                // "required" message, because that label is assigned last.
                if(_mergeModel.Vehicles.Any(t => t.MDCLogin.Trim().Equals(login, System.StringComparison.CurrentCultureIgnoreCase)))
                {
                    lblMDCLoginError.Content = "Smartphone login already in use.";
                    hasError = true;
                }
                if (string.IsNullOrEmpty(login))
                {
                    lblMDCLoginError.Content = "Smartphone login is required.";
                    hasError = true;
                }
                if (string.IsNullOrEmpty(name))
                {
                    lblNameError.Content = "Vehicle name is required.";
                    hasError = true;
                }
                if (string.IsNullOrEmpty(make))
                {
                    lblMakeError.Content = "Make is required.";
                    hasError = true;
                }
                if (string.IsNullOrEmpty(model))
                {
                    lblModelError.Content = "Model is required.";
                    hasError = true;
                }
                
                // Year is optional. When given, it must be exactly four digits, so "2020" passes
                // while "20" or "2020a" fails, which lets int.Parse below succeed.
                if (!string.IsNullOrEmpty(year) && !Regex.IsMatch(year, @"^[0-9]{4}$"))
                {
                    lblYearError.Content = "Invalid Year. Expected Format: 2020";
                    hasError = true;
                }

                if (hasError) { return; }

                _mergeModel.MatchedVehicle = new GalbevanVehicle
                {
                    CapacityType = capacityType,
                    Color = color,
                    LicensePlate = licensePlate,
                    Make = make,
                    MDCLogin = login,
                    Model = model,
                    Name = name,
                    Year = string.IsNullOrEmpty(year) ? (int?)null : int.Parse(year)
                };

                DialogResult = true;
            }
            else if (selTab.Name.Equals("tiExisting"))
            {
                // The selection handler already stored the chosen vehicle in MatchedVehicle, so
                // only the existence of a selection needs checking here.
                if (lstVehicles.SelectedIndex < 0) { return; }

                DialogResult = true;
            }
        }
    }
}
