/*
 * Keeps a shared, static cache of trip sheet and billing sheet definitions for the current client,
 * loaded from the report service. The static constructor starts an async fetch. Its completion
 * handler replaces the whole list, makes the alphabetically first definition of each context the
 * active one, and raises OnInitialDataLoad. UpdateTripSheetDef copies an edited existing
 * definition into its cached instance before sending the save. When the save completes, a new
 * definition triggers a full reload instead of OnSaveReportDefComplete. Helpers also read and
 * write five settings slots and build default column sets.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Serialization;
using System.Windows;
using CymeVel.Properties;

using SVModel;

namespace CymeVel.Tools
{
    public static class TripSheetColDefTool
    {


        /// <summary>
        /// Raised after every completed fetch, including the reload that follows saving a new
        /// definition, not only the first load.
        /// </summary>
        public static event InitialDataLoad OnInitialDataLoad;
        /// <summary>
        /// Raised only after saving a definition that already had an id; saving a new one raises
        /// OnInitialDataLoad through the reload instead.
        /// </summary>
        public static event SaveReportDefComplete OnSaveReportDefComplete;
        public delegate void InitialDataLoad(object sender);
        public delegate void SaveReportDefComplete(object sender);


        /// <summary>
        /// Set by the load handler, and null when the fetched list holds no definition with the
        /// TripSheet context.
        /// </summary>
        private static TripSheetDef _CurActiveTripSheetDef;
        public static TripSheetDef CurActiveTripSheetDef
        {
            get
            {
               return _CurActiveTripSheetDef;
            }
            set
            {
                _CurActiveTripSheetDef = value;
            }
        }

        /// <summary>
        /// Set by the load handler, and null when no definition has the BillingSheet context.
        /// </summary>
        private static TripSheetDef _CurActiveBillingSheetDef;
        public static TripSheetDef CurActiveBillingSheetDef
        {
            get
            {
                return _CurActiveBillingSheetDef;
            }
            set
            {
                _CurActiveBillingSheetDef = value;
            }
        }

        /// <summary>
        /// Null until the first fetch completes; each load replaces it with a new collection, so
        /// anyone holding the previous collection does not see later loads.
        /// </summary>
        private static ObservableCollection<TripSheetDef> _tripSheetDefList;
        public static ObservableCollection<TripSheetDef> TripSheetDefs
        {
            get
            {
                return _tripSheetDefList;
            }
        }

        /// <summary>
        /// Runs on the first use of any member, so that first use needs Application.Current to be
        /// an App with a User; an exception here leaves the type unusable.
        /// </summary>
        static TripSheetColDefTool()
        {
            GetTripSheetDefs();
        }

        public static void GetTripSheetDefs()
        {
            var proxy = ((App)Application.Current).GetReportServiceClient();
            // The handler is attached before the async call starts, so the completion cannot be
            // missed.
            proxy.GetTripSheetDefsCompleted += getTripSheetDefProxy_GetTripSheetDefsCompleted;
            proxy.GetTripSheetDefsAsync(((App)Application.Current).User.SVClientId);
        }

        static void getTripSheetDefProxy_GetTripSheetDefsCompleted(object sender, ReportService.GetTripSheetDefsCompletedEventArgs e)
        {
            // If the service call failed, reading Result rethrows that error and none of the
            // selection below runs.
            _tripSheetDefList = e.Result;

            // Ordering by Name and taking the first gives a stable default; FirstOrDefault yields
            // null rather than throwing when no definition matches.
            CurActiveBillingSheetDef = _tripSheetDefList.Where(x => x.Context == TripSheetDef.ReportContext.BillingSheet).OrderBy(x => x.Name).FirstOrDefault();

            CurActiveTripSheetDef = _tripSheetDefList.Where(x => x.Context == TripSheetDef.ReportContext.TripSheet).OrderBy(x => x.Name).FirstOrDefault();

            if (OnInitialDataLoad != null)
            {
                OnInitialDataLoad(sender);
            }
        }


        /// <summary>
        /// Takes the highest existing number plus one, e.g. ReportNums 1, 4, 2 give 5; it needs the
        /// list loaded and non-empty, since Max over no values throws.
        /// </summary>
        public static int GetNextReportNum()
        {
            return TripSheetDefs.Select(x => x.ReportNum).Max() + 1;
        }

        /// <summary>
        /// Carries the kind of the latest save request from UpdateTripSheetDef to the save
        /// completion handler; there is a single flag for all requests.
        /// </summary>
        private static bool _wasNewReport;


        public static void UpdateTripSheetDef(TripSheetDef tripSheetDef)
        {
            // An empty id marks a definition that is not yet in the cache, so nothing is copied
            // and the list is reloaded after the save.
            if (!tripSheetDef.TripSheetId.Equals(Guid.Empty))
            {
                _wasNewReport = false;
                // Single throws when no cached definition has this id, or when more than one does.
                var matchedDef = TripSheetDefs.Where(x => x.TripSheetId.Equals(tripSheetDef.TripSheetId)).Single();

                matchedDef.UseMailingAddress = tripSheetDef.UseMailingAddress;
                // Snapshots the incoming columns first, because tripSheetDef may be the cached
                // instance itself; without the snapshot, the reset below would empty the source
                // list before it is copied back.
                var incomingColDefs = tripSheetDef.ColDefList.ToList();
                // A fresh list keeps the cached definition from sharing the caller's column
                // collection.
                matchedDef.ColDefList = new List<TripSheetColumn>();
                matchedDef.Context = tripSheetDef.Context;
                matchedDef.FontSize = tripSheetDef.FontSize;
                matchedDef.Footing = tripSheetDef.Footing;
                matchedDef.Heading = tripSheetDef.Heading;
                matchedDef.IsPortrait = tripSheetDef.IsPortrait;
                matchedDef.Name = tripSheetDef.Name;
                matchedDef.NickName = tripSheetDef.NickName;
                matchedDef.ReportNum = tripSheetDef.ReportNum;
                matchedDef.RowHeight = tripSheetDef.RowHeight;
                matchedDef.TimeFormatString = tripSheetDef.TimeFormatString;
                matchedDef.UseMailingAddress = tripSheetDef.UseMailingAddress;

                foreach (var colDef in incomingColDefs)
                {
                    matchedDef.ColDefList.Add(colDef);
                }
            }
            else
            {
                _wasNewReport = true;
            }

            var proxy = ((App)Application.Current).GetReportServiceClient();
            proxy.SaveTripSheetDefCompleted += saveColDefProxy_SaveTripSheetDefCompleted;
            // Sends the caller's object, not matchedDef; the cache was already updated above,
            // before the server answered.
            proxy.SaveTripSheetDefAsync(((App)Application.Current).User.SVClientId, tripSheetDef);

        }

        

        static void saveColDefProxy_SaveTripSheetDefCompleted(object sender, ReportService.SaveTripSheetDefCompletedEventArgs e)
        {
            // The service's error string is shown for both outcomes; only the caption depends on
            // Result.
            MessageBox.Show(e.errorString, e.Result ? "Success":"Error");
            if (!_wasNewReport)
            {
                if (OnSaveReportDefComplete != null)
                {
                    OnSaveReportDefComplete(sender);
                }
            }
            else
            {
                // Refetches so the new definition shows up in TripSheetDefs, and resets both
                // active definitions.
                GetTripSheetDefs();
            }
        }

        /// <summary>
        /// Maps index 0 to 4 onto the five settings slots and throws ArgumentException for any
        /// other index; an empty slot yields a new blank TripSheetDef, so the result is never null.
        /// </summary>
        private static TripSheetDef ReadTripSheetDefFromStorage(int index)
        {
            TripSheetDef tripSheetDef;

            switch (index)
            {
                case 0:
                    tripSheetDef = Properties.Settings.Default.TripSheetDefA0;
                    break;
                case 1:
                    tripSheetDef = Properties.Settings.Default.TripSheetDefA1;
                    break;
                case 2:
                    tripSheetDef = Properties.Settings.Default.TripSheetDefA2;
                    break;
                case 3:
                    tripSheetDef = Properties.Settings.Default.TripSheetDefA3;
                    break;
                case 4:
                    tripSheetDef = Properties.Settings.Default.TripSheetDefA4;
                    break;
                default:
                    throw new ArgumentException();
            }

            if (tripSheetDef == null)
            {
                tripSheetDef = new TripSheetDef();
            }

            return tripSheetDef;
        }

        /// <summary>
        /// Uses the same index-to-slot mapping as ReadTripSheetDefFromStorage and persists the
        /// settings at once, so each write reaches disk.
        /// </summary>
        private static void WriteTripSheetDefToStorage(int index, TripSheetDef tripSheetDef)
        {
            switch (index)
            {
                case 0:
                    Properties.Settings.Default.TripSheetDefA0 = tripSheetDef;
                    break;
                case 1:
                    Properties.Settings.Default.TripSheetDefA1 = tripSheetDef;
                    break;
                case 2:
                    Properties.Settings.Default.TripSheetDefA2 = tripSheetDef;
                    break;
                case 3:
                    Properties.Settings.Default.TripSheetDefA3 = tripSheetDef;
                    break;
                case 4:
                    Properties.Settings.Default.TripSheetDefA4 = tripSheetDef;
                    break;
                default:
                    throw new ArgumentException();
            }

            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Builds the eleven default trip sheet columns from parallel arrays read at the same
        /// index. The loop is bounded by the width array, so every array must keep the same length.
        /// For example, index 4 becomes column 5, "Pickup Address", 120 wide, showing the
        /// PickupAddress field.
        /// </summary>
        public static ObservableCollection<TripSheetColumn> GetDefaultTripSheetColDefs()
        {

           
            var tripSheetColDefList = new ObservableCollection<TripSheetColumn>();
            var defautColWidths = new double[] { 75, 70, 50, 70, 120, 70, 70, 120, 70, 100, 100 };
            var fieldTypes = new TripSheetColumn.FieldType[] { TripSheetColumn.FieldType.Name, TripSheetColumn.FieldType.BlankSpace, TripSheetColumn.FieldType.Miles, TripSheetColumn.FieldType.ScheduledTime,TripSheetColumn.FieldType.PickupAddress,
                                                                TripSheetColumn.FieldType.ActualTime,TripSheetColumn.FieldType.DepartTime,TripSheetColumn.FieldType.DestinationAddress,TripSheetColumn.FieldType.ArrivalTime,TripSheetColumn.FieldType.RegistrationNum,TripSheetColumn.FieldType.SignatureBlock };
            var headers = new string[] { "Passenger", "Space", "Miles", "Sch Pickup", "Pickup Address", "Actual Pickup Time", "Departure Time", "Dropoff Address", "Dest Arrival", "Authorization / Passenger Id / Cost", "Passenger / Facility Signature" };
            // Only the final signature column has a subheader; the rest are empty strings.
            var subHeaders = new string[] { "", "", "", "", "", "", "", "", "", "", "Driver and Passenger confirm by initialing that passenger was properly secured" };

            for (int index = 0; index < defautColWidths.Length; index++)
            {
                // Each column gets a new Guid, so two calls never produce matching column ids.
                tripSheetColDefList.Add(
                     new TripSheetColumn()
                     {
                         ColumnNumber = index + 1,
                         ColWidth = defautColWidths[index],
                         Header = headers[index],
                         SubHeader = subHeaders[index],
                         PrimaryFieldType = fieldTypes[index],
                         AdditionalFieldType = null,
                         CanNullAddFieldVisibility = false,
                         TripSheeColId = Guid.NewGuid()
                     }
                     );

            }

            return tripSheetColDefList;
        }

        /// <summary>
        /// Same construction as the trip sheet defaults but returns a plain List; for example,
        /// index 8 becomes column 9, "$ Rate", 75 wide, showing BillingRate.
        /// </summary>
        public static List<TripSheetColumn> GetDefaultBillingSheetColDefs()
        {
            var billingSheetColDefList = new List<TripSheetColumn>();
            var defautColWidths = new double[] { 75, 75, 120, 120, 75, 75, 75, 75, 75, 75, 100 };
            var fieldTypes = new TripSheetColumn.FieldType[] { TripSheetColumn.FieldType.TripDate, TripSheetColumn.FieldType.RunName, TripSheetColumn.FieldType.PickupAddress, TripSheetColumn.FieldType.DestinationAddress,
                                                                TripSheetColumn.FieldType.NumOfSpaces,TripSheetColumn.FieldType.Miles,TripSheetColumn.FieldType.BillingChargeName,
                                                                TripSheetColumn.FieldType.BillingQuantity, TripSheetColumn.FieldType.BillingRate, TripSheetColumn.FieldType.BillingExtAmount, TripSheetColumn.FieldType.RegistrationNum };
            var headers = new string[] { "Date", "Run", "Pickup Address", "Dropoff Address", "Num Spaces", "Miles", "Charge Name", "Quantity", "$ Rate", "$ Ext Amount", "Authorization / Passenger Id" };
            // Every billing subheader is empty, but the array still needs eleven entries to match
            // the loop bound.
            var subHeaders = new string[] { "", "", "", "", "", "", "", "", "", "", "" };

            for (int index = 0; index < defautColWidths.Length; index++)
            {
                billingSheetColDefList.Add(
                     new TripSheetColumn()
                     {
                         ColumnNumber = index + 1,
                         ColWidth = defautColWidths[index],
                         Header = headers[index],
                         SubHeader = subHeaders[index],
                         PrimaryFieldType = fieldTypes[index],
                         AdditionalFieldType = null,
                         TripSheeColId = Guid.NewGuid(),
                         CanNullAddFieldVisibility = false
                     }
                     );

            }

            return billingSheetColDefList;
        }
    }
}
