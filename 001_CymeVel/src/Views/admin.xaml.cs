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
            // The onboarding import matches imported staff against the client's employees.
            onBoardUserControl._curEmpList = ((App)Application.Current).EmployeeList.ToList();
        }

        private void onBoardUserControl_OnCancelClick(object sender)
        {
            onBoardUserControl.Clear();
        }
    }
}
