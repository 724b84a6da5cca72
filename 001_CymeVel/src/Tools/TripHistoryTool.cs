/*
 * Collects the change log of each given trip from the report service, one request at a time, and
 * keeps only changes logged after the driver's dropoff perform. It then writes those changes as
 * CSV rows with export field names. StartGetHistory resets both dictionaries and requests the
 * first trip. Each completion handler filters that trip's changes, advances _curIndex and requests
 * the next one, and OnGetTripHistoryComplete is raised after the last trip or at the first
 * failure. WasChangeAfterDropoffPerform and GetChangeFileContents read the collected results and
 * should be used after completion.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using SVModel;
using CymeVel.ReportService;
using CymeVel.Model;

namespace CymeVel.Tools
{
    /// <summary>
    /// Runs sequentially: _curIndex names the trip whose request is in flight, so the handler knows
    /// which entry to fill.
    /// </summary>
    public class TripHistoryTool
    {
        public delegate void StatusMessageChange(object sender);
        public event StatusMessageChange OnStatusMessageChange;
        public delegate void GetTripHistoryComplete(object sender);
        public event GetTripHistoryComplete OnGetTripHistoryComplete;

        /// <summary>
        /// Filtered changes per trip GUID; the position of a key in Keys is what _curIndex refers
        /// to.
        /// </summary>
        Dictionary<Guid, List<ChangeLog>> _dictTripHistory;
        /// <summary>
        /// Maps AuthNo to trip GUID; the output rows use AuthNo as the trip ID. Duplicate AuthNo or
        /// GUID values make Add throw in StartGetHistory.
        /// </summary>
        Dictionary<string, Guid> _tripIdToGuidMatch;
        int _curIndex = 0;
        public string StatusMessage { get; set; }

        List<NEmployee> _employeeList;
        List<Vehicle> _vehicleList;
        /// <summary>
        /// Chooses whether arrive or perform timestamps are exported.
        /// </summary>
        bool _useArrive = false;

        public TripHistoryTool(List<NEmployee> employeeList, List<Vehicle> vehicleList, bool useArriveTime)
        {
            _vehicleList = vehicleList;
            _employeeList = employeeList;
            _useArrive = useArriveTime;
            
        }

        /// <summary>
        /// An empty list completes at once, with an empty status message and the completion event
        /// raised.
        /// </summary>
        public void StartGetHistory(List<TripGUIDAuthNo> tripGUIDList)
        {
            _dictTripHistory = new Dictionary<Guid, List<ChangeLog>>();
            _tripIdToGuidMatch = new Dictionary<string, Guid>();
            foreach (TripGUIDAuthNo nshTrip in tripGUIDList)
            {
                _dictTripHistory.Add(nshTrip.TripGUID, new List<ChangeLog>());
                _tripIdToGuidMatch.Add(nshTrip.AuthNo, nshTrip.TripGUID);
            }

            _curIndex = 0;
            GetNextTripHistory();
        }

        private void GetNextTripHistory()
        {
            if (_curIndex == _dictTripHistory.Keys.Count())
            {
                //complete.
                StatusMessage = string.Empty;
                OnStatusMessageChange?.Invoke(this);
                OnGetTripHistoryComplete?.Invoke(this);
            }
            else
            {
                Guid tripGUID = _dictTripHistory.Keys.ElementAt(_curIndex);
                StatusMessage = "Getting history of trip changes (" + (_curIndex + 1).ToString() + " of " + _dictTripHistory.Keys.Count.ToString() + ").";
                OnStatusMessageChange?.Invoke(this);
                // Requests the trip's changes over a window from 20 years back to one year ahead,
                // with both dates formatted as short date strings in the current culture.
                ReportingServiceClient reportingService = ((App)Application.Current).GetReportServiceClient();
                reportingService.GetChangeDetail1Completed += GetTripHistoryProxy_GetChangeDetail1Completed;
                reportingService.GetChangeDetail1Async(App.Current.User.SVClientId, DateTime.Now.AddYears(-20).ToShortDateString(), DateTime.Now.AddYears(1).ToShortDateString(), 0,
                    0, tripGUID, null);
            }
        }

        private void GetTripHistoryProxy_GetChangeDetail1Completed(object sender, GetChangeDetail1CompletedEventArgs e)
        {
            // Reads the trip at _curIndex, which holds because only one request is pending at a
            // time.
            var tripGUID = _dictTripHistory.Keys.ElementAt(_curIndex);

            if (e.Error != null || e.Cancelled)
            {
                // A failed fetch ends the run with its message kept, so the caller submits nothing.
                StatusMessage = "Getting the history of trip changes failed" + (e.Error != null ? ": " + e.Error.Message : ".");
                OnStatusMessageChange?.Invoke(this);
                OnGetTripHistoryComplete?.Invoke(this);
                return;
            }

            var allChanges = e.Result.ToList();

            // The cutoff is the time of the first "DriverDropoffPerform" entry in the order the
            // service returns them.
            var dropoffPerormDateTime = allChanges.Where(x => x.FieldName == "DriverDropoffPerform").Select(x => x.ChangeDateTime).FirstOrDefault();

            // Keeps changes after the cutoff and drops the event-sequence fields. With _useArrive
            // set, arrive fields are kept and perform fields dropped; otherwise the reverse. For
            // example, when true, "DriverPickupArrive" stays and "PickupPerformDateTime" goes.
            _dictTripHistory[tripGUID] = allChanges.Where(x => x.ChangeDateTime > dropoffPerormDateTime &&
                x.FieldName != "PickupEventSequence" & x.FieldName != "DropoffEventSequence" && x.FieldName != "EventSequence"
                && (_useArrive || (!x.FieldName.Equals("DriverPickupArrive") && !x.FieldName.Equals("DriverDropoffArrive")))
                && (!_useArrive || (!x.FieldName.Equals("DriverPickupPerform") && !x.FieldName.Equals("DriverDropoffPerform")))
                && (_useArrive || (!x.FieldName.Equals("PickupArriveDateTime") && !x.FieldName.Equals("DropoffArriveDateTime")))
                && (!_useArrive || (!x.FieldName.Equals("PickupPerformDateTime") && !x.FieldName.Equals("DropoffPerformDateTime")))).ToList();

            // The index advances only after a success, and the next request starts from this
            // handler.
            _curIndex++;
            GetNextTripHistory();
        }

        /// <summary>
        /// True when any filtered change remains; an unknown tripID throws KeyNotFoundException.
        /// </summary>
        internal bool WasChangeAfterDropoffPerform(string tripID)
        {
           return (_dictTripHistory[_tripIdToGuidMatch[tripID]].Count() > 0);
        }

        /// <summary>
        /// Writes one CSV row per exportable change, grouped by trip in _tripIdToGuidMatch order.
        /// It rewrites PriorValue and NewValue on the stored ChangeLog objects, so a second call
        /// starts from the already converted values.
        /// </summary>
        internal string GetChangeFileContents()
        {
            string fileContents = string.Empty;

            foreach (string tripID in _tripIdToGuidMatch.Keys)
            {
                foreach (ChangeLog change in _dictTripHistory[_tripIdToGuidMatch[tripID]])
                {
                    var fieldName = TransposeFieldName(change.FieldName);

                    if(!string.IsNullOrEmpty(fieldName))
                    {
                        if(fieldName == "InternalDriverID")
                        {
                            // Driver names are replaced by the matching employee's ValvavioID, or
                            // null when no NameSummary matches.
                            change.PriorValue = _employeeList.Where(x => x.NameSummary == change.PriorValue).Select(x => x.ValvavioID).FirstOrDefault();
                            change.NewValue = _employeeList.Where(x => x.NameSummary == change.NewValue).Select(x => x.ValvavioID).FirstOrDefault();
                        }
                        else if (fieldName == "VIN_Last_4")
                        {
                            //get vin and find the last four in the name it 
                            string priorVin = _vehicleList.Where(x => x.Name == change.PriorValue).Select(x => x.VIN).FirstOrDefault();
                            string newVin = _vehicleList.Where(x => x.Name == change.NewValue).Select(x => x.VIN).FirstOrDefault();
                            if (!string.IsNullOrEmpty(priorVin))
                            {
                                // Cuts a VIN to its last four characters only when it has at least
                                // eight. A 17-character VIN gives its last 4, while a 6-character
                                // one stays whole.
                                if(priorVin.Length - 4 >= 4)
                                    priorVin = priorVin.Substring(priorVin.Length - 4);
                            }
                            if (!string.IsNullOrEmpty(newVin))
                            {
                                if (newVin.Length - 4 >= 4)
                                    newVin = newVin.Substring(newVin.Length - 4);
                            }

                            change.PriorValue = priorVin;
                            change.NewValue = newVin;

                        }
                        else if (fieldName == "do_time" || fieldName == "pu_time")
                        {

                            DateTime pPr;
                            DateTime pN;
                            string priorTime = string.Empty;
                            string newTime = string.Empty;
                            // Times become short time strings in the current culture, and values
                            // that don't parse become empty.
                            if (DateTime.TryParse(change.PriorValue, out pPr))
                            {
                                priorTime = pPr.ToShortTimeString();
                            }
                            if (DateTime.TryParse(change.NewValue, out pN))
                            {
                                newTime = pN.ToShortTimeString();
                            }
                            
                            change.PriorValue = priorTime;
                            change.NewValue = newTime;
                            
                        }

                        // Rows are separated by newlines with none after the last one. Each row
                        // holds six quoted-by-FormatCSVField fields and ends with a trailing
                        // comma.
                        fileContents += (string.IsNullOrEmpty(fileContents) ? string.Empty : Environment.NewLine);
                        fileContents += SchTrip.FormatCSVField(tripID) + ",";
                        fileContents += SchTrip.FormatCSVField(change.ChangeDateTime.ToString()) + ",";
                        fileContents += SchTrip.FormatCSVField(fieldName) + ",";
                        fileContents += SchTrip.FormatCSVField(change.PriorValue) + ",";
                        fileContents += SchTrip.FormatCSVField(change.NewValue) + ",";
                        fileContents += SchTrip.FormatCSVField(change.UserName) + ",";

                    }

                }
            }

            return fileContents;
        }

        /// <summary>
        /// Maps log field names to export names; any name not listed maps to an empty string, and
        /// GetChangeFileContents skips that change.
        /// </summary>
        private string TransposeFieldName(string fieldName)
        {
            string returnField = string.Empty;

            switch (fieldName)
            {
                case "Driver":
                    returnField = "InternalDriverID";
                    break;
                case "DropoffPerformDateTime":
                case "DropoffArriveDateTime":
                    returnField = "do_time";
                    break;
                case "PickupPerformDateTime":
                case "PickupArriveDateTime":
                    returnField = "pu_time";
                    break;
                case "PickupOdometer":
                    returnField = "pu_odometer";
                    break;
                case "DropoffOdometer":
                    returnField = "do_odometer";
                    break;
                case "Vehicle":
                    returnField = "VIN_Last_4";
                    break;
            }


            return returnField;
        }

    }

    /// <summary>
    /// Pairs a trip's GUID with the AuthNo used as its ID in the CSV output.
    /// </summary>
    public class TripGUIDAuthNo
    {
        public Guid TripGUID { get; set; }
        public string AuthNo { get; set; }
    }



}
