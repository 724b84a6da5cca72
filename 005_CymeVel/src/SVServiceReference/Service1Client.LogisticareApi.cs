/*
 * Exposes trip, payment, distance, employee and calendar operations of the IService1 contract on a
 * WCF client in up to three calling styles: a blocking call forwarded to Channel, a Begin/End pair
 * using the IAsyncResult pattern, and an event-based Async method. The event path goes through
 * ClientBase.InvokeAsync. The Async method packs its arguments into an object array, and an
 * OnBegin helper unpacks them by position and calls Begin. An OnEnd helper calls End and packs the
 * out values and return value into a Results array, which an OnCompleted helper hands to the
 * matching Completed event.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ServiceModel;
using System.Threading;

namespace CymeVel.SVServiceReference
{
    public partial class Service1Client : ClientBase<IService1>, IService1
    {
        /// <summary>
        /// Starts the trip-fetch request on the channel and returns at once. The returned
        /// IAsyncResult must later be passed to the matching End method to collect the reply. The
        /// attribute hides this member from IntelliSense under default editor settings, so callers
        /// normally see the Async method instead.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public IAsyncResult BeginLogisticareAPIGetTrips(int svClientId, string forDate, string apiUserName, string apiKey, string forState, AsyncCallback callback, object asyncState)
        {
            return Channel.BeginLogisticareAPIGetTrips(svClientId, forDate, apiUserName, apiKey, forState, callback, asyncState);
        }

        /// <summary>
        /// Blocks until the reply for this IAsyncResult arrives if it has not already. It fills
        /// errorMessage from the reply and rethrows any fault or communication error from the call
        /// here.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public ObservableCollection<SVModel.LogisticareImportTrip> EndLogisticareAPIGetTrips(out string errorMessage, IAsyncResult result)
        {
            return Channel.EndLogisticareAPIGetTrips(out errorMessage, result);
        }

        /// <summary>
        /// Used by InvokeAsync as the begin step. The array positions 0 to 4 must match the order
        /// in which the Async overload built the array. Each cast unboxes or casts by position, so
        /// a shifted entry throws InvalidCastException instead of sending wrong data.
        /// </summary>
        private IAsyncResult OnBeginLogisticareAPIGetTrips(object[] inValues, AsyncCallback callback, object asyncState)
        {
            int svClientId = (int)inValues[0];
            string forDate = (string)inValues[1];
            string apiUserName = (string)inValues[2];
            string apiKey = (string)inValues[3];
            string forState = (string)inValues[4];
            return BeginLogisticareAPIGetTrips(svClientId, forDate, apiUserName, apiKey, forState, callback, asyncState);
        }

        /// <summary>
        /// Used by InvokeAsync as the end step; the local is seeded with default(string), which is
        /// null. Out values come first and the return value last, so Results[0] is the error
        /// message and Results[1] is the trip collection.
        /// </summary>
        private object[] OnEndLogisticareAPIGetTrips(IAsyncResult result)
        {
            string errorMessage = GetDefaultValueForInitialization<string>();
            ObservableCollection<SVModel.LogisticareImportTrip> retVal = EndLogisticareAPIGetTrips(out errorMessage, result);
            return new object[] { errorMessage, retVal };
        }

        /// <summary>
        /// Runs through the SendOrPostCallback posted by InvokeAsync on the synchronization context
        /// captured when the call started, such as a UI thread, or on a pool thread when there is
        /// none. With no subscriber the completion, including any Error, is dropped.
        /// </summary>
        private void OnLogisticareAPIGetTripsCompleted(object state)
        {
            if (LogisticareAPIGetTripsCompleted != null)
            {
                InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state;
                // Copies Error, Cancelled and UserState unchanged and passes the packed array on
                // as the typed event arguments' results.
                LogisticareAPIGetTripsCompleted(this, new LogisticareAPIGetTripsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Passes a null userState, so the Completed handler cannot tell this call apart from other
        /// concurrent ones by UserState.
        /// </summary>
        public void LogisticareAPIGetTripsAsync(int svClientId, string forDate, string apiUserName, string apiKey, string forState)
        {
            LogisticareAPIGetTripsAsync(svClientId, forDate, apiUserName, apiKey, forState, null);
        }

        /// <summary>
        /// The three delegates are created on the first call and kept in fields, so later calls
        /// reuse them instead of allocating new ones. userState is returned to the Completed
        /// handler as UserState.
        /// </summary>
        public void LogisticareAPIGetTripsAsync(int svClientId, string forDate, string apiUserName, string apiKey, string forState, object userState)
        {
            if (onBeginLogisticareAPIGetTripsDelegate == null)
            {
                onBeginLogisticareAPIGetTripsDelegate = new BeginOperationDelegate(OnBeginLogisticareAPIGetTrips);
            }
            if (onEndLogisticareAPIGetTripsDelegate == null)
            {
                onEndLogisticareAPIGetTripsDelegate = new EndOperationDelegate(OnEndLogisticareAPIGetTrips);
            }
            if (onLogisticareAPIGetTripsCompletedDelegate == null)
            {
                onLogisticareAPIGetTripsCompletedDelegate = new SendOrPostCallback(OnLogisticareAPIGetTripsCompleted);
            }
            // The order svClientId, forDate, apiUserName, apiKey, forState is the contract with
            // OnBeginLogisticareAPIGetTrips, which reads them back at indices 0 to 4.
            InvokeAsync(onBeginLogisticareAPIGetTripsDelegate, new object[] { svClientId, forDate, apiUserName, apiKey, forState }, onEndLogisticareAPIGetTripsDelegate, onLogisticareAPIGetTripsCompletedDelegate, userState);
        }

        /// <summary>
        /// Blocking variant that also sends an update mode. It holds the calling thread until the
        /// reply arrives and returns the error text through errorMessage.
        /// </summary>
        public ObservableCollection<SVModel.LogisticareImportTrip> LogisticareAPIGetTripsIncludeUpdateMode(out string errorMessage, int svClientId, string forDate, string apiUserName, string apiKey, string forState, SVModel.ATMSUpdateMode updateMode)
        {
            return Channel.LogisticareAPIGetTripsIncludeUpdateMode(out errorMessage, svClientId, forDate, apiUserName, apiKey, forState, updateMode);
        }

        /// <summary>
        /// Begin half of the update-mode trip fetch. It differs from the plain fetch only in the
        /// extra updateMode argument sent to the service.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public IAsyncResult BeginLogisticareAPIGetTripsIncludeUpdateMode(int svClientId, string forDate, string apiUserName, string apiKey, string forState, SVModel.ATMSUpdateMode updateMode, AsyncCallback callback, object asyncState)
        {
            return Channel.BeginLogisticareAPIGetTripsIncludeUpdateMode(svClientId, forDate, apiUserName, apiKey, forState, updateMode, callback, asyncState);
        }

        /// <summary>
        /// Completes the update-mode fetch for the given IAsyncResult, blocking if needed. It sets
        /// errorMessage from the reply and surfaces call errors as exceptions.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public ObservableCollection<SVModel.LogisticareImportTrip> EndLogisticareAPIGetTripsIncludeUpdateMode(out string errorMessage, IAsyncResult result)
        {
            return Channel.EndLogisticareAPIGetTripsIncludeUpdateMode(out errorMessage, result);
        }

        /// <summary>
        /// Reads six positional arguments, with the update mode last at index 5, matching the array
        /// built in the update-mode Async overload.
        /// </summary>
        private IAsyncResult OnBeginLogisticareAPIGetTripsIncludeUpdateMode(object[] inValues, AsyncCallback callback, object asyncState)
        {
            int svClientId = (int)inValues[0];
            string forDate = (string)inValues[1];
            string apiUserName = (string)inValues[2];
            string apiKey = (string)inValues[3];
            string forState = (string)inValues[4];
            // A boxed enum value unboxes to its own enum type. The Async overload's typed
            // parameter guarantees the box holds an update-mode value.
            SVModel.ATMSUpdateMode updateMode = (SVModel.ATMSUpdateMode)inValues[5];
            return BeginLogisticareAPIGetTripsIncludeUpdateMode(svClientId, forDate, apiUserName, apiKey, forState, updateMode, callback, asyncState);
        }

        /// <summary>
        /// Packs the results as error message at index 0 and trip collection at index 1, the same
        /// layout the plain trip fetch uses.
        /// </summary>
        private object[] OnEndLogisticareAPIGetTripsIncludeUpdateMode(IAsyncResult result)
        {
            string errorMessage = GetDefaultValueForInitialization<string>();
            ObservableCollection<SVModel.LogisticareImportTrip> retVal = EndLogisticareAPIGetTripsIncludeUpdateMode(out errorMessage, result);
            return new object[] { errorMessage, retVal };
        }

        /// <summary>
        /// Raises the update-mode Completed event on the posted context. When nothing is
        /// subscribed, the result and any error are discarded.
        /// </summary>
        private void OnLogisticareAPIGetTripsIncludeUpdateModeCompleted(object state)
        {
            if (LogisticareAPIGetTripsIncludeUpdateModeCompleted != null)
            {
                InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state;
                LogisticareAPIGetTripsIncludeUpdateModeCompleted(this, new LogisticareAPIGetTripsIncludeUpdateModeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Shorthand that passes a null userState.
        /// </summary>
        public void LogisticareAPIGetTripsIncludeUpdateModeAsync(int svClientId, string forDate, string apiUserName, string apiKey, string forState, SVModel.ATMSUpdateMode updateMode)
        {
            LogisticareAPIGetTripsIncludeUpdateModeAsync(svClientId, forDate, apiUserName, apiKey, forState, updateMode, null);
        }

        /// <summary>
        /// Caches the begin, end and completion delegates for this operation on first use. It then
        /// queues the call through InvokeAsync, which returns before the reply arrives.
        /// </summary>
        public void LogisticareAPIGetTripsIncludeUpdateModeAsync(int svClientId, string forDate, string apiUserName, string apiKey, string forState, SVModel.ATMSUpdateMode updateMode, object userState)
        {
            if (onBeginLogisticareAPIGetTripsIncludeUpdateModeDelegate == null)
            {
                onBeginLogisticareAPIGetTripsIncludeUpdateModeDelegate = new BeginOperationDelegate(OnBeginLogisticareAPIGetTripsIncludeUpdateMode);
            }
            if (onEndLogisticareAPIGetTripsIncludeUpdateModeDelegate == null)
            {
                onEndLogisticareAPIGetTripsIncludeUpdateModeDelegate = new EndOperationDelegate(OnEndLogisticareAPIGetTripsIncludeUpdateMode);
            }
            if (onLogisticareAPIGetTripsIncludeUpdateModeCompletedDelegate == null)
            {
                onLogisticareAPIGetTripsIncludeUpdateModeCompletedDelegate = new SendOrPostCallback(OnLogisticareAPIGetTripsIncludeUpdateModeCompleted);
            }
            // Array order must stay in step with the six indices read in
            // OnBeginLogisticareAPIGetTripsIncludeUpdateMode.
            InvokeAsync(onBeginLogisticareAPIGetTripsIncludeUpdateModeDelegate, new object[] { svClientId, forDate, apiUserName, apiKey, forState, updateMode }, onEndLogisticareAPIGetTripsIncludeUpdateModeDelegate, onLogisticareAPIGetTripsIncludeUpdateModeCompletedDelegate, userState);
        }

        /// <summary>
        /// Blocking payment submission for a list of trip GUIDs. It returns per-trip responses plus
        /// two out values, a file name and an error string, both filled from the reply.
        /// </summary>
        public ObservableCollection<SVModel.LogisticareAPICompleteTripResponse> LogisticareAPISubmitTripsForPayment(out string fileName, out string errorString, int svClientId, string apiUserName, string apiKey, string forState, ObservableCollection<Guid> tripList, bool useArriveTime, string UserName)
        {
            return Channel.LogisticareAPISubmitTripsForPayment(out fileName, out errorString, svClientId, apiUserName, apiKey, forState, tripList, useArriveTime, UserName);
        }

        /// <summary>
        /// Begin half of the payment submission. tripList travels with the request, and UserName is
        /// passed as given.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public IAsyncResult BeginLogisticareAPISubmitTripsForPayment(int svClientId, string apiUserName, string apiKey, string forState, ObservableCollection<Guid> tripList, bool useArriveTime, string UserName, AsyncCallback callback, object asyncState)
        {
            return Channel.BeginLogisticareAPISubmitTripsForPayment(svClientId, apiUserName, apiKey, forState, tripList, useArriveTime, UserName, callback, asyncState);
        }

        /// <summary>
        /// Blocks until the submission reply arrives and returns both out values. fileName is
        /// assigned before errorString, matching the out parameter order.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public ObservableCollection<SVModel.LogisticareAPICompleteTripResponse> EndLogisticareAPISubmitTripsForPayment(out string fileName, out string errorString, IAsyncResult result)
        {
            return Channel.EndLogisticareAPISubmitTripsForPayment(out fileName, out errorString, result);
        }

        /// <summary>
        /// Seven positional arguments in the order of the Async overload's array.
        /// </summary>
        private IAsyncResult OnBeginLogisticareAPISubmitTripsForPayment(object[] inValues, AsyncCallback callback, object asyncState)
        {
            int svClientId = (int)inValues[0];
            string apiUserName = (string)inValues[1];
            string apiKey = (string)inValues[2];
            string forState = (string)inValues[3];
            // The cast yields the same collection instance the caller passed to the Async method,
            // so the request uses that collection as it stands when Begin serializes it.
            ObservableCollection<Guid> tripList = (ObservableCollection<Guid>)inValues[4];
            bool useArriveTime = (bool)inValues[5];
            string userName = (string)inValues[6];
            return BeginLogisticareAPISubmitTripsForPayment(svClientId, apiUserName, apiKey, forState, tripList, useArriveTime, userName, callback, asyncState);
        }

        /// <summary>
        /// Results layout is fileName at index 0, errorString at index 1 and the response
        /// collection at index 2, so anything reading Results by index depends on this order.
        /// </summary>
        private object[] OnEndLogisticareAPISubmitTripsForPayment(IAsyncResult result)
        {
            string fileName = GetDefaultValueForInitialization<string>();
            string errorString = GetDefaultValueForInitialization<string>();
            ObservableCollection<SVModel.LogisticareAPICompleteTripResponse> retVal = EndLogisticareAPISubmitTripsForPayment(out fileName, out errorString, result);
            return new object[] { fileName, errorString, retVal };
        }

        /// <summary>
        /// Raises the payment-submission Completed event with the three-entry results array. It
        /// does nothing when no handler is attached.
        /// </summary>
        private void OnLogisticareAPISubmitTripsForPaymentCompleted(object state)
        {
            if (LogisticareAPISubmitTripsForPaymentCompleted != null)
            {
                InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state;
                LogisticareAPISubmitTripsForPaymentCompleted(this, new LogisticareAPISubmitTripsForPaymentCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Shorthand that passes a null userState.
        /// </summary>
        public void LogisticareAPISubmitTripsForPaymentAsync(int svClientId, string apiUserName, string apiKey, string forState, ObservableCollection<Guid> tripList, bool useArriveTime, string UserName)
        {
            LogisticareAPISubmitTripsForPaymentAsync(svClientId, apiUserName, apiKey, forState, tripList, useArriveTime, UserName, null);
        }

        /// <summary>
        /// Lazily creates and caches this operation's three delegates, then starts the call through
        /// InvokeAsync.
        /// </summary>
        public void LogisticareAPISubmitTripsForPaymentAsync(int svClientId, string apiUserName, string apiKey, string forState, ObservableCollection<Guid> tripList, bool useArriveTime, string UserName, object userState)
        {
            if (onBeginLogisticareAPISubmitTripsForPaymentDelegate == null)
            {
                onBeginLogisticareAPISubmitTripsForPaymentDelegate = new BeginOperationDelegate(OnBeginLogisticareAPISubmitTripsForPayment);
            }
            if (onEndLogisticareAPISubmitTripsForPaymentDelegate == null)
            {
                onEndLogisticareAPISubmitTripsForPaymentDelegate = new EndOperationDelegate(OnEndLogisticareAPISubmitTripsForPayment);
            }
            if (onLogisticareAPISubmitTripsForPaymentCompletedDelegate == null)
            {
                onLogisticareAPISubmitTripsForPaymentCompletedDelegate = new SendOrPostCallback(OnLogisticareAPISubmitTripsForPaymentCompleted);
            }
            // Positions 0 to 6 here must match the casts in
            // OnBeginLogisticareAPISubmitTripsForPayment.
            InvokeAsync(onBeginLogisticareAPISubmitTripsForPaymentDelegate, new object[] { svClientId, apiUserName, apiKey, forState, tripList, useArriveTime, UserName }, onEndLogisticareAPISubmitTripsForPaymentDelegate, onLogisticareAPISubmitTripsForPaymentCompletedDelegate, userState);
        }

        /// <summary>
        /// Blocking submission to the second payment service. It returns a single string result and
        /// reports failures through the errorString out parameter.
        /// </summary>
        public string SETransAPISubmitTripsForPayment(out string errorString, int svClientId, string api_key, string state, string provider_id, ObservableCollection<Guid> tripList, bool useArriveTime, string UserName)
        {
            return Channel.SETransAPISubmitTripsForPayment(out errorString, svClientId, api_key, state, provider_id, tripList, useArriveTime, UserName);
        }

        /// <summary>
        /// Begin half of the second payment submission. It carries a provider id and state code in
        /// addition to the trip list.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public IAsyncResult BeginSETransAPISubmitTripsForPayment(int svClientId, string api_key, string state, string provider_id, ObservableCollection<Guid> tripList, bool useArriveTime, string UserName, AsyncCallback callback, object asyncState)
        {
            return Channel.BeginSETransAPISubmitTripsForPayment(svClientId, api_key, state, provider_id, tripList, useArriveTime, UserName, callback, asyncState);
        }

        /// <summary>
        /// Blocks until the reply for this IAsyncResult arrives, then sets errorString and returns
        /// the service's string result.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public string EndSETransAPISubmitTripsForPayment(out string errorString, IAsyncResult result)
        {
            return Channel.EndSETransAPISubmitTripsForPayment(out errorString, result);
        }

        /// <summary>
        /// The locals use camel-case names, but the positions must still follow the Async overload
        /// order: api_key at 1, state at 2 and provider_id at 3.
        /// </summary>
        private IAsyncResult OnBeginSETransAPISubmitTripsForPayment(object[] inValues, AsyncCallback callback, object asyncState)
        {
            int svClientId = (int)inValues[0];
            string apiKey = (string)inValues[1];
            string state = (string)inValues[2];
            string providerId = (string)inValues[3];
            ObservableCollection<Guid> tripList = (ObservableCollection<Guid>)inValues[4];
            bool useArriveTime = (bool)inValues[5];
            string userName = (string)inValues[6];
            return BeginSETransAPISubmitTripsForPayment(svClientId, apiKey, state, providerId, tripList, useArriveTime, userName, callback, asyncState);
        }

        /// <summary>
        /// Packs errorString at index 0 and the string return value at index 1.
        /// </summary>
        private object[] OnEndSETransAPISubmitTripsForPayment(IAsyncResult result)
        {
            string errorString = GetDefaultValueForInitialization<string>();
            string retVal = EndSETransAPISubmitTripsForPayment(out errorString, result);
            return new object[] { errorString, retVal };
        }

        /// <summary>
        /// Raises the second payment Completed event on the posted context, or drops the result
        /// when unsubscribed.
        /// </summary>
        private void OnSETransAPISubmitTripsForPaymentCompleted(object state)
        {
            if (SETransAPISubmitTripsForPaymentCompleted != null)
            {
                InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state;
                SETransAPISubmitTripsForPaymentCompleted(this, new SETransAPISubmitTripsForPaymentCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Shorthand that passes a null userState.
        /// </summary>
        public void SETransAPISubmitTripsForPaymentAsync(int svClientId, string api_key, string state, string provider_id, ObservableCollection<Guid> tripList, bool useArriveTime, string UserName)
        {
            SETransAPISubmitTripsForPaymentAsync(svClientId, api_key, state, provider_id, tripList, useArriveTime, UserName, null);
        }

        /// <summary>
        /// Lazily caches the delegates and starts the second payment submission through
        /// InvokeAsync.
        /// </summary>
        public void SETransAPISubmitTripsForPaymentAsync(int svClientId, string api_key, string state, string provider_id, ObservableCollection<Guid> tripList, bool useArriveTime, string UserName, object userState)
        {
            if (onBeginSETransAPISubmitTripsForPaymentDelegate == null)
            {
                onBeginSETransAPISubmitTripsForPaymentDelegate = new BeginOperationDelegate(OnBeginSETransAPISubmitTripsForPayment);
            }
            if (onEndSETransAPISubmitTripsForPaymentDelegate == null)
            {
                onEndSETransAPISubmitTripsForPaymentDelegate = new EndOperationDelegate(OnEndSETransAPISubmitTripsForPayment);
            }
            if (onSETransAPISubmitTripsForPaymentCompletedDelegate == null)
            {
                onSETransAPISubmitTripsForPaymentCompletedDelegate = new SendOrPostCallback(OnSETransAPISubmitTripsForPaymentCompleted);
            }
            // The order svClientId, api_key, state, provider_id, tripList, useArriveTime, UserName
            // is what OnBeginSETransAPISubmitTripsForPayment reads back by index.
            InvokeAsync(onBeginSETransAPISubmitTripsForPaymentDelegate, new object[] { svClientId, api_key, state, provider_id, tripList, useArriveTime, UserName }, onEndSETransAPISubmitTripsForPaymentDelegate, onSETransAPISubmitTripsForPaymentCompletedDelegate, userState);
        }

        /// <summary>
        /// Blocking call that sends a new distance in miles for one trip. It returns the service's
        /// boolean result and its error text through errorString.
        /// </summary>
        public bool UpdateTripDistance(out string errorString, int svClientId, Guid tripGUID, double distanceInMiles, string userName)
        {
            return Channel.UpdateTripDistance(out errorString, svClientId, tripGUID, distanceInMiles, userName);
        }

        /// <summary>
        /// Begin half of the distance update, using the same arguments as the blocking call.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public IAsyncResult BeginUpdateTripDistance(int svClientId, Guid tripGUID, double distanceInMiles, string userName, AsyncCallback callback, object asyncState)
        {
            return Channel.BeginUpdateTripDistance(svClientId, tripGUID, distanceInMiles, userName, callback, asyncState);
        }

        /// <summary>
        /// Blocks until the distance update reply arrives, sets errorString, and returns the
        /// boolean result.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool EndUpdateTripDistance(out string errorString, IAsyncResult result)
        {
            return Channel.EndUpdateTripDistance(out errorString, result);
        }

        /// <summary>
        /// Four positional arguments: client id, trip GUID, distance, then user name.
        /// </summary>
        private IAsyncResult OnBeginUpdateTripDistance(object[] inValues, AsyncCallback callback, object asyncState)
        {
            int svClientId = (int)inValues[0];
            Guid tripGUID = (Guid)inValues[1];
            // Unboxing needs the exact boxed type. The Async overload's double parameter ensures a
            // double is boxed, so passing 12 there boxes 12.0; a boxed int 12 at this index would
            // throw InvalidCastException.
            double distanceInMiles = (double)inValues[2];
            string userName = (string)inValues[3];
            return BeginUpdateTripDistance(svClientId, tripGUID, distanceInMiles, userName, callback, asyncState);
        }

        /// <summary>
        /// Packs errorString at index 0 and the boolean result at index 1.
        /// </summary>
        private object[] OnEndUpdateTripDistance(IAsyncResult result)
        {
            string errorString = GetDefaultValueForInitialization<string>();
            bool retVal = EndUpdateTripDistance(out errorString, result);
            return new object[] { errorString, retVal };
        }

        /// <summary>
        /// Raises the distance Completed event on the posted context, or drops the result when
        /// unsubscribed.
        /// </summary>
        private void OnUpdateTripDistanceCompleted(object state)
        {
            if (UpdateTripDistanceCompleted != null)
            {
                InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state;
                UpdateTripDistanceCompleted(this, new UpdateTripDistanceCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Shorthand that passes a null userState.
        /// </summary>
        public void UpdateTripDistanceAsync(int svClientId, Guid tripGUID, double distanceInMiles, string userName)
        {
            UpdateTripDistanceAsync(svClientId, tripGUID, distanceInMiles, userName, null);
        }

        /// <summary>
        /// Lazily caches the delegates and queues the distance update through InvokeAsync.
        /// </summary>
        public void UpdateTripDistanceAsync(int svClientId, Guid tripGUID, double distanceInMiles, string userName, object userState)
        {
            if (onBeginUpdateTripDistanceDelegate == null)
            {
                onBeginUpdateTripDistanceDelegate = new BeginOperationDelegate(OnBeginUpdateTripDistance);
            }
            if (onEndUpdateTripDistanceDelegate == null)
            {
                onEndUpdateTripDistanceDelegate = new EndOperationDelegate(OnEndUpdateTripDistance);
            }
            if (onUpdateTripDistanceCompletedDelegate == null)
            {
                onUpdateTripDistanceCompletedDelegate = new SendOrPostCallback(OnUpdateTripDistanceCompleted);
            }
            // Array order must match the four indices read in OnBeginUpdateTripDistance.
            InvokeAsync(onBeginUpdateTripDistanceDelegate, new object[] { svClientId, tripGUID, distanceInMiles, userName }, onEndUpdateTripDistanceDelegate, onUpdateTripDistanceCompletedDelegate, userState);
        }

        /// <summary>
        /// Blocking call with no out parameters. It sends a token and user name and returns the
        /// service's login result object.
        /// </summary>
        public SVModel.LoginResult GetEmployeeValidEmail(string token, string userName)
        {
            return Channel.GetEmployeeValidEmail(token, userName);
        }

        /// <summary>
        /// Begin half of the email lookup, using only the token and user name.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public IAsyncResult BeginGetEmployeeValidEmail(string token, string userName, AsyncCallback callback, object asyncState)
        {
            return Channel.BeginGetEmployeeValidEmail(token, userName, callback, asyncState);
        }

        /// <summary>
        /// Blocks until the reply arrives and returns the login result. Call errors surface here as
        /// exceptions.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public SVModel.LoginResult EndGetEmployeeValidEmail(IAsyncResult result)
        {
            return Channel.EndGetEmployeeValidEmail(result);
        }

        /// <summary>
        /// Token at index 0 and user name at index 1, as packed by the Async overload.
        /// </summary>
        private IAsyncResult OnBeginGetEmployeeValidEmail(object[] inValues, AsyncCallback callback, object asyncState)
        {
            string token = (string)inValues[0];
            string userName = (string)inValues[1];
            return BeginGetEmployeeValidEmail(token, userName, callback, asyncState);
        }

        /// <summary>
        /// With no out parameters, Results has a single entry, the login result at index 0.
        /// </summary>
        private object[] OnEndGetEmployeeValidEmail(IAsyncResult result)
        {
            SVModel.LoginResult retVal = EndGetEmployeeValidEmail(result);
            return new object[] { retVal };
        }

        /// <summary>
        /// Raises the email-lookup Completed event on the posted context, or drops the result when
        /// unsubscribed.
        /// </summary>
        private void OnGetEmployeeValidEmailCompleted(object state)
        {
            if (GetEmployeeValidEmailCompleted != null)
            {
                InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state;
                GetEmployeeValidEmailCompleted(this, new GetEmployeeValidEmailCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Shorthand that passes a null userState.
        /// </summary>
        public void GetEmployeeValidEmailAsync(string token, string userName)
        {
            GetEmployeeValidEmailAsync(token, userName, null);
        }

        /// <summary>
        /// Lazily caches the delegates and queues the email lookup through InvokeAsync.
        /// </summary>
        public void GetEmployeeValidEmailAsync(string token, string userName, object userState)
        {
            if (onBeginGetEmployeeValidEmailDelegate == null)
            {
                onBeginGetEmployeeValidEmailDelegate = new BeginOperationDelegate(OnBeginGetEmployeeValidEmail);
            }
            if (onEndGetEmployeeValidEmailDelegate == null)
            {
                onEndGetEmployeeValidEmailDelegate = new EndOperationDelegate(OnEndGetEmployeeValidEmail);
            }
            if (onGetEmployeeValidEmailCompletedDelegate == null)
            {
                onGetEmployeeValidEmailCompletedDelegate = new SendOrPostCallback(OnGetEmployeeValidEmailCompleted);
            }
            // The two-element array must stay in the order OnBeginGetEmployeeValidEmail reads it.
            InvokeAsync(onBeginGetEmployeeValidEmailDelegate, new object[] { token, userName }, onEndGetEmployeeValidEmailDelegate, onGetEmployeeValidEmailCompletedDelegate, userState);
        }

        /// <summary>
        /// Blocking call that sends a token, client id and employee id. It returns the
        /// authorization details object, with no out parameters.
        /// </summary>
        public SVModel.EmployeeAuthorizationDetails GetEmployeeAuthorizationDetails(string token, int svClientId, int employeeId)
        {
            return Channel.GetEmployeeAuthorizationDetails(token, svClientId, employeeId);
        }

        /// <summary>
        /// Begin half of the authorization-details request.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public IAsyncResult BeginGetEmployeeAuthorizationDetails(string token, int svClientId, int employeeId, AsyncCallback callback, object asyncState)
        {
            return Channel.BeginGetEmployeeAuthorizationDetails(token, svClientId, employeeId, callback, asyncState);
        }

        /// <summary>
        /// Blocks until the reply arrives and returns the details object, rethrowing any call
        /// error.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public SVModel.EmployeeAuthorizationDetails EndGetEmployeeAuthorizationDetails(IAsyncResult result)
        {
            return Channel.EndGetEmployeeAuthorizationDetails(result);
        }

        /// <summary>
        /// Token at index 0, then client id and employee id as boxed ints at indices 1 and 2.
        /// </summary>
        private IAsyncResult OnBeginGetEmployeeAuthorizationDetails(object[] inValues, AsyncCallback callback, object asyncState)
        {
            string token = (string)inValues[0];
            int svClientId = (int)inValues[1];
            int employeeId = (int)inValues[2];
            return BeginGetEmployeeAuthorizationDetails(token, svClientId, employeeId, callback, asyncState);
        }

        /// <summary>
        /// Results holds only the details object, at index 0.
        /// </summary>
        private object[] OnEndGetEmployeeAuthorizationDetails(IAsyncResult result)
        {
            SVModel.EmployeeAuthorizationDetails retVal = EndGetEmployeeAuthorizationDetails(result);
            return new object[] { retVal };
        }

        /// <summary>
        /// Raises the authorization-details Completed event on the posted context, or drops the
        /// result when unsubscribed.
        /// </summary>
        private void OnGetEmployeeAuthorizationDetailsCompleted(object state)
        {
            if (GetEmployeeAuthorizationDetailsCompleted != null)
            {
                InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state;
                GetEmployeeAuthorizationDetailsCompleted(this, new GetEmployeeAuthorizationDetailsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Shorthand that passes a null userState.
        /// </summary>
        public void GetEmployeeAuthorizationDetailsAsync(string token, int svClientId, int employeeId)
        {
            GetEmployeeAuthorizationDetailsAsync(token, svClientId, employeeId, null);
        }

        /// <summary>
        /// Lazily caches the delegates and queues the authorization-details request through
        /// InvokeAsync.
        /// </summary>
        public void GetEmployeeAuthorizationDetailsAsync(string token, int svClientId, int employeeId, object userState)
        {
            if (onBeginGetEmployeeAuthorizationDetailsDelegate == null)
            {
                onBeginGetEmployeeAuthorizationDetailsDelegate = new BeginOperationDelegate(OnBeginGetEmployeeAuthorizationDetails);
            }
            if (onEndGetEmployeeAuthorizationDetailsDelegate == null)
            {
                onEndGetEmployeeAuthorizationDetailsDelegate = new EndOperationDelegate(OnEndGetEmployeeAuthorizationDetails);
            }
            if (onGetEmployeeAuthorizationDetailsCompletedDelegate == null)
            {
                onGetEmployeeAuthorizationDetailsCompletedDelegate = new SendOrPostCallback(OnGetEmployeeAuthorizationDetailsCompleted);
            }
            // Order token, svClientId, employeeId matches the indices read in
            // OnBeginGetEmployeeAuthorizationDetails.
            InvokeAsync(onBeginGetEmployeeAuthorizationDetailsDelegate, new object[] { token, svClientId, employeeId }, onEndGetEmployeeAuthorizationDetailsDelegate, onGetEmployeeAuthorizationDetailsCompletedDelegate, userState);
        }

        /// <summary>
        /// Blocking call that sends a trip GUID and a date string. It returns the boolean result
        /// and fills errorMessage from the reply.
        /// </summary>
        public bool AddCalendarTripForDate(out string errorMessage, int svClientId, Guid tripGUID, string forDate, string userName)
        {
            return Channel.AddCalendarTripForDate(out errorMessage, svClientId, tripGUID, forDate, userName);
        }

        /// <summary>
        /// Begin half of the calendar-trip add.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public IAsyncResult BeginAddCalendarTripForDate(int svClientId, Guid tripGUID, string forDate, string userName, AsyncCallback callback, object asyncState)
        {
            return Channel.BeginAddCalendarTripForDate(svClientId, tripGUID, forDate, userName, callback, asyncState);
        }

        /// <summary>
        /// Blocks until the reply arrives, sets errorMessage, and returns the boolean result.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool EndAddCalendarTripForDate(out string errorMessage, IAsyncResult result)
        {
            return Channel.EndAddCalendarTripForDate(out errorMessage, result);
        }

        /// <summary>
        /// Client id, trip GUID, date string and user name at indices 0 to 3, as packed by the
        /// Async overload.
        /// </summary>
        private IAsyncResult OnBeginAddCalendarTripForDate(object[] inValues, AsyncCallback callback, object asyncState)
        {
            int svClientId = (int)inValues[0];
            Guid tripGUID = (Guid)inValues[1];
            string forDate = (string)inValues[2];
            string userName = (string)inValues[3];
            return BeginAddCalendarTripForDate(svClientId, tripGUID, forDate, userName, callback, asyncState);
        }

        /// <summary>
        /// Packs errorMessage at index 0 and the boolean result at index 1.
        /// </summary>
        private object[] OnEndAddCalendarTripForDate(IAsyncResult result)
        {
            string errorMessage = GetDefaultValueForInitialization<string>();
            bool retVal = EndAddCalendarTripForDate(out errorMessage, result);
            return new object[] { errorMessage, retVal };
        }

        /// <summary>
        /// Raises the calendar-add Completed event on the posted context, or drops the result when
        /// unsubscribed.
        /// </summary>
        private void OnAddCalendarTripForDateCompleted(object state)
        {
            if (AddCalendarTripForDateCompleted != null)
            {
                InvokeAsyncCompletedEventArgs e = (InvokeAsyncCompletedEventArgs)state;
                AddCalendarTripForDateCompleted(this, new AddCalendarTripForDateCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <summary>
        /// Shorthand that passes a null userState.
        /// </summary>
        public void AddCalendarTripForDateAsync(int svClientId, Guid tripGUID, string forDate, string userName)
        {
            AddCalendarTripForDateAsync(svClientId, tripGUID, forDate, userName, null);
        }

        /// <summary>
        /// Lazily caches the delegates and queues the calendar add through InvokeAsync.
        /// </summary>
        public void AddCalendarTripForDateAsync(int svClientId, Guid tripGUID, string forDate, string userName, object userState)
        {
            if (onBeginAddCalendarTripForDateDelegate == null)
            {
                onBeginAddCalendarTripForDateDelegate = new BeginOperationDelegate(OnBeginAddCalendarTripForDate);
            }
            if (onEndAddCalendarTripForDateDelegate == null)
            {
                onEndAddCalendarTripForDateDelegate = new EndOperationDelegate(OnEndAddCalendarTripForDate);
            }
            if (onAddCalendarTripForDateCompletedDelegate == null)
            {
                onAddCalendarTripForDateCompletedDelegate = new SendOrPostCallback(OnAddCalendarTripForDateCompleted);
            }
            // Array order must match the four indices read in OnBeginAddCalendarTripForDate.
            InvokeAsync(onBeginAddCalendarTripForDateDelegate, new object[] { svClientId, tripGUID, forDate, userName }, onEndAddCalendarTripForDateDelegate, onAddCalendarTripForDateCompletedDelegate, userState);
        }

        /// <summary>
        /// Blocking call that sends a calendar trip GUID, customer id and date string. It returns
        /// the boolean result and sets errorMessage from the reply.
        /// </summary>
        public bool UpdateCalendarTripForDate2(out string errorMessage, int svClientId, Guid calendarTripGUID, int customerId, string forDate, string userName)
        {
            return Channel.UpdateCalendarTripForDate2(out errorMessage, svClientId, calendarTripGUID, customerId, forDate, userName);
        }

        /// <summary>
        /// Begin half of the calendar-trip update. The returned IAsyncResult is what the End method
        /// below expects.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public IAsyncResult BeginUpdateCalendarTripForDate2(int svClientId, Guid calendarTripGUID, int customerId, string forDate, string userName, AsyncCallback callback, object asyncState)
        {
            return Channel.BeginUpdateCalendarTripForDate2(svClientId, calendarTripGUID, customerId, forDate, userName, callback, asyncState);
        }

        /// <summary>
        /// Blocks until the update reply arrives, sets errorMessage, and returns the boolean
        /// result, rethrowing any call error.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public bool EndUpdateCalendarTripForDate2(out string errorMessage, IAsyncResult result)
        {
            return Channel.EndUpdateCalendarTripForDate2(out errorMessage, result);
        }
    }
}
