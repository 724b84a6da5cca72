/*
 * Builds a password-protected backup of upcoming schedules as Excel workbooks. CreateBackup
 * fetches each needed schedule day from the SV service. For each day, CreateRunDataForExcel turns
 * the day into a dictionary of spreadsheet rows with GenerateRunDictionary, and CreateExcel saves
 * it as one .xlsx file in the GalbeVan\_Backup temporary folder. CreateBackupZip then empties
 * App.BackupDirectory, zips the temporary folder into it with a date-based password, and deletes
 * the temporary files and folder. The workbooks must all be written before the zip step, because
 * the zip takes whatever the temporary folder holds at that moment.
 */
using IronXL;
using CymeVel.Model;
using CymeVel.SVServiceReference;
using SchAlgoLib.Model;
using SVModel;
using System;
using System.IO;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Security.AccessControl;
using System.Text;
using System.Windows;

namespace CymeVel.Tools
{
    /// <summary>
    /// All state lives in App.Current, such as the user, the folders and the format strings, so
    /// every method here needs a running App.
    /// </summary>
    public static class AutomatedBackupTool
    {
        /// <summary>
        /// Joined with the yyyyMMdd date and Base64-encoded in CreateBackupZip to form the zip
        /// password, so each day's archive gets a different password.
        /// </summary>
        private const string PASSWORD_PREFIX = "<ZIP_PASSWORD_PREFIX>";
        /// <summary>
        /// Assigned to IronXL's License.LicenseKey at the start of every CreateExcel call, before
        /// any workbook is created.
        /// </summary>
        private const string LICENSE_KEY = "<IRONXL_LICENSE_KEY>";

        /// <summary>
        /// Returns the GalbeVan folder beside the executable with a trailing backslash, or an
        /// empty string when the ACL check finds no write grant. Either way it records the result
        /// in App.UserHasBackupWritePermission.
        /// </summary>
        public static string CreateBackupDirectory()
        {
            var path = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
            // Only the executable folder's ACL is checked, not the GalbeVan subfolder. If that
            // folder does not exist, the check throws a non-access exception, which escapes this
            // method.
            if (UserHasDirectoryAccessRights(path, FileSystemRights.Write))
            {
                // The returned path ends in a backslash, so callers can append a file name
                // directly, as CreateBackupZip does with BackupDirectory.
                path = $"{path}\\GalbeVan\\";
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                ((App)Application.Current).UserHasBackupWritePermission = true;
                return path;
            }
            ((App)Application.Current).UserHasBackupWritePermission = false;
            return string.Empty;
        }

