using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace CymeVel.Views
{
    /// <summary>
    /// The Admin tab: billing (funding sources, billing items, trip authorizations, EDI claims and
    /// ride receipts), client settings, notifications, remote access, the client's billing link,
    /// zip code groups and the onboarding import.
    /// </summary>
    public partial class admin : Page
    {
        public admin()
        {
            InitializeComponent();
            // The onboarding import matches imported staff against the client's employees, which
            // the login loads only when ShowDefaultDriver is on; otherwise they are fetched here.
            App app = (App)Application.Current;
            if (app.EmployeeList != null)
                onBoardUserControl._curEmpList = app.EmployeeList.ToList();
            else
            {
                CymeVel.SVServiceReference.Service1Client client = app.GetSVServiceClient();
                client.GetEmployeesQuickCompleted += (s, e) =>
                {
                    if (e.Error == null)
                        onBoardUserControl._curEmpList = e.Result.ToList();
                };
                client.GetEmployeesQuickAsync(app.WCFToken, app.User.SVClientId);
            }
        }

        private void onBoardUserControl_OnCancelClick(object sender)
        {
            onBoardUserControl.Clear();
        }
    }
}
