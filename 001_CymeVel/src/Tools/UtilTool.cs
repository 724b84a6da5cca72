/*
 * Static helpers shared by the whole scheduling client. They shift the machine clock to the
 * client's time zone, trim postal codes, detect taskbar pinning and build vehicle-group drop-down
 * lists. They also filter run events by the user's funding-source and payee rights, ask about a
 * brokerage turnback, measure the pickup distance a forced insertion gives, look up local time
 * from Bing Maps and format strings and XML. Most helpers read the running App through
 * Application.Current for the logged-in user, settings and keys. The time helpers share
 * _timeZoneDif, which InitClientTime must set before NowForClient, and through it the turnback
 * check and the lookup fallback, give client time.
 */
using Microsoft.Maps.MapControl.WPF;
using Newtonsoft.Json;
using SchAlgoLib;
using SchAlgoLib.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;
using CymeVel.Model;
using IWshShortcut = IWshRuntimeLibrary.IWshShortcut;
using System.Windows.Media;
using CymeVel.SVServiceReference2;
using SVModel;
using ForceResult = CymeVel.Model.ForceResult;

namespace CymeVel.Tools
{
    /// <summary>
    /// Because the class is static it can host the SerializeObject extension method, which callers
    /// reach by importing this namespace.
    /// </summary>
    public static class UtilTool
    {
        /// <summary>The running application, for code that reads its settings (e.g. TimeFormatString).</summary>
        public static App GetAppReference()
        {
            return (App)Application.Current;
        }

        /// <summary>
        /// Held by CurAddressFilter, which starts at Either.
        /// </summary>
        public enum AddressFilterType
        {
            Pickup,
            Dropoff,
            Either
        }

        /// <summary>
        /// Held by CurZipCodeFilter, which starts at Both; unlike the address filter it keeps Both
        /// apart from Either.
        /// </summary>
        public enum ZipCodeFilterType
        {
            Pickup,
            Dropoff,
            Both,
            Either
        }

        public static AddressFilterType CurAddressFilter
        {
            set { _curAddressFilter = value; }
            get { return _curAddressFilter; }
        }

        public static ZipCodeFilterType CurZipCodeFilter
        {
            set { _curZipCodeFilter = value; }
            get { return _curZipCodeFilter; }
        }

        /// <summary>
        /// Public fields set by InitClientTime. Writing them directly does not update _timeZoneDif.
        /// </summary>
        public static TimeSpan _clientBaseTimeZoneOffset;
        public static bool _isDaylightSavingsTime;
        /// <summary>
        /// Hours to add to the machine's local clock to get client time. It stays 0 until
        /// InitClientTime runs.
        /// </summary>
        private static double _timeZoneDif;
        /// <summary>
        /// A single shared HttpClient serves every GetLocalDateTime call instead of one per
        /// request.
        /// </summary>
        private static HttpClient _myHttpClient = new HttpClient();
        private static AddressFilterType _curAddressFilter = AddressFilterType.Either;
        private static ZipCodeFilterType _curZipCodeFilter = ZipCodeFilterType.Both;

        #region BING MAPS JSON OBJECTS

        public class ConvertedTime
        {
            public DateTime localTime { get; set; }
            public string utcOffsetWithDst { get; set; }
            public string timeZoneDisplayName { get; set; }
            public string timeZoneDisplayAbbr { get; set; }
        }

        public class TimeZone
        {
            public string genericName { get; set; }
            public string abbreviation { get; set; }
            public string ianaTimeZoneId { get; set; }
            public string windowsTimeZoneId { get; set; }
            public string utcOffset { get; set; }
            public ConvertedTime convertedTime { get; set; }
        }

        public class Resource
        {
            public string __type { get; set; }
            public TimeZone timeZone { get; set; }
        }

        public class ResourceSet
        {
            public int estimatedTotal { get; set; }
            public List<Resource> resources { get; set; }
        }

        /// <summary>
        /// Shape of the Bing Maps time-zone response that GetLocalDateTime deserializes. Property
        /// names match the JSON keys, and only
        /// resourceSets[0].resources[0].timeZone.convertedTime.localTime is read.
        /// </summary>
        public class BingMapTime
        {
            public string authenticationResultCode { get; set; }
            public string brandLogoUri { get; set; }
            public string copyright { get; set; }
            public List<ResourceSet> resourceSets { get; set; }
            public int statusCode { get; set; }
            public string statusDescription { get; set; }
            public string traceId { get; set; }
        }

        #endregion


