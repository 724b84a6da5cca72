/*
 * Turns a list of scheduled trips into one import text per trip and returns them as file name and
 * contents pairs, without writing anything to disk. CreateExport walks the trips in list order,
 * looks up each driver in the static EmployeeList, asks CreateAddress for the customer address
 * block picked by the caller's option, and passes phone numbers through FormatPhone. Company name
 * and space-type descriptions come from the running App object, so Application.Current must be
 * that App and EmployeeList must be assigned before any call. Each text starts with an [import]
 * header followed by key=value lines, with fixed fallbacks for missing times, odometers and birth
 * dates.
 */
using CymeVel.Model;
using SchAlgoLib.Model;
using SVModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace CymeVel.Tools
{
    public class ZollExportTool
    {
        /// <summary>
        /// Selects which address CreateAddress copies into the CustomerAddr, CustomerCity,
        /// CustomerSt, CustomerZip and CustomerPhone lines; the pickup, dropoff and dispatch-zone
        /// lines always use the trip's own event locations whatever is chosen here.
        /// </summary>
        public enum AddressOption {TripPickupAddress, CustomerHomeAddress, CustomerMailingAddress }
        /// <summary>
        /// Shared by every call to CreateExport and only assignable from inside this assembly; if
        /// it is still null when a trip is processed, the driver lookup throws
        /// NullReferenceException.
        /// </summary>
        public static List<NEmployee> EmployeeList { get; internal set; }

        /// <summary>
        /// Produces one ZollExport per trip, in the same order as tripList; an empty list yields an
        /// empty result. includeSSN controls four lines at once: CustomerSSN, CurrentPayor, Payor1
        /// and PayorGuarantorRelationshipCode1 carry values only when it is true, and otherwise
        /// each is written with an empty value after the equals sign.
        /// </summary>
        public static List<ZollExport> CreateExport(List<SchTrip> tripList, AddressOption addrOption, bool includeSSN)
        {
            List<ZollExport> returnValue = new List<ZollExport>();
            foreach (var item in tripList)
            {
                string driverName = string.Empty;
                // The first employee whose EmployeeId matches wins if ids repeat; with no match
                // driverName stays empty and the Driver line ends right after the equals sign.
                var driver = EmployeeList.Where(x => x.EmployeeId == item.DriverEmployeeId).FirstOrDefault();
                if (driver != null)
                {
                    driverName = driver.FirstName + " " + driver.LastName;
                }
                // A fresh builder per trip keeps each export self-contained; the line order below
                // is the order the keys appear in the output text.
                StringBuilder textFileContent = new StringBuilder();

                NAddressLocation tripAddress = CreateAddress(item, addrOption);
                textFileContent.Append("[import]" + Environment.NewLine);
                textFileContent.Append("AccidentIndicator=N" + Environment.NewLine);
                textFileContent.Append("AgingDate=" + item.ServiceDate.ToString("yyyy-MM-dd") + Environment.NewLine);
                textFileContent.Append("AtDestDate=" + item.ServiceDate.ToString("yyyy-MM-dd") + Environment.NewLine);
                // Every time field follows this pattern: a present value is printed as 24-hour
                // HH:mm:ss, for example 14:05:09, and a missing one becomes 00:00:00, while the
                // matching date line always uses ServiceDate rather than the event's own date.
                textFileContent.Append("AtDestDateTime=" + (item.DropoffEvent.ArriveDateTime.HasValue ? item.DropoffEvent.ArriveDateTime.Value.ToString("HH:mm:ss") : "00:00:00") + Environment.NewLine);
                textFileContent.Append("AtSceneDate=" + item.ServiceDate.ToString("yyyy-MM-dd") + Environment.NewLine);
                textFileContent.Append("AtSceneTime=" + (item.PickupEvent.PerformDateTime.HasValue ? item.PickupEvent.PerformDateTime.Value.ToString("HH:mm:ss") : "00:00:00") + Environment.NewLine);
                textFileContent.Append("OdomAtScene=" + (item.PickupEvent.Odometer.HasValue ? item.PickupEvent.Odometer.Value.ToString() : "0") + Environment.NewLine);
                textFileContent.Append("OdomAtDest=" + (item.DropoffEvent.Odometer.HasValue ? item.DropoffEvent.Odometer.Value.ToString() : "0") + Environment.NewLine);
                textFileContent.Append("AutoAccident=N" + Environment.NewLine);
                textFileContent.Append("CallerName=" + item.Caller + Environment.NewLine);
                textFileContent.Append("CallerPhone=" + Environment.NewLine);
                textFileContent.Append("CallReceivedDate=" + item.ServiceDate.ToString("yyyy-MM-dd") + Environment.NewLine);
                textFileContent.Append("CallReceivedTime=" + (item.WillCallTime.HasValue ? item.WillCallTime.Value.ToString("HH:mm:ss") : "00:00:00") + Environment.NewLine);
                // TryGetValue leaves spaceType as null when the pickup's space type is not in the
                // dictionary, which is why the CallType line checks for null and writes an empty
                // description in that case.
                NSpaceType spaceType;
                ((App)Application.Current).SpaceTypeDictionary.TryGetValue(item.PickupEvent.SpaceType, out spaceType);
                textFileContent.Append("CallType=" + (spaceType != null ? spaceType.Description : string.Empty) + Environment.NewLine);
                textFileContent.Append("ChiefComplaint=" + Environment.NewLine);
                textFileContent.Append("Company=" + ((App)Application.Current).ClientData.CompanyName + Environment.NewLine);
                textFileContent.Append("CompleteDate=" + item.ServiceDate.ToString("yyyy-MM-dd") + Environment.NewLine);
                textFileContent.Append("CompleteTime=" + (item.DropoffEvent.PerformDateTime.HasValue ? item.DropoffEvent.PerformDateTime.Value.ToString("HH:mm:ss") : "00:00:00") + Environment.NewLine);
                // Appending a null string through + yields nothing, so null names or address parts
                // produce an empty value instead of failing; FundingSource itself must be non-null
                // when includeSSN is true.
                textFileContent.Append("CurrentPayor=" + (includeSSN ? item.FundingSource.Name : string.Empty) + Environment.NewLine);
                textFileContent.Append("CustomerAddr=" + tripAddress.Address + Environment.NewLine);
                textFileContent.Append("CustomerCity=" + tripAddress.City + Environment.NewLine);
                // A missing birth date is written as 1900-01-01 rather than left blank, so this
                // line always carries a date.
                textFileContent.Append("CustomerDOB=" + (item.TripCustomer.DateOfBirth.HasValue ? item.TripCustomer.DateOfBirth.Value.ToString("yyyy-MM-dd") : "1900-01-01") + Environment.NewLine);
                textFileContent.Append("CustomerLastName=" + item.TripCustomer.LastName + Environment.NewLine);
                textFileContent.Append("CustomerFirstName=" + item.TripCustomer.FirstName + Environment.NewLine);
                // The phone comes from the address block chosen by addrOption, not always from the
                // customer record.
                textFileContent.Append("CustomerPhone=" + FormatPhone(tripAddress.Phone) + Environment.NewLine);
                textFileContent.Append("CustomerSex=" + (item.TripCustomer.IsMale ? "M" : "F") + Environment.NewLine);
                textFileContent.Append("CustomerSSN=" + (includeSSN ? "000-00-0000" : string.Empty) + Environment.NewLine);
                textFileContent.Append("CustomerSt=" + tripAddress.State + Environment.NewLine);
                textFileContent.Append("CustomerZip=" + tripAddress.Zip + Environment.NewLine);
                textFileContent.Append("DAddr=" + item.DropoffEvent.EventLocation.Address + Environment.NewLine);
                textFileContent.Append("DateOfService=" + item.ServiceDate.ToString("yyyy-MM-dd") + Environment.NewLine);
                textFileContent.Append("TripLeg=" + Environment.NewLine);
                textFileContent.Append("DCity=" + item.DropoffEvent.EventLocation.City + Environment.NewLine);
                textFileContent.Append("DFacility=" + item.DropoffEvent.EventLocation.LocationName + Environment.NewLine);
                textFileContent.Append("DispatchDate=" + item.ServiceDate.ToString("yyyy-MM-dd") + Environment.NewLine);
                textFileContent.Append("DispatchTime=" + (item.WillCallTime.HasValue ? item.WillCallTime.Value.ToString("HH:mm:ss") : "00:00:00") + Environment.NewLine);
                textFileContent.Append("DMapPage=78U43" + Environment.NewLine);
                textFileContent.Append("DPhone=" + FormatPhone(item.DropoffEvent.Phone) + Environment.NewLine);
                // DResidence and PuResidence both read the dropoff's NoLaterThan: DResidence is N
                // and PuResidence is Y when it has a value, and the reverse when it is empty.
                textFileContent.Append("DResidence=" + (item.DropoffEvent.NoLaterThan.HasValue ? "N" : "Y") + Environment.NewLine);
                textFileContent.Append("DSt=" + item.DropoffEvent.EventLocation.State + Environment.NewLine);
                textFileContent.Append("DZip=" + item.DropoffEvent.EventLocation.Zip + Environment.NewLine);
                textFileContent.Append("EnRouteDate=" + item.ServiceDate.ToString("yyyy-MM-dd") + Environment.NewLine);
                textFileContent.Append("EnRouteTime=" + (item.PickupEvent.ArriveDateTime.HasValue ? item.PickupEvent.ArriveDateTime.Value.ToString("HH:mm:ss") : "00:00:00") + Environment.NewLine);
                textFileContent.Append("IncidentNumber=" + item.PickupEvent.ServiceId.ToString() + Environment.NewLine);
                textFileContent.Append("LastEventDate=" + item.ServiceDate.ToString("yyyy-MM-dd") + Environment.NewLine);
                // Decimal.Round without a mode rounds halves to the even digit, so 12.25 miles
                // becomes 12.2 and 12.35 becomes 12.4.
                textFileContent.Append("LoadedMiles=" + Decimal.Round((decimal)item.BillingDistance, 1).ToString() + Environment.NewLine);
                textFileContent.Append("OrderingFacility=" + item.Other + Environment.NewLine);
                textFileContent.Append("OtherComplaint=" + Environment.NewLine);
                textFileContent.Append("PartAvailDate=" + item.ServiceDate.ToString("yyyy-MM-dd") + Environment.NewLine);
                textFileContent.Append("PartAvailTime=00:00:00" + Environment.NewLine);
                textFileContent.Append("PayorID=" + item.TripCustomer.ClientCode + Environment.NewLine);
                textFileContent.Append("PickUpTime=" + (item.PickupEvent.PerformDateTime.HasValue ? item.PickupEvent.PerformDateTime.Value.ToString("HH:mm:ss") : "00:00:00") + Environment.NewLine);
                textFileContent.Append("PriorAuthorization=" + item.AuthorizationNumber + Environment.NewLine);
                textFileContent.Append("InitialPriority=" + Environment.NewLine);
                textFileContent.Append("PuAddr=" + item.PickupEvent.EventLocation.Address + Environment.NewLine);
                textFileContent.Append("PuCity=" + item.PickupEvent.EventLocation.City + Environment.NewLine);
                textFileContent.Append("PuFacility=" + item.PickupEvent.EventLocation.LocationName + Environment.NewLine);
                textFileContent.Append("PuPhone=" + FormatPhone(item.PickupEvent.EventLocation.Phone) + Environment.NewLine);
                textFileContent.Append("PuResidence=" + (item.DropoffEvent.NoLaterThan.HasValue ? "Y" : "N") + Environment.NewLine);
                textFileContent.Append("PuSt=" + item.PickupEvent.EventLocation.State + Environment.NewLine);
                textFileContent.Append("PuZip=" + item.PickupEvent.EventLocation.Zip + Environment.NewLine);
                textFileContent.Append("TransportPriority=" + Environment.NewLine);
                textFileContent.Append("TransportDate=" + item.ServiceDate.ToString("yyyy-MM-dd") + Environment.NewLine);
                textFileContent.Append("TransportTime=" + (item.PickupEvent.PerformDateTime.HasValue ? item.PickupEvent.PerformDateTime.Value.ToString("HH:mm:ss") : "00:00:00") + Environment.NewLine);
                textFileContent.Append("TripNote1=" + item.PickupEvent.Comment + Environment.NewLine);
                textFileContent.Append("TripNote2=" + item.DropoffEvent.Comment + Environment.NewLine);
                textFileContent.Append("TripNote3=" + item.TripCustomer.PrivateComment + Environment.NewLine);
                textFileContent.Append("RunNumber=" + Environment.NewLine);
                textFileContent.Append("TripStatus=Complete" + Environment.NewLine);
                textFileContent.Append("Vehicle=" + item.PerformedByVehicleName + Environment.NewLine);
                textFileContent.Append("CallTakenBy=" + Environment.NewLine);
                textFileContent.Append("DispatchedBy=" + Environment.NewLine);
                textFileContent.Append("DispatchZone=" + item.PickupEvent.EventLocation.City + Environment.NewLine);
                textFileContent.Append("RSTOffSet=0" + Environment.NewLine);
                textFileContent.Append("Job=" + item.AuthorizationNumber + Environment.NewLine);
                textFileContent.Append("Driver=" + driverName + Environment.NewLine);
                textFileContent.Append("DispDate=" + item.ServiceDate.ToString("yyyy-MM-dd") + Environment.NewLine);
                textFileContent.Append("DispTime=" + (item.PickupEvent.ArriveDateTime.HasValue ? item.PickupEvent.ArriveDateTime.Value.ToString("HH:mm:ss") : "00:00:00") + Environment.NewLine);
                // Charge keys get a 1-based suffix in the order TripCharges enumerates, so three
                // charges yield ChargeAmount1 to ChargeAmount3 with matching description and
                // quantity keys; a trip with no charges emits none of these lines.
                int count = 1;
                foreach (TripCharge charge in item.TripCharges)
                {
                    // The amount is rounded to two places with the same half-to-even rule, so
                    // 2.345 becomes 2.34, and the quantity is printed with exactly two decimals
                    // through the f2 format.
                    textFileContent.Append("ChargeAmount" + count.ToString() + "=" + Decimal.Round(charge.ExtAmount, 2).ToString() + Environment.NewLine);
                    textFileContent.Append("ChargeDescription" + count.ToString() + "=" + charge.Description + Environment.NewLine);
                    textFileContent.Append("ChargeQuantity" + count.ToString() + "=" + charge.Qty.ToString("f2") + Environment.NewLine);
                    count++;
                }
                textFileContent.Append("Payor1=" + (includeSSN ? item.FundingSource.Name : string.Empty) + Environment.NewLine);
                textFileContent.Append("PayorGuarantorRelationshipCode1=" + (includeSSN ? "1" : string.Empty) + Environment.NewLine);
                // The file name is the trip GUID's string form with its dashes removed plus .txt,
                // so distinct trips get distinct names and the same trip always maps to the same
                // name.
                returnValue.Add(new ZollExport { FileContents = textFileContent.ToString(), FileName = item.TripGUID.ToString().Replace("-", string.Empty) + ".txt" });
            }
            return returnValue;
        }

        /// <summary>
        /// Builds a detached NAddressLocation from either the customer record or the pickup
        /// location; Address1 and LocationName are copied too although CreateExport reads only
        /// Address, City, State, Zip and Phone.
        /// </summary>
        private static NAddressLocation CreateAddress(SchTrip schTrip, AddressOption addrOption)
        {
            NAddressLocation tripAddress = new NAddressLocation();
            // An enum value outside the three listed cases matches no branch, so the returned
            // object keeps its default field values and the customer address lines are written
            // from those.
            switch (addrOption)
            {
                case AddressOption.CustomerHomeAddress:
                    tripAddress.Address = schTrip.TripCustomer.Address;
                    tripAddress.Address1 = schTrip.TripCustomer.Address1;
                    tripAddress.City = schTrip.TripCustomer.City;
                    tripAddress.State = schTrip.TripCustomer.State;
                    tripAddress.Zip = schTrip.TripCustomer.Zip;
                    tripAddress.Phone = schTrip.TripCustomer.Phone;
                    tripAddress.LocationName = schTrip.TripCustomer.LocationName;
                    break;
                case AddressOption.CustomerMailingAddress:
                    tripAddress.Address = schTrip.TripCustomer.MailingAddress;
                    tripAddress.Address1 = schTrip.TripCustomer.MailingAddress1;
                    tripAddress.City = schTrip.TripCustomer.MailingCity;
                    tripAddress.State = schTrip.TripCustomer.MailingState;
                    tripAddress.Zip = schTrip.TripCustomer.MailingZip;
                    tripAddress.Phone = schTrip.TripCustomer.MailingPhone;
                    tripAddress.LocationName = schTrip.TripCustomer.MailingAddressTo;
                    break;
                case AddressOption.TripPickupAddress:
                    tripAddress.Address = schTrip.PickupEvent.EventLocation.Address;
                    tripAddress.Address1 = schTrip.PickupEvent.EventLocation.Address1;
                    tripAddress.City = schTrip.PickupEvent.EventLocation.City;
                    tripAddress.State = schTrip.PickupEvent.EventLocation.State;
                    tripAddress.Zip = schTrip.PickupEvent.EventLocation.Zip;
                    tripAddress.Phone = schTrip.PickupEvent.EventLocation.Phone;
                    tripAddress.LocationName = schTrip.PickupEvent.EventLocation.LocationName;
                    break;
            }
            return tripAddress;
        }

        /// <summary>
        /// Regex.Replace rewrites every run of ten consecutive digits, taken left to right, as
        /// (ddd) ddd-dddd: 5551234567 becomes (555) 123-4567. Input already containing separators,
        /// such as 555-123-4567, has no such run and passes through unchanged, and 15551234567
        /// matches from its first digit, giving (155) 512-34567.
        /// </summary>
        private static string FormatPhone(string stringToFormat)
        {
            if (!string.IsNullOrEmpty(stringToFormat))
                return System.Text.RegularExpressions.Regex.Replace(stringToFormat, @"(\d{3})(\d{3})(\d{4})", @"($1) $2-$3");
            return string.Empty;
        }

        /// <summary>
        /// Holds one trip's export: FileName from the trip GUID and FileContents as the complete
        /// key=value text, left for the caller to save or send.
        /// </summary>
        public class ZollExport
        {
            public string FileName { get; set; }
            public string FileContents { get; set; }
        }
    }

}
