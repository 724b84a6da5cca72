/*
 * Lets the user match a brokerage driver to an employee, either by picking an existing one or by
 * entering a new one. A DriverMergeModel must be set as DataContext before Loaded, which prefills
 * the new-employee fields from its BrokerageDriver. Save acts on the selected tab. The new tab
 * validates the form and stores a built employee in MatchedEmployee, while the existing tab relies
 * on the list handler having set MatchedEmployee already. Each path sets DialogResult true only
 * when its checks pass.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using CymeVel.Model;
using System.Text.RegularExpressions;
using System.Windows.Data;
using System.Data;

namespace CymeVel.PopupWindows
{
    public partial class DriverMergeWindow : Window
    {
        private DriverMergeModel _mergeModel;
        private bool _addNew;

        public DriverMergeWindow()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            _mergeModel = DataContext as DriverMergeModel;
            this.Title = "Merge " + _mergeModel.Brokerage + " Driver";
            // The list views a copy of Employees, and no row starts selected, so Save on the
            // existing tab does nothing until the user picks one.
            lstEmployees.ItemsSource = new ListCollectionView(_mergeModel.Employees.ToList());
            lstEmployees.SelectedIndex = -1;
            // DriverName is split on spaces: "Ann Marie Lee" gives "Ann" here and "Marie" for the
            // middle name; a missing token leaves the box empty.
            txtNewEmpFirstName.Text = _mergeModel.BrokerageDriver?.DriverName.Split(' ').FirstOrDefault();
            txtNewEmpMiddleName.Text = _mergeModel.BrokerageDriver?.DriverName.Split(' ').ElementAtOrDefault(1);
            txtNewEmpLastName.Text = _mergeModel.BrokerageDriver?.DriverName.Split(' ').ElementAtOrDefault(1);
            txtNewEmpLicense.Text = _mergeModel.BrokerageDriver?.License;
            // The driver's email fills both login and email.
            txtNewEmpLogin.Text = _mergeModel.BrokerageDriver?.Email;
            txtNewEmpEmail.Text = _mergeModel.BrokerageDriver?.Email;
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            var selection = tabAction.SelectedItem as TabItem;

            if(selection.Name.Equals("tiNew"))
            {
                bool hasErrors = false;
                // Error labels are cleared first so earlier messages don't linger; every check
                // then runs, so all errors show together.
                lblLoginError.Content = "";
                lblEmailError.Content = "";
                lblFirstNameError.Content = "";
                lblLastNameError.Content = "";

                string firstName = txtNewEmpFirstName.Text.Trim();
                string middleName = txtNewEmpMiddleName.Text.Trim();
                string lastName = txtNewEmpLastName.Text.Trim();
                string license = txtNewEmpLicense.Text.Trim();
                string login = txtNewEmpLogin.Text.Trim();
                string email = txtNewEmpEmail.Text.Trim();

                // Logins are compared trimmed and case-insensitively, so "jdoe" clashes with an
                // existing "JDoe ".
                if (_mergeModel.Employees.Any(t => t.Login.Trim().Equals(login, StringComparison.InvariantCultureIgnoreCase)))
                {
                    lblLoginError.Content = "Login already in use.";
                    hasErrors = true;
                }

                if (string.IsNullOrEmpty(email))
                {
                    lblEmailError.Content = "Email is Required";
                    hasErrors = true;
                }
                else
                {
                    // regex to validate email format
                    if (!Regex.IsMatch(email, @"[^@]+@[^\.]+\..+"))
                    {
                        lblEmailError.Content = "Invalid Email";
                        hasErrors = true;
                    }
                }

                if (string.IsNullOrEmpty(firstName))
                {
                    lblFirstNameError.Content = "First Name is Required.";
                    hasErrors = true;
                }

                if (string.IsNullOrEmpty(lastName))
                {
                    lblLastNameError.Content = "Last Name is Required.";
                    hasErrors = true;
                }

                if (hasErrors)
                    return;

                // A new employee is always marked as a service tech.
                _mergeModel.MatchedEmployee = new GalbevanEmployee
                {
                    Email = email,
                    FirstName = firstName,
                    MiddleName = middleName,
                    LastName = lastName,
                    IsServiceTech = true,
                    License = license,
                    Login = login
                };
                this.DialogResult = true;
            }
           else  if (selection.Name.Equals("tiExisting"))
            {
                if (lstEmployees.SelectedIndex >= 0)
                {
                    this.DialogResult = true;
                }
            }
        }

        /// <summary>
        /// Keeps MatchedEmployee in step with the list; a later Save on the new tab replaces it.
        /// </summary>
        private void LstEmployees_Selected(object sender, RoutedEventArgs e)
        {
            var lstView = (ListView)sender;
            if (lstView.SelectedIndex > -1)
            {
                var emp = (GalbevanEmployee)lstView.SelectedItem;
                _mergeModel.MatchedEmployee = emp;
            }
        }
    }
}