        /// <summary>
        /// Each zone is its base offset plus one hour when daylight saving is on, and the machine's
        /// DST state is taken for the current moment. Example: client base -5h with DST gives -4h
        /// and machine base -6h without DST gives -6h, so _timeZoneDif is 2 and NowForClient runs
        /// two hours ahead of the machine clock.
        /// </summary>
        public static void InitClientTime(TimeSpan clientBaseTimeZoneOffset, bool isDaylightSavingsTime)
        {
            _clientBaseTimeZoneOffset = clientBaseTimeZoneOffset;
            _isDaylightSavingsTime = isDaylightSavingsTime;
            TimeSpan clientTimeSpan = clientBaseTimeZoneOffset.Add(isDaylightSavingsTime ? TimeSpan.FromHours(1) : TimeSpan.FromHours(0));
            bool isLocalDaylightSavingsTime = TimeZoneInfo.Local.IsDaylightSavingTime(DateTime.Now);
            TimeSpan localtimeSpan = TimeZoneInfo.Local.BaseUtcOffset.Add(isLocalDaylightSavingsTime ? TimeSpan.FromHours(1) : TimeSpan.FromHours(0));
            _timeZoneDif = (clientTimeSpan - localtimeSpan).TotalHours;
        }

        /// <summary>
        /// Keeps only the part before the first hyphen, so '12345-6789' becomes '12345', except for
        /// client id 77, where the value is kept as entered. Null or empty input gives an empty
        /// string.
        /// </summary>
        public static string ParsePostalCode(string postalCode)
        {
            if(!string.IsNullOrEmpty(postalCode))
            {
                if(((App)Application.Current).User.SVClientId != 77)
                {
                    return postalCode.Split('-')[0];
                }
                return postalCode;
            }
            return string.Empty;
        }

        public static double TimeZoneDif
        {
            get { return _timeZoneDif; }
        }

        /// <summary>
        /// Shifts the machine clock by _timeZoneDif; before InitClientTime runs this equals
        /// DateTime.Now.
        /// </summary>
        public static DateTime NowForClient()
        {
            return DateTime.Now.AddHours(_timeZoneDif);
        }

        /// <summary>
        /// Looks in the current user's pinned-taskbar folder for a shortcut whose target path
        /// equals the entry assembly's location, ignoring case. A missing folder means not pinned.
        /// </summary>
        public static bool IsCurrentApplicationPinned()
        {
            var myPath = Assembly.GetEntryAssembly().Location;
            var relativePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                @"Microsoft\Internet Explorer\Quick Launch\User Pinned\TaskBar");

            if (!Directory.Exists(relativePath))
            {
                return false;
            }
            var shortcuts = Directory.GetFiles(relativePath, "*.lnk");
            // The COM class created from this id is used through dynamic to open each .lnk file
            // with CreateShortcut and read its TargetPath.
            Type shellType = Type.GetTypeFromCLSID(new Guid("72C24DD5-D70A-438B-8A42-98424B88AFB8"));
            dynamic shell = Activator.CreateInstance(shellType);

