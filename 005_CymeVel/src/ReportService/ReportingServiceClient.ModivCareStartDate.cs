/*
 * Implements the event-based asynchronous call for GetModivCareStartDate on the WCF client.
 * GetModivCareStartDateAsync hands cached delegates to ClientBase.InvokeAsync, which runs the
 * begin delegate, then OnEndGetModivCareStartDate to collect the DateTime, then posts
 * OnGetModivCareStartDateCompleted to raise the completed event.
 */
using SchAlgoLib.Model;
using System;
using System.ServiceModel;

namespace CymeVel.ReportService
{
    public partial class ReportingServiceClient : System.ServiceModel.ClientBase<CymeVel.ReportService.IReportingService>, CymeVel.ReportService.IReportingService
    {
        private object[] OnEndGetModivCareStartDate(System.IAsyncResult result)
        {
            // The single-element array returned here becomes e.Results in the completion callback.
            System.DateTime retVal = this.EndGetModivCareStartDate(result);
            return new object[] {
                    retVal};
        }

        private void OnGetModivCareStartDateCompleted(object state)
        {
            // The result is only delivered when a handler is subscribed; otherwise it is dropped.
            if ((this.GetModivCareStartDateCompleted != null))
            {
                System.ServiceModel.ClientBase<CymeVel.ReportService.IReportingService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<CymeVel.ReportService.IReportingService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetModivCareStartDateCompleted(this, new GetModivCareStartDateCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        public void GetModivCareStartDateAsync(string token, int svClientId)
        {
            // A null userState gives the caller no token to tell concurrent calls apart.
            this.GetModivCareStartDateAsync(token, svClientId, null);
        }

        public void GetModivCareStartDateAsync(string token, int svClientId, object userState)
        {
            // Each delegate is created once on first use and reused by later calls.
            if ((this.onBeginGetModivCareStartDateDelegate == null))
            {
                this.onBeginGetModivCareStartDateDelegate = new System.ServiceModel.ClientBase<IReportingService>.BeginOperationDelegate(this.OnBeginGetModivCareStartDate);
            }
            if ((this.onEndGetModivCareStartDateDelegate == null))
            {
                this.onEndGetModivCareStartDateDelegate = new System.ServiceModel.ClientBase<IReportingService>.EndOperationDelegate(this.OnEndGetModivCareStartDate);
            }
            if ((this.onGetModivCareStartDateCompletedDelegate == null))
            {
                this.onGetModivCareStartDateCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetModivCareStartDateCompleted);
            }
            // This array is the argument list the begin delegate receives, in the order token,
            // then svClientId.
            base.InvokeAsync(this.onBeginGetModivCareStartDateDelegate, new object[] {
                        token,
                        svClientId}, this.onEndGetModivCareStartDateDelegate, this.onGetModivCareStartDateCompletedDelegate, userState);
        }
    }
}
