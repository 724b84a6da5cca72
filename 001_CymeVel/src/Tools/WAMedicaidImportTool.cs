/*
 * Imports a delimited text file of trips and turns it into scheduling trips in three steps, all
 * working on shared base-class state. LoadFile reads the column headers from the second line and
 * each later row into an import-trip record, and rejects the load when imported distances are
 * required but missing. It then calls InitialProcess, which fills the location, address and
 * customer dictionaries, keyed by name, address summary and client code. CreateTrips builds one
 * trip per record with pickup and dropoff events by looking records up in those same dictionaries,
 * so InitialProcess must have finished before it runs. Parse and processing errors are reported
 * through ErrorMessage rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using SchAlgoLib.Model;
using SVModel;

namespace CymeVel.Tools
{
    /// <summary>
    /// Overrides GetName, LoadFile and CreateTrips of TripImportTool and keeps no fields of its
    /// own; all parsed data goes into base-class collections.
    /// </summary>
    public class WAMedicaidImportTool : TripImportTool
    {
        public override string GetName()
        {
            return "WAMMedicaid";
        }

        /// <summary>
        /// Starts with the Unknown funding source; LoadFile later asks the base to initialize it
        /// and stops without reading rows if that returns false.
        /// </summary>
        public WAMedicaidImportTool(string strResp) : base(strResp)
        {
            SelFundingSource = SupportedFundingSource.Unknown;
        }

        /// <summary>
        /// Fills _importTrips from _importString and runs InitialProcess only when no row failed
        /// the distance checks and nothing threw. iLine and colString live outside the try so the
        /// catch can name the row index and the last cell read.
        /// </summary>
        public override void LoadFile()
        {
            int iLine = 0;
            string colString = string.Empty;
            try
            {
                // A false result ends the load with no rows read and no ErrorMessage set here.
                if (!InitalizeFundingSource(SupportedFundingSource.Unknown, true))
                    return;

                var lines = _importString.Split('\n');
                var dictColumns = new Dictionary<string, int>();
                var colHeaders = ParseLine(lines[1]);

                // Headers are upper-cased and stripped of carriage returns so lookups ignore case
                // and CRLF endings; a repeated header makes Dictionary.Add throw, which fails the
                // whole load at row 0.
                for (var col = 0; col < colHeaders.Count; col++)
                    dictColumns.Add(colHeaders[col].ToUpper().Replace("\r", ""), col);

                // The order matters: DAT_SRV_RQ comes before PICK_UPTIM and APP_TIME, so
                // ServiceDate is already set when those times are moved onto it. Names missing
                // from the header are skipped, and MBL_STAT has no case below, so its value is not
                // stored.
                string[] colNames =
                    {"ID", "PROV_CODE", "DAT_SRV_RQ", "PROV_AUTH", "PICK_UPTIM", "CLIENT_NAME", "ATTENDANT", "APP_TIME",
                    "PU_DIRECTIONS", "DO_DIRECTIONS", "PIC_UP_PLA", "PIC_UP_PL2", "PIC_UP_CIT", "PIC_UP_ZIP", "PIC_UP_PHO", "PU_APT",
                    "FACIL_NAME", "FACIL_ADDR", "FACIL_APT", "FACIL_CITY", "FACIL_ZIP", "FACIL_PHON",  "MBL_STAT", "AMBULATORY", "MILES"
                };
                // Limits the routed-distance warning to one dialog per load.
                bool haveWarned = false;
                for (iLine = 2; iLine < lines.Length; iLine++)
                {
                    var row = ParseLine(lines[iLine]);
                    // Rows of 12 cells or fewer are skipped without error; a longer row that still
                    // lacks a mapped column index throws and ends the load.
                    if (row.Count <= 12)
                        continue;

                    var rec = new LogisticareImportTrip();
                    foreach (var colName in colNames)
                    {
                        if (!dictColumns.ContainsKey(colName.ToUpper()))
                            continue;

                        // Holds the last cell read so the catch can quote it.
                        colString = row[dictColumns[colName.ToUpper()]];
                        switch (colName)
                        {
                            case "ID":
                                break;
                            case "PROV_CODE":
                                break;
                            case "DAT_SRV_RQ":
                                rec.ServiceDate = DateTime.Parse(colString);
                                break;
                            case "PROV_AUTH":
                                rec.AuthNo = colString;
                                break;
                            case "PICK_UPTIM":
                                // A value starting with CALL becomes 23:59 on the service date,
                                // which CreateTrips turns into WillCallStatus 1; continue moves on
                                // to the next column, not the next row.
                                if (colString.StartsWith("CALL"))
                                {
                                    rec.PickupReqTime = new DateTime(rec.ServiceDate.Year, rec.ServiceDate.Month, rec.ServiceDate.Day, 23, 59, 0);
                                    continue;
                                }
                                // Only the clock part of the parsed value is kept: 9:15 AM becomes
                                // 09:15:00 on ServiceDate, whatever date DateTime.Parse filled in.
                                var pickupReqTime = DateTime.Parse(colString);
                                rec.PickupReqTime = new DateTime(rec.ServiceDate.Year, rec.ServiceDate.Month, rec.ServiceDate.Day, pickupReqTime.Hour, pickupReqTime.Minute, pickupReqTime.Second);
                                break;
                            case "CLIENT_NAME":
                                rec.CustomerName = colString;
                                break;
                            case "ATTENDANT":
                                // A non-numeric attendant count leaves NumPCA as it was instead of
                                // failing the row.
                                if (!int.TryParse(colString, out int numPCA))
                                    continue;

                                rec.NumPCA = numPCA;
                                break;
                            case "APP_TIME":
                                // An unparseable time skips this column and leaves
                                // DropoffNoLaterThan as the record held it; a value at 00:00 later
                                // means no dropoff deadline in CreateTrips.
                                if (!DateTime.TryParse(colString, out DateTime dropoffNoLaterThan))
                                    continue;

                                rec.DropoffNoLaterThan = new DateTime(rec.ServiceDate.Year, rec.ServiceDate.Month, rec.ServiceDate.Day, dropoffNoLaterThan.Hour, dropoffNoLaterThan.Minute, dropoffNoLaterThan.Second);
                                break;
                            case "PU_DIRECTIONS":
                                rec.PickupComment = colString;
                                break;
                            case "DO_DIRECTIONS":
                                rec.DropoffComment = colString;
                                break;
                            case "PIC_UP_PLA":
                                rec.PickupLocationName = colString;
                                break;
                            case "PIC_UP_PL2":
                                rec.PickupAddress = colString;
                                break;
                            case "PIC_UP_CIT":
                                rec.PickupCity = colString;
                                break;
                            case "PIC_UP_ZIP":
                                rec.PickupZip = colString;
                                break;
                            case "PIC_UP_PHO":
                                rec.PickupPhone = colString;
                                break;
                            case "PU_APT":
                                rec.PickupAddress1 = colString;
                                break;
                            case "FACIL_NAME":
                                rec.DropoffLocationName = colString;
                                break;
                            case "FACIL_ADDR":
                                rec.DropoffAddress = colString;
                                break;
                            case "FACIL_APT":
                                rec.DropoffAddress1 = colString;
                                break;
                            case "FACIL_CITY":
                                rec.DropoffCity = colString;
                                break;
                            case "FACIL_ZIP":
                                rec.DropoffZip = colString;
                                break;
                            case "FACIL_PHON":
                                rec.DropoffPhone = colString;
                                break;
                            case "AMBULATORY":
                                // Any value not starting with an upper-case Y, including an empty
                                // cell, marks a wheelchair space.
                                rec.SpaceType = colString.StartsWith("Y") ? "AMB" : "WCH";
                                break;
                            case "MILES":
                                // An empty or non-numeric cell throws here and fails the whole
                                // load, with this cell quoted in the error.
                                rec.ImportMiles = Convert.ToDouble(colString);
                                break;
                        }

                    }
                    // Checked before the AuthNo filter, so even a row that would later be dropped
                    // for a blank authorization stops the load. Returning here skips
                    // InitialProcess, though rows already added stay in _importTrips.
                    if (IsImportedDistance(FundingSourceId) && rec.ImportMiles == 0)
                    {
                        // The reported line number is the zero-based index into lines, so the
                        // third physical line reports as 2.
                        ErrorMessage = "ERROR: The funding source " + (GetFundingSourceName(FundingSourceId).Length > 0 ? GetFundingSourceName(FundingSourceId) + " " : "") +
                            "you have selected is set to 'Use Imported Distance'. However, the file you are uploading does not include distances.  " +
                            "Please add distances to the file or change the funding source settings to 'Use Routed Distance'.\r\n" +
                            "Line Number:" + iLine;
                        return;
                    }

                    // Only the first row with miles under a routed-distance source prompts. Cancel
                    // ends the load with no ErrorMessage and no InitialProcess, while OK keeps
                    // importing, and the file's miles stay on the records.
                    if (!IsImportedDistance(FundingSourceId) && rec.ImportMiles > 0 && !haveWarned)
                    {
                        haveWarned = true;
                        if (MessageBox.Show("WARNING: The funding source " + (GetFundingSourceName(FundingSourceId).Length > 0 ? GetFundingSourceName(FundingSourceId) + " " : "") +
                            "WARNING: The funding source you have selected is set to 'Use Routed Distance'. However, the file you are uploading also include distances. " +
                            "If you continue, the distances in the file will be ignored. If you'd like to use the imported distances instead, please adjust the " +
                            "Funding Source settings.\r\n" +
                            "Line Number:" + iLine, "Warning", MessageBoxButton.OKCancel) == MessageBoxResult.Cancel)
                            return;
                    }

                    // Rows with no authorization number are dropped silently, after all the checks
                    // above.
                    if (!string.IsNullOrEmpty(rec.AuthNo))
                        _importTrips.Add(rec);
                }

                // Runs only after every row has been read and checked.
                InitialProcess();
            }
            catch (Exception ex)
            {
                ErrorMessage = "Error row " + iLine + " column '" + colString + "' - " + ex.Message;
            }
        }

        /// <summary>
        /// Builds the lookup tables CreateTrips needs from every imported record, in file order,
        /// and then signals completion through TheFileLoadComplete. An exception stops the loop
        /// partway, records its message in ErrorMessage and skips that call, leaving the
        /// dictionaries partly filled.
        /// </summary>
        private void InitialProcess()
        {
            try
            {
                foreach (var rec in _importTrips)
                {
                    // Every record is marked male here, so each customer created below has IsMale
                    // true and IsFemale false.
                    rec.Gender = "M";
                    // A record whose CustomerName is null throws inside ParseName and ends
                    // processing.
                    ParseName(rec.CustomerName, out string last, out string first, out string middle);
                    // LoadFile maps no column to ClientCode, so unless the record already carries
                    // one, the code comes from CreateClientCode using the parsed last and first
                    // names.
                    if (string.IsNullOrEmpty(rec.ClientCode))
                        rec.ClientCode = CreateClientCode(rec, last, first);

                    var pickupAddressSummary = CreateAddressSummary(rec.PickupAddress, rec.PickupAddress1,
                        rec.PickupCity, rec.PickupState,
                        rec.PickupZip);

                    var dropoffAddressSummary = CreateAddressSummary(rec.DropoffAddress, rec.DropoffAddress1,
                        rec.DropoffCity, rec.DropoffState,
                        rec.DropoffZip);

                    // The first record to use a location name fixes its address; later records
                    // with the same name but another address do not change it.
                    if (!string.IsNullOrEmpty(rec.PickupLocationName) && !_dictLocationNames.ContainsKey(rec.PickupLocationName))
                        _dictLocationNames.Add(rec.PickupLocationName, new NAddressLocation
                        {
                            Address = rec.PickupAddress,
                            Address1 = rec.PickupAddress1,
                            City = rec.PickupCity,
                            State = rec.PickupState,
                            Zip = rec.PickupZip,
                            LocationName = rec.PickupLocationName
                        });

                    if (!string.IsNullOrEmpty(rec.DropoffLocationName) && !_dictLocationNames.ContainsKey(rec.DropoffLocationName))
                        _dictLocationNames.Add(rec.DropoffLocationName, new NAddressLocation
                        {
                            Address = rec.DropoffAddress,
                            Address1 = rec.DropoffAddress1,
                            City = rec.DropoffCity,
                            State = rec.DropoffState,
                            Zip = rec.DropoffZip,
                            LocationName = rec.DropoffLocationName
                        });


                    // Keyed by the same summary that CreateTrips rebuilds, so every pickup and
                    // dropoff summary it looks up exists once this loop completes; the first
                    // record for a summary supplies its location name.
                    if (!_dictAddress.ContainsKey(pickupAddressSummary))
                        _dictAddress.Add(pickupAddressSummary, new NAddressLocation
                        {
                            Address = rec.PickupAddress,
                            Address1 = rec.PickupAddress1,
                            City = rec.PickupCity,
                            State = rec.PickupState,
                            Zip = rec.PickupZip,
                            LocationName = rec.PickupLocationName,
                        });

                    if (!_dictAddress.ContainsKey(dropoffAddressSummary))
                        _dictAddress.Add(dropoffAddressSummary, new NAddressLocation
                        {
                            Address = rec.DropoffAddress,
                            Address1 = rec.DropoffAddress1,
                            City = rec.DropoffCity,
                            State = rec.DropoffState,
                            Zip = rec.DropoffZip,
                            LocationName = rec.DropoffLocationName
                        });

                    // A new client takes its name, gender, DOB, phone and pickup address from its
                    // first record only.
                    if (!_dictCustomer.ContainsKey(rec.ClientCode))
                    {
                        ParseName(rec.CustomerName, out last, out first, out middle);

                        // SpaceType is WCH only when the record's value starts with W, so the AMB
                        // or WCH set in LoadFile carries over. PrivateComment starts as the
                        // upper-cased pickup and dropoff addresses joined by a semicolon.
                        _dictCustomer.Add(rec.ClientCode, new SVModel.Customer
                        {
                            Phone = rec.HomePhone,
                            LastName = last,
                            FirstName = first,
                            MiddleName = middle,
                            IsMale = rec.Gender.Trim().CompareTo("M") == 0,
                            IsFemale = rec.Gender.Trim().CompareTo("F") == 0,
                            DateOfBirth = rec.DOB,
                            ClientCode = rec.ClientCode,
                            FundingSourceId = FundingSourceId,
                            SpaceType = rec.SpaceType.StartsWith("W") ? "WCH" : "AMB",
                            Address = rec.PickupAddress,
                            Address1 = rec.PickupAddress1,
                            City = rec.PickupCity,
                            State = rec.PickupState,
                            Zip = rec.PickupZip,
                            PrivateComment = rec.PickupAddress.ToUpper() + ";" + rec.DropoffAddress.ToUpper()
                        });
                    }
                    else
                    {
                        // Contains is a substring test, so an address "A" is not appended once "A
                        // B" is already listed.
                        if (!_dictCustomer[rec.ClientCode].PrivateComment.Contains(rec.PickupAddress.ToUpper()))
                            _dictCustomer[rec.ClientCode].PrivateComment += ";" + rec.PickupAddress.ToUpper();

                        if (!_dictCustomer[rec.ClientCode].PrivateComment.Contains(rec.DropoffAddress.ToUpper()))
                            _dictCustomer[rec.ClientCode].PrivateComment += ";" + rec.DropoffAddress.ToUpper();

                        // A client whose stored address is empty takes one from a later record
                        // only when that record's pickup location name starts with RESIDENCE or
                        // HOME, compared upper-cased.
                        if (string.IsNullOrEmpty(_dictCustomer[rec.ClientCode].Address))
                        {
                            if (rec.PickupLocationName.ToUpper().StartsWith("RESIDENCE") ||
                                rec.PickupLocationName.ToUpper().StartsWith("HOME"))
                            {
                                _dictCustomer[rec.ClientCode].Address = rec.PickupAddress;
                                _dictCustomer[rec.ClientCode].Address1 = rec.PickupAddress1;
                                _dictCustomer[rec.ClientCode].City = rec.PickupCity;
                                _dictCustomer[rec.ClientCode].State = rec.PickupState;
                                _dictCustomer[rec.ClientCode].Zip = rec.PickupZip;
                            }
                        }
                    }
                }
                // Reached only when every record was processed without an exception.
                TheFileLoadComplete();
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// Splits on single spaces: the first piece is the first name, the remaining pieces joined
        /// with spaces form the last name, and middle always stays empty. For "A B C" this gives
        /// first "A" and last "B C"; a single word leaves last empty.
        /// </summary>
        private void ParseName(string customerName, out string last, out string first, out string middle)
        {
            last = first = middle = string.Empty;
            string[] nameParts = customerName.Split(' ');
            first = nameParts[0];
            for (int i = 1; i < nameParts.Length; i++)
            {
                last += (string.IsNullOrEmpty(last) ? string.Empty : " ") + nameParts[i];
            }
        }

        /// <summary>
        /// Turns each record into a trip in _tripList and relies on LoadFile and InitialProcess
        /// having succeeded. The address and customer lookups below throw KeyNotFoundException for
        /// any record those steps did not register, and nothing here catches it.
        /// </summary>
        public override void CreateTrips()
        {
          
            // Single throws unless exactly one setting has this type, so a missing or duplicated
            // ReqPickupTimeOffsetMinutes entry stops trip creation before any record is handled.
            var reqPickupTimeOffset = App.Current.Settings.Single(x => x.Type == "ReqPickupTimeOffsetMinutes");
            var reqPUTMins = double.MaxValue;
            if (reqPickupTimeOffset.Value != "N/A")
                reqPUTMins = Convert.ToDouble(reqPickupTimeOffset.Value);

            var _bll = new GeometricsBLL();

            foreach (var rec in ImportTrips)
            {
                DateTime? pickupTime = null;
                DateTime? dropoffTime = null;
                var pickupAddressSummary = CreateAddressSummary(rec.PickupAddress, rec.PickupAddress1,
                    rec.PickupCity, rec.PickupState,
                    rec.PickupZip);

                var dropoffAddressSummary = CreateAddressSummary(rec.DropoffAddress, rec.DropoffAddress1,
                    rec.DropoffCity, rec.DropoffState,
                    rec.DropoffZip);
                // A time of exactly 00:00 counts as no requested time: 00:15 gives a pickup time
                // on ServiceDate, while 00:00 leaves it null.
                if (rec.PickupReqTime.Hour != 0 || rec.PickupReqTime.Minute != 0)
                    pickupTime = new DateTime(rec.ServiceDate.Year, rec.ServiceDate.Month, rec.ServiceDate.Day, rec.PickupReqTime.Hour, rec.PickupReqTime.Minute, rec.PickupReqTime.Second);

                // The same midnight rule decides the dropoff deadline; without one, schType is
                // "Return" instead of "Appt.", which affects the event names and the phone choice
                // below.
                if (rec.DropoffNoLaterThan.Hour != 0 || rec.DropoffNoLaterThan.Minute != 0)
                    dropoffTime = new DateTime(rec.ServiceDate.Year, rec.ServiceDate.Month, rec.ServiceDate.Day, rec.DropoffNoLaterThan.Hour, rec.DropoffNoLaterThan.Minute, rec.DropoffNoLaterThan.Second);


                // Coordinates come from the shared dictionary entry for the same address summary,
                // so all trips with one address get whatever latitude and longitude that entry
                // holds.
                var EventLocation = _dictAddress[pickupAddressSummary];
                var DropoffEventLocation = _dictAddress[dropoffAddressSummary];
                var schType = !dropoffTime.HasValue ? "Return" : "Appt.";

                // Address fields are copied with null turned into empty strings. The pickup
                // comment joins four comment fields with spaces, so null fields add nothing but
                // the spaces remain. ImportDistance rounds miles to the nearest whole number with
                // ties to even, so 2.5 gives 2 and 3.5 gives 4.
                var trip = new NSchTrip
                {
                    AuthNo = rec.AuthNo,
                    Customer = _dictCustomer[rec.ClientCode],
                    DOWTemplate = string.Empty,
                    FundingSourceId = FundingSourceId,
                    PayeeFundingSourceId = null,
                    ImportDistance = Convert.ToInt32(rec.ImportMiles),
                    ImportDistanceDouble = rec.ImportMiles,
                    IsCanceled = false,
                    IsDryRun = false,
                    IsScheduled = false,
                    LegacyCustomerId = string.Empty,
                    RunId = 0,
                    ServiceDate = rec.ServiceDate,
                    RunName = string.Empty,
                    Other = string.Empty,
                    WillCallStatus = 0,
                    TripPurpose = string.Empty,
                    TripCharges = new ObservableCollection<SVModel.TripCharge>(),
                    PayeeTripCharges = new ObservableCollection<SVModel.TripCharge>(),
                    TripCharge = Convert.ToDecimal(rec.CoPay),
                    TripBillingAdjustments = new ObservableCollection<TripBillingHistory>(),
                    TravelTime = new TimeSpan(),
                    SpaceType = _dictCustomer[rec.ClientCode].SpaceType,
                    SpaceCountList = new ObservableCollection<NSpaceTypeCount>(),
                    ServiceLevel = string.Empty,
                    PickupEvent = new NSchEvent
                    {
                        CustomerId = _dictCustomer[rec.ClientCode].CustomerId,
                        Comment = rec.PickupComment + " " + rec.PickupComment1 + " " + rec.PickupComment2 + " " + rec.PickupComment3,
                        EventLocation = new NAddressLocation
                        {
                            Address = string.IsNullOrEmpty(rec.PickupAddress) ? string.Empty : rec.PickupAddress,
                            Address1 = string.IsNullOrEmpty(rec.PickupAddress1) ? string.Empty : rec.PickupAddress1,
                            City = string.IsNullOrEmpty(rec.PickupCity) ? string.Empty : rec.PickupCity,
                            LocationName = string.IsNullOrEmpty(rec.PickupLocationName) ? string.Empty : rec.PickupLocationName,
                            State = string.IsNullOrEmpty(rec.PickupState) ? string.Empty : rec.PickupState,
                            Zip = string.IsNullOrEmpty(rec.PickupZip) ? string.Empty : rec.PickupZip,
                            Phone = string.IsNullOrEmpty(rec.PickupPhone) ? string.Empty : rec.PickupPhone,
                            Latitude = EventLocation.Latitude,
                            Longitude = EventLocation.Longitude
                        },

                        EventType = RunEventEnum.RunEventType.Pickup,
                        TripGUID = Guid.Empty,
                        RecurringParentId = Guid.Empty,
                        ToDate = null,
                        ArriveDateTime = null,
                        ArriveLat = null,
                        ArriveLon = null,
                        ETA = null,
                        EventName = rec.CustomerName + " Pickup - " + schType,
                        FromDate = null,
                        EventSequence = 0,
                        NoLaterThan = null,
                        NoSoonerThan = pickupTime,
                        OnBoard = 0,
                        PerformDateTime = null,
                        PerformLat = null,
                        PerformLon = null,
                        Phone = rec.PickupPhone,
                        ReqTime = pickupTime,
                        ServiceId = 0
                    },
                    EstimatedDistance = 0,
                    DropoffEvent = new NSchEvent
                    {
                        CustomerId = _dictCustomer[rec.ClientCode].CustomerId,
                        Comment = rec.DropoffComment,
                        EventLocation = new NAddressLocation
                        {
                            Address = string.IsNullOrEmpty(rec.DropoffAddress) ? string.Empty : rec.DropoffAddress,
                            Address1 = string.IsNullOrEmpty(rec.DropoffAddress1) ? string.Empty : rec.DropoffAddress1,
                            City = string.IsNullOrEmpty(rec.DropoffCity) ? string.Empty : rec.DropoffCity,
                            LocationName = string.IsNullOrEmpty(rec.DropoffLocationName) ? string.Empty : rec.DropoffLocationName,
                            State = string.IsNullOrEmpty(rec.DropoffState) ? string.Empty : rec.DropoffState,
                            Zip = string.IsNullOrEmpty(rec.DropoffZip) ? string.Empty : rec.DropoffZip,
                            Phone = string.IsNullOrEmpty(rec.DropoffPhone) ? string.Empty : rec.DropoffPhone,
                            Latitude = DropoffEventLocation.Latitude,
                            Longitude = DropoffEventLocation.Longitude
                        },

                        EventType = RunEventEnum.RunEventType.Dropoff,
                        TripGUID = Guid.Empty,
                        RecurringParentId = Guid.Empty,
                        ToDate = null,
                        ArriveDateTime = null,
                        ArriveLat = null,
                        ArriveLon = null,
                        ETA = null,
                        EventName = rec.CustomerName + " Dropoff - " + schType,
                        FromDate = null,
                        EventSequence = 0,
                        NoLaterThan = dropoffTime,
                        NoSoonerThan = null,
                        OnBoard = 0,
                        PerformDateTime = null,
                        PerformLat = null,
                        PerformLon = null,
                        Phone = rec.DropoffPhone,
                        ReqTime = null,
                        ServiceId = 0,
                    },
                    DriverEmployeeId = 0,
                    DistanceSort = 0,
                    Distance = 0,
                    CreByObject = new CreBy(),
                    Caller = string.Empty,
                    AmountPaid = 0,
                    TripGUID = Guid.Empty,
                };

                // A 23:59 request makes the trip will-call and keeps that time; this covers the
                // CALL values from LoadFile and also any file time of exactly 23:59. Every other
                // trip, including those with no requested time, has its requested and earliest
                // pickup times replaced by GetTripApptPickupTime for the completed trip.
                if (trip.PickupEvent.ReqTime.HasValue &&
                    trip.PickupEvent.ReqTime.Value.Hour == 23 &&
                    trip.PickupEvent.ReqTime.Value.Minute == 59)
                    trip.WillCallStatus = 1;
                else
                    trip.PickupEvent.NoSoonerThan = trip.PickupEvent.ReqTime = GetTripApptPickupTime(trip);

                // Charges are computed after the pickup time is settled, from the trip as built so
                // far.
                trip.TripCharges = GetTripCharges(trip, string.Empty);

                // Attendants become one AMB space-count entry of that size; with none, the empty
                // list from the initializer stays.
                if (rec.NumPCA > 0)
                {
                    trip.SpaceCountList = new ObservableCollection<NSpaceTypeCount>
                {
                    new NSpaceTypeCount
                    {
                        Count = rec.NumPCA,
                        SpaceType = new NSpaceType()
                        {
                            SpaceType = "AMB"
                        }
                    }
                };
                }
                // Appointment trips put the record's HomePhone on the pickup event in place of the
                // pickup phone; return trips keep the pickup phone from the file.
                if (schType.ToUpper().CompareTo("APPT.") == 0)
                    trip.PickupEvent.Phone = rec.HomePhone;

                _tripList.Add(trip);
            }
        }
    }
}