        /// <summary>
        /// Returns GalbeVan\_Backup\ beside the executable with a trailing backslash. It does no
        /// permission check, and Directory.CreateDirectory also builds a missing GalbeVan parent,
        /// so this works even when CreateBackupDirectory was never called.
        /// </summary>
        private static string CreateBackupTempDirectory()
        {
            var path = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
            path = $"{path}\\GalbeVan\\_Backup\\";
            if(!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            return path;
        }

        /// <summary>
        /// Deletes only the files directly in the folder and leaves any subfolders alone. Returns
        /// false at the first file that cannot be deleted, leaving that file and all later ones in
        /// place. It also returns false if the folder itself is missing.
        /// </summary>
        private static bool ClearDirectory(string directory)
        {
            try
            {
                foreach (string file in Directory.GetFiles(directory))
                {
                    var fi = new FileInfo(file);
                    fi.Delete();
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The non-recursive Directory.Delete throws on a folder that is not empty. Callers must
        /// clear the files first, and any exception here is reported as false.
        /// </summary>
        private static bool RemoveBackupDirectory(string path)
        {
            try
            {
                Directory.Delete(path);
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Encodes the UTF-8 bytes of the text as Base64, e.g. "ab" becomes "YWI=".
        /// </summary>
        internal static string Base64Encode(string plainText)
        {
            var plainTextBytes = Encoding.UTF8.GetBytes(plainText);
            return Convert.ToBase64String(plainTextBytes);
        }

        private static string Base64Decode(string base64EncodedData)
        {
            var base64EncodedBytes = Convert.FromBase64String(base64EncodedData);
            return Encoding.UTF8.GetString(base64EncodedBytes);
        }

        /// <summary>
        /// Produces one list of rows per sheet, keyed by sheet name. An "Unscheduled" entry comes
        /// first unless IsPrinoVoOnly is set, followed by one entry per run. Because dict.Add
        /// throws ArgumentException on a repeated key, run names must be unique and must not equal
        /// "Unscheduled" when that entry exists.
        /// </summary>
        private static Dictionary<string, List<TripBackupModel>> GenerateRunDictionary(List<SchRun> runList, List<SchTrip> allTrips)
        {
            var dict = new Dictionary<string, List<TripBackupModel>>();
            List<TripBackupModel> tripList;
            TripBackupModel eventTrip;
            List<SchTrip> unschTrips = null;
            // A non-admin user limited to funding sources or payees sees only the unscheduled
            // trips those limits allow. Admins and users with no limits get every trip that passes
            // the basic filter.
            if (!((App)Application.Current).IsAdmin && (((App)Application.Current).User.FundingSourceIds.Count > 0 || ((App)Application.Current).User.PayeeIds.Count > 0))
            {
                // A trip qualifies if it has no run, is not cancelled and is not a will-call. If
                // the user has funding sources, the trip's funding source must be among them. The
                // payee test applies only when both the user has payees and the trip has a payee
                // id; then that id must be in the list. Results are sorted by pickup requested
                // time.
                unschTrips = allTrips.Where(unschTrip => unschTrip.TripRun == null &&
                          !unschTrip.IsCanceled &&
                          unschTrip.WillCallStat != SchTrip.WillCallStatus.IsWillCall &&
                         (((App)Application.Current).User.FundingSourceIds.Count == 0 || ((App)Application.Current).User.FundingSourceIds.Contains(unschTrip.FundingSourceId)) &&
                         (!(((App)Application.Current).User.PayeeIds.Count > 0 && unschTrip.PayeeFundingSourceId.HasValue) || (unschTrip.PayeeFundingSourceId.HasValue && ((App)Application.Current).User.PayeeIds.Contains(unschTrip.PayeeFundingSourceId.Value))))
                         .OrderBy(unschTrip => unschTrip.PickupEvent.ReqTime)
                         .ToList();
            }
            else
            {
                unschTrips = allTrips.Where(unschTrip => unschTrip.TripRun == null &&
                          !unschTrip.IsCanceled &&
                          unschTrip.WillCallStat != SchTrip.WillCallStatus.IsWillCall)
                         .OrderBy(unschTrip => unschTrip.PickupEvent.ReqTime)
                         .ToList();
            }
            // When IsPrinoVoOnly is set there is no "Unscheduled" entry, so the workbook gets no
            // Unscheduled sheet and those trips are left out.
            if (!((App)Application.Current).IsPrinoVoOnly)
            {
                tripList = new List<TripBackupModel>();
                // Each unscheduled trip yields two rows, pickup then dropoff, so a trip with N
                // events in the sorted order becomes rows 2N and 2N+1 of the sheet.
                foreach (var unschTrip in unschTrips)
                {
                    // Only the pickup row carries "Unscheduled" as driver and vehicle, which is
                    // the value the per-run sheet later shows in B1 and B2 from the first row.
                    eventTrip = new TripBackupModel();

                    var pickEvent = unschTrip.PickupEvent;
                    var dropEvent = unschTrip.DropoffEvent;

                    eventTrip.RunName = "Unscheduled";
                    eventTrip.Driver = "Unscheduled";
                    eventTrip.Vehicle = "Unscheduled";
                    // EventName must contain at least one hyphen, otherwise index 1 throws and the
                    // whole backup stops in CreateBackup's catch. For example, "Smith - Pickup"
                    // gives the customer "Smith" and the type "Pickup"; any text after a second
                    // hyphen is dropped.
                    var eventTrimml = pickEvent.EventName.Split('-');
                    eventTrip.CustomerName = eventTrimml[0].Trim();
                    eventTrip.EventType = eventTrimml[1].Trim();
                    eventTrip.AuthNumber = pickEvent.AuthNo;
                    eventTrip.SpaceType = pickEvent.SpaceType;
                    eventTrip.FundingSource = pickEvent.FundingSourceName;
                    eventTrip.ScheduledPickupTime = pickEvent.ReqTime.HasValue ? pickEvent.ReqTime.Value.ToString(((App)Application.Current).TimeFormatString) : string.Empty;
                    eventTrip.ScheduledDropoffTime = pickEvent.NoLaterThan.HasValue ? pickEvent.NoLaterThan.Value.ToString(((App)Application.Current).TimeFormatString) : string.Empty;
                    // The two address lines are joined and trimmed, so an empty Address1 leaves no
                    // stray space. For example, "1 Elm St" with an empty Address1 becomes "1 Elm
                    // St Town, ST 00000".
                    var street = $"{pickEvent.EventLocation.Address} {pickEvent.EventLocation.Address1}";
                    street = $"{street.Trim()} {pickEvent.EventLocation.City}, {pickEvent.EventLocation.State} {pickEvent.EventLocation.Zip}";
                    eventTrip.Address = street;
                    eventTrip.TripComments = pickEvent.Comment;
                    eventTrip.TripDistance = pickEvent.Distance.ToString();
                    eventTrip.PickupPhone = pickEvent.Phone;
                    eventTrip.DropoffPhone = string.Empty;
                    eventTrip.Other = pickEvent.Other;
                    eventTrip.Other1 = pickEvent.Other1;
                    eventTrip.OtherMulti = pickEvent.OtherMulti;
                    eventTrip.Cancelled = pickEvent.IsCanceled.ToString();
                    tripList.Add(eventTrip);

                    // The dropoff row reuses the variables but uses a new model instance, so the
                    // pickup row already added to the list is not overwritten.
                    eventTrip = new TripBackupModel();
                    eventTrip.RunName = "Unscheduled";
                    eventTrip.Driver = string.Empty;
                    eventTrip.Vehicle = string.Empty;
                    eventTrimml = dropEvent.EventName.Split('-');
                    eventTrip.CustomerName = eventTrimml[0].Trim();
                    eventTrip.EventType = eventTrimml[1].Trim();
                    eventTrip.AuthNumber = dropEvent.AuthNo;
                    eventTrip.SpaceType = dropEvent.SpaceType;
                    eventTrip.FundingSource = dropEvent.FundingSourceName;
                    eventTrip.ScheduledPickupTime = dropEvent.ReqTime.HasValue ? dropEvent.ReqTime.Value.ToString(((App)Application.Current).TimeFormatString) : string.Empty;
                    eventTrip.ScheduledDropoffTime = dropEvent.NoLaterThan.HasValue ? dropEvent.NoLaterThan.Value.ToString(((App)Application.Current).TimeFormatString) : string.Empty;
                    street = $"{dropEvent.EventLocation.Address} {dropEvent.EventLocation.Address1}";
                    street = $"{street.Trim()} {dropEvent.EventLocation.City}, {dropEvent.EventLocation.State} {dropEvent.EventLocation.Zip}";
                    eventTrip.Address = street;
                    eventTrip.TripComments = dropEvent.Comment;
                    eventTrip.TripDistance = dropEvent.Distance.ToString();
                    eventTrip.PickupPhone = string.Empty;
                    eventTrip.DropoffPhone = dropEvent.Phone;
                    eventTrip.Other = dropEvent.Other;
                    eventTrip.Other1 = dropEvent.Other1;
                    eventTrip.OtherMulti = dropEvent.OtherMulti;
                    eventTrip.Cancelled = dropEvent.IsCanceled.ToString();
                    tripList.Add(eventTrip);
                }
                dict.Add("Unscheduled", tripList);
            }            
            // Run rows keep the order of run.Events, and that order becomes the event numbering in
            // the per-run sheet.
            foreach (var run in runList)
            {
                tripList = new List<TripBackupModel>();
                foreach (SchEvent routeEvent in run.Events)
                {
                    eventTrip = new TripBackupModel();
                    eventTrip.RunName = run.RunName;
                    eventTrip.Driver = run.DriverNameSummary;
                    eventTrip.Vehicle = run.VehicleName;
                    // Pull-in and pull-out events have no customer. Their EventType is the enum
                    // name and CustomerName stays unset.
                    if (routeEvent.EventType == RunEventEnum.RunEventType.PullIn || routeEvent.EventType == RunEventEnum.RunEventType.PullOut)
                    {
                        eventTrip.EventType = routeEvent.EventType.ToString();
                    }
                    else
                    {
                        var eventTrimml = routeEvent.EventName.Split('-');
                        eventTrip.CustomerName = eventTrimml[0].Trim();
                        eventTrip.EventType = eventTrimml[1].Trim();
                    }
                    eventTrip.AuthNumber = routeEvent.AuthNo;
                    eventTrip.SpaceType = routeEvent.SpaceType;
                    eventTrip.FundingSource = routeEvent.FundingSourceName;
                    eventTrip.ScheduledPickupTime = routeEvent.ReqTime.HasValue ? routeEvent.ReqTime.Value.ToString(((App)Application.Current).TimeFormatString) : string.Empty;
                    eventTrip.ScheduledDropoffTime = routeEvent.NoLaterThan.HasValue ? routeEvent.NoLaterThan.Value.ToString(((App)Application.Current).TimeFormatString) : string.Empty;
                    var street = $"{routeEvent.EventLocation.Address} {routeEvent.EventLocation.Address1}";
                    street = $"{street.Trim()} {routeEvent.EventLocation.City}, {routeEvent.EventLocation.State} {routeEvent.EventLocation.Zip}";
                    eventTrip.Address = street;
                    // Only run events get a perform time, so unscheduled rows leave this column
                    // unset.
                    eventTrip.TripPerformTime = routeEvent.PerformDateTime.HasValue ? routeEvent.PerformDateTime.Value.ToString(((App)Application.Current).TimeFormatString) : string.Empty;
                    eventTrip.TripComments = routeEvent.Comment;
                    eventTrip.TripDistance = routeEvent.Distance.ToString();
                    eventTrip.PickupPhone = string.Empty;
                    eventTrip.DropoffPhone = string.Empty;
                    // The phone goes into the column that matches the event type text. "Smith -
                    // Pickup" fills PickupPhone, and a type containing neither word leaves both
                    // phone columns empty.
                    if (eventTrip.EventType.IndexOf("pickup", StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        eventTrip.PickupPhone = routeEvent.Phone;
                    }
                    if (eventTrip.EventType.IndexOf("dropoff", StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        eventTrip.DropoffPhone = routeEvent.Phone;
                    }
                    eventTrip.Other = routeEvent.Other;
                    eventTrip.Other1 = routeEvent.Other1;
                    eventTrip.OtherMulti = routeEvent.OtherMulti;
                    eventTrip.Cancelled = routeEvent.IsCanceled.ToString();
                    tripList.Add(eventTrip);
                }
                dict.Add(run.RunName, tripList);
            }
            return dict;
        }

        /// <summary>
        /// Writes one workbook per day. First comes a "Consolidated" sheet with every non-pull row
        /// from all sheets, then one sheet per dictionary key. Saving with a date-based name
        /// replaces any earlier file for the same runDate.
        /// </summary>
        private static void CreateExcel(Dictionary<string, List<TripBackupModel>> runData, DateTime runDate)
        {
            License.LicenseKey = LICENSE_KEY;
            var destinationPath = CreateBackupTempDirectory();
            // The file name comes from runDate in yyyyMMdd form, e.g. GalbeVan_20240105.xlsx, so
            // each backed-up day gets its own file in the temporary folder.
            var file = $"{destinationPath}GalbeVan_{runDate.ToString("yyyyMMdd")}.xlsx";
            var colValues = CreateCellColumnValues();
            var wb = WorkBook.Create(ExcelFileFormat.XLSX);
            wb.Metadata.Author = "GalbeVan";
            // Default sheets are removed so the workbook holds only the sheets created below, with
            // Consolidated first.
            wb.WorkSheets.Clear();
            var ws = wb.CreateWorkSheet("Consolidated");
            // The consolidated data starts at row 2 because row 1 holds the headers.
            var colIter = 2;
            var columns = new string[] { "Driver", "Vehicle", "Customer Name", "Auth Number", "Space Type", "Funding Source", "Scheduled PU Time", "Scheduled DO Time", "Address", "Trip Perform Time", "Trip Comments", "Trip Distance", "Pickup Phone", "Dropoff Phone", "Other", "Other1", "Other Multi", "Cancelled" };
            // The column letter for each header comes from its index. The 18 headers fill A
            // through R, and the letter table allows at most 26.
            for (var i = 0; i < columns.Length; i++)
            {
                ws[$"{colValues[i]}1"].Value = columns[i].Replace('"', ' ').Trim();
            }
            foreach (var run in runData)
            {
                foreach (var runEvent in run.Value)
                {
                    // Rows whose type contains "pull out" or "pull in" are left out of the
                    // consolidated sheet. This runs before the per-run pass rewrites the pull
                    // event types.
                    if (runEvent.EventType.IndexOf("pull out",StringComparison.OrdinalIgnoreCase) == -1 && runEvent.EventType.IndexOf("pull in", StringComparison.OrdinalIgnoreCase) == -1)
                    {
                        var driver = string.Empty;
                        var vehicle = string.Empty;
                        // Unscheduled pickup rows show a blank driver and vehicle here instead of
                        // the word "Unscheduled".
                        if(!string.Equals(runEvent.Driver, "unscheduled", StringComparison.OrdinalIgnoreCase))
                        {
                            driver = runEvent.Driver;
                        }
                        if (!string.Equals(runEvent.Vehicle, "unscheduled", StringComparison.OrdinalIgnoreCase))
                        {
                            vehicle = runEvent.Vehicle;
                        }
                        var reqTime = string.Empty;
                        var noLaterThan = string.Empty;
                        // Time strings hold only a time, so the run date is put in front. For
                        // example, "08:30" on 5 Jan becomes the short date followed by "08:30". An
                        // empty time stays blank.
                        if(!string.IsNullOrEmpty(runEvent.ScheduledPickupTime))
                        {
                            reqTime = $"{runDate.ToShortDateString()} {runEvent.ScheduledPickupTime}";
                        }
                        if (!string.IsNullOrEmpty(runEvent.ScheduledDropoffTime))
                        {
                            noLaterThan = $"{runDate.ToShortDateString()} {runEvent.ScheduledDropoffTime}";
                        }
                        ws[$"A{colIter}"].Value = driver;
                        ws[$"B{colIter}"].Value = vehicle;
                        ws[$"C{colIter}"].Value = runEvent.CustomerName;
                        ws[$"D{colIter}"].Value = runEvent.AuthNumber;
                        ws[$"E{colIter}"].Value = runEvent.SpaceType;
                        ws[$"F{colIter}"].Value = runEvent.FundingSource;
                        ws[$"G{colIter}"].Value = reqTime;
                        ws[$"H{colIter}"].Value = noLaterThan;
                        ws[$"I{colIter}"].Value = runEvent.Address;
                        ws[$"J{colIter}"].Value = runEvent.TripPerformTime;
                        ws[$"K{colIter}"].Value = runEvent.TripComments;
                        ws[$"L{colIter}"].Value = runEvent.TripDistance;
                        ws[$"M{colIter}"].Value = runEvent.PickupPhone;
                        ws[$"N{colIter}"].Value = runEvent.DropoffPhone;
                        ws[$"O{colIter}"].Value = runEvent.Other;
                        ws[$"P{colIter}"].Value = runEvent.Other1;
                        ws[$"Q{colIter}"].Value = runEvent.OtherMulti;
                        ws[$"R{colIter}"].Value = runEvent.Cancelled;
                        colIter++;
                    }
                }
            }
            // This second pass changes EventType and FundingSource on the shared row objects, so
            // the consolidated sheet above has already recorded the original values.
            foreach (var run in runData)
            {
                ws = wb.CreateWorkSheet(run.Key);
                ws["A1"].Value = "Driver:";
                // The driver and vehicle headers come from the first row. An empty run leaves them
                // blank, and the sheet then has only its header row.
                ws["B1"].Value = run.Value.Count > 0 ? run.Value[0].Driver : string.Empty;
                ws["A2"].Value = "Vehicle:";
                ws["B2"].Value = run.Value.Count > 0 ? run.Value[0].Vehicle : string.Empty;

                columns = new string[] { "Event Order", "Event Type", "Customer Name", "Auth Number", "Space Type", "Funding Source", "Scheduled PU Time", "Scheduled DO Time", "Address", "Trip Perform Time", "Trip Comments", "Trip Distance", "Pickup Phone", "Dropoff Phone", "Other", "Other1", "Other Multi", "Cancelled" };
                for (var i = 0; i < columns.Length; i++)
                {
                    ws[$"{colValues[i]}4"].Value = columns[i].Replace('"', ' ').Trim();
                }
                // Per-run data starts at row 5, below the driver and vehicle lines and the header
                // row 4.
                var textIter = 5;
                var eventCount = 0;
                var evtOrderText = string.Empty;                
                foreach (var evt in run.Value)
                {
                    // The counter counts every row, pull rows included, even though those rows
                    // show blank. For example, PullOut, pickup, dropoff, PullIn shows "", "1",
                    // "2", "".
                    evtOrderText = eventCount.ToString();
                    if (string.Equals(ws.Name,"unscheduled",StringComparison.OrdinalIgnoreCase))
                    {
                        evtOrderText = string.Empty;
                    }
                    // Only an exact "pullout" or "pullin", ignoring case, is renamed and left
                    // unnumbered.
                    if (string.Equals(evt.EventType, "pullout", StringComparison.OrdinalIgnoreCase))
                    {
                        evtOrderText = string.Empty;
                        evt.EventType = "Pull Out";
                    }
                    if (string.Equals(evt.EventType, "pullin", StringComparison.OrdinalIgnoreCase))
                    {
                        evtOrderText = string.Empty;
                        evt.EventType = "Pull In";
                    }
                    // This placeholder funding source is blanked only in the per-run sheets,
                    // because the consolidated sheet was written before it.
                    if (string.Equals(evt.FundingSource, "NO FUNDING SOURCE ASSIGNED", StringComparison.OrdinalIgnoreCase))
                    {
                        evt.FundingSource = string.Empty;
                    }
                    var schedPickup = string.Empty;
                    var schedDropoff = string.Empty;
                    if (!string.IsNullOrEmpty(evt.ScheduledPickupTime))
                    {
                        schedPickup = $"{runDate.ToShortDateString()} {evt.ScheduledPickupTime}";
                    }
                    if (!string.IsNullOrEmpty(evt.ScheduledDropoffTime))
                    {
                        schedDropoff = $"{runDate.ToShortDateString()} {evt.ScheduledDropoffTime}";
                    }
                    ws[$"A{textIter}"].Value = evtOrderText;
                    ws[$"B{textIter}"].Value = evt.EventType;
                    ws[$"C{textIter}"].Value = evt.CustomerName;
                    ws[$"D{textIter}"].Value = evt.AuthNumber;
                    ws[$"E{textIter}"].Value = evt.SpaceType;
                    ws[$"F{textIter}"].Value = evt.FundingSource;
                    ws[$"G{textIter}"].Value = schedPickup;
                    ws[$"H{textIter}"].Value = schedDropoff;
                    ws[$"I{textIter}"].Value = evt.Address;
                    ws[$"J{textIter}"].Value = evt.TripPerformTime;
                    ws[$"K{textIter}"].Value = evt.TripComments;
                    ws[$"L{textIter}"].Value = evt.TripDistance;
                    ws[$"M{textIter}"].Value = evt.PickupPhone;
                    ws[$"N{textIter}"].Value = evt.DropoffPhone;
                    ws[$"O{textIter}"].Value = evt.Other;
                    ws[$"P{textIter}"].Value = evt.Other1;
                    ws[$"Q{textIter}"].Value = evt.OtherMulti;
                    ws[$"R{textIter}"].Value = evt.Cancelled;
                    textIter++;
                    eventCount++;
                }
            }
            // The workbook is saved into the temporary folder that CreateBackupZip later zips and
            // empties.
            wb.SaveAs(file);
            wb.Close();            
        }

        /// <summary>
        /// The first argument is the folder to compress and the second is the zip file to create.
        /// All files are included, subfolders too, with Zip64 on. Any exception is reported as
        /// false.
        /// </summary>
        private static bool ZipIt(string filePath, string destinationPath, string password)
        {
            try
            {
                var fastZip = new ICSharpCode.SharpZipLib.Zip.FastZip();
                fastZip.UseZip64 = ICSharpCode.SharpZipLib.Zip.UseZip64.On;
                fastZip.Password = password;
                fastZip.CreateEmptyDirectories = true;
                fastZip.CreateZip(destinationPath, filePath, true, string.Empty);
            }
            catch
            {
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// Checks if the user has any access rights to any Directory
        /// (If the user has Read access rights the path also exists)
        /// </summary>
        private static bool UserHasDirectoryAccessRights(string path, FileSystemRights accessRights)
        {
            // Matching Deny rules win no matter where they fall. An Allow sets the flag, but a
            // later matching Deny still returns false. With no matching rule, the result is false.
            bool isInRoleWithAccess = false;
           
            try
            {
                DirectoryInfo di = new DirectoryInfo(path);
                // Both explicit and inherited rules are read, and identities are translated to
                // NTAccount names so they can be checked with IsInRole.
                AuthorizationRuleCollection acl = di.GetAccessControl().GetAccessRules(true, true, typeof(System.Security.Principal.NTAccount));
                System.Security.Principal.WindowsIdentity currentUser = System.Security.Principal.WindowsIdentity.GetCurrent();
                System.Security.Principal.WindowsPrincipal currentPrincipal = new System.Security.Principal.WindowsPrincipal(currentUser);
               
                foreach (AuthorizationRule authRule in acl)
                {
                    var rule = authRule as FileSystemAccessRule;
                    // A rule counts if it shares any bit with the requested rights, not only if it
                    // grants all of them.
                    if (rule != null && (rule.FileSystemRights & accessRights) > 0)
                    {
                        var ntAccount = rule.IdentityReference as System.Security.Principal.NTAccount;
                        if (ntAccount == null)
                        {
                            // Identities that are not NTAccount are skipped.
                            continue;
                        }
                       

                        if (currentPrincipal.IsInRole(ntAccount.Value))
                        {
                           
                            if (rule.AccessControlType == AccessControlType.Deny)
                                return false;
                            isInRoleWithAccess = true;
                        }
                    }
                }
            }
            catch (UnauthorizedAccessException)
            {
                // Only access-denied errors become false. Any other exception propagates to the
                // caller.
                return false;
            }
            return isInRoleWithAccess;
        }

        /// <summary>
        /// Maps a column index to its letter, 0 to "A" through 25 to "Z".
        /// </summary>
        private static string[] CreateCellColumnValues()
        {
            return "A,B,C,D,E,F,G,H,I,J,K,L,M,N,O,P,Q,R,S,T,U,V,W,X,Y,Z".Split(',');
        }

        /// <summary>
        /// BuildInternalData fills the runs and unscheduled trips for the day, and only those two
        /// outputs are used. Both are copied into lists before the rows are built.
        /// </summary>
        private static void CreateRunDataForExcel(NSchDay day, DateTime runDate)
        {
            ObservableCollection<SchRun> runList;
            int runCount;
            ObservableCollection<SchTrip> unschTrips;
            Dictionary<int, Customer> customerList;
            string callTakerWorkstationList;
            ((App)Application.Current).BuildInternalData(day, true, out runCount, true, out runList, out unschTrips, out customerList, out callTakerWorkstationList);
            CreateExcel(GenerateRunDictionary(runList.ToList<SchRun>(), unschTrips.ToList<SchTrip>()), runDate);
        }
        /// <summary>
        /// Steps run in order: empty the backup folder, zip the temporary folder into it, empty the
        /// temporary folder, then delete it. Each failure shows a message box, and all but the last
        /// one end the method.
        /// </summary>
        private static void CreateBackupZip()
        {
            // The date is read once, so the zip name and the password always use the same day.
            var now = DateTime.Now.ToString("yyyyMMdd");
            var destinationPath = CreateBackupTempDirectory();            
            var filePath = $"{((App)Application.Current).BackupDirectory}Backup_{now}.zip";
            // Emptying the backup folder first leaves only the new zip there. If a file is locked,
            // nothing is zipped and the workbooks stay in the temporary folder.
            if(!ClearDirectory(((App)Application.Current).BackupDirectory))
            {
                MessageBox.Show($"A file is in use in the directory: {((App)Application.Current).BackupDirectory}","Backup Error",MessageBoxButton.OK,MessageBoxImage.Error);
                return;
            }
            var password = Base64Encode($"{PASSWORD_PREFIX}{now}");
            // On a zip failure the temporary folder is still emptied, so stale workbooks do not
            // end up in the next run's archive.
            if(!ZipIt(destinationPath,filePath,password))
            {
                if (!ClearDirectory(destinationPath))
                {
                    MessageBox.Show($"A file is in use in the directory: {destinationPath}", "Backup Error", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                MessageBox.Show("Unable to create the zip file", "Backup Error", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            // The temporary folder must be empty before RemoveBackupDirectory, because its delete
            // is not recursive.
            if (!ClearDirectory(destinationPath))
            {
                MessageBox.Show($"A file is in use in the directory: {destinationPath}", "Backup Error", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            if(!RemoveBackupDirectory(destinationPath))
            {
                MessageBox.Show($"Unable to remove the temporary path: {destinationPath}", "Backup Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Silently does nothing when no user is signed in. Any exception during the fetch or
        /// workbook steps is swallowed, and then no zip is made for this run.
        /// </summary>
        public static void CreateBackup()
        {            
            if ((((App)System.Windows.Application.Current).User == null))
            {
                return;
            }
            try
            {
                var client = ((App)System.Windows.Application.Current).GetSVServiceClient();
                var logMessage_ignore = string.Empty;
                // This value is used only for the weekday test. Each fetched date is read again
                // from DateTime.Now.
                DateTime now = DateTime.Now;               
                // Every day is requested by its short-date string. Today and tomorrow are always
                // backed up.
                var day = client.GetSchDay(out logMessage_ignore, ((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, DateTime.Now.ToShortDateString(), ((App)Application.Current).ClientId, true);
                CreateRunDataForExcel(day, DateTime.Now);
                day = client.GetSchDay(out logMessage_ignore, ((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, DateTime.Now.AddDays(1).ToShortDateString(), ((App)Application.Current).ClientId, true);
                CreateRunDataForExcel(day, DateTime.Now.AddDays(1));
                // On a Friday, Saturday through Monday are added, four workbooks in all.
                if (now.DayOfWeek == DayOfWeek.Friday)
                {
                    day = client.GetSchDay(out logMessage_ignore, ((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, DateTime.Now.AddDays(2).ToShortDateString(), ((App)Application.Current).ClientId, true);
                    CreateRunDataForExcel(day, DateTime.Now.AddDays(2));
                    day = client.GetSchDay(out logMessage_ignore, ((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, DateTime.Now.AddDays(3).ToShortDateString(), ((App)Application.Current).ClientId, true);
                    CreateRunDataForExcel(day, DateTime.Now.AddDays(3));
                }else if (now.DayOfWeek == DayOfWeek.Saturday)
                {
                    // On a Saturday, Monday is added, so Sunday and Monday are both covered.
                    day = client.GetSchDay(out logMessage_ignore, ((App)Application.Current).WCFToken, ((App)Application.Current).User.SVClientId, DateTime.Now.AddDays(2).ToShortDateString(), ((App)Application.Current).ClientId, true);
                    CreateRunDataForExcel(day, DateTime.Now.AddDays(2));
                }
                // This runs only after every workbook for the selected days has been written into
                // the temporary folder.
                CreateBackupZip();
            }
            catch
            {
            }
        }
    }
}
