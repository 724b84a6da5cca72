/*
 * Looks up FIPS state, county and place codes for a list of city and state pairs through an
 * asynchronous web service, and builds a NEMSIS EMSDataSet XML string from trip charges and runs.
 * StartGetCodes walks the shared place list one request at a time, with _index tying each reply to
 * its place, and raises OnGetPlaceCodesCompletedObject after the last one.
 * ExportBillingDataGridForNemsis reads the codes back from that same list by matching the
 * customer, pickup and dropoff city and state. Codes therefore reach the XML only for places whose
 * lookup has already succeeded. FormatTimeNemsis, FormatGPS and CreateChild turn values into the
 * text and element names the export writes, and DateTimeHelper counts the patient's age.
 */
using CymeVel.Model;
using CymeVel.SVServiceReference;
using CymeVel.Views;
using SVModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace CymeVel.Tools
{
    /// <summary>
    /// One place list serves both the code lookup and the export, so a caller that wants codes in
    /// the XML starts the lookup, waits for the completion event, and only then exports.
    /// </summary>
    public class NEMSISTool
    {
        /// <summary>
        /// Signature of the completion event: the tool passes itself as sender and no result,
        /// because the codes have already been written into the place objects.
        /// </summary>
        public delegate void GetPlaceCodesCompletedObject(object sender);

        /// <summary>
        /// Position in _fipsPlaceList of the place whose request is in flight; GetNextPlace reads
        /// it and GetPlaceCodesCompleted writes at it and then advances it.
        /// </summary>
        private int _index = 0;

        public event GetPlaceCodesCompletedObject OnGetPlaceCodesCompletedObject;

        /// <summary>
        /// The constructor replaces this initial list with the caller's list reference, so codes
        /// written by the lookup are seen through the caller's own FIPSPlace objects.
        /// </summary>
        public List<FIPSPlace> _fipsPlaceList = new List<FIPSPlace>();

        string cityCode = string.Empty; 
        string countyCode = string.Empty; 
        string stateCode = string.Empty;

        public NEMSISTool(List<FIPSPlace> fipsPlaceList)
        {
            _fipsPlaceList = fipsPlaceList;
        }

        /// <summary>
        /// On an empty list no request is sent and the completion event is never raised, so a
        /// caller waiting on the event should check the count first. Resetting _index lets a later
        /// call run the whole list again.
        /// </summary>
        public void StartGetCodes()
        {
            if (_fipsPlaceList.Count > 0)
            {
                _index = 0;
                GetNextPlace();
            }
        }

        /// <summary>
        /// Sends the request for the place at _index only; the next request is started from
        /// GetPlaceCodesCompleted, not from here.
        /// </summary>
        private void GetNextPlace()
        {
            string _stateAbbreviation = _fipsPlaceList[_index].StateAbbreviation;
            string _cityName = _fipsPlaceList[_index].CityName;

            Service1Client fipsCodeClient = App.Current.GetSVServiceClient();
            // The handler is attached before the request is sent so that the reply is delivered to
            // it.
            fipsCodeClient.GetFIPSCodesCompleted += GetPlaceCodesCompleted;
            // Sends the signed-in user's client id with the current place's city name and state
            // abbreviation.
            fipsCodeClient.GetFIPSCodesAsync(App.Current.User.SVClientId, _cityName, _stateAbbreviation);
        }

        /// <summary>
        /// Runs once per request. It writes the three codes into the place at _index (a failed
        /// lookup leaves them unset) and only then starts the next lookup, so there is never more
        /// than one request in flight and every reply lands on the place that asked for it. The
        /// completion event is raised once, after the last place is handled.
        /// </summary>
        private void GetPlaceCodesCompleted(object sender, GetFIPSCodesCompletedEventArgs e)
        {
            if (e.Error == null)
            {
                _fipsPlaceList[_index].StateCode = e.stateCode;
                _fipsPlaceList[_index].CountyCode = e.countyCode;
                _fipsPlaceList[_index].CityCode = e.cityCode;
            }

            // Pre-increment: with three places, the replies for indexes 0 and 1 each start the
            // next lookup, and the reply for index 2 makes _index 3, which ends the chain and
            // raises the event.
            if (++_index < _fipsPlaceList.Count)
                GetNextPlace();
            else
            {
                OnGetPlaceCodesCompletedObject?.Invoke(this);
            }
        }

        /// <summary>
        /// Builds one PatientCareReport per trip charge, in list order, under Header. Run data is
        /// added when the trip's run is found in _runList, and FIPS codes when a matching place is
        /// in _fipsPlaceList. Element order within each section follows the numbered NEMSIS element
        /// names.
        /// </summary>
        public string ExportBillingDataGridForNemsis(List<SchTripCharge> _currentTripCharges, List<NRun> _runList)
        {
            XDocument xmlOut = new XDocument(
             new XDeclaration("1.0", "utf-8", null)
             );

            XNamespace ns = "http://www.nemsis.org";
            XNamespace xsi = XNamespace.Get("http://www.w3.org/2001/XMLSchema-instance");
            XNamespace xsdSchemaLocation = XNamespace.Get("http://www.nemsis.org http://nemsis.org/media/XSD_v3/_nemsis_v3.3.4/3.3.4.140328/XSDs/NEMSIS_XSDs_v3.3.4.140328/EMSDataSet_v3.xsd");

            // The root is in the NEMSIS namespace, declares the xsi prefix, and pairs that
            // namespace with its schema file through xsi:schemaLocation.
            var EMSDataSetXE = new XElement(ns + "EMSDataSet",
                                new XAttribute(XNamespace.Xmlns + "xsi", xsi),
                                new XAttribute("xmlns", ns.NamespaceName),
                                new XAttribute(xsi + "schemaLocation", xsdSchemaLocation));

            // Header and everything below it are created with no namespace; the string fix-up at
            // the end depends on that.
            XElement headerXE = new XElement("Header");
            EMSDataSetXE.Add(headerXE);

            XElement demographicGroupXE = new XElement("DemographicGroup");
            headerXE.Add(demographicGroupXE);
            // Agency elements carry fixed values, and dAgency.04 is written empty.
            XElement dAgency01XE = new XElement("dAgency.01", "XXXXX");
            XElement dAgency02XE = new XElement("dAgency.02", "XXXXX");
            XElement dAgency04XE = new XElement("dAgency.04");
            demographicGroupXE.Add(dAgency01XE);
            demographicGroupXE.Add(dAgency02XE);
            demographicGroupXE.Add(dAgency04XE);


            XElement eCustomConfigurationHeaderXE = new XElement("eCustomConfiguration");
            headerXE.Add(eCustomConfigurationHeaderXE);

            foreach (SchTripCharge tr in _currentTripCharges)
            {
                // Both events are read as SchEvent, and their fields are used below without a null
                // check.
                SchEvent pickupEvent = tr.Trip.PickupEvent as SchEvent;
                SchEvent dropoffEvent = tr.Trip.DropoffEvent as SchEvent;

                NRun run = null;
                // Reassigned by each of the three city lookups below, each of which may leave it
                // null.
                FIPSPlace fipsPlace = new FIPSPlace();

                XElement patientCareReportXE = new XElement("PatientCareReport");
                headerXE.Add(patientCareReportXE);
                XElement eRecordXE = new XElement("eRecord");
                patientCareReportXE.Add(eRecordXE);



                // CreateChild joins the section name and number, giving names such as
                // "eRecord.01"; elements 02 to 04 sit inside the nested SoftwareApplicationGroup
                // with fixed values.
                XElement childXE = CreateChild(eRecordXE.Name.ToString(), "01", null, null, "a0afa09e94e3424ba64fd75ac88d012e");
                eRecordXE.Add(childXE);
                XElement softwareApplicationGroupXE = CreateChild(eRecordXE.Name.ToString(), "SoftwareApplicationGroup");
                eRecordXE.Add(softwareApplicationGroupXE);
                childXE = CreateChild(eRecordXE.Name.ToString(), "02", null, null, "ImageTrend, Inc.");
                softwareApplicationGroupXE.Add(childXE);
                childXE = CreateChild(eRecordXE.Name.ToString(), "03", null, null, "Elite");
                softwareApplicationGroupXE.Add(childXE);
                childXE = CreateChild(eRecordXE.Name.ToString(), "04", null, null, "1.18.2.0.2");
                softwareApplicationGroupXE.Add(childXE);
                XElement eResponseXE = new XElement("eResponse");
                patientCareReportXE.Add(eResponseXE);

                XElement childXMLElement;
                // run stays null when the trip has no TripRun or when no run in _runList has that
                // id. In that case eResponse 16, 17, 19 and 22 and eTimes 05 and 15 are left out.
                if (tr.Trip.TripRun != null)
                {
                    run = _runList.Where(r => r.RunId == tr.Trip.TripRun.RunId).FirstOrDefault();
                }

                childXMLElement = CreateChild(eResponseXE.Name.ToString(), "13", null, null, tr.Trip.PerformedByVehicleName);
                eResponseXE.Add(childXMLElement);
                if (run != null && run.RunId > 0)
                {
                    childXMLElement = CreateChild(eResponseXE.Name.ToString(), "16", null, null, run.GarageAddressLocation.AddressSummary);
                    eResponseXE.Add(childXMLElement);
                    childXMLElement = CreateChild(eResponseXE.Name.ToString(), "17", null, null, FormatGPS(run.GarageAddressLocation.Latitude, run.GarageAddressLocation.Longitude));
                    eResponseXE.Add(childXMLElement);
                    childXMLElement = CreateChild(eResponseXE.Name.ToString(), "19", null, null, run.OdometerBegin.ToString());
                    eResponseXE.Add(childXMLElement);

                }
                // Pickup and dropoff odometers are written for every charge, between the run's
                // begin and end readings, so the order 19, 20, 21, 22 holds whenever the run
                // exists.
                childXMLElement = CreateChild(eResponseXE.Name.ToString(), "20", null, null, pickupEvent.Odometer.ToString());
                eResponseXE.Add(childXMLElement);
                childXMLElement = CreateChild(eResponseXE.Name.ToString(), "21", null, null, dropoffEvent.Odometer.ToString());
                eResponseXE.Add(childXMLElement);
                if (run != null && run.RunId > 0)
                {
                    childXMLElement = CreateChild(eResponseXE.Name.ToString(), "22", null, null, run.OdometerEnd.ToString());
                    eResponseXE.Add(childXMLElement);
                }




                XElement eDispatchXE = new XElement("eDispatch");
                patientCareReportXE.Add(eDispatchXE);
                XElement eCrewXE = new XElement("eCrew");
                patientCareReportXE.Add(eCrewXE);
                // Crew data is the driver's licence number followed by two fixed codes.
                childXMLElement = CreateChild(eCrewXE.Name.ToString(), "01", null, null, tr.Trip.DriverDLNumber);
                eCrewXE.Add(childXMLElement);
                childXMLElement = CreateChild(eCrewXE.Name.ToString(), "02", null, null, "9925025");
                eCrewXE.Add(childXMLElement);
                childXMLElement = CreateChild(eCrewXE.Name.ToString(), "03", null, null, "2403001");
                eCrewXE.Add(childXMLElement);

                XElement eTimesXE = new XElement("eTimes");
                patientCareReportXE.Add(eTimesXE);
                XElement sTimeXE = null;
                sTimeXE = null;
                if (run != null && run.RunId > 0)
                {
                    // FormatTimeNemsis returns an empty string for a null or minimum time, which
                    // CreateChild writes as an empty element.
                    sTimeXE = CreateChild(eTimesXE.Name.ToString(), "05", null, null, FormatTimeNemsis(run.PulloutDateTime));
                    eTimesXE.Add(sTimeXE);
                }

                sTimeXE = CreateChild(eTimesXE.Name.ToString(), "06", null, null, FormatTimeNemsis(pickupEvent.ArriveDateTime));
                eTimesXE.Add(sTimeXE);
                sTimeXE = CreateChild(eTimesXE.Name.ToString(), "09", null, null, FormatTimeNemsis(pickupEvent.PerformDateTime));
                eTimesXE.Add(sTimeXE);
                sTimeXE = CreateChild(eTimesXE.Name.ToString(), "10", null, null, FormatTimeNemsis(dropoffEvent.ArriveDateTime));
                eTimesXE.Add(sTimeXE);
                sTimeXE = CreateChild(eTimesXE.Name.ToString(), "11", null, null, FormatTimeNemsis(dropoffEvent.PerformDateTime));
                eTimesXE.Add(sTimeXE);
                // eTimes.14 is written only for dry runs and reuses the dropoff perform time.
                if (tr.Trip.IsDryRun)
                {
                    sTimeXE = CreateChild(eTimesXE.Name.ToString(), "14", null, null, FormatTimeNemsis(dropoffEvent.PerformDateTime));
                    eTimesXE.Add(sTimeXE);
                }
                if (run != null && run.RunId > 0)
                {
                    sTimeXE = CreateChild(eTimesXE.Name.ToString(), "15", null, null, FormatTimeNemsis(run.PullinDateTime));
                    eTimesXE.Add(sTimeXE);
                }
                 

                XElement ePatientXE = new XElement("ePatient");
                patientCareReportXE.Add(ePatientXE);
                childXMLElement = CreateChild(ePatientXE.Name.ToString(), "01", null, null, tr.Trip.TripCustomer.ClientCode);
                ePatientXE.Add(childXMLElement);
                childXMLElement = CreateChild(ePatientXE.Name.ToString(), "02", null, null, tr.Trip.TripCustomer.LastName);
                ePatientXE.Add(childXMLElement);
                childXMLElement = CreateChild(ePatientXE.Name.ToString(), "03", null, null, tr.Trip.TripCustomer.FirstName);
                ePatientXE.Add(childXMLElement);
                childXMLElement = CreateChild(ePatientXE.Name.ToString(), "04", null, null, tr.Trip.TripCustomer.MiddleName);
                ePatientXE.Add(childXMLElement);
                // Address1 is appended after a space only when present: "12 Main St" and "Apt 4"
                // give "12 Main St Apt 4".
                string street = tr.Trip.TripCustomer.Address + (!string.IsNullOrEmpty(tr.Trip.TripCustomer.Address1) ? " " + tr.Trip.TripCustomer.Address1 : string.Empty);
                childXMLElement = CreateChild(ePatientXE.Name.ToString(), "05", null, null, street);
                ePatientXE.Add(childXMLElement);
                // CityName only has to contain the customer's city, and the first match in list
                // order wins: if "North Springfield" precedes "Springfield" in the same state, a
                // customer in Springfield gets its codes.
                fipsPlace = _fipsPlaceList.Where(f => f.CityName.Contains(tr.Trip.TripCustomer.City) && f.StateAbbreviation.Equals(tr.Trip.TripCustomer.State)).FirstOrDefault();
                if (fipsPlace != null)
                {
                    // City, county and state are written as 06, 07 and 08. With no match all three
                    // are left out, and ePatient.09 follows .05.
                    childXMLElement = CreateChild(ePatientXE.Name.ToString(), "06", null, null, fipsPlace.CityCode);
                    ePatientXE.Add(childXMLElement);
                    childXMLElement = CreateChild(ePatientXE.Name.ToString(), "07", null, null, fipsPlace.CountyCode);
                    ePatientXE.Add(childXMLElement);
                    childXMLElement = CreateChild(ePatientXE.Name.ToString(), "08", null, null, fipsPlace.StateCode);
                    ePatientXE.Add(childXMLElement);
                } 
                childXMLElement = CreateChild(ePatientXE.Name.ToString(), "09", null, null, tr.Trip.TripCustomer.Zip);
                ePatientXE.Add(childXMLElement);
                // IsMale picks one code and IsFemale another; when neither is set, the empty
                // string yields an empty ePatient.13.
                string sex = tr.Trip.TripCustomer.IsMale ? "9906003" : tr.Trip.TripCustomer.IsFemale ? "9906001" : string.Empty;
                childXMLElement = CreateChild(ePatientXE.Name.ToString(), "13", null, null, sex);
                ePatientXE.Add(childXMLElement);
                // ePatient.15 holds the age count and .16 the unit code chosen below.
                if (tr.Trip.TripCustomer.DateOfBirth > DateTime.MinValue || tr.Trip.TripCustomer.DateOfBirth != null)
                {
                    DateTimeHelper.DateInterval interval = DateTimeHelper.DateInterval.Hour;
                    string ageUnit = "2516003";

                    // The age unit comes from the time elapsed since birth: a full year picks
                    // years, failing that a full month picks months, then a full day picks days;
                    // a birth in December and a service date the next January choose days or
                    // months. Otherwise hours, the initial value, are kept.
                    if (tr.Trip.TripCustomer.DateOfBirth.Value.AddYears(1) <= tr.Trip.ServiceDate)
                    {
                        interval = DateTimeHelper.DateInterval.Year;
                        ageUnit = "2516009";
                    }
                    else if (tr.Trip.TripCustomer.DateOfBirth.Value.AddMonths(1) <= tr.Trip.ServiceDate)
                    {
                        interval = DateTimeHelper.DateInterval.Month;
                        ageUnit = "2516007";
                    }
                    else if (tr.Trip.TripCustomer.DateOfBirth.Value.AddDays(1) <= tr.Trip.ServiceDate)
                    {
                        interval = DateTimeHelper.DateInterval.Day;
                        ageUnit = "2516001";
                    }

                    // Birth 2019-11-20 and service 2020-01-10: a year has not passed but a month
                    // has, so the unit is months. DateDiff computes 12 + 1 - 11 = 2, and
                    // 2019-11-20 plus two months is 2020-01-20, which is after the service date,
                    // so it gives 1.
                    long diff = DateTimeHelper.DateDiff(interval, tr.Trip.TripCustomer.DateOfBirth.Value, tr.Trip.ServiceDate); 

                    childXMLElement = CreateChild(ePatientXE.Name.ToString(), "15", null, null, diff.ToString());
                    ePatientXE.Add(childXMLElement);
                    childXMLElement = CreateChild(ePatientXE.Name.ToString(), "16", null, null, ageUnit.ToString());
                    ePatientXE.Add(childXMLElement);
                }
                
                // A null birth date gives null, and so an empty ePatient.17; otherwise it is
                // written as, for example, 2019-11-20.
                childXMLElement = CreateChild(ePatientXE.Name.ToString(), "17", null, null, tr.Trip.TripCustomer.DateOfBirth?.ToString("yyyy'-'MM'-'dd"));
                ePatientXE.Add(childXMLElement);
                childXMLElement = CreateChild(ePatientXE.Name.ToString(), "18", null, null, tr.Trip.TripCustomer.Phone);
                ePatientXE.Add(childXMLElement);
                childXMLElement = CreateChild(ePatientXE.Name.ToString(), "19", null, null, tr.Trip.TripCustomer.Email);
                ePatientXE.Add(childXMLElement);

                XElement ePaymentXE = new XElement("ePayment");
                patientCareReportXE.Add(ePaymentXE);
                childXMLElement = CreateChild(ePaymentXE.Name.ToString(), "53", null, null, tr.Trip.AuthorizationNumber);
                ePaymentXE.Add(childXMLElement);

                XElement eSceneXE = new XElement("eScene");
                patientCareReportXE.Add(eSceneXE);
                // Scene arrival reuses the pickup arrival time also written as eTimes.06.
                childXMLElement = CreateChild(eSceneXE.Name.ToString(), "05", null, null, FormatTimeNemsis(pickupEvent.ArriveDateTime));
                eSceneXE.Add(childXMLElement);

                childXMLElement = CreateChild(eSceneXE.Name.ToString(), "11", null, null, FormatGPS(pickupEvent.EventLocation.Latitude, pickupEvent.EventLocation.Longitude));
                eSceneXE.Add(childXMLElement);
                childXMLElement = CreateChild(eSceneXE.Name.ToString(), "13", null, null, pickupEvent.EventLocation.LocationName);
                eSceneXE.Add(childXMLElement);
                childXMLElement = CreateChild(eSceneXE.Name.ToString(), "15", null, null, pickupEvent.EventLocation.Address);
                eSceneXE.Add(childXMLElement);
                childXMLElement = CreateChild(eSceneXE.Name.ToString(), "16", null, null, pickupEvent.EventLocation.Address1);
                eSceneXE.Add(childXMLElement);
                // Matched the same way as the customer's city. fipsPlace is read again for
                // eScene.21, so both depend on this one match.
                fipsPlace = _fipsPlaceList.Where(f => f.CityName.Contains(pickupEvent.EventLocation.City) && f.StateAbbreviation.Equals(pickupEvent.EventLocation.State)).FirstOrDefault();
                if (fipsPlace != null)
                {
                    childXMLElement = CreateChild(eSceneXE.Name.ToString(), "17", null, null, fipsPlace.CityCode);
                    eSceneXE.Add(childXMLElement);
                    childXMLElement = CreateChild(eSceneXE.Name.ToString(), "18", null, null, fipsPlace.StateCode);
                    eSceneXE.Add(childXMLElement);
                }
                childXMLElement = CreateChild(eSceneXE.Name.ToString(), "19", null, null, pickupEvent.EventLocation.Zip);
                eSceneXE.Add(childXMLElement);
                // The county follows the zip code, as the schema orders eScene.21 after eScene.19.
                if (fipsPlace != null)
                {
                    childXMLElement = CreateChild(eSceneXE.Name.ToString(), "21", null, null, fipsPlace.CountyCode);
                    eSceneXE.Add(childXMLElement);
                }

                // Sections with no data are still added as empty elements, keeping their place in
                // the report sequence.
                XElement eSituationXE = new XElement("eSituation");
                patientCareReportXE.Add(eSituationXE);

                XElement eInjuryXE = new XElement("eInjury");
                patientCareReportXE.Add(eInjuryXE);
                XElement eArrestXE = new XElement("eArrest");
                patientCareReportXE.Add(eArrestXE);
                XElement eHistoryXE = new XElement("eHistory");
                patientCareReportXE.Add(eHistoryXE);
                XElement eNarrativeXE = new XElement("eNarrative");
                patientCareReportXE.Add(eNarrativeXE);
                XElement eVitalsXE = new XElement("eVitals");
                patientCareReportXE.Add(eVitalsXE);
                XElement eProtocolsXE = new XElement("eProtocols");
                patientCareReportXE.Add(eProtocolsXE);
                XElement eMedicationsXE = new XElement("eMedications");
                patientCareReportXE.Add(eMedicationsXE);
                XElement eProceduresXE = new XElement("eProcedures");
                patientCareReportXE.Add(eProceduresXE);


                XElement eDispositionXE = new XElement("eDisposition");
                patientCareReportXE.Add(eDispositionXE);
                childXMLElement = CreateChild(eDispositionXE.Name.ToString(), "01", null, null, dropoffEvent.EventLocation.LocationName);
                eDispositionXE.Add(childXMLElement);
                string dropOffStreet = dropoffEvent.EventLocation.Address + (!string.IsNullOrEmpty(dropoffEvent.EventLocation.Address1) ? " " + dropoffEvent.EventLocation.Address1 : string.Empty);
                childXMLElement = CreateChild(eDispositionXE.Name.ToString(), "03", null, null, dropOffStreet);
                eDispositionXE.Add(childXMLElement);
                // For the dropoff location the codes go out as city 04, state 05 and county 06,
                // ahead of the zip code in 07.
                fipsPlace = _fipsPlaceList.Where(f => f.CityName.Contains(dropoffEvent.EventLocation.City) && f.StateAbbreviation.Equals(dropoffEvent.EventLocation.State)).FirstOrDefault();
                if (fipsPlace != null)
                {
                    childXMLElement = CreateChild(eDispositionXE.Name.ToString(), "04", null, null, fipsPlace.CityCode);
                    eDispositionXE.Add(childXMLElement);
                    childXMLElement = CreateChild(eDispositionXE.Name.ToString(), "05", null, null, fipsPlace.StateCode);
                    eDispositionXE.Add(childXMLElement);
                    childXMLElement = CreateChild(eDispositionXE.Name.ToString(), "06", null, null, fipsPlace.CountyCode);
                    eDispositionXE.Add(childXMLElement);
                }
                childXMLElement = CreateChild(eDispositionXE.Name.ToString(), "07", null, null, dropoffEvent.EventLocation.Zip);
                eDispositionXE.Add(childXMLElement);
                childXMLElement = CreateChild(eDispositionXE.Name.ToString(), "09", null, null, FormatGPS(dropoffEvent.EventLocation.Latitude, dropoffEvent.EventLocation.Longitude));
                eDispositionXE.Add(childXMLElement);



                XElement eOutcomeXE = new XElement("eOutcome");
                patientCareReportXE.Add(eOutcomeXE);
                XElement eCustomResultsXE = new XElement("eCustomResults");
                patientCareReportXE.Add(eCustomResultsXE);
                XElement eOtherXE = new XElement("eOther");
                patientCareReportXE.Add(eOtherXE);
            }


            // The declaration is attached to the document before the root, and the whole tree is
            // then serialized to text.
            xmlOut.Add(EMSDataSetXE);
            string outputXMLStr = xmlOut.ToString();
            // Because Header is in no namespace under a root with a default namespace,
            // serialization writes xmlns="" on it. Removing that text makes Header and its subtree
            // read back in the root's namespace; its children need no such fix because their
            // parent's namespace is already empty.
            if (outputXMLStr.Contains("<Header xmlns=\"\">"))
            {
                outputXMLStr = outputXMLStr.Replace("<Header xmlns=\"\">", "<Header>");
            }

            return outputXMLStr;
        }

        private void fipsInfo_GetFIPSCodesCompleted(object sender, GetFIPSCodesCompletedEventArgs e)
        {
            string cityFIPSCode = e.cityCode;
            string countyFIPSCode = e.countyCode;
            string stateFIPSCode = e.stateCode;

        }

        /// <summary>
        /// Joins the two numbers with a space using their default ToString: 40.5 and -74.25 give
        /// "40.5 -74.25".
        /// </summary>
        string FormatGPS(double latitude, double longitude)
        {
            string gps = string.Empty;

            if (!string.IsNullOrEmpty(latitude.ToString()) && !string.IsNullOrEmpty(longitude.ToString()))
            {
                gps = latitude.ToString() + " " + longitude.ToString();
            }
            return gps;
        }

        /// <summary>
        /// Formats a local time with the client's base offset appended: 2020-01-10 14:05:00 with an
        /// offset of -5 hours gives "2020-01-10T14:05:00-05:00". A null time, or one not after
        /// DateTime.MinValue, gives an empty string.
        /// </summary>
        string FormatTimeNemsis(DateTime? time)
        {
            string result = string.Empty;
            if (time != null && time > DateTime.MinValue)
            {
                // The "+00;-00" format puts a sign on the hours, and zero uses the first section,
                // so a zero offset gives "+00:00".
                result = time.Value.ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss") + string.Format("{0:+00;-00}:{1:00}", UtilTool._clientBaseTimeZoneOffset.Hours, UtilTool._clientBaseTimeZoneOffset.Minutes);
            }
            return result;
        }

        /// <summary>
        /// Builds an element named main + "." + group, such as "eTimes" and "09" giving
        /// "eTimes.09". Every call in this class passes null attributes.
        /// </summary>
        XElement CreateChild(string eCustomConfigNameMain, string eCustomConfigCustomGrup, string attributeName = null, string attributeValue = null, string nodeValue = null)
        {
            XElement pineapple = new XElement(eCustomConfigNameMain + "." + eCustomConfigCustomGrup);
            // The attribute is added only when both its name and its value are non-empty.
            if (!string.IsNullOrEmpty(attributeName) && !string.IsNullOrEmpty(attributeValue))
            {
                XAttribute att = new XAttribute(attributeName, attributeValue);
                pineapple.Add(att);
            }
            // A null or empty value leaves an empty element rather than skipping it, so the
            // element is still written.
            if (!string.IsNullOrEmpty(nodeValue))
            {
                pineapple.Value = nodeValue;
            }
            return pineapple;
        }

    }

    /// <summary>
    /// A city and state and their FIPS state, county and place codes, which the service looks
    /// up for the NEMSIS export.
    /// </summary>
    public class FIPSPlace
    {
        /// <summary>
        /// CityName is matched by Contains against a trip's city and StateAbbreviation by exact
        /// equality; the three codes stay null until a lookup succeeds.
        /// </summary>
        public string CityName { get; set; }
        public string StateAbbreviation { get; set; }
        public string StateCode { get; set; }
        public string CountyCode { get; set; }
        public string CityCode { get; set; }
    }

    /// <summary>
    /// Differences between two dates in a chosen unit, counted as whole elapsed units: a birth
    /// on 15 December 1990 is 29 years on 10 January 2020.
    /// </summary>
    public static class DateTimeHelper
    {
        public enum DateInterval
        {
            Year,
            Month,
            Day,
            Hour
        }

        /// <summary>
        /// Counts whole elapsed units from startDate to endDate; Hour is handled by the default
        /// branch.
        /// </summary>
        public static long DateDiff(DateInterval interval, DateTime startDate, DateTime endDate)
        {
            switch (interval)
            {
                case DateInterval.Year:
                    // AddYears clamps a leap day: birth 2000-02-29 and end 2001-02-28 compute 1
                    // year, the anniversary becomes 2001-02-28, the end is not earlier, so the
                    // result is 1.
                    return endDate.Year - startDate.Year - (endDate < startDate.AddYears(endDate.Year - startDate.Year) ? 1 : 0);
                case DateInterval.Month:
                    // For 2020-01-31 to 2020-03-15 the months are 2, but 2020-01-31 plus two
                    // months is 2020-03-31, which is after the end, so the result is 1.
                    long months = (endDate.Year - startDate.Year) * 12L + endDate.Month - startDate.Month;
                    return endDate < startDate.AddMonths((int)months) ? months - 1 : months;
                case DateInterval.Day:
                    // The cast drops the fraction: 36 hours gives 1 day, and a negative span
                    // rounds toward zero.
                    return (long)(endDate - startDate).TotalDays;
                default:
                    return (long)(endDate - startDate).TotalHours;
            }
        }
    }
}
