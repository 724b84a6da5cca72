using CymeVel.Model;
using CymeVel.Tools.LogisticareAPI;
using SVModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace CymeVel.User_Controls
{
    /// <summary>
    /// Cancel or turn back (reroute) a trip of a funding source whose brokerage takes its cancel
    /// and reroute reasons from the start-up data; the request goes through the service's
    /// CancelCirculationTrips. Same events as LogisticareTurnbackUserControl: each passes only
    /// this control, listeners read the trip from DataContext and a broker message from
    /// RerouteErrorMsg.
    /// </summary>
    public partial class TurnbackUserControl : UserControl
    {
        public delegate void RerouteSuccess(object sender);
        public delegate void RerouteCancel(object sender);
        public delegate void RerouteFailure(object sender);
        public delegate void CancelSuccess(object sender);
        public delegate void CancelFailure(object sender);
        public delegate void Back(object sender);

        public event RerouteSuccess OnRerouteSuccess;
        public event RerouteCancel OnRerouteCancel;
        public event RerouteFailure OnRerouteFailure;
        public event CancelSuccess OnCancelSuccess;
        public event CancelFailure OnCancelFailure;
        public event Back OnBack;

        public string RerouteErrorMsg { get; set; }

        /// <summary>
        /// The rider's other trip that day; its authorization number goes with the request.
        /// </summary>
        public SchTrip OtherTrip { get; set; }

        /// <summary>
        /// The trip's funding source; its brokerage picks the reasons. Set before InitAsync.
        /// </summary>
        public FundingSource FundingSource { get; set; }

        private List<KeyValuePair<int, string>> _rerouteReasons = new List<KeyValuePair<int, string>>();
        private List<KeyValuePair<int, string>> _cancelReasons = new List<KeyValuePair<int, string>>();

        public TurnbackUserControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds the reason lists of the funding source's brokerage from the reasons loaded at
        /// start-up. A reason whose ReasonType names a reroute is a reroute reason, any other a
        /// cancel reason; each is numbered from 1 in its list.
        /// </summary>
        public Task InitAsync()
        {
            var all = ((App)Application.Current).BrokerageCancelAndRerouteReasons ?? new List<BrokerageCancelAndRerouteReasons>();
            var reasons = all.Where(x => FundingSource != null && x.Brokerage == FundingSource.Brokerage).ToList();
            var reroute = reasons.Where(x => x.ReasonType != null && x.ReasonType.IndexOf("reroute", StringComparison.OrdinalIgnoreCase) >= 0).ToList();
            _rerouteReasons = reroute.Select((x, i) => new KeyValuePair<int, string>(i + 1, x.Reason)).ToList();
            _cancelReasons = reasons.Except(reroute).Select((x, i) => new KeyValuePair<int, string>(i + 1, x.Reason)).ToList();
            return Task.FromResult(0);
        }

        /// <summary>
        /// Resets the panel for the trip in DataContext. Run InitAsync first.
        /// </summary>
        public void InitUI()
        {
            listBoxRerouteReason.ItemsSource = _rerouteReasons;
            listBoxCancelReason.ItemsSource = _cancelReasons;
            listBoxRerouteReason.SelectedItem = null;
            listBoxCancelReason.SelectedItem = null;
            RerouteErrorMsg = string.Empty;
            btnCancelOk.IsEnabled = false;
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            SchTrip trip = (SchTrip)DataContext;
            string otherAuthNum = OtherTrip == null ? string.Empty : OtherTrip.AuthorizationNumber;
            string returnMsg;

            if (listBoxRerouteReason.SelectedItem != null)
            {
                if (LogisticareAPITool.CancelCirculationTrip(trip, otherAuthNum, (KeyValuePair<int, string>)listBoxRerouteReason.SelectedItem, false, out returnMsg))
                {
                    OnRerouteSuccess?.Invoke(this);
                }
                else
                {
                    RerouteErrorMsg = returnMsg;
                    OnRerouteFailure?.Invoke(this);
                }
            }
            else if (listBoxCancelReason.SelectedItem != null)
            {
                if (LogisticareAPITool.CancelCirculationTrip(trip, otherAuthNum, (KeyValuePair<int, string>)listBoxCancelReason.SelectedItem, true, out returnMsg))
                {
                    OnCancelSuccess?.Invoke(this);
                }
                else
                {
                    RerouteErrorMsg = returnMsg;
                    OnCancelFailure?.Invoke(this);
                }
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            OnRerouteCancel?.Invoke(this);
        }

        private void btnBack_Click(object sender, RoutedEventArgs e)
        {
            OnBack?.Invoke(this);
        }

        // A reason is chosen from one list at a time.
        private void listBoxRerouteReason_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (listBoxRerouteReason.SelectedItem != null)
                listBoxCancelReason.SelectedItem = null;
            btnCancelOk.IsEnabled = listBoxRerouteReason.SelectedItem != null || listBoxCancelReason.SelectedItem != null;
        }

        private void listBoxCancelReason_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (listBoxCancelReason.SelectedItem != null)
                listBoxRerouteReason.SelectedItem = null;
            btnCancelOk.IsEnabled = listBoxRerouteReason.SelectedItem != null || listBoxCancelReason.SelectedItem != null;
        }
    }
}