            foreach (var shortcut in shortcuts)
            {
                IWshShortcut link = shell.CreateShortcut(shortcut) as IWshShortcut;
                if (link != null && string.Equals(link.TargetPath, myPath, StringComparison.InvariantCultureIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Keeps the order of App.VehicleGroupsForDropDown. A group is added when the user has no
        /// vehicle restriction (VehicleIds null or empty), when it is the '(all)' entry, or when at
        /// least one run in runList carries its VehicleGroupId.
        /// </summary>
        public static ObservableCollection<VehicleGroupSelect> InitVehicGroupDropDown(IEnumerable<SchRun> runList)
        {
            ObservableCollection<VehicleGroupSelect> vehicleGroupSelectList = new ObservableCollection<VehicleGroupSelect>();

            foreach (VehicleGroup vg in ((App)Application.Current).VehicleGroupsForDropDown)
            {
                if
                    (
                        (((App)Application.Current).User.VehicleIds == null
                        || ((App)Application.Current).User.VehicleIds.Count == 0
                        || vg.Name.Equals("(all)"))
                        || ((runList.Where(x => x.VehicleGroupId == vg.VehicleGroupId) != null
                        && runList.Where(x => x.VehicleGroupId == vg.VehicleGroupId).Count() > 0))
                    )                 
                {
                    VehicleGroupSelect vgs = new VehicleGroupSelect
                    {
                        VehicleGroup = vg
                    };

                    vehicleGroupSelectList.Add(vgs);
                }
            }

            return vehicleGroupSelectList;
        }

        /// <summary>
        /// Callers can check this before any helper that casts Application.Current to App.
        /// </summary>
        public static Boolean InDesignMode()
        {
            return !(Application.Current is App);// Fix for Visual editor compatability
        }

        /// <summary>
        /// Applies only to non-admin users with at least one funding-source or payee restriction.
        /// An event is kept when its funding source is allowed or when its payee funding source is
        /// among the user's payee ids.
        /// </summary>
        public static void RemoveEventsFromRunBasedOnFundingSourceRestrictions(NRun myRun)
        {
            if (!((App)Application.Current).IsAdmin)
            {
                if (((App)Application.Current).User.FundingSourceIds.Count > 0 || ((App)Application.Current).User.PayeeIds.Count > 0)
                {
                    // Starts at 1 and stops before the last index, so the run's first and last
                    // events are never removed; the bound is read again after each removal.
                    for (int i = 1; i < myRun.Events.Count - 1; i++)
                    {
                        NSchEvent schEvent = (NSchEvent)myRun.Events[i];
                        if (!((App)Application.Current).User.FundingSourceIds.Contains(schEvent.FundingSourceId))
                        {
                            if (schEvent.PayeeFundingSourceId != null && ((App)Application.Current).User.PayeeIds.Contains(schEvent.PayeeFundingSourceId.Value))
                            {
                                continue;
                            }
                            else
                            {
                                myRun.Events.RemoveAt(i);
                                // Stepping back keeps the event that shifted into slot i from
                                // being skipped. Example: with [G, A, B, G] and A not allowed,
                                // removing A at 1 gives [G, B, G] and i returns to 0. The loop
                                // then checks B at 1 and stops before the last G.
                                i--;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Asks only when the funding source uses the new API, the upper-cased brokerage name
        /// matches, an authorization number exists and the requested pickup is at least 24 hours
        /// after client time. A trip with no requested time gives a null difference, the comparison
        /// is false and no question appears. Returns true only on Yes.
        /// </summary>
        public static bool ShowLogisticareTurnback(SchTrip curTrip)
        {
            if (((App)Application.Current).IsLogisticareUseNewAPI(curTrip.FundingSourceId)
                && curTrip.FundingSource.Brokerage.ToUpper().Equals("LOGISTICARE")
                && !string.IsNullOrEmpty(curTrip.AuthorizationNumber)
                && curTrip.PickupEvent.ReqTime - UtilTool.NowForClient() >= TimeSpan.FromHours(24)
                )
            {
                if (MessageBox.Show("Do you want to log into the logisticare portal to cancel and 'Turnback' the trip?", "Logisticare Login Question", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// For each candidate in localForceResultList, copies its run, inserts the trip's pickup
        /// and dropoff at the candidate's indexes, recalculates the copy and stores the resulting
        /// distance to the pickup in DistanceToPickup.
        /// </summary>
        public static void CalcPUDistance(List<ForceResult> localForceResultList, List<SchRun> subList, SchTrip schTrip, bool justScheduled, ComboBox comboBoxRun, bool isSameDay)
        {
            // With no trip nothing is calculated; the error message appears only when the call did
            // not follow a fresh scheduling.
            if (schTrip == null)
            {
                if (!justScheduled)
                {
                    MessageBox.Show("There has been a problem with this operation. Please try again.");
                }
                justScheduled = false;
                return;
            }

            foreach (ForceResult fr in localForceResultList)
            {
                SchRun oldRun = fr.Run;

                // Copies the run's scheduling and violation fields into a new SchRun with a new
                // event list, so the insertions below leave the list held by fr.Run unchanged.
                SchRun run = new SchRun
                {
                    ExclusiveToFundingSourceIds = oldRun.ExclusiveToFundingSourceIds,
                    LastPing = oldRun.LastPing,
                    CapacityType = oldRun.CapacityType,
                    ToGarageAddressLocation = oldRun.ToGarageAddressLocation,
                    EstimatedDistanceInMiles = oldRun.EstimatedDistanceInMiles,
                    FromDateTime = oldRun.FromDateTime,
                    HasCapacityViolation = oldRun.HasCapacityViolation,
                    HasOBTViolation = oldRun.HasOBTViolation,
                    HasApptPickupAllowedSchEarlyViolation = oldRun.HasApptPickupAllowedSchEarlyViolation,
                    HasApptPickupAllowedSchLateViolation = oldRun.HasApptPickupAllowedSchLateViolation,
                    HasApptDropoffAllowedSchEarlyViolation = oldRun.HasApptDropoffAllowedSchEarlyViolation,
                    HasApptDropoffAllowedSchLateViolation = oldRun.HasApptDropoffAllowedSchLateViolation,
                    HasReturnPickupAllowedSchLateViolation = oldRun.HasReturnPickupAllowedSchLateViolation,
                    HasReturnPickupAllowedSchEarlyViolation = oldRun.HasReturnPickupAllowedSchEarlyViolation,
                    ApptDropoffSchEarlyViolationTotalMinutes = oldRun.ApptDropoffSchEarlyViolationTotalMinutes,
                    ApptDropoffSchLateViolationTotalMinute = oldRun.ApptDropoffSchLateViolationTotalMinute,
                    ApptPickupSchLateViolationTotalMinutes = oldRun.ApptPickupSchLateViolationTotalMinutes,
                    ApptPickupSchEarlyViolationTotalMinutes = oldRun.ApptPickupSchEarlyViolationTotalMinutes,
                    ReturnPickupSchEarlyViolationTotalMinutes = oldRun.ReturnPickupSchEarlyViolationTotalMinutes,
                    ReturnPickupSchLateViolationTotalMinutes = oldRun.ReturnPickupSchLateViolationTotalMinutes,
                    OBTViolationTotalMinutes = oldRun.OBTViolationTotalMinutes,
                    RunId = oldRun.RunId,
                    Events = new List<IRunEvent>(),
                    RunName = oldRun.RunName,
                    Slack = oldRun.Slack
                };

                // Each event is rebuilt as a new RunEvent, so the copy shares no event objects
                // with the original run.
                foreach (IRunEvent sRunEvent in oldRun.Events)
                {
                    run.Events.Add(new RunEvent
                    {
                        IsCanceled = sRunEvent.IsCanceled,
                        ArriveLat = sRunEvent.ArriveLat,
                        ArriveLon = sRunEvent.ArriveLon,
                        ArriveDateTime = sRunEvent.ArriveDateTime,
                        ETA = sRunEvent.ETA,
                        EventLocation = sRunEvent.EventLocation,
                        CustomerId = sRunEvent.CustomerId,
                        Distance = sRunEvent.Distance,
                        EventSequence = sRunEvent.EventSequence,
                        EventType = sRunEvent.EventType,
                        TripType = sRunEvent.TripType,
                        AdditionalPassengerString = sRunEvent.AdditionalPassengerString,
                        DriverReqCancel = sRunEvent.DriverReqCancel,
                        HasSchEarlyViolation = sRunEvent.HasSchEarlyViolation,
                        HasCapacityViolation = sRunEvent.HasCapacityViolation,
                        HasOBTViolation = sRunEvent.HasOBTViolation,
                        HasSchLateViolation = sRunEvent.HasSchLateViolation,
                        NoLaterThan = sRunEvent.NoLaterThan,
                        NoSoonerThan = sRunEvent.NoSoonerThan,
                        OBTViolationTotalMinutes = sRunEvent.OBTViolationTotalMinutes,
                        OnBoard = sRunEvent.OnBoard,
                        PerformLat = sRunEvent.PerformLat,
                        PerformLon = sRunEvent.PerformLon,
                        PerformDateTime = sRunEvent.PerformDateTime,
                        ReqTime = sRunEvent.ReqTime,
                        RunId = sRunEvent.RunId,
                        SchEarlyViolationTotalMinutes = sRunEvent.SchEarlyViolationTotalMinutes,
                        SchLateViolationTotalMinutes = sRunEvent.SchLateViolationTotalMinutes,
                        ServiceId = sRunEvent.ServiceId,
                        FundingSourceId = sRunEvent.FundingSourceId,
                        PayeeFundingSourceId = sRunEvent.PayeeFundingSourceId,
                        SpaceType = sRunEvent.SpaceType,
                        TravelTime = sRunEvent.TravelTime,
                        TravelTimeString = sRunEvent.TravelTimeString,
                        TripGUID = sRunEvent.TripGUID,
                        Violation = sRunEvent.Violation
                    });
                }

                // The pickup goes in first, so DropoffIndex counts positions in the list that
                // already holds the pickup. Example: four events with PickupIndex 2 and
                // DropoffIndex 4 put the pickup at 2 and the dropoff at the end of the five-item
                // list.
                run.Events.Insert(fr.PickupIndex, schTrip.PickupEvent);
                run.Events.Insert(fr.DropoffIndex, schTrip.DropoffEvent);
                // Fills in the copy's computed values, including each event's Distance, which is
                // read back at the pickup position next.
                SchAlgoLibHelper.PublicFillInRunInfo(run, NViolationSet.SetType.SingleInsert, isSameDay, false);


                fr.DistanceToPickup = run.Events[fr.PickupIndex].Distance;
            }

        }

        /// <summary>
        /// Builds the time-zone REST URL from the BingRestUri setting, the coordinates and the
        /// App's Bing Maps key. A failed HTTP status or a response without resources falls back to
        /// NowForClient.
        /// </summary>
        public static async Task<DateTime> GetLocalDateTime(double latitude, double longitude, DateTime utcDate)
        {
            var url = String.Format(System.Configuration.ConfigurationManager.AppSettings["BingRestUri"] + "TimeZone/{0},{1}?key={2}", latitude, longitude, ((App)Application.Current).BingMapKey);

            HttpResponseMessage response = await _myHttpClient.GetAsync(url);
            if (!response.IsSuccessStatusCode)
            {
                return NowForClient();
            }
            BingMapTime bingMapTime = JsonConvert.DeserializeObject<BingMapTime>(await response.Content.ReadAsStringAsync());

            if (bingMapTime.resourceSets.Any() && bingMapTime.resourceSets[0].resources.Any())
            {
                return bingMapTime.resourceSets[0].resources[0].timeZone.convertedTime.localTime;
            }
            return NowForClient();
        }

        /// <summary>
        /// Serializes with the runtime type of toSerialize, so members of derived types are
        /// included; the value must not be null because GetType is called on it. StringWriter
        /// writes a utf-16 declaration, which Replace changes to read utf-8 in the returned text.
        /// </summary>
        public static string SerializeObject<T>(this T toSerialize)
        {
            XmlSerializer xmlSerializer = new XmlSerializer(toSerialize.GetType());

            using (StringWriter textWriter = new StringWriter())
            {
                xmlSerializer.Serialize(textWriter, toSerialize);
                return textWriter.ToString().Replace("utf-16", "utf-8");
            }
        }

        /// <summary>
        /// Removes every character other than letters a to z in either case, digits and spaces, and
        /// also an 's' directly after an apostrophe or quote. Example: "Joe's Café #2" becomes "Joe
        /// Caf 2".
        /// </summary>
        public static string RemoveSpecialCharacters(string input)
        {
            Regex r = new Regex("(?:[^a-z0-9 ]|(?<=['\"])s)", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);
            return r.Replace(input, String.Empty);
        }

        /// <summary>
        /// Joins each entry whose Count is positive as 'SpaceType|Count', separated by ';'; a null
        /// Count counts as 0. Example: counts 2, 0 and 1 for types A, B and C give 'A|2;C|1'. A
        /// null list or all-zero counts give an empty string, and each entry is cast to
        /// NSpaceTypeCount in the loop.
        /// </summary>
        public static string CreateAddlPassengerString(List<ISpaceTypeCount> spaceTypeCounts)
        {
            if(spaceTypeCounts == null)
            {
                return string.Empty;
            }
            var serialisedToSave = string.Empty;
            foreach (NSpaceTypeCount sc in spaceTypeCounts)
            {
                if(sc.Count.GetValueOrDefault() > 0)
                {
                    serialisedToSave += serialisedToSave.Length > 0 ? ";" : string.Empty;
                    serialisedToSave += sc.SpaceType.SpaceType + "|" + sc.Count;
                }
            }

            return serialisedToSave;
        }

        public static string GetProductName()
        {
            return "GalbeVan";
        }

        /// <summary>
        /// Mileage rounding default 0.1 for casting to string
        /// </summary>
        /// <returns></returns>
        public static string GetMileagePrecisionToString()
        {
            string myPrecisionToSting = "f1";
            // Reads the MileageRoundingDecimalPrecision setting. A whole number N gives the format
            // 'fN', so '2' gives 'f2' and 3.456 prints as 3.46, while a missing or non-numeric
            // value keeps 'f1'.
            Setting1 precisionSetting = ((App)Application.Current)
                .Settings
                .Where(x => { return x.Type == "MileageRoundingDecimalPrecision";})
                .FirstOrDefault();

            if (precisionSetting != null && Int32.TryParse(precisionSetting.Value, out int precisionNumber))
            {
                myPrecisionToSting = $"f{precisionNumber}";
            }
            return myPrecisionToSting;
        }
    }
}
