/*
 * Lets a user act on behalf of another company. On load it asks the service for all SVClients,
 * passing the app's WCFToken, and lists them in the company combo box. Each selection at once
 * replaces App.User with a copy of the current user that carries the chosen client's id and
 * company name. The switch therefore takes effect before OK is pressed, and Cancel does not undo
 * it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using CymeVel.Tools;
using SVModel;

namespace CymeVel.PopupWindows
{
    public partial class SuperUser : Window
    {
        public SuperUser()
        {
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.Loaded += new RoutedEventHandler(SuperUser_Loaded);
            this.Closed += new EventHandler(SuperUser_Closed);
        }

        void SuperUser_Closed(object sender, EventArgs e)
        {
            WindowAnimationTool.UntintWindows();
        }

        void SuperUser_Loaded(object sender, RoutedEventArgs e)
        {
            SVServiceReference.Service1Client client = ((App)Application.Current).GetSVServiceClient();
            client.GetSVClientsCompleted += new EventHandler<SVServiceReference.GetSVClientsCompletedEventArgs>(client_GetSVClientsCompleted);
            client.GetSVClientsAsync(((App)Application.Current).WCFToken);
            WindowAnimationTool.TintWindows();
        }

        void client_GetSVClientsCompleted(object sender, SVServiceReference.GetSVClientsCompletedEventArgs e)
        {
            // Service errors are shown to the user, while a cancelled call just leaves the list
            // empty.
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message);
                return;
            }
            if (e.Cancelled)
                return;
            cboCompany.ItemsSource = e.Result;
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void cboCompany_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The new user keeps the old employee's identity and permissions but points to this
            // client.
            SVModel.SVClient client = (SVModel.SVClient)cboCompany.SelectedItem;
            NEmployee oldUser = ((App)Application.Current).User;
            // A new NEmployee is built rather than the old one being changed. Any property not
            // listed here takes its default value in the replacement, so new NEmployee properties
            // must be added to this list to survive a company switch.
            NEmployee newUser = new NEmployee()
            {
                AllowScheduleEdit = oldUser.AllowScheduleEdit,
                AllowAudibleAlert = oldUser.AllowAudibleAlert,
                Email = oldUser.Email,
                EmployeeId = oldUser.EmployeeId,
                ExcludeLinks = oldUser.ExcludeLinks,
                FirstName = oldUser.FirstName,
                HomeAddress = oldUser.HomeAddress,
                HomePhone = oldUser.HomePhone,
                IsDesignConsultant = oldUser.IsDesignConsultant,
                IsProjectCoordinator = oldUser.IsProjectCoordinator,
                IsProjectManager = oldUser.IsProjectManager,
                IsServiceTech = oldUser.IsServiceTech,
                LastName = oldUser.LastName,
                MiddleName = oldUser.MiddleName,
                MobilePhone = oldUser.MobilePhone,
                NameSummary = oldUser.NameSummary,
                Password = oldUser.Password,
                SVClientId = client.ScheduleViewerClientId,
                SVClientName = client.CompanyName
            };
            ((App)Application.Current).User = newUser;
        }
    }
}
