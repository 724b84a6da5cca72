/*
 * Asks the user how to save a trip whose scheduling details changed: unschedule and save, save and
 * leave it scheduled, or cancel. The answer is left in UserResponse. The caller sets TripToUpdate,
 * PopupTitle and RunId before showing the window. On load, a non-zero RunId starts an asynchronous
 * report-service query asking whether the run is today and pulled out; that answer, or a RunId of
 * zero, decides whether 'Save Without Unschedule' may be used. GetScheduleTripMessage then builds
 * the explanatory text from the trip's event times and service date, enabling or disabling buttons
 * as it goes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using SVModel;

namespace CymeVel.PopupWindows
{
    /// <summary>
    /// Interaction logic for UnschQuestionWindow.xaml
    /// </summary>
    public partial class UnschQuestionWindow : Window
    {
        /// <summary>
        /// Outcome of the dialog; only CancelSave comes with a false DialogResult.
        /// </summary>
        public enum UnschQuestionResponse
        {
            CancelSave,
            UnschAndSave,
            SaveWithoutUnsch
        }

        /// <summary>
        /// The response that the user chose.
        /// </summary>
        public UnschQuestionResponse UserResponse { get; set; }

        /// <summary>
        /// The trip to update when the use makes their choice.
        /// </summary>
        public NSchTrip TripToUpdate { get; internal set; }

        /// <summary>
        /// The title of the window.
        /// </summary>
        public string PopupTitle { get; internal set; }

        /// <summary>
        /// The customer for the message.
        /// </summary>
        public Customer CurCust { get; internal set; }

        /// <summary>
        /// Gets or sets the run Id to use for checking vehicle status for trip save warnings.
        /// If zero, no run status check is made.
        /// </summary>
        public int RunId { get; set; }

        public UnschQuestionWindow()
        {
            Loaded += UnschQuestionWindow_Loaded;
            InitializeComponent();
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
        }

        private void UnschQuestionWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // 'Save Without Unschedule' starts disabled and is enabled only once the run status is
            // known or no check is needed.
            btnSaveWithoutUnsch.IsEnabled = false;
            Title = PopupTitle;
            txtBlockMsg.Text = string.Empty;

            if (this.RunId != 0)
            {
                Cursor = Cursors.Wait;
                var grsProxy = ((App)Application.Current).GetReportServiceClient();
                grsProxy.IsRunTodayAndPulledOutCompleted += GetRunStatusProxy_IsRunTodayAndPulledOutCompleted;
                grsProxy.IsRunTodayAndPulledOutAsync(((App)Application.Current).WCFToken,
                    ((App)Application.Current).User.SVClientId, RunId);
            }
            else
            {
                btnSaveWithoutUnsch.IsEnabled = true;
                txtBlockMsg.Text = GetScheduleTripMessage(false);
            }

        }

        /// <summary>
        /// Builds the message and also adjusts the buttons, so it must run after the caller has set
        /// btnSaveWithoutUnsch. A dry run or any recorded pickup or dropoff time turns 'Save
        /// Without Unschedule' on again, even for a pulled-out run. For example, a trip with only a
        /// pickup arrive time is treated as performed: 'Unschedule And Save' is disabled, the
        /// leave-scheduled option is enabled, and both messages say the trip has been performed.
        /// </summary>
        private string GetScheduleTripMessage(bool isRunTodayAndPulledOut)
        {
            // True when any of the four arrive or perform times is set.
            var tripAlreadyPerformed = (TripToUpdate.PickupEvent.ArriveDateTime.HasValue ||
                                        TripToUpdate.PickupEvent.PerformDateTime.HasValue ||
                                        TripToUpdate.DropoffEvent.ArriveDateTime.HasValue ||
                                        TripToUpdate.DropoffEvent.PerformDateTime.HasValue);

            // True only when both pickup and dropoff have perform times.
            var tripHasBeenPerformed = (TripToUpdate.PickupEvent.PerformDateTime.HasValue &&
                           TripToUpdate.DropoffEvent.PerformDateTime.HasValue);

            if (tripAlreadyPerformed)
            {
                btnUnscheduleAndSave.IsEnabled = false;
            }

            string leaveScheduleMsg = string.Empty;
            if (TripToUpdate.IsDryRun || tripHasBeenPerformed || tripAlreadyPerformed)
            {
                btnSaveWithoutUnsch.IsEnabled = true;
                leaveScheduleMsg = "Clicking 'Save Without Unschedule' leaves the trip scheduled, as it has been performed.";
            }
            else
            {
                leaveScheduleMsg = isRunTodayAndPulledOut ?
                    "Clicking 'Save Without Unschedule' is disabled because it is a trip for today and the driver has pulled out. " :
                    "Clicking 'Save Without Unschedule' leaves the trip scheduled. This may violate scheduling rules. ";
            }

            string unschMsg = "Clicking 'Unschedule And Save' will unschedule the trip before saving.";
            if (tripAlreadyPerformed)
            {
                unschMsg = "Clicking 'Unschedule And Save' is disabled because the trip has been performed. ";
            }

            // A service year of 1900 selects the Master Calendar text, which ignores both the run
            // status and the performed checks.
            if (TripToUpdate.ServiceDate.Year != 1900)
            {
                // DateTime equality includes the time part, so "TODAY" is chosen only when
                // ServiceDate equals DateTime.Today at midnight.
                string whenTripIs = ((TripToUpdate.ServiceDate == DateTime.Today) ? "the trip is scheduled for TODAY " :
                    "the trip is schedule for a future day (" + TripToUpdate.ServiceDate.ToLongDateString() + ") ");

                whenTripIs = whenTripIs + " on run " + TripToUpdate.RunName + ". ";

                return "Scheduling related changes were made, e.g. space type, pickup, dropoff locations or times and "
                    + whenTripIs + Environment.NewLine + Environment.NewLine
                    + leaveScheduleMsg + Environment.NewLine + Environment.NewLine
                    + unschMsg + Environment.NewLine + Environment.NewLine
                    + "Clicking 'Cancel Save' will cancel the request.";
            }

            return "Scheduling related changes were made, e.g. space type, pickup, dropoff locations or times and to a Master Calendar Trip."
                    + Environment.NewLine + Environment.NewLine
                    + "Clicking 'Save Without Unschedule' leaves the future trips scheduled. This may violate scheduling rules. "
                    + Environment.NewLine + Environment.NewLine
                    + "Clicking 'Unschedule And Save' will unschedule the future trip before saving." + Environment.NewLine + Environment.NewLine
                    + "Clicking 'Cancel Save' will cancel the request.";
        }

        void GetRunStatusProxy_IsRunTodayAndPulledOutCompleted(object sender, global::CymeVel.ReportService.IsRunTodayAndPulledOutCompletedEventArgs e)
        {
            Cursor = Cursors.Arrow;
            // When the status could not be read, keep the restrictive choice.
            bool isRunTodayAndPulledOut = e.Error != null || e.Cancelled || e.Result;
            // This is set before the message is built because GetScheduleTripMessage may switch
            // the button back on for performed or dry-run trips.
            btnSaveWithoutUnsch.IsEnabled = !isRunTodayAndPulledOut;
            txtBlockMsg.Text = GetScheduleTripMessage(isRunTodayAndPulledOut);
        }


        private void btnSaveWithoutUnsch_Click(object sender, RoutedEventArgs e)
        {
            UserResponse = UnschQuestionResponse.SaveWithoutUnsch;
            DialogResult = true;
        }

        private void btnUnscheduleAndSave_Click(object sender, RoutedEventArgs e)
        {
            UserResponse = UnschQuestionResponse.UnschAndSave;
            DialogResult = true;
        }

        /// <summary>
        /// Cancel closes with DialogResult false, so ShowDialog returns false while UserResponse
        /// records CancelSave.
        /// </summary>
        private void btnCancelSave_Click(object sender, RoutedEventArgs e)
        {
            UserResponse = UnschQuestionResponse.CancelSave;
            DialogResult = false;
        }
    }
}
