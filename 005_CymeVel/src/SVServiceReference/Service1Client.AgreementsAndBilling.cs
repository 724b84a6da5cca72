/*
 * Exposes the agreement, pricing, mail, PDF storage, change history, billing and driver no-show
 * reason operations of IService1 in up to three calling styles that share one WCF channel.
 * Synchronous methods and Begin/End pairs forward straight to Channel, so they block, complete and
 * fail exactly as the channel does. Each XxxAsync method creates three delegates on first use,
 * boxes its arguments into an object array and hands everything to ClientBase.InvokeAsync.
 * InvokeAsync then calls OnBeginXxx to unpack the array and start the request, OnEndXxx to finish
 * it and wrap any result, and OnXxxCompleted to raise XxxCompleted. The order of values in each
 * array must match the indexes the matching OnBegin method reads.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ServiceModel;
using System.Threading;
using SVModel;

namespace CymeVel.SVServiceReference
{
    public partial class Service1Client : ClientBase<IService1>, IService1
    {
        #region GetClientAgreements

        /// <summary>
        /// Hidden from default IntelliSense listings; callers normally use
        /// GetClientAgreementsAsync, which reaches this method through OnBeginGetClientAgreements.
        /// It starts the request on the channel and returns at once, and callback runs when the
        /// reply arrives.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public IAsyncResult BeginGetClientAgreements(string token, SVClient client, string agreementName, AsyncCallback callback, object asyncState)
        {
            return Channel.BeginGetClientAgreements(token, client, agreementName, callback, asyncState);
        }

        /// <summary>
        /// Needs the IAsyncResult returned by BeginGetClientAgreements. If called before the reply
        /// arrives it blocks, and it rethrows any fault or communication error from the request.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public Agreements EndGetClientAgreements(IAsyncResult result)
        {
            return Channel.EndGetClientAgreements(result);
        }

        /// <summary>
        /// InvokeAsync passes in the array built by GetClientAgreementsAsync, so index 0 is the
        /// token, 1 the client and 2 the agreement name. Reordering either side makes a cast throw
        /// InvalidCastException, or silently swaps the two strings.
        /// </summary>
        private IAsyncResult OnBeginGetClientAgreements(object[] inValues, AsyncCallback callback, object asyncState)
        {
            string token = (string)inValues[0];
            SVClient client = (SVClient)inValues[1];
            string agreementName = (string)inValues[2];
            return BeginGetClientAgreements(token, client, agreementName, callback, asyncState);
        }

        /// <summary>
        /// Wraps the single Agreements result in a one-element array; InvokeAsync keeps that array
        /// as the Results of the completion args, from which the typed event args are built.
        /// </summary>
        private object[] OnEndGetClientAgreements(IAsyncResult result)
        {
            Agreements retVal = EndGetClientAgreements(result);
            return new object[] { retVal };
        }

        /// <summary>
        /// Runs through the synchronization context captured when GetClientAgreementsAsync was
        /// called, so with a UI context the handlers run on the UI thread. If nothing is
        /// subscribed, the result and any error are dropped without notice.
        /// </summary>
        private void OnGetClientAgreementsCompleted(object state)
        {
            if (GetClientAgreementsCompleted != null)
            {
                // state is the InvokeAsyncCompletedEventArgs built by InvokeAsync; Results is the
                // array from OnEndGetClientAgreements, and Error carries any exception raised
                // while starting or ending the call.
                InvokeAsyncCompletedEventArgs args = (InvokeAsyncCompletedEventArgs)state;
                GetClientAgreementsCompleted(this, new GetClientAgreementsCompletedEventArgs(args.Results, args.Error, args.Cancelled, args.UserState));
            }
        }

        /// <summary>
        /// Overload without user state; the completed event then reports UserState as null.
        /// </summary>
        public void GetClientAgreementsAsync(string token, SVClient client, string agreementName)
        {
            GetClientAgreementsAsync(token, client, agreementName, null);
        }

        public void GetClientAgreementsAsync(string token, SVClient client, string agreementName, object userState)
        {
            // The three delegates are created only on the first call and reused afterwards, so
            // repeated requests do not allocate new delegate instances.
            if (onBeginGetClientAgreementsDelegate == null)
                onBeginGetClientAgreementsDelegate = new BeginOperationDelegate(OnBeginGetClientAgreements);
            if (onEndGetClientAgreementsDelegate == null)
                onEndGetClientAgreementsDelegate = new EndOperationDelegate(OnEndGetClientAgreements);
            if (onGetClientAgreementsCompletedDelegate == null)
                onGetClientAgreementsCompletedDelegate = new SendOrPostCallback(OnGetClientAgreementsCompleted);

            // Returns immediately. The arguments go into the array in the order
            // OnBeginGetClientAgreements reads them, and userState comes back on the completed
            // event so overlapping requests can be told apart.
            InvokeAsync(onBeginGetClientAgreementsDelegate, new object[] { token, client, agreementName }, onEndGetClientAgreementsDelegate, onGetClientAgreementsCompletedDelegate, userState);
        }

        #endregion

        #region AcceptAgreement

        /// <summary>
        /// Blocks the calling thread until the service replies and returns its bool directly;
        /// channel failures surface as exceptions rather than as a false result.
        /// </summary>
        public bool AcceptAgreement(string token, AgreementsSigned signedAgreement)
        {
            return Channel.AcceptAgreement(token, signedAgreement);
        }

        /// <summary>
        /// Starts the accept request without blocking; AcceptAgreementAsync reaches it through
        /// OnBeginAcceptAgreement.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public IAsyncResult BeginAcceptAgreement(string token, AgreementsSigned signedAgreement, AsyncCallback callback, object asyncState)
        {
            return Channel.BeginAcceptAgreement(token, signedAgreement, callback, asyncState);
        }

        /// <summary>
        /// Returns the service's bool for the IAsyncResult from BeginAcceptAgreement and rethrows
        /// any failure of that request.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool EndAcceptAgreement(IAsyncResult result)
        {
            return Channel.EndAcceptAgreement(result);
        }

        /// <summary>
        /// Index 0 is the token and index 1 the signed agreement, matching the array built in
        /// AcceptAgreementAsync.
        /// </summary>
        private IAsyncResult OnBeginAcceptAgreement(object[] inValues, AsyncCallback callback, object asyncState)
        {
            string token = (string)inValues[0];
            AgreementsSigned signedAgreement = (AgreementsSigned)inValues[1];
            return BeginAcceptAgreement(token, signedAgreement, callback, asyncState);
        }

        /// <summary>
        /// The bool is boxed into a one-element array; a true reply, for example, becomes { true }
        /// in the completion args' Results.
        /// </summary>
        private object[] OnEndAcceptAgreement(IAsyncResult result)
        {
            bool retVal = EndAcceptAgreement(result);
            return new object[] { retVal };
        }

        /// <summary>
        /// Raised on the captured synchronization context; with no subscriber the outcome,
        /// including any error, is discarded.
        /// </summary>
        private void OnAcceptAgreementCompleted(object state)
        {
            if (AcceptAgreementCompleted != null)
            {
                InvokeAsyncCompletedEventArgs args = (InvokeAsyncCompletedEventArgs)state;
                AcceptAgreementCompleted(this, new AcceptAgreementCompletedEventArgs(args.Results, args.Error, args.Cancelled, args.UserState));
            }
        }

        public void AcceptAgreementAsync(string token, AgreementsSigned signedAgreement)
        {
            AcceptAgreementAsync(token, signedAgreement, null);
        }

        /// <summary>
        /// userState is passed through unchanged to the AcceptAgreementCompleted event args.
        /// </summary>
        public void AcceptAgreementAsync(string token, AgreementsSigned signedAgreement, object userState)
        {
            if (onBeginAcceptAgreementDelegate == null)
                onBeginAcceptAgreementDelegate = new BeginOperationDelegate(OnBeginAcceptAgreement);
            if (onEndAcceptAgreementDelegate == null)
                onEndAcceptAgreementDelegate = new EndOperationDelegate(OnEndAcceptAgreement);
            if (onAcceptAgreementCompletedDelegate == null)
                onAcceptAgreementCompletedDelegate = new SendOrPostCallback(OnAcceptAgreementCompleted);

            // The array holds the token first and the signed agreement second, matching the
            // indexes read in OnBeginAcceptAgreement.
            InvokeAsync(onBeginAcceptAgreementDelegate, new object[] { token, signedAgreement }, onEndAcceptAgreementDelegate, onAcceptAgreementCompletedDelegate, userState);
        }

        #endregion

        #region UpdatePricingForClient

        /// <summary>
        /// tripCost is a 16-bit short, so values outside -32768 to 32767 must be narrowed by the
        /// caller before this call. The method blocks until the service returns its bool.
        /// </summary>
        public bool UpdatePricingForClient(string token, SVClient client, short tripCost, decimal monthlyMinimum)
        {
            return Channel.UpdatePricingForClient(token, client, tripCost, monthlyMinimum);
        }

        /// <summary>
        /// Starts the pricing update without blocking; UpdatePricingForClientAsync reaches it
        /// through OnBeginUpdatePricingForClient.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public IAsyncResult BeginUpdatePricingForClient(string token, SVClient client, short tripCost, decimal monthlyMinimum, AsyncCallback callback, object asyncState)
        {
            return Channel.BeginUpdatePricingForClient(token, client, tripCost, monthlyMinimum, callback, asyncState);
        }

        /// <summary>
        /// Rethrows any failure of the pricing update and otherwise returns the service's bool.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool EndUpdatePricingForClient(IAsyncResult result)
        {
            return Channel.EndUpdatePricingForClient(result);
        }

        /// <summary>
        /// Reads four values in the order UpdatePricingForClientAsync boxed them: token, client,
        /// trip cost, monthly minimum.
        /// </summary>
        private IAsyncResult OnBeginUpdatePricingForClient(object[] inValues, AsyncCallback callback, object asyncState)
        {
            string token = (string)inValues[0];
            SVClient client = (SVClient)inValues[1];
            // Unboxing needs the exact boxed type. UpdatePricingForClientAsync boxes its short
            // parameter, so a tripCost of 25 arrives as a boxed short and this cast succeeds,
            // while a boxed int 25 would throw InvalidCastException.
            short tripCost = (short)inValues[2];
            // The same exact-type rule applies: a boxed decimal unboxes here, but a boxed double
            // or int would throw.
            decimal monthlyMinimum = (decimal)inValues[3];
            return BeginUpdatePricingForClient(token, client, tripCost, monthlyMinimum, callback, asyncState);
        }

        /// <summary>
        /// The bool result becomes the single element of the results array.
        /// </summary>
        private object[] OnEndUpdatePricingForClient(IAsyncResult result)
        {
            bool retVal = EndUpdatePricingForClient(result);
            return new object[] { retVal };
        }

        /// <summary>
        /// With no subscriber the bool result and any error are discarded; otherwise the typed args
        /// are built from the stored results.
        /// </summary>
        private void OnUpdatePricingForClientCompleted(object state)
        {
            if (UpdatePricingForClientCompleted != null)
            {
                InvokeAsyncCompletedEventArgs args = (InvokeAsyncCompletedEventArgs)state;
                UpdatePricingForClientCompleted(this, new UpdatePricingForClientCompletedEventArgs(args.Results, args.Error, args.Cancelled, args.UserState));
            }
        }

        public void UpdatePricingForClientAsync(string token, SVClient client, short tripCost, decimal monthlyMinimum)
        {
            UpdatePricingForClientAsync(token, client, tripCost, monthlyMinimum, null);
        }

        /// <summary>
        /// The short and decimal parameters keep their exact types when boxed into the array, which
        /// the unboxing casts in OnBeginUpdatePricingForClient depend on.
        /// </summary>
        public void UpdatePricingForClientAsync(string token, SVClient client, short tripCost, decimal monthlyMinimum, object userState)
        {
            if (onBeginUpdatePricingForClientDelegate == null)
                onBeginUpdatePricingForClientDelegate = new BeginOperationDelegate(OnBeginUpdatePricingForClient);
            if (onEndUpdatePricingForClientDelegate == null)
                onEndUpdatePricingForClientDelegate = new EndOperationDelegate(OnEndUpdatePricingForClient);
            if (onUpdatePricingForClientCompletedDelegate == null)
                onUpdatePricingForClientCompletedDelegate = new SendOrPostCallback(OnUpdatePricingForClientCompleted);

            // Array order is token, client, tripCost, monthlyMinimum and must match indexes 0 to 3
            // in OnBeginUpdatePricingForClient.
            InvokeAsync(onBeginUpdatePricingForClientDelegate, new object[] { token, client, tripCost, monthlyMinimum }, onEndUpdatePricingForClientDelegate, onUpdatePricingForClientCompletedDelegate, userState);
        }

        #endregion

        #region SendMailUsingSendGrid

        /// <summary>
        /// Returns no value; any failure the channel reports surfaces as an exception from this
        /// call.
        /// </summary>
        public void SendMailUsingSendGrid(string token, string recipient, string subject, string message)
        {
            Channel.SendMailUsingSendGrid(token, recipient, subject, message);
        }

        /// <summary>
        /// Starts the mail request on the channel; SendMailUsingSendGridAsync reaches it through
        /// OnBeginSendMailUsingSendGrid.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public IAsyncResult BeginSendMailUsingSendGrid(string token, string recipient, string subject, string message, AsyncCallback callback, object asyncState)
        {
            return Channel.BeginSendMailUsingSendGrid(token, recipient, subject, message, callback, asyncState);
        }

        /// <summary>
        /// Has nothing to return, but still has to be called so that a failed send is rethrown.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void EndSendMailUsingSendGrid(IAsyncResult result)
        {
            Channel.EndSendMailUsingSendGrid(result);
        }

        /// <summary>
        /// Indexes 0 to 3 are all strings, so a reordering in SendMailUsingSendGridAsync would not
        /// throw here; it would silently swap recipient, subject or message.
        /// </summary>
        private IAsyncResult OnBeginSendMailUsingSendGrid(object[] inValues, AsyncCallback callback, object asyncState)
        {
            string token = (string)inValues[0];
            string recipient = (string)inValues[1];
            string subject = (string)inValues[2];
            string message = (string)inValues[3];
            return BeginSendMailUsingSendGrid(token, recipient, subject, message, callback, asyncState);
        }

        /// <summary>
        /// Calling End is still needed so that a failure is raised here and reported through Error.
        /// Null is returned because there is no result to carry.
        /// </summary>
        private object[] OnEndSendMailUsingSendGrid(IAsyncResult result)
        {
            EndSendMailUsingSendGrid(result);
            return null;
        }

        /// <summary>
        /// Uses plain AsyncCompletedEventArgs because the operation has no result; handlers can
        /// only check Error, Cancelled and UserState.
        /// </summary>
        private void OnSendMailUsingSendGridCompleted(object state)
        {
            if (SendMailUsingSendGridCompleted != null)
            {
                InvokeAsyncCompletedEventArgs args = (InvokeAsyncCompletedEventArgs)state;
                SendMailUsingSendGridCompleted(this, new AsyncCompletedEventArgs(args.Error, args.Cancelled, args.UserState));
            }
        }

        public void SendMailUsingSendGridAsync(string token, string recipient, string subject, string message)
        {
            SendMailUsingSendGridAsync(token, recipient, subject, message, null);
        }

        /// <summary>
        /// Same lazy delegate setup as the other XxxAsync methods; all four strings are boxed in
        /// parameter order.
        /// </summary>
        public void SendMailUsingSendGridAsync(string token, string recipient, string subject, string message, object userState)
        {
            if (onBeginSendMailUsingSendGridDelegate == null)
                onBeginSendMailUsingSendGridDelegate = new BeginOperationDelegate(OnBeginSendMailUsingSendGrid);
            if (onEndSendMailUsingSendGridDelegate == null)
                onEndSendMailUsingSendGridDelegate = new EndOperationDelegate(OnEndSendMailUsingSendGrid);
            if (onSendMailUsingSendGridCompletedDelegate == null)
                onSendMailUsingSendGridCompletedDelegate = new SendOrPostCallback(OnSendMailUsingSendGridCompleted);

            // The array order token, recipient, subject, message matches indexes 0 to 3 in
            // OnBeginSendMailUsingSendGrid.
            InvokeAsync(onBeginSendMailUsingSendGridDelegate, new object[] { token, recipient, subject, message }, onEndSendMailUsingSendGridDelegate, onSendMailUsingSendGridCompletedDelegate, userState);
        }

        #endregion

        #region SavePDFToBlobStorage

        /// <summary>
        /// Despite its name, stream is a byte array, so the whole document must be in memory before
        /// the call. It is sent with the client id, employee id and agreement name.
        /// </summary>
        public void SavePDFToBlobStorage(string token, int scheduleViewerClientId, int employeeId, string agreementName, byte[] stream)
        {
            Channel.SavePDFToBlobStorage(token, scheduleViewerClientId, employeeId, agreementName, stream);
        }

        /// <summary>
        /// Starts the upload without blocking; SavePDFToBlobStorageAsync reaches it through
        /// OnBeginSavePDFToBlobStorage.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public IAsyncResult BeginSavePDFToBlobStorage(string token, int scheduleViewerClientId, int employeeId, string agreementName, byte[] stream, AsyncCallback callback, object asyncState)
        {
            return Channel.BeginSavePDFToBlobStorage(token, scheduleViewerClientId, employeeId, agreementName, stream, callback, asyncState);
        }

        /// <summary>
        /// Returns nothing, but rethrows any failure of the upload started by
        /// BeginSavePDFToBlobStorage.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void EndSavePDFToBlobStorage(IAsyncResult result)
        {
            Channel.EndSavePDFToBlobStorage(result);
        }

        /// <summary>
        /// Two ints and two strings sit in this array, so the ints at indexes 1 and 2 must stay in
        /// the same order as the strings at 0 and 3. Swapping the ids would not throw; it would
        /// only mix them up.
        /// </summary>
        private IAsyncResult OnBeginSavePDFToBlobStorage(object[] inValues, AsyncCallback callback, object asyncState)
        {
            string token = (string)inValues[0];
            int scheduleViewerClientId = (int)inValues[1];
            int employeeId = (int)inValues[2];
            string agreementName = (string)inValues[3];
            // Index 4 holds a reference to the caller's byte array; the same buffer is passed on
            // to BeginSavePDFToBlobStorage.
            byte[] stream = (byte[])inValues[4];
            return BeginSavePDFToBlobStorage(token, scheduleViewerClientId, employeeId, agreementName, stream, callback, asyncState);
        }

        /// <summary>
        /// Null results because the operation returns nothing; the completed handler does not read
        /// Results.
        /// </summary>
        private object[] OnEndSavePDFToBlobStorage(IAsyncResult result)
        {
            EndSavePDFToBlobStorage(result);
            return null;
        }

        /// <summary>
        /// Raises the event with plain AsyncCompletedEventArgs; an upload failure is visible only
        /// through Error.
        /// </summary>
        private void OnSavePDFToBlobStorageCompleted(object state)
        {
            if (SavePDFToBlobStorageCompleted != null)
            {
                InvokeAsyncCompletedEventArgs args = (InvokeAsyncCompletedEventArgs)state;
                SavePDFToBlobStorageCompleted(this, new AsyncCompletedEventArgs(args.Error, args.Cancelled, args.UserState));
            }
        }

        public void SavePDFToBlobStorageAsync(string token, int scheduleViewerClientId, int employeeId, string agreementName, byte[] stream)
        {
            SavePDFToBlobStorageAsync(token, scheduleViewerClientId, employeeId, agreementName, stream, null);
        }

        public void SavePDFToBlobStorageAsync(string token, int scheduleViewerClientId, int employeeId, string agreementName, byte[] stream, object userState)
        {
            if (onBeginSavePDFToBlobStorageDelegate == null)
                onBeginSavePDFToBlobStorageDelegate = new BeginOperationDelegate(OnBeginSavePDFToBlobStorage);
            if (onEndSavePDFToBlobStorageDelegate == null)
                onEndSavePDFToBlobStorageDelegate = new EndOperationDelegate(OnEndSavePDFToBlobStorage);
            if (onSavePDFToBlobStorageCompletedDelegate == null)
                onSavePDFToBlobStorageCompletedDelegate = new SendOrPostCallback(OnSavePDFToBlobStorageCompleted);

            // Order is token, client id, employee id, agreement name, bytes, matching indexes 0 to
            // 4 in OnBeginSavePDFToBlobStorage.
            InvokeAsync(onBeginSavePDFToBlobStorageDelegate, new object[] { token, scheduleViewerClientId, employeeId, agreementName, stream }, onEndSavePDFToBlobStorageDelegate, onSavePDFToBlobStorageCompletedDelegate, userState);
        }

        #endregion

        #region Change History

        /// <summary>
        /// Blocks until the service returns the change log entries for the given client id and
        /// space type.
        /// </summary>
        public ObservableCollection<ChangeLog> GetChangeLogForSpaceType(string token, int svClientId, string spaceType)
        {
            return Channel.GetChangeLogForSpaceType(token, svClientId, spaceType);
        }

        /// <summary>
        /// Starts the change log request without blocking; GetChangeLogForSpaceTypeAsync reaches it
        /// through OnBeginGetChangeLogForSpaceType.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public IAsyncResult BeginGetChangeLogForSpaceType(string token, int svClientId, string spaceType, AsyncCallback callback, object asyncState)
        {
            return Channel.BeginGetChangeLogForSpaceType(token, svClientId, spaceType, callback, asyncState);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public ObservableCollection<ChangeLog> EndGetChangeLogForSpaceType(IAsyncResult result)
        {
            return Channel.EndGetChangeLogForSpaceType(result);
        }

        /// <summary>
        /// Index 1 must be the boxed int client id; any other boxed type there throws
        /// InvalidCastException on unboxing.
        /// </summary>
        private IAsyncResult OnBeginGetChangeLogForSpaceType(object[] inValues, AsyncCallback callback, object asyncState)
        {
            string token = (string)inValues[0];
            int svClientId = (int)inValues[1];
            string spaceType = (string)inValues[2];
            return BeginGetChangeLogForSpaceType(token, svClientId, spaceType, callback, asyncState);
        }

        /// <summary>
        /// The returned collection, which may be null, becomes the only element of the results
        /// array.
        /// </summary>
        private object[] OnEndGetChangeLogForSpaceType(IAsyncResult result)
        {
            ObservableCollection<ChangeLog> changes = EndGetChangeLogForSpaceType(result);
            return new object[] { changes };
        }

        /// <summary>
        /// Handlers receive typed args built from the stored results; without subscribers the
        /// collection is discarded.
        /// </summary>
        private void OnGetChangeLogForSpaceTypeCompleted(object state)
        {
            if (GetChangeLogForSpaceTypeCompleted != null)
            {
                InvokeAsyncCompletedEventArgs args = (InvokeAsyncCompletedEventArgs)state;
                GetChangeLogForSpaceTypeCompleted(this, new GetChangeLogForSpaceTypeCompletedEventArgs(args.Results, args.Error, args.Cancelled, args.UserState));
            }
        }

        public void GetChangeLogForSpaceTypeAsync(string token, int svClientId, string spaceType)
        {
            GetChangeLogForSpaceTypeAsync(token, svClientId, spaceType, null);
        }

        public void GetChangeLogForSpaceTypeAsync(string token, int svClientId, string spaceType, object userState)
        {
            if (onBeginGetChangeLogForSpaceTypeDelegate == null)
                onBeginGetChangeLogForSpaceTypeDelegate = new BeginOperationDelegate(OnBeginGetChangeLogForSpaceType);
            if (onEndGetChangeLogForSpaceTypeDelegate == null)
                onEndGetChangeLogForSpaceTypeDelegate = new EndOperationDelegate(OnEndGetChangeLogForSpaceType);
            if (onGetChangeLogForSpaceTypeCompletedDelegate == null)
                onGetChangeLogForSpaceTypeCompletedDelegate = new SendOrPostCallback(OnGetChangeLogForSpaceTypeCompleted);

            // The array order token, svClientId, spaceType matches the indexes read in
            // OnBeginGetChangeLogForSpaceType.
            InvokeAsync(onBeginGetChangeLogForSpaceTypeDelegate, new object[] { token, svClientId, spaceType }, onEndGetChangeLogForSpaceTypeDelegate, onGetChangeLogForSpaceTypeCompletedDelegate, userState);
        }

        #endregion

        #region c&c Dashboard

        /// <summary>
        /// Sends both the service token and the JWT unchanged; neither is parsed or checked in this
        /// class.
        /// </summary>
        public ClientBillingModel GetClientBilling(string token, string jwtToken)
        {
            return Channel.GetClientBilling(token, jwtToken);
        }

        /// <summary>
        /// Starts the billing request without blocking; GetClientBillingAsync reaches it through
        /// OnBeginGetClientBilling.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public IAsyncResult BeginGetClientBilling(string token, string jwtToken, AsyncCallback callback, object asyncState)
        {
            return Channel.BeginGetClientBilling(token, jwtToken, callback, asyncState);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public ClientBillingModel EndGetClientBilling(IAsyncResult result)
        {
            return Channel.EndGetClientBilling(result);
        }

        /// <summary>
        /// Both values are strings, so swapping token and jwtToken in GetClientBillingAsync would
        /// not throw here.
        /// </summary>
        private IAsyncResult OnBeginGetClientBilling(object[] inValues, AsyncCallback callback, object asyncState)
        {
            string token = (string)inValues[0];
            string jwtToken = (string)inValues[1];
            return BeginGetClientBilling(token, jwtToken, callback, asyncState);
        }

        /// <summary>
        /// The billing model returned by the service becomes the single element of the results
        /// array.
        /// </summary>
        private object[] OnEndGetClientBilling(IAsyncResult result)
        {
            ClientBillingModel response = EndGetClientBilling(result);
            return new object[] { response };
        }

        /// <summary>
        /// Typed args built from the stored results are raised on the captured synchronization
        /// context; with no subscriber the model is dropped.
        /// </summary>
        private void OnGetClientBillingCompleted(object state)
        {
            if (GetClientBillingCompleted != null)
            {
                InvokeAsyncCompletedEventArgs args = (InvokeAsyncCompletedEventArgs)state;
                GetClientBillingCompleted(this, new GetClientBillingCompletedEventArgs(args.Results, args.Error, args.Cancelled, args.UserState));
            }
        }

        public void GetClientBillingAsync(string token, string jwtToken)
        {
            GetClientBillingAsync(token, jwtToken, null);
        }

        public void GetClientBillingAsync(string token, string jwtToken, object userState)
        {
            if (onBeginGetClientBillingDelegate == null)
                onBeginGetClientBillingDelegate = new BeginOperationDelegate(OnBeginGetClientBilling);
            if (onEndGetClientBillingDelegate == null)
                onEndGetClientBillingDelegate = new EndOperationDelegate(OnEndGetClientBilling);
            if (onGetClientBillingCompletedDelegate == null)
                onGetClientBillingCompletedDelegate = new SendOrPostCallback(OnGetClientBillingCompleted);

            // Array order is token then jwtToken, matching indexes 0 and 1 in
            // OnBeginGetClientBilling.
            InvokeAsync(onBeginGetClientBillingDelegate, new object[] { token, jwtToken }, onEndGetClientBillingDelegate, onGetClientBillingCompletedDelegate, userState);
        }

        /// <summary>
        /// Sends the whole billing model back with both tokens and returns nothing; channel
        /// failures surface as exceptions.
        /// </summary>
        public void UpdateClientBilling(string token, string jwtToken, ClientBillingModel clientBillingModel)
        {
            Channel.UpdateClientBilling(token, jwtToken, clientBillingModel);
        }

        /// <summary>
        /// Starts the billing update without blocking; UpdateClientBillingAsync reaches it through
        /// OnBeginUpdateClientBilling.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public IAsyncResult BeginUpdateClientBilling(string token, string jwtToken, ClientBillingModel clientBillingModel, AsyncCallback callback, object asyncState)
        {
            return Channel.BeginUpdateClientBilling(token, jwtToken, clientBillingModel, callback, asyncState);
        }

        /// <summary>
        /// Must be called with the IAsyncResult from BeginUpdateClientBilling so that a failed
        /// update is rethrown.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void EndUpdateClientBilling(IAsyncResult result)
        {
            Channel.EndUpdateClientBilling(result);
        }

        /// <summary>
        /// Index 2 holds the billing model; a null entry passes the reference cast and goes on to
        /// the channel as null.
        /// </summary>
        private IAsyncResult OnBeginUpdateClientBilling(object[] inValues, AsyncCallback callback, object asyncState)
        {
            string token = (string)inValues[0];
            string jwtToken = (string)inValues[1];
            ClientBillingModel clientBillingModel = (ClientBillingModel)inValues[2];
            return BeginUpdateClientBilling(token, jwtToken, clientBillingModel, callback, asyncState);
        }

        /// <summary>
        /// Returns null because the update has no result; only errors and cancellation are
        /// reported.
        /// </summary>
        private object[] OnEndUpdateClientBilling(IAsyncResult result)
        {
            EndUpdateClientBilling(result);
            return null;
        }

        /// <summary>
        /// Uses plain AsyncCompletedEventArgs, so success shows only as a null Error.
        /// </summary>
        private void OnUpdateClientBillingCompleted(object state)
        {
            if (UpdateClientBillingCompleted != null)
            {
                InvokeAsyncCompletedEventArgs args = (InvokeAsyncCompletedEventArgs)state;
                UpdateClientBillingCompleted(this, new AsyncCompletedEventArgs(args.Error, args.Cancelled, args.UserState));
            }
        }

        public void UpdateClientBillingAsync(string token, string jwtToken, ClientBillingModel clientBillingModel)
        {
            UpdateClientBillingAsync(token, jwtToken, clientBillingModel, null);
        }

        public void UpdateClientBillingAsync(string token, string jwtToken, ClientBillingModel clientBillingModel, object userState)
        {
            if (onBeginUpdateClientBillingDelegate == null)
                onBeginUpdateClientBillingDelegate = new BeginOperationDelegate(OnBeginUpdateClientBilling);
            if (onEndUpdateClientBillingDelegate == null)
                onEndUpdateClientBillingDelegate = new EndOperationDelegate(OnEndUpdateClientBilling);
            if (onUpdateClientBillingCompletedDelegate == null)
                onUpdateClientBillingCompletedDelegate = new SendOrPostCallback(OnUpdateClientBillingCompleted);

            // Array order is token, jwtToken, model, matching indexes 0 to 2 in
            // OnBeginUpdateClientBilling.
            InvokeAsync(onBeginUpdateClientBillingDelegate, new object[] { token, jwtToken, clientBillingModel }, onEndUpdateClientBillingDelegate, onUpdateClientBillingCompletedDelegate, userState);
        }

        #endregion

        #region No Show Reasons

        /// <summary>
        /// Blocks until the service returns the no-show reasons for the given schedule viewer
        /// client id.
        /// </summary>
        public ObservableCollection<DriverNoShowReason> GetDriverNoShowReasons(string token, int scheduleViewerClientId)
        {
            return Channel.GetDriverNoShowReasons(token, scheduleViewerClientId);
        }

        /// <summary>
        /// Starts the no-show reason query without blocking; GetDriverNoShowReasonsAsync reaches it
        /// through OnBeginGetDriverNoShowReasons.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public IAsyncResult BeginGetDriverNoShowReasons(string token, int scheduleViewerClientId, AsyncCallback callback, object asyncState)
        {
            return Channel.BeginGetDriverNoShowReasons(token, scheduleViewerClientId, callback, asyncState);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public ObservableCollection<DriverNoShowReason> EndGetDriverNoShowReasons(IAsyncResult result)
        {
            return Channel.EndGetDriverNoShowReasons(result);
        }

        /// <summary>
        /// Index 1 must be a boxed int; GetDriverNoShowReasonsAsync guarantees that by boxing its
        /// int parameter.
        /// </summary>
        private IAsyncResult OnBeginGetDriverNoShowReasons(object[] inValues, AsyncCallback callback, object asyncState)
        {
            string token = (string)inValues[0];
            int scheduleViewerClientId = (int)inValues[1];
            return BeginGetDriverNoShowReasons(token, scheduleViewerClientId, callback, asyncState);
        }

        /// <summary>
        /// The reasons collection becomes the only element of the results array read by the typed
        /// event args.
        /// </summary>
        private object[] OnEndGetDriverNoShowReasons(IAsyncResult result)
        {
            ObservableCollection<DriverNoShowReason> reasons = EndGetDriverNoShowReasons(result);
            return new object[] { reasons };
        }

        /// <summary>
        /// Raised on the captured synchronization context; with no subscriber the reasons and any
        /// error are discarded.
        /// </summary>
        private void OnGetDriverNoShowReasonsCompleted(object state)
        {
            if (GetDriverNoShowReasonsCompleted != null)
            {
                InvokeAsyncCompletedEventArgs args = (InvokeAsyncCompletedEventArgs)state;
                GetDriverNoShowReasonsCompleted(this, new GetDriverNoShowReasonsCompletedEventArgs(args.Results, args.Error, args.Cancelled, args.UserState));
            }
        }

        public void GetDriverNoShowReasonsAsync(string token, int scheduleViewerClientId)
        {
            GetDriverNoShowReasonsAsync(token, scheduleViewerClientId, null);
        }

        public void GetDriverNoShowReasonsAsync(string token, int scheduleViewerClientId, object userState)
        {
            if (onBeginGetDriverNoShowReasonsDelegate == null)
                onBeginGetDriverNoShowReasonsDelegate = new BeginOperationDelegate(OnBeginGetDriverNoShowReasons);
            if (onEndGetDriverNoShowReasonsDelegate == null)
                onEndGetDriverNoShowReasonsDelegate = new EndOperationDelegate(OnEndGetDriverNoShowReasons);
            if (onGetDriverNoShowReasonsCompletedDelegate == null)
                onGetDriverNoShowReasonsCompletedDelegate = new SendOrPostCallback(OnGetDriverNoShowReasonsCompleted);

            // Array order is token then client id, matching OnBeginGetDriverNoShowReasons.
            InvokeAsync(onBeginGetDriverNoShowReasonsDelegate, new object[] { token, scheduleViewerClientId }, onEndGetDriverNoShowReasonsDelegate, onGetDriverNoShowReasonsCompletedDelegate, userState);
        }

        /// <summary>
        /// Returns nothing, so the caller gets no identifier for the new reason from this call;
        /// failures surface as exceptions.
        /// </summary>
        public void AddDriverNoShowReason(string token, int scheduleViewerClientId, DriverNoShowReason reason)
        {
            Channel.AddDriverNoShowReason(token, scheduleViewerClientId, reason);
        }

        /// <summary>
        /// Starts the add request without blocking; AddDriverNoShowReasonAsync reaches it through
        /// OnBeginAddDriverNoShowReason.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public IAsyncResult BeginAddDriverNoShowReason(string token, int scheduleViewerClientId, DriverNoShowReason reason, AsyncCallback callback, object asyncState)
        {
            return Channel.BeginAddDriverNoShowReason(token, scheduleViewerClientId, reason, callback, asyncState);
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void EndAddDriverNoShowReason(IAsyncResult result)
        {
            Channel.EndAddDriverNoShowReason(result);
        }

        /// <summary>
        /// Index 2 holds the reason object; index 1 must be the boxed int client id.
        /// </summary>
        private IAsyncResult OnBeginAddDriverNoShowReason(object[] inValues, AsyncCallback callback, object asyncState)
        {
            string token = (string)inValues[0];
            int scheduleViewerClientId = (int)inValues[1];
            DriverNoShowReason reason = (DriverNoShowReason)inValues[2];
            return BeginAddDriverNoShowReason(token, scheduleViewerClientId, reason, callback, asyncState);
        }

        /// <summary>
        /// End is called so that a failed add is raised and reported through Error; there is no
        /// result, so null is returned.
        /// </summary>
        private object[] OnEndAddDriverNoShowReason(IAsyncResult result)
        {
            EndAddDriverNoShowReason(result);
            return null;
        }

        /// <summary>
        /// Plain AsyncCompletedEventArgs: success shows only as a null Error and a false Cancelled.
        /// </summary>
        private void OnAddDriverNoShowReasonCompleted(object state)
        {
            if (AddDriverNoShowReasonCompleted != null)
            {
                InvokeAsyncCompletedEventArgs args = (InvokeAsyncCompletedEventArgs)state;
                AddDriverNoShowReasonCompleted(this, new AsyncCompletedEventArgs(args.Error, args.Cancelled, args.UserState));
            }
        }

        public void AddDriverNoShowReasonAsync(string token, int scheduleViewerClientId, DriverNoShowReason reason)
        {
            AddDriverNoShowReasonAsync(token, scheduleViewerClientId, reason, null);
        }

        public void AddDriverNoShowReasonAsync(string token, int scheduleViewerClientId, DriverNoShowReason reason, object userState)
        {
            if (onBeginAddDriverNoShowReasonDelegate == null)
                onBeginAddDriverNoShowReasonDelegate = new BeginOperationDelegate(OnBeginAddDriverNoShowReason);
            if (onEndAddDriverNoShowReasonDelegate == null)
                onEndAddDriverNoShowReasonDelegate = new EndOperationDelegate(OnEndAddDriverNoShowReason);
            if (onAddDriverNoShowReasonCompletedDelegate == null)
                onAddDriverNoShowReasonCompletedDelegate = new SendOrPostCallback(OnAddDriverNoShowReasonCompleted);

            // Array order is token, client id, reason, matching indexes 0 to 2 in
            // OnBeginAddDriverNoShowReason.
            InvokeAsync(onBeginAddDriverNoShowReasonDelegate, new object[] { token, scheduleViewerClientId, reason }, onEndAddDriverNoShowReasonDelegate, onAddDriverNoShowReasonCompletedDelegate, userState);
        }

        /// <summary>
        /// Blocks until the channel call returns and sends the edited reason together with the
        /// client id; failures surface as exceptions.
        /// </summary>
        public void UpdateDriverNoShowReason(string token, int scheduleViewerClientId, DriverNoShowReason reason)
        {
            Channel.UpdateDriverNoShowReason(token, scheduleViewerClientId, reason);
        }

        /// <summary>
        /// Starts the update on the channel and returns at once; callback runs when it completes.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public IAsyncResult BeginUpdateDriverNoShowReason(string token, int scheduleViewerClientId, DriverNoShowReason reason, AsyncCallback callback, object asyncState)
        {
            return Channel.BeginUpdateDriverNoShowReason(token, scheduleViewerClientId, reason, callback, asyncState);
        }

        /// <summary>
        /// Has nothing to return, but must be called with the IAsyncResult from
        /// BeginUpdateDriverNoShowReason so that any failure is rethrown.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void EndUpdateDriverNoShowReason(IAsyncResult result)
        {
            Channel.EndUpdateDriverNoShowReason(result);
        }

        #endregion
    }
}
