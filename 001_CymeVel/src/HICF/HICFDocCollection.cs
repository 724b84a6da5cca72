/*
 * Builds one HICFDoc for each distinct customer and service date among a list of trips, using
 * chained asynchronous service calls. Initalize must run before Start to build the pair list.
 * Start requests the client's form settings, and its completion handler begins working through the
 * pairs one at a time. Each charge request's completion builds a document and starts the next
 * pair, so only one request is in flight at a time; this is why _curTrip can be shared between a
 * request and its handler. The events report the start, each pair taken, and the end, including
 * the end after a failed settings request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SVModel;
using System.Collections.ObjectModel;
using CymeVel.Model;
using CymeVel.SVServiceReference;
using System.Windows;

namespace CymeVel.HICF
{
    public class HICFDocCollection
    {
        /// <summary>
        /// All three events pass only the sender. Listeners read NumCustomerDatePair and
        /// HICFDocList to track progress and collect the results.
        /// </summary>
        public delegate void ProcessComplete(object sender);
        public event ProcessComplete OnProcessComplete;

        public delegate void ProcessStarted(object sender);
        public event ProcessStarted OnProcessStarted;

        public delegate void ProcessOne(object sender);
        public event ProcessOne OnProcessOne;

        SchTrip _curTrip;
        ObservableCollection<HICFAValues> _hicfValues;
        List<SchTrip> _tripList;
        List<CustomerDatePair> _customerDatePairList;
        List<HICFDoc> _HICFDocList = new List<HICFDoc>();

        /// <summary>
        /// Counts the pairs still waiting to be processed. It shrinks as each one is taken, and is
        /// 0 before Initalize runs.
        /// </summary>
        public int NumCustomerDatePair
        {
            get
            {
                if (_customerDatePairList != null)
                {
                    return _customerDatePairList.Count;
                }
                return 0;
            }
        }

        /// <summary>
        /// Documents are appended as each pair completes. The list is complete once
        /// OnProcessComplete fires.
        /// </summary>
        public List<HICFDoc> HICFDocList
        {
            get
            {
                return _HICFDocList;
            }
        }

        public void Initalize(List<SchTrip> tripList)
        {
            _tripList = tripList;
            _customerDatePairList = new List<CustomerDatePair>();
            // Distinct on the anonymous type compares customer id and service date by value. Two
            // trips for one customer on the same DateTime therefore yield one pair, but the same
            // day with different times yields two.
            var customerDates = tripList.Select(x => new { x.TripCustomer.CustomerId, x.ServiceDate }).Distinct().ToList();
            foreach (var customerDate in customerDates)
            {
                _customerDatePairList.Add(new CustomerDatePair
                {
                    CustomerId = customerDate.CustomerId,
                    ServiceDate = customerDate.ServiceDate
                });
            }

        }



        public void Start()
        {
            // Each call uses a fresh client with its own completion handler attached.
            // OnProcessStarted fires after the request has been sent.
            Service1Client hicfClient = ((App)Application.Current).GetSVServiceClient();
            hicfClient.GetHICFAValuesCompleted += new EventHandler<GetHICFAValuesCompletedEventArgs>(hicfClient_GetHICFAValuesCompleted);
            hicfClient.GetHICFAValuesAsync(((App)Application.Current).WCFToken,
                                                    ((App)Application.Current).User.SVClientId);
            if (OnProcessStarted != null)
            {
                OnProcessStarted(this);
            }
        }

        void hicfClient_GetHICFAValuesCompleted(object sender, GetHICFAValuesCompletedEventArgs e)
        {
            // If the settings request fails or is cancelled, no documents are built and processing
            // ends at once.
            if (e.Error != null || e.Cancelled)
            {
                if (OnProcessComplete != null)
                {
                    OnProcessComplete(this);
                }
                return;
            }
            _hicfValues = e.Result;

            if (_customerDatePairList != null && _customerDatePairList.Count > 0)
            {
                ProcessTopCustomer();
            }
            else
            {
                if (OnProcessComplete != null)
                {
                    OnProcessComplete(this);
                }
            }
        }

        void ProcessTopCustomer()
        {
            if (OnProcessOne != null)
            {
                OnProcessOne(this);
            }

            // Taking the first pair and removing it makes the list a queue of remaining work. A
            // matching trip always exists because the pairs were built from _tripList, and the
            // first match serves as the template trip for that pair.
            CustomerDatePair pair = _customerDatePairList.ElementAt(0);
            _customerDatePairList.RemoveAt(0);
            _curTrip = _tripList.Where(x => x.TripCustomer.CustomerId.Equals(pair.CustomerId) && x.ServiceDate.Equals(pair.ServiceDate)).First();

            Service1Client hicfClient = ((App)Application.Current).GetSVServiceClient();
            hicfClient.GetConsolidatedTripChargesCompleted += new EventHandler<GetConsolidatedTripChargesCompletedEventArgs>(hicfClient_GetConsolidatedTripChargesCompleted);
            hicfClient.GetConsolidatedTripChargesAsync(((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId,
                                                    _curTrip.ServiceDate.ToShortDateString(),_curTrip.TripCustomer.CustomerId);

        }

        void hicfClient_GetConsolidatedTripChargesCompleted(object sender, GetConsolidatedTripChargesCompletedEventArgs e)
        {
            // With no funding source or no additional company row id, the first settings entry is
            // used. Otherwise the entry whose RowId matches is used, and Single throws if there is
            // no match or more than one.
            HICFAValues value = null;
            FundingSource selFundingSource = _curTrip.FundingSource;
            if (selFundingSource == null || selFundingSource.AddlCoRowId == null || selFundingSource.AddlCoRowId.Equals(Guid.Empty))
            {
                value = _hicfValues[0];
            }
            else
            {
                value = _hicfValues.Where(x => x.RowId.Equals(selFundingSource.AddlCoRowId.Value)).Single();
            }

            // A failed or cancelled charge request skips this pair's document, but processing
            // still moves on to the next pair.
            if (e.Error == null && !e.Cancelled)
            {
                HICFDoc doc = new HICFDoc(value, _curTrip, selFundingSource, _curTrip.TripCustomer, e.Result);
                _HICFDocList.Add(doc);
            }

            if (_customerDatePairList != null && _customerDatePairList.Count > 0)
            {
                ProcessTopCustomer();
            }
            else
            {
                if (OnProcessComplete != null)
                {
                    OnProcessComplete(this);
                }
            }

        }

        /// <summary>
        /// Holds one customer id and service date combination, which becomes one queued unit of
        /// work.
        /// </summary>
        private class CustomerDatePair
        {
            public int CustomerId { get; set; }
            public DateTime ServiceDate { get; set; }
        }

    }
}
