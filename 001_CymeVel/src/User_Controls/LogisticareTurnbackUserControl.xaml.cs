/*
 * Lets the user pick either a reroute reason or a cancel reason for the SchTrip bound as
 * DataContext, then reports the outcome to the hosting code through events instead of return
 * values. InitAsync fills the shared reason lists on App.Current once an auth token exists. InitUI
 * should run after InitAsync and after DataContext is set, since it binds those lists and casts
 * DataContext to SchTrip. The two selection handlers keep reasonCode and cancelReasonCode mutually
 * exclusive, so btnOk_Click acts on whichever is nonzero: it calls LogisticareAPITool for most
 * clients, and for client id 53 it only raises the success event. A trip with a run name can
 * instead be unscheduled through the service proxy.
 */
using CymeVel.Model;
using CymeVel.Model.LogisticareAPI;
using CymeVel.SVServiceReference;
using CymeVel.Tools.LogisticareAPI;
using CymeVel.User_Controls;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace CymeVel.User_Controls
{
    /// <summary>
    /// Interaction logic for LogisticareTurnbackUserControl.xaml
    /// </summary>
    public partial class LogisticareTurnbackUserControl : UserControl
    {
        /// <summary>
        /// Each delegate carries only the sender; the handler reads details such as RerouteErrorMsg
        /// or OtherTrip from the control itself.
        /// </summary>
        public delegate void RerouteSuccess(object sender);
        public delegate void RerouteCancel(object sender);
        public delegate void RerouteFailure(object sender);
        public delegate void CancelSuccess(object sender);
        public delegate void CancelFailure(object sender);
        public delegate void Back(object sender);
        public delegate void Unschedule(object sender);

        public event RerouteSuccess OnRerouteSuccess;
        public event RerouteCancel OnRerouteCancel;
        public event RerouteFailure OnRerouteFailure;
        public event CancelSuccess OnCancelSuccess;
        public event CancelFailure OnCancelFailure;
        public event Back OnBack;
        public event Unschedule OnUnschedule;

        /// <summary>
        /// Holds the message returned by a failed reroute or cancel call and is read after either
        /// failure event; InitUI resets it to empty.
        /// </summary>
        public string RerouteErrorMsg { get; set; }

        /// <summary>
        /// Optional second trip whose authorization number is sent along with a reroute or cancel;
        /// when it is null, an empty string is sent.
        /// </summary>
        public SchTrip OtherTrip { get; set; }

        public LogisticareTurnbackUserControl()
        {
            InitializeComponent();

            Loaded += LogisticareTurnbackUserControl_Loaded;
        }

        private void LogisticareTurnbackUserControl_Loaded(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Resets the control for a new use, with no reason selected and OK disabled, so it can be
        /// called each time the control is shown.
        /// </summary>
        public void InitUI()
        {
            // Lists loaded by InitAsync take precedence; the fixed lists apply only when nothing
            // was loaded and the client id is 53, otherwise ItemsSource keeps whatever it held
            // before.
            if (App.Current.LogisticareRerouteReasons != null)
            {
                listBoxRerouteReason.ItemsSource = App.Current.LogisticareRerouteReasons.RerouteReasons;
            }
            else if (App.Current.User.SVClientId == 53)
            {
                List<RerouteReason> reasons = new List<RerouteReason>();
                reasons.Add(new RerouteReason { Description ="No capacity", ReasonCode = 1 });
                reasons.Add(new RerouteReason { Description ="Outside service area", ReasonCode = 2 });
                reasons.Add(new RerouteReason { Description ="Etc.", ReasonCode = 2 });
                listBoxRerouteReason.ItemsSource = reasons;
            }

            if (App.Current.LogisticareCancelReasons != null)
            {
                listBoxCancelReason.ItemsSource = App.Current.LogisticareCancelReasons.CancellationReasons;
            }
            else if (App.Current.User.SVClientId == 53)
            {
                List<CancelReasons> reasons = new List<CancelReasons>();
                reasons.Add(new CancelReasons { Description = "Not home", ReasonCode = 1, ShortHand="303" });
                reasons.Add(new CancelReasons { Description = "Patient died", ReasonCode = 1, ShortHand = "303" });
                reasons.Add(new CancelReasons { Description = "Wrong address", ReasonCode = 1, ShortHand = "303" });
                listBoxCancelReason.ItemsSource = reasons;
            }

            RerouteErrorMsg = string.Empty;

            // With both codes at zero, btnOk_Click does nothing until a new selection sets one of
            // them.
            cancelReasonCode = 0;
            reasonCode = 0;

            btnCancelOk.IsEnabled = false;

            // Clearing the selections raises SelectionChanged, and those handlers disable OK and
            // empty the text box.
            listBoxRerouteReason.SelectedItem = null;
            listBoxCancelReason.SelectedItem = null;
            tbRerouteReason.Text = string.Empty;

            // A nonempty RunName shows the unschedule button and disables btnCancelCancel;
            // UnschTripProxy_UnscheduleTrips1Completed reverses both after a successful
            // unschedule.
            if (!string.IsNullOrEmpty(((SchTrip)DataContext).RunName))
            {
                btnUnschTrip.Visibility = Visibility.Visible;
                btnCancelCancel.IsEnabled = false;
            }
            else
            {
                btnUnschTrip.Visibility = Visibility.Hidden;
                btnCancelCancel.IsEnabled = true;
            }
        }
        /// <summary>
        /// The nonzero code picks the action: after choosing a reroute reason with code 2,
        /// reasonCode is 2 and cancelReasonCode is 0, so RerouteTrip is called. The handler waits
        /// for the call's bool result before raising the matching event.
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            SchTrip trip = (SchTrip)DataContext;
            string returnMsg = string.Empty;

            if (App.Current.User.SVClientId != 53)
            {
                if (reasonCode != 0)
                {
                    string otherAuthNum = OtherTrip == null ? string.Empty : OtherTrip.AuthorizationNumber;

                    if (LogisticareAPITool.RerouteTrip(trip.AuthorizationNumber, otherAuthNum, reasonCode, trip.ServiceDate, out returnMsg))
                    {
                        OnRerouteSuccess?.Invoke(this);
                    }
                    else
                    {
                        RerouteErrorMsg = returnMsg;
                        OnRerouteFailure?.Invoke(this);
                    }
                }
                else if (cancelReasonCode != 0)
                {

                    string otherAuthNum = OtherTrip == null ? string.Empty : OtherTrip.AuthorizationNumber;

                    if (LogisticareAPITool.CancelTrip(trip.AuthorizationNumber, otherAuthNum, cancelReasonCode, trip.ServiceDate, out returnMsg))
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
            else
            {
                // For client id 53 no API call is made, and the success event for the selected
                // kind is raised directly.
                if (reasonCode != 0)
                {
                    OnRerouteSuccess?.Invoke(this);
                }
                else if (cancelReasonCode != 0)
                {
                    OnCancelSuccess?.Invoke(this);
                }
            }

          
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            OnRerouteCancel?.Invoke(this);
        }

        /// <summary>
        /// Each field holds the code of the selected reason, and zero means nothing of that kind is
        /// selected. Only the selection handlers set them, and InitUI clears them.
        /// </summary>
        private int reasonCode = 0;
        private int cancelReasonCode = 0;

        private void listBoxRerouteReason_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Clearing the other list runs its handler with a null selection, which disables OK
            // and empties the text but leaves the codes alone. Because that happens first, the
            // enable on the next line and the codes set below take effect.
            if (listBoxRerouteReason.SelectedItem != null) listBoxCancelReason.SelectedItem = null;
            btnCancelOk.IsEnabled = listBoxRerouteReason.SelectedItem != null;

            RerouteReason reason = (RerouteReason)listBoxRerouteReason.SelectedItem;

            if (reason != null)
            {
                cancelReasonCode = 0;
                reasonCode = reason.ReasonCode;
            }

            // A single text box shows the description for whichever list last had a selection.
            tbRerouteReason.Text = reason != null ? reason.Description : string.Empty;
        }

        private void listBoxCancelReason_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Mirrors the reroute handler, so only one of the two codes is ever nonzero after a
            // selection.
            if (listBoxCancelReason.SelectedItem != null) listBoxRerouteReason.SelectedItem = null;
            btnCancelOk.IsEnabled = listBoxCancelReason.SelectedItem != null;

            CancelReasons reason = (CancelReasons)listBoxCancelReason.SelectedItem;

            if (reason != null)
            {
                reasonCode = 0;
                cancelReasonCode = reason.ReasonCode;
            }

            tbRerouteReason.Text = reason != null ? reason.Description : string.Empty;
        }

        /// <summary>
        /// Fetches each reason list at most once per application run, and only once an auth token
        /// exists; without a token the lists stay null and InitUI uses its fallback. Await it
        /// before calling InitUI so the fetched lists are bound.
        /// </summary>
        public async Task InitAsync()
        {
            if (App.Current.LogisticareRerouteReasons == null && App.Current.LogisticCareAuthToken != null)
            {
                App.Current.LogisticareRerouteReasons = await LogisticareAPITool.GetRerouteReasons();
            }
            if (App.Current.LogisticareCancelReasons == null && App.Current.LogisticCareAuthToken != null)
            {
                App.Current.LogisticareCancelReasons = await LogisticareAPITool.GetCancellationReasons();
            }
        }

        /// <summary>
        /// Hover styling makes the text block look like a link; its button-up handler also raises
        /// OnBack.
        /// </summary>
        private void TextBlock_MouseEnter(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Hand;
            ((TextBlock)sender).TextDecorations = TextDecorations.Underline;
        }

        private void TextBlock_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            ((TextBlock)sender).TextDecorations = null;
        }

        private void TextBlock_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            ((TextBlock)sender).TextDecorations = null;
            OnBack?.Invoke(this);
        }

        private void btnBack_MouseEnter(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Hand;
            txtBlockBack.TextDecorations = TextDecorations.Underline;
        }

        private void btnBack_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            txtBlockBack.TextDecorations = null;
        }

        /// <summary>
        /// Gives the same result as clicking the text-block link: the hover styling is cleared and
        /// OnBack is raised.
        /// </summary>
        private void btnBack_Click(object sender, RoutedEventArgs e)
        {

            this.Cursor = Cursors.Arrow;
            txtBlockBack.TextDecorations = null;
            OnBack?.Invoke(this);
        }

        private void btnUnschTrip_Click(object sender, RoutedEventArgs e)
        {

            SchTrip trip = (SchTrip)DataContext;
          
            // The service takes a collection of trip ids, so the single trip is wrapped in one.
            ObservableCollection<Guid> tripIds = new ObservableCollection<Guid>();
            tripIds.Add(trip.TripGUID);

            var proxy = App.Current.GetSVServiceClient();
            // The completion handler is attached before the async call so it cannot miss the
            // result.
            proxy.UnscheduleTrips1Completed += UnschTripProxy_UnscheduleTrips1Completed;
            proxy.UnscheduleTrips1Async(App.Current.WCFToken, App.Current.User.SVClientId, tripIds, 0, App.Current.User.Email);

            // The wait cursor stays until the completion handler restores the arrow.
            this.Cursor = Cursors.Wait;
        }

        private void UnschTripProxy_UnscheduleTrips1Completed(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            this.Cursor = Cursors.Arrow;
            // On an error or a cancellation only the cursor is reset; the unschedule button stays
            // visible so the user can try again.
            if (e.Error != null || e.Cancelled) return;

            btnUnschTrip.Visibility = Visibility.Hidden;
            btnCancelCancel.IsEnabled = true;
          
            OnUnschedule?.Invoke(this);
        }
    }
}
