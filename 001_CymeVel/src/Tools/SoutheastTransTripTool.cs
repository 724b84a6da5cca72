/*
 * Imports a tab-separated trip feed into scheduler trips for one funding source. LoadFile skips
 * the header line, maps each row's columns by position onto an import record and keeps the rows
 * that carry an authorization number. It then runs InitialProcess, which fills the shared address,
 * location-name and customer dictionaries from those records. CreateTrips must come after that,
 * because it looks each record's addresses and customer up in those dictionaries before building a
 * pickup and dropoff event pair into _tripList. LoadFile and InitialProcess report errors through
 * ErrorMessage rather than throwing; CreateTrips does not catch.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.DataVisualization;
using System.Windows.Controls.DataVisualization.Charting;

namespace CymeVel.Tools
{
    public class SoutheastTransTripTool : TripImportTool
    {
        public override string GetName()
        {
            return "SoutheastTrans";
        }

        //    Setup._importString contains the trip feed data

        public override void LoadFile()
        {
            // row and col are declared outside the try so the catch can report where parsing
            // stopped. row is the zero-based line index, with the header as row 0, and col is the
            // zero-based column.
            string address, address1;
            int row = 0;
            int col = 0;
            try
            {
                // When the funding source cannot be initialized the load ends quietly, with no
                // trips added and no ErrorMessage set by this method.
                if (!InitalizeFundingSource(SupportedFundingSource.SoutheastTrans, true))
                    return;

                // Lines are split on LF only, so a CRLF feed leaves a carriage return on each
                // line's last column; the Trim applied to every cell removes it.
                var lines = _importString.Split('\n');
                // Starting at 1 skips the header line.
                for (int i = 1; i < lines.Length; i++)
                {
                    row = i;
                    var cols1 = lines[i].Split('\t');
                    var cols = cols1.ToList();
                    // A line with fewer than 20 tab-separated columns is split again by ParseLine
                    // instead of by tabs.
                    if(cols.Count < 20)
                    {
                        cols = ParseLine(lines[i]);
                    }

                    int j = 0;
                    // Each row builds a fresh record, so fields for skipped or absent columns keep
                    // the record's defaults.
                    SVModel.LogisticareImportTrip aTrip = new SVModel.LogisticareImportTrip();
                    foreach (string s in cols)
                    {
                        string cellValue = s.Trim();
                        col = j;
                        // Columns are matched by position. Columns 0, 6 and 26, and any past 28,
                        // are read but ignored. A date or mileage cell that fails to parse throws
                        // and aborts the whole load.
                        switch (j)
                        {
                            case 0:
                                break;
                            case 1:
                                // DateTime.Parse uses the current culture. This value later
                                // supplies the service date and, unless its time is midnight, the
                                // requested pickup time in CreateTrips.
                                aTrip.PickupReqTime = DateTime.Parse(cellValue);       //appointment date/reqtime                                
                                break;
                            case 2:
                                aTrip.PickupLocationName = cellValue;                                
                                break;
                            case 3:
                                aTrip.Field1 = cellValue;                                
                                break;
                            case 4:
                                aTrip.CustomerName = cellValue.Replace('"', ' ').Trim();                                
                                break;
                            case 5:
                                aTrip.ClientCode = cellValue;                                                    
                                break;
                            case 7:
                                aTrip.PickupComment1 = cellValue;                                
                                break;
                            case 8:
                                aTrip.PickupPhone = cellValue;                                
                                break;
                            case 9:
                                ParseAddress(cellValue, out address, out address1);
                                aTrip.PickupAddress = address;
                                aTrip.PickupAddress1 = address1;                          
                                break;
                            case 10:
                                aTrip.PickupCity = cellValue;                                                                                                            
                                break;
                            case 11:
                                aTrip.PickupState = cellValue;
                                break;
                            case 12:
                                aTrip.PickupZip = cellValue;
                                break;
                            case 13:
                                aTrip.PickupComment = cellValue; //special instructions
                                break;
                            case 14:
                                aTrip.DropoffComment = cellValue; //special instructions
                                break;
                            case 15:
                                aTrip.DropoffZip = cellValue;
                                break;
                            case 16:
                                aTrip.DropoffState = cellValue;
                                break;
                            case 17:
                                aTrip.DropoffCity = cellValue;                                                                                                
                                break;
                            case 18:
                                ParseAddress(cellValue, out address, out address1);
                                aTrip.DropoffAddress = address;
                                aTrip.DropoffAddress1 = address1;                                
                                break;
                            case 19:
                                aTrip.DropoffPhone = cellValue;
                                break;
                            case 20:
                                aTrip.DropoffLocationName = cellValue;
                                break;
                            case 21:
                                aTrip.DropoffNoLaterThan = DateTime.Parse(cellValue);  //appointment time
                                break;
                            case 22:
                                aTrip.ChildEscort = cellValue;
                                break;
                            case 23:
                                aTrip.PickupComment3 = cellValue;
                                break;
                            case 24:
                                // STRETCHER maps to STR only when the app's space-type dictionary
                                // has an STR entry. Otherwise STRETCHER, and any value not
                                // starting with AM, becomes WCH, while for example AMBULATORY
                                // becomes AMB.
                                if (cellValue.ToUpper().Equals("STRETCHER") && ((App)Application.Current).SpaceTypeDictionary.ContainsKey("STR"))
                                {
                                    aTrip.SpaceType = "STR";
                                }
                                else
                                {
                                    aTrip.SpaceType = cellValue.ToUpper().StartsWith("AM") ? "AMB" : "WCH";
                                }
                                break;
                            case 25:
                                aTrip.AdultEscort = cellValue;
                                break;
                            case 27:
                                aTrip.ImportMiles = Convert.ToDouble(cellValue);
                                break;
                            case 28:
                                aTrip.AuthNo = cellValue;                                
                                break;
                        }
                        j++;
                    }

                    // Rows without an authorization number are dropped, including rows too short
                    // to reach column 28.
                    if (!string.IsNullOrEmpty(aTrip.AuthNo))
                    {
                        // NumPCA is the sum of whichever escort counts parse as integers. For
                        // example, a child count of "1" and an adult count of "2" give 3, while a
                        // blank or non-numeric cell adds 0.
                        int numChildEscort = 0;
                        int numAdultEscort = 0;
                        aTrip.NumPCA = 0;
                        if( int.TryParse(aTrip.ChildEscort, out numChildEscort))
                            aTrip.NumPCA += numChildEscort;
                        if( int.TryParse(aTrip.AdultEscort, out numAdultEscort))
                            aTrip.NumPCA += numAdultEscort;

                        _importTrips.Add(aTrip);                        
                    }
                }
                // InitialProcess runs only when every row parsed. An exception skips it and leaves
                // the records added so far in _importTrips.
                InitialProcess();
            }
            catch (Exception ex)
            {
                ErrorMessage = "Error row:" + row.ToString() + " column:" + col.ToString() + " - " + ex.Message;
            }                        
        }

        public SoutheastTransTripTool(string strResp)
            : base(strResp)
        {
            // Fixes the funding source this importer handles before LoadFile runs.
            SelFundingSource = SupportedFundingSource.SoutheastTrans;
        }

        /// <summary>
        /// Splits a street line at the " APT " marker, matched case-sensitively and with its
        /// surrounding spaces. "12 MAIN ST APT 4B" gives "12 MAIN ST" and "APT 4B", while "12 MAIN
        /// ST Apt 4B" is kept whole with an empty second line.
        /// </summary>
        private void ParseAddress(string address, out string outAddress, out string outAddress1)
        {
            outAddress = address;
            outAddress1 = string.Empty;

            var aptParts = address.Split(new string[] { " APT " }, StringSplitOptions.RemoveEmptyEntries);
            if (aptParts.Length > 1)
            {
                outAddress = aptParts[0];
                outAddress1 = "APT " + aptParts[1];
            }                            
        }

        /// <summary>
        /// A second pass over the parsed records. It sets each record's service date from its
        /// pickup time and registers each distinct pickup and dropoff address, location name and
        /// client code in the shared dictionaries. The first record seen for a key wins; later
        /// records never overwrite it, apart from filling in a customer's empty address. It ends
        /// with TheFileLoadComplete, which is skipped if any record throws.
        /// </summary>
        private void InitialProcess()
        {
            try
            {
                foreach (SVModel.LogisticareImportTrip importTrip in _importTrips)
                {
                    // Every imported customer is marked male, because LoadFile maps no column to
                    // Gender.
                    importTrip.Gender = "M"; 
                    importTrip.ServiceDate = importTrip.PickupReqTime.Date;

                    // These keys are built from the same fields as the ones CreateTrips builds,
                    // and CreateTrips looks the locations up by them.
                    string pickupKey = CreateAddressSummary(importTrip.PickupAddress, importTrip.PickupAddress1, importTrip.PickupCity, importTrip.PickupState, importTrip.PickupZip);
                    string dropoffKey = CreateAddressSummary(importTrip.DropoffAddress, importTrip.DropoffAddress1, importTrip.DropoffCity, importTrip.DropoffState, importTrip.DropoffZip);

                    // Location names are keyed by the name alone, so two different addresses
                    // sharing a name keep the first one's address.
                    if (!string.IsNullOrEmpty(importTrip.PickupLocationName) && !_dictLocationNames.ContainsKey(importTrip.PickupLocationName))
                    {
                        _dictLocationNames.Add(importTrip.PickupLocationName, new SchAlgoLib.Model.NAddressLocation()
                        {
                            Address = importTrip.PickupAddress,
                            Address1 = importTrip.PickupAddress1,
                            City = importTrip.PickupCity,
                            State = importTrip.PickupState,
                            Zip = importTrip.PickupZip,
                            LocationName = importTrip.PickupLocationName
                        });
                    }

                    if (!string.IsNullOrEmpty(importTrip.DropoffLocationName) && !_dictLocationNames.ContainsKey(importTrip.DropoffLocationName))
                    {
                        _dictLocationNames.Add(importTrip.DropoffLocationName, new SchAlgoLib.Model.NAddressLocation()
                        {
                            Address = importTrip.DropoffAddress,
                            Address1 = importTrip.DropoffAddress1,
                            City = importTrip.DropoffCity,
                            State = importTrip.DropoffState,
                            Zip = importTrip.DropoffZip,
                            LocationName = importTrip.DropoffLocationName
                        });
                    }

                    if (!_dictAddress.ContainsKey(pickupKey))
                    {
                        _dictAddress.Add(pickupKey, new SchAlgoLib.Model.NAddressLocation()
                        {
                            Address = importTrip.PickupAddress,
                            Address1 = importTrip.PickupAddress1,
                            City = importTrip.PickupCity,
                            State = importTrip.PickupState,
                            Zip = importTrip.PickupZip,
                            LocationName = importTrip.PickupLocationName
                        });
                    }

                    if (!_dictAddress.ContainsKey(dropoffKey))
                    {
                        _dictAddress.Add(dropoffKey, new SchAlgoLib.Model.NAddressLocation()
                        {
                            Address = importTrip.DropoffAddress,
                            Address1 = importTrip.DropoffAddress1,
                            City = importTrip.DropoffCity,
                            State = importTrip.DropoffState,
                            Zip = importTrip.DropoffZip,
                            LocationName = importTrip.DropoffLocationName
                        });
                    }

                    if (!_dictCustomer.ContainsKey(importTrip.ClientCode))
                    {
                        string last, first, middle;
                        ParseName(importTrip.CustomerName, out last, out first, out middle);

                        SVModel.Customer c = new SVModel.Customer();
                        // The pickup phone becomes the customer's phone only when the pickup place
                        // is their home, matched case-insensitively against HOUSE, HOME or
                        // RESIDENCE.
                        if(importTrip.PickupLocationName.ToUpper() == "HOUSE" || importTrip.PickupLocationName.ToUpper() == "HOME" || importTrip.PickupLocationName.ToUpper() == "RESIDENCE")
                        {
                            c.Phone = importTrip.PickupPhone;
                        }
                        c.LastName = last;
                        c.FirstName = first;
                        c.MiddleName = middle;                        
                        // With Gender fixed at M above, IsMale is true and IsFemale false for
                        // every customer created here.
                        c.IsMale = importTrip.Gender.Trim().CompareTo("M") == 0;
                        c.IsFemale = importTrip.Gender.Trim().CompareTo("F") == 0;
                        c.DateOfBirth = new DateTime(1900, 1, 1);
                        c.ClientCode = importTrip.ClientCode;
                        c.FundingSourceId = FundingSourceId;
                        c.SpaceType = importTrip.SpaceType;
                        // The customer's address comes from the pickup of the first record seen
                        // for that client code.
                        c.Address = importTrip.PickupAddress;
                        c.Address1 = importTrip.PickupAddress1;
                        c.City = importTrip.PickupCity;
                        c.State = importTrip.PickupState;
                        c.Zip = importTrip.PickupZip;
                        _dictCustomer.Add(importTrip.ClientCode, c);
                    }
                    else if(string.IsNullOrEmpty( _dictCustomer[importTrip.ClientCode].Address) && importTrip.PickupComment3.IndexOf("-A") > 0)
                    {
                        // A later record fills in the address only when the customer still has
                        // none and its PickupComment3 contains -A after the first character; a
                        // match at index 0 does not count.
                        _dictCustomer[importTrip.ClientCode].Address = importTrip.PickupAddress;
                        _dictCustomer[importTrip.ClientCode].Address1 = importTrip.PickupAddress1;
                        _dictCustomer[importTrip.ClientCode].City = importTrip.PickupCity;
                        _dictCustomer[importTrip.ClientCode].State = importTrip.PickupState;
                        _dictCustomer[importTrip.ClientCode].Zip = importTrip.PickupZip;
                    }
                }
                TheFileLoadComplete();
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
            }
        }

        /// <summary>
        /// Takes the first non-empty token, splitting on spaces and commas, as the last name and
        /// the second as the first name; middle stays empty. For "DOE, JOHN Q" the tokens are DOE,
        /// an empty one, JOHN and Q, giving last DOE and first JOHN.
        /// </summary>
        private void ParseName(string customerName, out string last, out string first, out string middle)
        {
            last = first = middle = string.Empty;
            var nameParts = customerName.Split(new[] { ' ', ',' });
            for (int j = 0; j < nameParts.Length; j++)
            {
                if (!string.IsNullOrEmpty(nameParts[j]))
                {
                    if (string.IsNullOrEmpty(last))
                    {
                        last = nameParts[j].Replace('"', ' ').Trim();                        
                    }
                    else if (string.IsNullOrEmpty(first))
                    {
                        first = nameParts[j].Replace('"', ' ').Trim();                        
                    }
                }
            }
        }

        /// <summary>
        /// Builds one scheduler trip per import record, with a pickup and a dropoff event.
        /// Addresses and customers are looked up by the keys InitialProcess stored, so a record
        /// InitialProcess did not process makes the lookups fail. Nothing in this method catches
        /// that.
        /// </summary>
        public override void CreateTrips()
        {            
            SchAlgoLib.Model.GeometricsBLL gBLL = new SchAlgoLib.Model.GeometricsBLL();         
            for (int i_Leg = 0; i_Leg < ImportTrips.Count; i_Leg++)
            {
                SVModel.LogisticareImportTrip importTrip = ImportTrips[i_Leg];
                DateTime? apptDateTime = null;
                DateTime? dropoffNoLatherThan = null;

                string pickupKey = CreateAddressSummary(importTrip.PickupAddress, importTrip.PickupAddress1, importTrip.PickupCity, importTrip.PickupState, importTrip.PickupZip);
                string dropoffKey = CreateAddressSummary(importTrip.DropoffAddress, importTrip.DropoffAddress1, importTrip.DropoffCity, importTrip.DropoffState, importTrip.DropoffZip);

                string TripType = "Appt.";
                // A record is a return leg when PickupComment3 contains -B or -C after its first
                // character; every other record is an appointment leg.
                if (importTrip.PickupComment3.IndexOf("-B") > 0 || importTrip.PickupComment3.IndexOf("-C") > 0)  
                {
                    TripType = "Return";
                }

                // A pickup time of exactly midnight counts as none and leaves apptDateTime null,
                // so a return leg gets no pickup window. A time of 09:30 gives 09:30 on the
                // service date for both ReqTime and NoSoonerThan.
                if(importTrip.PickupReqTime.Hour != 0 || importTrip.PickupReqTime.Minute != 0)
                    apptDateTime = new DateTime(importTrip.ServiceDate.Year, importTrip.ServiceDate.Month, importTrip.ServiceDate.Day,
                                importTrip.PickupReqTime.Hour, importTrip.PickupReqTime.Minute, importTrip.PickupReqTime.Second);

                // Only appointment legs get a dropoff deadline. It takes just the time part of
                // column 21 and places it on the service date, so the date part of that column is
                // ignored.
                if (TripType != "Return")
                {
                    dropoffNoLatherThan = new DateTime(importTrip.ServiceDate.Year, importTrip.ServiceDate.Month, importTrip.ServiceDate.Day,
                                importTrip.DropoffNoLaterThan.Hour, importTrip.DropoffNoLaterThan.Minute, importTrip.DropoffNoLaterThan.Second);
                }
                                
                // The coordinates on these stored locations, rather than anything in the record,
                // feed the Latitude and Longitude of the event locations below.
                SchAlgoLib.Model.NAddressLocation pickupLocation     = _dictAddress[pickupKey];
                SchAlgoLib.Model.NAddressLocation dropoffLocation    = _dictAddress[dropoffKey];

                SVModel.NSchTrip newTrip = new SVModel.NSchTrip();
                newTrip.AuthNo = importTrip.AuthNo;
                newTrip.Customer = _dictCustomer[importTrip.ClientCode];

                newTrip.DOWTemplate = string.Empty;
                newTrip.FundingSourceId = FundingSourceId;
                newTrip.PayeeFundingSourceId = null;

                // Convert.ToInt32 rounds ties to the nearest even integer, so 2.5 miles is stored
                // as 2 and 3.5 as 4; the exact value is kept in ImportDistanceDouble.
                newTrip.ImportDistance = Convert.ToInt32(importTrip.ImportMiles);
                newTrip.ImportDistanceDouble = importTrip.ImportMiles;
                // Field1 marks a cancellation when it begins with CAN in any letter case, as in
                // Canceled.
                newTrip.IsCanceled = !string.IsNullOrEmpty(importTrip.Field1) && importTrip.Field1.ToUpper().StartsWith("CAN");  
                newTrip.IsDryRun = false;
                newTrip.IsScheduled = false;
                newTrip.LegacyCustomerId = string.Empty;
                newTrip.RunId = 0;
                newTrip.ServiceDate = importTrip.ServiceDate;
                newTrip.RunName = string.Empty;
                newTrip.Other = string.Empty;
                newTrip.WillCallStatus = 0;
                newTrip.TripPurpose = string.Empty;
                newTrip.TripCharges = new System.Collections.ObjectModel.ObservableCollection<SVModel.TripCharge>();
                newTrip.PayeeTripCharges = new System.Collections.ObjectModel.ObservableCollection<SVModel.TripCharge>();
                newTrip.TripCharge = Convert.ToDecimal(importTrip.CoPay);
                newTrip.TripBillingAdjustments = new System.Collections.ObjectModel.ObservableCollection<SVModel.TripBillingHistory>();
                newTrip.TravelTime = new TimeSpan();
                // The space type comes from the customer record, that is, from the first record
                // seen for this client, not from this record's own column 24.
                newTrip.SpaceType = _dictCustomer[importTrip.ClientCode].SpaceType;
                newTrip.SpaceCountList = new System.Collections.ObjectModel.ObservableCollection<SchAlgoLib.Model.NSpaceTypeCount>();
                newTrip.ServiceLevel = string.Empty;

                // The pickup comment joins four comment fields with single spaces; null fields
                // concatenate as empty strings.
                newTrip.PickupEvent = new SVModel.NSchEvent()
                {
                    CustomerId = _dictCustomer[importTrip.ClientCode].CustomerId,
                    Comment = importTrip.PickupComment + " " + importTrip.PickupComment1 + " " + importTrip.PickupComment2 + " " + importTrip.PickupComment3,
                    EventLocation = new SchAlgoLib.Model.NAddressLocation()
                    {
                        Address = string.IsNullOrEmpty(importTrip.PickupAddress) ? string.Empty : importTrip.PickupAddress,
                        Address1 = string.IsNullOrEmpty(importTrip.PickupAddress1) ? string.Empty : importTrip.PickupAddress1,
                        City = string.IsNullOrEmpty(importTrip.PickupCity) ? string.Empty : importTrip.PickupCity,
                        LocationName = string.IsNullOrEmpty(importTrip.PickupLocationName) ? string.Empty : importTrip.PickupLocationName,
                        State = string.IsNullOrEmpty(importTrip.PickupState) ? string.Empty : importTrip.PickupState,
                        Zip = string.IsNullOrEmpty(importTrip.PickupZip) ? string.Empty : importTrip.PickupZip,
                        Phone = string.IsNullOrEmpty(importTrip.PickupPhone) ? string.Empty : importTrip.PickupPhone,
                        Latitude = pickupLocation.Latitude,
                        Longitude = pickupLocation.Longitude
                    },
                    EventType = SchAlgoLib.Model.RunEventEnum.RunEventType.Pickup,
                    TripGUID = Guid.Empty,
                    RecurringParentId = Guid.Empty,
                    ToDate = null,
                    ArriveDateTime = null,
                    ArriveLat = null,
                    ArriveLon = null,
                    ETA = null,
                    EventName = importTrip.CustomerName + " Pickup - " + TripType,
                    FromDate = null,
                    EventSequence = 0,
                    NoLaterThan = null,
                    NoSoonerThan = apptDateTime,
                    OnBoard = 0,
                    PerformDateTime = null,
                    PerformLat = null,
                    PerformLon = null,
                    Phone = importTrip.PickupPhone,
                    ReqTime = apptDateTime,
                    ServiceId = 0
                };

                newTrip.EstimatedDistance = 0;

                newTrip.DropoffEvent = new SVModel.NSchEvent()
                {
                    CustomerId = _dictCustomer[importTrip.ClientCode].CustomerId,
                    Comment = importTrip.DropoffComment,
                    EventLocation = new SchAlgoLib.Model.NAddressLocation()
                    {
                        Address = string.IsNullOrEmpty(importTrip.DropoffAddress) ? string.Empty : importTrip.DropoffAddress,
                        Address1 = string.IsNullOrEmpty(importTrip.DropoffAddress1) ? string.Empty : importTrip.DropoffAddress1,
                        City = string.IsNullOrEmpty(importTrip.DropoffCity) ? string.Empty : importTrip.DropoffCity,
                        LocationName = string.IsNullOrEmpty(importTrip.DropoffLocationName) ? string.Empty : importTrip.DropoffLocationName,
                        State = string.IsNullOrEmpty(importTrip.DropoffState) ? string.Empty : importTrip.DropoffState,
                        Zip = string.IsNullOrEmpty(importTrip.DropoffZip) ? string.Empty : importTrip.DropoffZip,
                        Phone = string.IsNullOrEmpty(importTrip.DropoffPhone) ? string.Empty : importTrip.DropoffPhone,
                        Latitude = dropoffLocation.Latitude,
                        Longitude = dropoffLocation.Longitude
                    },
                    EventType = SchAlgoLib.Model.RunEventEnum.RunEventType.Dropoff,
                    TripGUID = Guid.Empty,
                    RecurringParentId = Guid.Empty,
                    ToDate = null,
                    ArriveDateTime = null,
                    ArriveLat = null,
                    ArriveLon = null,
                    ETA = null,
                    EventName = importTrip.CustomerName + " Dropoff - " + TripType,
                    FromDate = null,
                    EventSequence = 0,
                    NoLaterThan = dropoffNoLatherThan,
                    NoSoonerThan = null,
                    OnBoard = 0,
                    PerformDateTime = null,
                    PerformLat = null,
                    PerformLon = null,
                    Phone = importTrip.DropoffPhone,
                    ReqTime = null,
                    ServiceId = 0
                };

                
                newTrip.DriverEmployeeId = 0;                
                newTrip.DistanceSort = 0;
                newTrip.Distance = 0;
                newTrip.CreByObject = new SVModel.CreBy();
                newTrip.Caller = string.Empty;
                newTrip.AmountPaid = new decimal();
                newTrip.TripGUID = Guid.Empty;
                SVModel.NSchTrip schTrip = newTrip;
                
                // Appointment legs have their pickup ReqTime and NoSoonerThan replaced by
                // GetTripApptPickupTime, computed from the trip as built above. Return legs keep
                // the times taken from the feed.
                if (TripType.ToUpper().CompareTo("APPT.") == 0)
                {
                    schTrip.PickupEvent.ReqTime = schTrip.PickupEvent.NoSoonerThan = GetTripApptPickupTime(schTrip);
                }

                // Charges are computed from the finished trip, after the pickup time has been
                // adjusted.
                schTrip.TripCharges = GetTripCharges(schTrip, string.Empty);

                // Escorts are added as a single AMB space-count entry that replaces the empty list
                // set earlier; NumPCA 3 gives one entry with Count 3.
                if(importTrip.NumPCA > 0)
                {
                    schTrip.SpaceCountList = new System.Collections.ObjectModel.ObservableCollection<SchAlgoLib.Model.NSpaceTypeCount>();
                    schTrip.SpaceCountList.Add(new SchAlgoLib.Model.NSpaceTypeCount()
                    {
                        Count = importTrip.NumPCA,
                        SpaceType = new SchAlgoLib.Model.NSpaceType()
                        {
                            SpaceType = "AMB"
                        }
                    });
                }

                _tripList.Add(schTrip);
            }                        
        }                
    }    
}
