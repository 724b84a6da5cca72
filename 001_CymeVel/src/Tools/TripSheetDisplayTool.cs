/*
 * Builds trip-sheet column layouts, shows trips in a WPF DataGrid with those columns, and writes
 * the same trips to a CSV file. A layout either arrives as a TripSheetDef or is built from a fixed
 * style by GetStandardTripSheetDef; the style overloads only turn the style into a definition and
 * hand it on. ConfigureDataGrid turns each field type into a binding path through MapTripBinding
 * and a converter, while ExcelExportDataGrid turns each field type into text through
 * GetFieldValue. The grid and the file therefore read trip data through two separate switches, and
 * a field type added to only one of them yields nothing on the other side. The export takes its
 * rows from the grid's ItemsSource, so that must already hold the trips, but it takes its columns
 * from the definition, not from the grid.
 */
using CymeVel.Model;
using CymeVel.Utils;
using Microsoft.Win32;
using SVModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using static CymeVel.Tools.UtilTool;

namespace CymeVel.Tools
{
    /// <summary>
    /// Static helpers with no fields of their own. The only outside state they read is the running
    /// App (its User.HideChargeInfo flag and FundingSourceDict) and the mileage precision from
    /// UtilTool. They touch a DataGrid and open dialogs and message boxes, so they are called on
    /// the WPF UI thread.
    /// </summary>
    class TripSheetDisplayTool
    {
        /// <summary>
        /// Rebuilds the grid's columns from a definition. It keeps whatever column sits at index 0,
        /// drops every later one, then appends one text column per used definition entry in
        /// ColumnNumber order. Calling it again with another definition replaces the earlier set,
        /// so switching layouts needs no separate clear step. Entries of type NotUsedForToday get
        /// no grid column at all, while the CSV export keeps them as empty fields, so grid and file
        /// can differ in column count.
        /// </summary>
        internal static void ConfigureDataGrid(DataGrid dataGridExportCustom, TripSheetDef tripSheetDef)
        {
            // Removing from the last index down keeps every index still to be visited valid, and
            // the bound i > 0 leaves index 0 in place. With 5 columns, indices 4, 3, 2 and 1 are
            // removed and one column remains; with 0 or 1 column the loop body never runs.
            for (int i = dataGridExportCustom.Columns.Count - 1; i > 0; i--)
            {
                dataGridExportCustom.Columns.RemoveAt(i);
            }

            // Enumerable.OrderBy is a stable sort, so entries with equal ColumnNumber keep their
            // list order; ToList takes a snapshot before any column is added. NotUsedForToday
            // entries are filtered out here, after ordering, so the remaining columns close up
            // without gaps.
            foreach (TripSheetColumn colDef in tripSheetDef.ColDefList
                .OrderBy(x => x.ColumnNumber)
                .Where(x => x.PrimaryFieldType != TripSheetColumn.FieldType.NotUsedForToday)
                .ToList())
            {
                // TryGetValue sets this to null when the field type has no entry in the
                // dictionary. A Binding with a null Converter shows the raw value through WPF's
                // default conversion to text.
                IValueConverter converter;
                // TypeResolver.Create() is called once per column; only its
                // FieldTypeConverterDictionary is used, keyed by the column's field type.
                TypeResolver.Create().FieldTypeConverterDictionary.TryGetValue(colDef.PrimaryFieldType, out converter);
                // The binding path is resolved against each row item, so the items in the grid
                // must have the properties named by MapTripBinding. Header text comes straight
                // from the definition, and the foreground is fixed to black for every generated
                // column.
                dataGridExportCustom.Columns.Add(new DataGridTextColumn
                {
                    Foreground = new SolidColorBrush(Colors.Black),
                    Header = colDef.Header,
                    Binding = new Binding(MapTripBinding(colDef.PrimaryFieldType))
                    {
                        Converter = converter
                    }
                });
            }
        }

        /// <summary>
        /// Translates a field type into a WPF property path resolved against each row item. Dotted
        /// paths walk nested objects, so "DropoffEvent.EventLocation.AddressSummary" reads
        /// DropoffEvent, then its EventLocation, then AddressSummary. WPF shows an empty cell
        /// rather than throwing when a link in such a chain is null, whereas GetFieldValue
        /// dereferences most of the same chains directly. Paths are checked only at run time: a
        /// misspelled name produces a binding error in the debug trace output and an empty cell,
        /// not a compile error.
        /// </summary>
        private static string MapTripBinding(TripSheetColumn.FieldType fieldType)
        {
            // Starts empty, so any field type without a case below returns an empty path.
            string path = string.Empty;
            switch (fieldType)
            {
                case SVModel.TripSheetColumn.FieldType.AuthorizationNumber:
                    {
                        path = "AuthorizationNumber";
                        break;
                    }
                // The grid binds the raw TripCharge. The export instead prefixes "  $", rounds to
                // two places and blanks the value when HideChargeInfo is set; none of that happens
                // in the path, so any such handling in the grid can only come from the converter
                // chosen in ConfigureDataGrid.
                case SVModel.TripSheetColumn.FieldType.ChargeToBill:
                    {
                        path = "TripCharge";
                        break;
                    }
                // Binds the raw AmountPaid; the HideChargeInfo check and the "  $" prefix exist
                // only on the export side.
                case SVModel.TripSheetColumn.FieldType.AmountPaid:
                    {
                        path = "AmountPaid";
                        break;
                    }
                // The grid reads DriverStrokesXAML, while the export for the same field type
                // writes DriverSignatureStrokes, so cell and CSV field come from different
                // properties.
                case SVModel.TripSheetColumn.FieldType.DropoffCreSignature:
                    {
                        path = "DropoffEvent.DriverStrokesXAML";
                        break;
                    }
                // Same split as the dropoff case: DriverStrokesXAML here, DriverSignatureStrokes
                // in GetFieldValue.
                case SVModel.TripSheetColumn.FieldType.PickupCreSignature:
                    {
                        path = "PickupEvent.DriverStrokesXAML";
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.DropoffEventLocAddress:
                    {
                        path = "DropoffEvent.EventLocation.AddressSummary";
                        break;
                    }
                // The export shows "NS" for a dry-run trip in this column; the bound path shows
                // the ArriveDateTime as stored.
                case SVModel.TripSheetColumn.FieldType.DropoffArriveTime:
                    {
                        path = "DropoffEvent.ArriveDateTime";
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.DropoffPerformTime:
                    {
                        path = "DropoffEvent.PerformDateTime";
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.DropoffProposedTime:
                    {
                        path = "DropoffEvent.NoLaterThan";
                        break;
                    }
                // Both mileage types read ImportedDistance. The export falls back to
                // EstimatedDistance when ImportedDistance is 0 or less, which this path does not
                // do, so a trip with no imported distance can show an empty or zero cell while its
                // CSV field holds the estimate.
                case SVModel.TripSheetColumn.FieldType.Mileage:
                case SVModel.TripSheetColumn.FieldType.ActualMileage:
                    {
                        path = "ImportedDistance";
                        break;
                    }
                // Binds the pickup reading only. The export for Odometer joins pickup and dropoff
                // readings, for example "1200 - 1225".
                case SVModel.TripSheetColumn.FieldType.Odometer:
                    {
                        path = "PickupEvent.Odometer";
                        break;
                    }
                // The grid binds SignatureStrokes directly; the export writes the strokes only
                // when SignatureImage is set.
                case SVModel.TripSheetColumn.FieldType.DropoffSignature:
                    {
                        path = "DropoffEvent.SignatureStrokes";
                        break;
                    }
                // NameSummary is read from TripCustomer; a null TripCustomer leaves the cell empty
                // here but throws in the export.
                case SVModel.TripSheetColumn.FieldType.PassengerName:
                    {
                        path = "TripCustomer.NameSummary";
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.ClientCode:
                    {
                        path = "TripCustomer.ClientCode";
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.PickupSignature:
                    {
                        path = "PickupEvent.SignatureStrokes";
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.PickupPerformTime:
                    {
                        path = "PickupEvent.PerformDateTime";
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.PickupEventLocAddress:
                    {
                        path = "PickupEvent.EventLocation.AddressSummary";
                        break;
                    }
                // PickupArriveTimeActual reads the recorded ArriveDateTime, while PickupArriveTime
                // below reads the requested ReqTime. Every fixed style in GetStandardTripSheetDef
                // uses the Actual type for its pickup-time column.
                case SVModel.TripSheetColumn.FieldType.PickupArriveTimeActual:
                    {
                        path = "PickupEvent.ArriveDateTime";
                        break;
                    }
                // Despite the name this is the requested time (ReqTime), the same property AMorPM
                // binds to.
                case SVModel.TripSheetColumn.FieldType.PickupArriveTime:
                    {
                        path = "PickupEvent.ReqTime";
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.SpaceType:
                    {
                        path = "PickupEvent.SpaceType";
                        break;
                    }
                // Binds the whole ServiceDate value; the export formats it as "MM/dd/yy", so the
                // grid's text depends on the converter or the default date conversion.
                case SVModel.TripSheetColumn.FieldType.ServiceDate:
                    {
                        path = "ServiceDate";
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.FundSourceName:
                    {
                        path = "FundingSource.Name";
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.PickupEventComment:
                    {
                        path = "PickupEvent.Comment";
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.DropoffEventComment:
                    {
                        path = "DropoffEvent.Comment";
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.PickupEventPhone:
                    {
                        path = "PickupEvent.Phone";
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.DropoffEventPhone:
                    {
                        path = "DropoffEvent.Phone";
                        break;
                    }
                // ConfigureDataGrid filters NotUsedForToday out before calling this method, so
                // this case is not reached from there.
                case SVModel.TripSheetColumn.FieldType.NotUsedForToday:
                    {
                        path = string.Empty;
                        break;
                    }
                // Binds the full ReqTime; reducing it to "AM", "PM" or "N/A" is done only in
                // GetFieldValue.
                case SVModel.TripSheetColumn.FieldType.AMorPM:
                    {
                        path = "PickupEvent.ReqTime";
                        break;
                    }
                // Same path as the Odometer case, which also binds only the pickup reading.
                case SVModel.TripSheetColumn.FieldType.PickupEventOdometer:
                    {
                        path = "PickupEvent.Odometer";
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.DropoffEventOdometer:
                    {
                        path = "DropoffEvent.Odometer";
                        break;
                    }
                // Other and Other1 bind different properties, while Caller and Caller1 below both
                // bind Caller.
                case SVModel.TripSheetColumn.FieldType.Other:
                    {
                        path = "Other";
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.Caller:
                    {
                        path = "Caller";
                        break;
                    }
                // A null TripRun makes this binding yield no value. In the export a null TripRun
                // gives an empty value.
                case SVModel.TripSheetColumn.FieldType.PerformedByVehicleLicense:
                    {
                        path = "TripRun.VehicleLPNum";
                        break;
                    }
                // DriverDLNumber, RunName, DriverNameSummary and PerformedByVehicleName are read
                // from the trip itself, not through TripRun.
                case SVModel.TripSheetColumn.FieldType.DriverDLNumber:
                    {
                        path = "DriverDLNumber";
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.WillCallTime:
                    {
                        path = "WillCallTime";
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.ServiceId:
                    {
                        path = "PickupEvent.ServiceId";
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.DropoffGPSArriveTime:
                    {
                        path = "DropoffEvent.GPSArriveTime";
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.PickupGPSArriveTime:
                    {
                        path = "PickupEvent.GPSArriveTime";
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.AdditionalPassengers:
                    {
                        path = "TotalAdditionalPassengers";
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.RunName:
                    {
                        path = "RunName";
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.PerformedByDriverName:
                    {
                        path = "DriverNameSummary";
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.PerformedByVehicleName:
                    {
                        path = "PerformedByVehicleName";
                        break;
                    }
                // A null TripRun leaves this cell empty; the export also writes an empty field in
                // that case.
                case SVModel.TripSheetColumn.FieldType.PerformedByVehicleCapacityType:
                    {
                        path = "TripRun.CapacityType";
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.IsDryRun:
                    {
                        path = "IsDryRun";
                        break;
                    }
                // The grid binds TripRun.TotalOdometer, but the export computes OdometerEnd minus
                // OdometerBegin itself and never reads TotalOdometer.
                case SVModel.TripSheetColumn.FieldType.TotalOdometer:
                    {
                        path = "TripRun.TotalOdometer";
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.ActualOdometerBegin:
                    {
                        path = "TripRun.OdometerBegin";
                        break;
                    }
                // OdometerBegin and OdometerEnd come from TripRun, while PickupEventOdometer and
                // DropoffEventOdometer come from the individual events.
                case SVModel.TripSheetColumn.FieldType.ActualOdometerEnd:
                    {
                        path = "TripRun.OdometerEnd";
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.PerformedByVehicleVIN:
                    {
                        path = "PerformedByVehicleVIN";
                        break;
                    }
                // The export writes these coordinates with six decimals ("f6"); the grid shows
                // them as bound.
                case SVModel.TripSheetColumn.FieldType.PickupPerformedLat:
                    {
                        path = "PickupEvent.PerformLat";
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.PickupPerformedLon:
                    {
                        path = "PickupEvent.PerformLon";
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.DropoffArriveLat:
                    {
                        path = "DropoffEvent.ArriveLat";
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.DropoffArriveLon:
                    {
                        path = "DropoffEvent.ArriveLon";
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.TheTripType:
                    {
                        path = "TheTripType";
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.PickupEventName:
                    {
                        path = "PickupEvent.EventName";
                        break;
                    }
                // The export calls Alert.ToString(); the grid shows Alert through the converter or
                // the default conversion.
                case SVModel.TripSheetColumn.FieldType.TripCustomerAlert:
                    {
                        path = "TripCustomer.Alert";
                        break;
                    }
                // Binds a FundingSourceName property on the customer, while the export looks the
                // name up in App.FundingSourceDict by FundingSourceId, so the two can disagree.
                case SVModel.TripSheetColumn.FieldType.TripCustomerFundSourceName:
                    {
                        path = "TripCustomer.FundingSourceName";
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.TripCustomerResidenceAddress:
                    {
                        path = "TripCustomer.AddressSummary";
                        break;
                    }
                // The export blanks a date equal to its fixed earliestDate value; the grid shows
                // whatever DateOfBirth holds.
                case SVModel.TripSheetColumn.FieldType.TripCustomerDateofBirth:
                    {
                        path = "TripCustomer.DateOfBirth";
                        break;
                    }
                // Binds the boolean; the export turns it into "M" or "F".
                case SVModel.TripSheetColumn.FieldType.TripCustomerMaleSex:
                    {
                        path = "TripCustomer.IsMale";
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.TripCustomerHomeAddress:
                    {
                        path = "TripCustomer.MailingAddress";
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.TripCustomerMedicalDx:
                    {
                        path = "TripCustomer.ICD9Codes";
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.TripCustomerClientDefined1:
                    {
                        path = "TripCustomer.ClientDefined1";
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.TripCustomerClientDefined2:
                    {
                        path = "TripCustomer.ClientDefined2";
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.TripCustomerClientDefined3:
                    {
                        path = "TripCustomer.ClientDefined3";
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.TripCustomerClientDefined4:
                    {
                        path = "TripCustomer.ClientDefined4";
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.TripCustomerLanguageCode:
                    {
                        path = "TripCustomer.LanguageCode";
                        break;
                    }
                // Day is the day of the month, 1 to 31, taken from ServiceDate.
                case SVModel.TripSheetColumn.FieldType.ServiceDateDay:
                    {
                        path = "ServiceDate.Day";
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.NotificationStatus:
                    {
                        path = "NotificationStatus";
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.Other1:
                    {
                        path = "Other1";
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.Caller1:
                    {
                        path = "Caller";
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.DropoffEventName:
                    {
                        path = "DropoffEvent.EventName";
                        break;
                    }
                // The export derives this from FromDate and ToDate rather than reading a property,
                // so the bound IsCalendarTrip and the CSV field come from different sources.
                case SVModel.TripSheetColumn.FieldType.IsCalendarTrip:
                    {
                        path = "IsCalendarTrip";
                        break;
                    }
                // The export counts both IsWillCall and WasWillCall states as true; the bound
                // IsWillCall property is read as it stands.
                case SVModel.TripSheetColumn.FieldType.IsWillCall:
                    {
                        path = "IsWillCall";
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.IsCanceled:
                    {
                        path = "IsCanceled";
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.PickupEventLocationName:
                    {
                        path = "PickupEvent.EventLocation.LocationName";
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.PickupEventLocation:
                    {
                        path = "PickupEvent.EventLocation.Address";
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.PickupEventAddress:
                    {
                        path = "PickupEvent.EventLocation.Address1";
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.PickupEventCity:
                    {
                        path = "PickupEvent.EventLocation.City";
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.PickupEventState:
                    {
                        path = "PickupEvent.EventLocation.State";
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.PickupEventZip:
                    {
                        path = "PickupEvent.EventLocation.Zip";
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.DropoffEventLocationName:
                    {
                        path = "DropoffEvent.EventLocation.LocationName";
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.DropoffEventLocation:
                    {
                        path = "DropoffEvent.EventLocation.Address";
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.DropoffEventAddress:
                    {
                        path = "DropoffEvent.EventLocation.Address1";
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.DropoffEventCity:
                    {
                        path = "DropoffEvent.EventLocation.City";
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.DropoffEventState:
                    {
                        path = "DropoffEvent.EventLocation.State";
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.DropoffEventZip:
                    {
                        path = "DropoffEvent.EventLocation.Zip";
                        break;
                    }
                // The receivable types read the payee-side fields (PayeeFundingSource,
                // PayeeTripCharge) and the trip's own CreDateTime.
                case SVModel.TripSheetColumn.FieldType.ReceivableFundSourceName:
                    {
                        path = "PayeeFundingSource.Name";
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.ReceivableAmt:
                    {
                        path = "PayeeTripCharge";
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.ReceivableCreDateTime:
                    {
                        path = "CreDateTime";
                        break;
                    }
                // The grid binds "UMPI" while the export for the same type writes DriverUMPI.
                case SVModel.TripSheetColumn.FieldType.MedicaidNumber:
                    {
                        path = "UMPI";
                        break;
                    }
            }
            // Returns the empty initial value for any field type not handled above.
            return path;
        }

        /// <summary>
        /// Writes every trip in the grid's ItemsSource as one CSV row, preceded by a header row,
        /// with one field per definition entry in ColumnNumber order. Unlike ConfigureDataGrid it
        /// keeps NotUsedForToday entries, so the Virginia style writes 13 fields per row while its
        /// grid gets 11 generated columns. Cell text comes from GetFieldValue on each trip, not
        /// from the grid's cells, so converters, hidden columns and the grid's sorting have no
        /// effect on the file. Any exception from building a row leaves the method before the save
        /// dialog opens, so nothing is written.
        /// </summary>
        internal static void ExcelExportDataGrid(DataGrid dataGridExportCustom, TripSheetDef tripSheetDef)
        {
            var headerList = new List<string>();
            string csvContent = string.Empty;

            // Headers use the same OrderBy(ColumnNumber) as the rows below, so header n always
            // sits above field n. Each header goes through FormatCSVField, the same escaping used
            // for the cells.
            foreach (TripSheetColumn colDef in tripSheetDef.ColDefList.OrderBy(x => x.ColumnNumber).ToList())
            {
                headerList.Add(SchTrip.FormatCSVField(colDef.Header));
            }

            // Header
            {
                StringBuilder headerBuilder = new StringBuilder();
                // Fields are joined with commas and ended with CRLF: headers A, B and C give
                // "A,B,C\r\n". An empty column list yields just "\r\n".
                headerBuilder.Append(string.Join(",", headerList.ToArray())).Append("\r\n");
                csvContent += headerBuilder.ToString();
            }

            // The cast requires ItemsSource to be an ObservableCollection<SchTrip>; any other
            // collection type throws InvalidCastException, and a null ItemsSource makes the
            // foreach throw NullReferenceException. Iterating the source collection gives its own
            // order, not the order the grid shows after a user sort. An empty collection produces
            // a file with the header row only.
            foreach (SchTrip trip in (ObservableCollection<SchTrip>)dataGridExportCustom.ItemsSource)
            {
                List<string> rowList = new List<string>();
                // The definition is ordered again for each trip, giving the same order as the
                // header loop as long as ColDefList does not change during the export.
                foreach (TripSheetColumn colDef in tripSheetDef.ColDefList.OrderBy(x => x.ColumnNumber).ToList())
                {
                    // GetFieldValue returns an empty string for NotUsedForToday and other
                    // unhandled types, so each row keeps the same field count as the header. A
                    // trip missing an object that a column dereferences throws here and stops the
                    // whole export.
                    rowList.Add(SchTrip.FormatCSVField(GetFieldValue(trip, colDef.PrimaryFieldType)));
                }

                // Add row
                {
                    StringBuilder rowBuilder = new StringBuilder();
                    rowBuilder.Append(string.Join(",", rowList.ToArray())).Append("\r\n");
                    csvContent += rowBuilder.ToString();
                }
            }
            // The dialog opens only after the complete text is built, so cancelling it discards
            // the work but leaves no partial file.
            SaveCSVFile(csvContent);
        }

        /// <summary>
        /// Asks the user for a file name, writes the text and reports the result in a message box.
        /// Cancelling the dialog writes nothing and shows no message.
        /// </summary>
        static void SaveCSVFile(string fileContents)
        {
            // DefaultExt appends ".csv" when the user types a name without an extension, and
            // FilterIndex is 1-based, so the CSV filter is preselected.
            SaveFileDialog dlg = new SaveFileDialog
            {
                DefaultExt = "csv",
                Filter = "CSV Files (*.csv)|*.csv|All files (*.*)|*.*",
                FilterIndex = 1
            };
            // ShowDialog returns bool?; comparing with true treats both false (cancel) and null as
            // no file chosen.
            if (dlg.ShowDialog() == true)
            {
                bool isSuccess = false;
                try
                {
                    // OpenFile opens the chosen file for writing, creating it or replacing an
                    // existing file's contents. The StreamWriter built on the stream uses its
                    // default UTF-8 encoding without a byte order mark.
                    using (var stream = dlg.OpenFile())
                    {
                        using (var writer = new System.IO.StreamWriter(stream))
                        {
                            writer.Write(fileContents);
                            writer.Close();
                        }
                        stream.Close();
                        // Set only after the writer and stream are closed, that is after the text
                        // has been flushed, so the success message appears only when the whole
                        // write finished.
                        isSuccess = true;
                    }
                }
                catch (Exception ex)
                {
                    // Any failure while opening or writing, such as a file held open by another
                    // program, shows only the exception message, and because isSuccess stays false
                    // no success message follows.
                    _ = MessageBox.Show(ex.Message);
                }

                if (isSuccess)
                {
                    // SafeFileName holds just the file name without its folder, so the message
                    // does not show where the file was saved.
                    _ = MessageBox.Show("File '" + dlg.SafeFileName + "' created.", "Excel Export", MessageBoxButton.OK);
                }
            }
        }

        /// <summary>
        /// Returns the CSV text for one field of a trip. Types without a case, such as
        /// NotUsedForToday, return an empty string. Several cases dereference PickupEvent,
        /// DropoffEvent, EventLocation or TripCustomer without a null check, so those
        /// objects must be present for any column that uses them.
        /// </summary>
        private static string GetFieldValue(SchTrip trip, TripSheetColumn.FieldType fieldType)
        {
            // Stays empty for field types without a case, which is how NotUsedForToday columns
            // become empty CSV fields.
            string retVal = string.Empty;
            // Read on every call, although only the mileage case uses it as the numeric format for
            // ImportedDistance.
            string precision = GetMileagePrecisionToString();

            switch (fieldType)
            {
                case SVModel.TripSheetColumn.FieldType.AuthorizationNumber:
                    {
                        // A null or empty AuthorizationNumber falls back to
                        // TripCustomer.PolicyNumber: an empty number with policy "P1" gives "P1".
                        // TripCustomer is read only on that fallback path.
                        retVal = !string.IsNullOrEmpty(trip.AuthorizationNumber) ? trip.AuthorizationNumber : trip.TripCustomer.PolicyNumber;
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.ChargeToBill:
                    {
                        // A null charge or a user with HideChargeInfo set gives an empty field.
                        // Otherwise Decimal.Round's default rounds halves to even: 12.345 gives "
                        // $12.34" and 12.355 gives "  $12.36". Round never adds decimals, so 10.5
                        // gives "  $10.5". The decimal separator follows the current culture, and
                        // the two leading spaces are part of the text handed to FormatCSVField.
                        retVal = trip.TripCharge == null || (Application.Current as App).User.HideChargeInfo ? string.Empty : "  $" + Decimal.Round(trip.TripCharge.Value, 2).ToString();
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.AmountPaid:
                    {
                        // Same null, HideChargeInfo and rounding rules as ChargeToBill, applied to
                        // AmountPaid.
                        retVal = trip.AmountPaid == null || (Application.Current as App).User.HideChargeInfo ? string.Empty : "  $" + Decimal.Round(trip.AmountPaid.Value, 2).ToString();
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.TheTripType:
                    {
                        // The trip type is blanked by the same HideChargeInfo flag that hides the
                        // charge fields.
                        retVal = string.IsNullOrEmpty(trip.TheTripType.ToString()) || (Application.Current as App).User.HideChargeInfo ? string.Empty : trip.TheTripType.ToString();
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.PickupEventName:
                    {
                        retVal = trip.PickupEvent.EventName;
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.DropoffEventName:
                    {
                        retVal = trip.DropoffEvent.EventName;
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.DropoffCreSignature:
                    {
                        // Writes DriverSignatureStrokes, while the grid binds DriverStrokesXAML
                        // for the same field type.
                        retVal = trip.DropoffEvent.DriverSignatureStrokes;
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.PickupCreSignature:
                    {
                        retVal = trip.PickupEvent.DriverSignatureStrokes;
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.DropoffEventLocAddress:
                    {
                        retVal = trip.DropoffEvent.EventLocation.AddressSummary;
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.DropoffArriveTime:
                    {
                        // The dry-run test comes first, so a dry-run trip gives "NS" even when an
                        // arrival time was recorded. Otherwise a null time gives an empty field
                        // and a value uses DateTime's default culture-dependent format with date
                        // and time.
                        retVal = !trip.IsDryRun ? trip.DropoffEvent.ArriveDateTime == null ? string.Empty : trip.DropoffEvent.ArriveDateTime.Value.ToString() : "NS";
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.DropoffPerformTime:
                    {
                        // Same "NS" rule for dry runs; the pickup time cases further down have no
                        // such check.
                        retVal = !trip.IsDryRun ? trip.DropoffEvent.PerformDateTime == null ? string.Empty : trip.DropoffEvent.PerformDateTime.Value.ToString() : "NS";
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.DropoffProposedTime:
                    {
                        // No dry-run check here, so a proposed dropoff time is written even for a
                        // dry-run trip.
                        retVal = trip.DropoffEvent.NoLaterThan == null ? string.Empty : trip.DropoffEvent.NoLaterThan.Value.ToString();
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.ActualMileage:
                case SVModel.TripSheetColumn.FieldType.Mileage:
                    {
                        // ImportedDistance above 0 is written with the configured precision; 0 or
                        // a negative value falls back to EstimatedDistance with one decimal, so an
                        // estimate of 12.36 gives "12.4".
                        retVal = trip.ImportedDistance > 0 ? trip.ImportedDistance.ToString(precision) : trip.EstimatedDistance.ToString("f1");
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.Odometer:
                    {
                        // Both readings set gives "1200 - 1225"; pickup only gives "1200"; dropoff
                        // only gives " - 1225"; neither gives an empty field.
                        retVal = (trip.PickupEvent.Odometer == null ? string.Empty : trip.PickupEvent.Odometer.Value.ToString()) + (trip.DropoffEvent.Odometer == null ? string.Empty : " - " + trip.DropoffEvent.Odometer.Value.ToString());
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.DropoffSignature:
                    {
                        // SignatureStrokes are written only when SignatureImage is set; without an
                        // image the field stays empty even if strokes exist.
                        if (trip.DropoffEvent.SignatureImage != null)
                        {
                            retVal = trip.DropoffEvent.SignatureStrokes;
                        }

                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.PassengerName:
                    {
                        retVal = trip.TripCustomer.NameSummary;
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.ClientCode:
                    {
                        retVal = trip.TripCustomer.ClientCode;
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.PickupSignature:
                    {
                        // Same rule as DropoffSignature: strokes are written only when the pickup
                        // event has a SignatureImage.
                        if (trip.PickupEvent.SignatureImage != null)
                        {
                            retVal = trip.PickupEvent.SignatureStrokes;
                        }

                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.PickupPerformTime:
                    {
                        retVal = trip.PickupEvent.PerformDateTime == null ? string.Empty : trip.PickupEvent.PerformDateTime.Value.ToString();
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.PickupEventLocAddress:
                    {
                        retVal = trip.PickupEvent.EventLocation.AddressSummary;
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.PickupArriveTimeActual:
                    {
                        // Recorded pickup arrival; unlike the dropoff times it is written even for
                        // a dry-run trip.
                        retVal = trip.PickupEvent.ArriveDateTime == null ? string.Empty : trip.PickupEvent.ArriveDateTime.Value.ToString();
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.PickupArriveTime:
                    {
                        // The requested time, not the recorded arrival; null gives an empty field.
                        retVal = trip.PickupEvent.ReqTime == null ? string.Empty : trip.PickupEvent.ReqTime.Value.ToString();
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.SpaceType:
                    {
                        retVal = trip.PickupEvent.SpaceType == null ? string.Empty : trip.PickupEvent.SpaceType;
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.ServiceDate:
                    {
                        // Two-digit month, day and year; in a custom format "/" is replaced by the
                        // current culture's date separator, so the text can differ between
                        // machines.
                        retVal = trip.ServiceDate.ToString("MM/dd/yy");
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.FundSourceName:
                    {
                        // A null FundingSource gives an empty field; a non-null source with a null
                        // Name passes that null on.
                        retVal = trip.FundingSource == null ? string.Empty : trip.FundingSource.Name;
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.PickupEventComment:
                    {
                        retVal = trip.PickupEvent.Comment;
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.DropoffEventComment:
                    {
                        retVal = trip.DropoffEvent.Comment;
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.PickupEventPhone:
                    {
                        retVal = trip.PickupEvent.Phone;
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.DropoffEventPhone:
                    {
                        retVal = trip.DropoffEvent.Phone;
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.AMorPM:
                    {
                        // A null ReqTime gives "N/A" rather than the empty field other time cases
                        // use. Hours 0 to 11 give "AM" and 12 to 23 give "PM", so 11:59 is "AM"
                        // and 12:00 is "PM".
                        retVal = trip.PickupEvent.ReqTime == null ? "N/A" : trip.PickupEvent.ReqTime.Value.Hour < 12 ? "AM" :
                                        trip.PickupEvent.ReqTime.Value.Hour >= 12 ? "PM" : string.Empty;
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.PickupEventOdometer:
                    {
                        retVal = trip.PickupEvent.Odometer == null ? string.Empty : trip.PickupEvent.Odometer.Value.ToString();
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.DropoffEventOdometer:
                    {
                        retVal = trip.DropoffEvent.Odometer == null ? string.Empty : trip.DropoffEvent.Odometer.Value.ToString();
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.Other:
                    {
                        // Null and empty are both written as an empty string.
                        retVal = string.IsNullOrEmpty(trip.Other) ? string.Empty : trip.Other;
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.Caller:
                    {
                        retVal = string.IsNullOrEmpty(trip.Caller) ? string.Empty : trip.Caller;
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.PerformedByVehicleLicense:
                    {
                        if (trip.TripRun == null)
                        {
                            retVal = string.Empty;
                        }
                        else
                        {
                            // A null TripRun gives an empty value, as for the other TripRun fields.
                            retVal = string.IsNullOrEmpty(trip.TripRun.VehicleLPNum) ? string.Empty : trip.TripRun.VehicleLPNum;
                        }

                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.DriverDLNumber:
                    {
                        retVal = string.IsNullOrEmpty(trip.DriverDLNumber) ? string.Empty : trip.DriverDLNumber;
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.WillCallTime:
                    {
                        // A null WillCallTime gives an empty field; otherwise the default
                        // date-and-time text.
                        retVal = trip.WillCallTime == null ? string.Empty : trip.WillCallTime.Value.ToString();
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.ServiceId:
                    {
                        retVal = trip.PickupEvent.ServiceId.ToString();
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.DropoffGPSArriveTime:
                    {
                        retVal = trip.DropoffEvent.GPSArriveTime == null ? string.Empty : trip.DropoffEvent.GPSArriveTime.Value.ToString();
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.PickupGPSArriveTime:
                    {
                        retVal = trip.PickupEvent.GPSArriveTime == null ? string.Empty : trip.PickupEvent.GPSArriveTime.Value.ToString();
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.AdditionalPassengers:
                    {
                        // The passenger total is always written as a number, so 0 gives "0", never
                        // an empty field.
                        retVal = trip.TotalAdditionalPassengers.ToString();
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.RunName:
                    {
                        // RunName, DriverNameSummary, PerformedByVehicleName and
                        // PerformedByVehicleVIN are passed on as they are, null included.
                        retVal = trip.RunName;
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.PerformedByDriverName:
                    {
                        retVal = trip.DriverNameSummary;
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.PerformedByVehicleName:
                    {
                        retVal = trip.PerformedByVehicleName;
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.PerformedByVehicleCapacityType:
                    {
                        // A null TripRun gives an empty value.
                        retVal = trip.TripRun == null ? string.Empty : trip.TripRun.CapacityType;
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.TotalOdometer:
                    {
                        // Empty when TripRun, OdometerBegin or OdometerEnd is missing; otherwise
                        // end minus begin, so 1000 and 1085 give "85", and an end below the begin
                        // gives a negative value such as "-10". This is computed here, while the
                        // grid binds TripRun.TotalOdometer.
                        retVal = trip.TripRun == null || trip.TripRun.OdometerBegin == null ? string.Empty : (trip.TripRun.OdometerEnd == null ? string.Empty : (trip.TripRun.OdometerEnd.Value - trip.TripRun.OdometerBegin.Value).ToString());
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.ActualOdometerBegin:
                    {
                        // Each of the begin and end cases checks TripRun and its own reading
                        // separately, so one can be filled while the other is empty.
                        retVal = trip.TripRun == null || trip.TripRun.OdometerBegin == null ? string.Empty : trip.TripRun.OdometerBegin.Value.ToString();
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.ActualOdometerEnd:
                    {
                        retVal = trip.TripRun == null || trip.TripRun.OdometerEnd == null ? string.Empty : trip.TripRun.OdometerEnd.Value.ToString();
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.IsDryRun:
                    {
                        // Written as "True" or "False".
                        retVal = trip.IsDryRun.ToString();
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.PerformedByVehicleVIN:
                    {
                        retVal = trip.PerformedByVehicleVIN;
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.PickupPerformedLat:
                    {
                        // Six fixed decimals, so 12.5 gives "12.500000"; a null coordinate gives
                        // an empty field.
                        retVal = trip.PickupEvent.PerformLat == null ? string.Empty : trip.PickupEvent.PerformLat.Value.ToString("f6");
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.PickupPerformedLon:
                    {
                        retVal = trip.PickupEvent.PerformLon == null ? string.Empty : trip.PickupEvent.PerformLon.Value.ToString("f6");
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.DropoffArriveLat:
                    {
                        retVal = trip.DropoffEvent.ArriveLat == null ? string.Empty : trip.DropoffEvent.ArriveLat.Value.ToString("f6");
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.DropoffArriveLon:
                    {
                        retVal = trip.DropoffEvent.ArriveLon == null ? string.Empty : trip.DropoffEvent.ArriveLon.Value.ToString("f6");
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.TripCustomerAlert:
                    {
                        retVal = trip.TripCustomer.Alert.ToString();
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.TripCustomerFundSourceName:
                    {
                        string fsName = string.Empty;
                        // The name is taken from App.FundingSourceDict, not from the customer; an
                        // id without an entry in the dictionary leaves fsName empty.
                        if (trip.TripCustomer.FundingSourceId != null && (Application.Current as App).FundingSourceDict.ContainsKey(trip.TripCustomer.FundingSourceId.Value))
                        {
                            fsName = (Application.Current as App).FundingSourceDict[trip.TripCustomer.FundingSourceId.Value].Name;
                        }

                        // A null FundingSourceId and an unknown id both end as an empty field.
                        retVal = trip.TripCustomer.FundingSourceId == null ? string.Empty : fsName;
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.TripCustomerResidenceAddress:
                    {
                        retVal = trip.TripCustomer.AddressSummary;
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.TripCustomerDateofBirth:
                    {
                        DateTime earliestDate = new DateTime(1900, 1, 1);
                        // A null date or one whose date part equals earliestDate is written empty;
                        // the time part is ignored by comparing Date. Other dates use the current
                        // culture's short date format.
                        retVal = trip.TripCustomer.DateOfBirth == null ? string.Empty : (trip.TripCustomer.DateOfBirth.Value.Date.Equals(earliestDate.Date) ? string.Empty : trip.TripCustomer.DateOfBirth.Value.ToShortDateString());
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.TripCustomerMaleSex:
                    {
                        // Only two outcomes: false gives "F", with no value for unknown.
                        retVal = trip.TripCustomer.IsMale ? "M" : "F";
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.TripCustomerHomeAddress:
                    {
                        retVal = trip.TripCustomer.MailingAddress;
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.TripCustomerMedicalDx:
                    {
                        retVal = trip.TripCustomer.ICD9Codes;
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.TripCustomerClientDefined1:
                    {
                        retVal = trip.TripCustomer.ClientDefined1;
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.TripCustomerClientDefined2:
                    {
                        retVal = trip.TripCustomer.ClientDefined2;
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.TripCustomerClientDefined3:
                    {
                        retVal = trip.TripCustomer.ClientDefined3;
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.TripCustomerClientDefined4:
                    {
                        retVal = trip.TripCustomer.ClientDefined4;
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.TripCustomerLanguageCode:
                    {
                        retVal = trip.TripCustomer.LanguageCode;
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.ServiceDateDay:
                    {
                        // The day of the month without padding, so the fifth gives "5", unlike the
                        // zero-padded ServiceDate field.
                        retVal = trip.ServiceDate.Day.ToString();
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.NotificationStatus:
                    {
                        retVal = trip.NotificationStatus;
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.Other1:
                    {
                        retVal = trip.Other1;
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.Caller1:
                    {
                        retVal = trip.Caller;
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.IsCalendarTrip:
                    {
                        // "True" only when both FromDate and ToDate have values; one of them alone
                        // gives "False".
                        retVal = (trip.FromDate.HasValue && trip.ToDate.HasValue).ToString();
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.IsWillCall:
                    {
                        // Both the current and the former will-call state count as will-call here.
                        retVal = (trip.WillCallStat == CymeVel.Model.SchTrip.WillCallStatus.IsWillCall || trip.WillCallStat == CymeVel.Model.SchTrip.WillCallStatus.WasWillCall).ToString();
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.IsCanceled:
                    {
                        retVal = trip.IsCanceled.ToString();
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.PickupEventLocationName:
                    {
                        // The location cases dereference EventLocation with no null check, so a
                        // trip without an event location throws for these columns.
                        retVal = trip.PickupEvent.EventLocation.LocationName;
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.PickupEventLocation:
                    {
                        retVal = trip.PickupEvent.EventLocation.Address;
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.PickupEventAddress:
                    {
                        retVal = trip.PickupEvent.EventLocation.Address1;
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.PickupEventCity:
                    {
                        retVal = trip.PickupEvent.EventLocation.City;
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.PickupEventState:
                    {
                        retVal = trip.PickupEvent.EventLocation.State;
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.PickupEventZip:
                    {
                        retVal = trip.PickupEvent.EventLocation.Zip;
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.DropoffEventLocationName:
                    {
                        retVal = trip.DropoffEvent.EventLocation.LocationName;
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.DropoffEventLocation:
                    {
                        retVal = trip.DropoffEvent.EventLocation.Address;
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.DropoffEventAddress:
                    {
                        retVal = trip.DropoffEvent.EventLocation.Address1;
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.DropoffEventCity:
                    {
                        retVal = trip.DropoffEvent.EventLocation.City;
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.DropoffEventState:
                    {
                        retVal = trip.DropoffEvent.EventLocation.State;
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.DropoffEventZip:
                    {
                        retVal = trip.DropoffEvent.EventLocation.Zip;
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.ReceivableFundSourceName:
                    {
                        // A null PayeeFundingSource gives an empty field.
                        retVal = trip.PayeeFundingSource == null ? string.Empty : trip.PayeeFundingSource.Name;
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.ReceivableAmt:
                    {
                        // Rounds halves away from zero, so 12.345 gives "12.35", where
                        // ChargeToBill would give "  $12.34". This field has no "$" prefix and
                        // ignores HideChargeInfo.
                        retVal = trip.PayeeTripCharge == null ? string.Empty :
                                 Decimal.Round(trip.PayeeTripCharge.Value, 2, MidpointRounding.AwayFromZero).ToString();
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.ReceivableCreDateTime:
                    {
                        retVal = trip.CreDateTime.ToString();
                        break;
                    }
                case SVModel.TripSheetColumn.FieldType.MedicaidNumber:
                    {
                        // Reads DriverUMPI, while the grid binds "UMPI" for the same type.
                        retVal = trip.DriverUMPI;
                        break;
                    }
            }
            // Several cases hand back property values unchanged, so the result can be null as well
            // as empty.
            return retVal;
        }

        /// <summary>
        /// Exports with a fixed style by building its definition and running the definition-based
        /// export. A style without a case gives an empty column list, so the file holds a header
        /// line of just "\r\n" and one empty line per trip.
        /// </summary>
        internal static void ExcelExportDataGrid(DataGrid dataGridExportCustom, TripSheetDisplayOptions.LogisticareStyle talsarexStyle)
        {
            ExcelExportDataGrid(dataGridExportCustom, GetStandardTripSheetDef(talsarexStyle));
        }

        /// <summary>
        /// Configures the grid for a fixed style; a style without a case leaves the grid with only
        /// its first column.
        /// </summary>
        internal static void ConfigureDataGrid(DataGrid dataGridExportStandard, TripSheetDisplayOptions.LogisticareStyle talsarexStyle)
        {
            ConfigureDataGrid(dataGridExportStandard, GetStandardTripSheetDef(talsarexStyle));
        }

        /// <summary>
        /// Builds a new definition on each call from two parallel arrays per style: header i is
        /// paired with field type i and given ColumnNumber i, so column order equals array order.
        /// The loop runs over the header array's length, so both arrays in a case must have equal
        /// length: a shorter field array throws IndexOutOfRangeException and extra field types are
        /// dropped. The cases here have matching counts of 10, 10, 9, 13, 16, 15 and 15.
        /// </summary>
        static TripSheetDef GetStandardTripSheetDef(TripSheetDisplayOptions.LogisticareStyle talsarexStyle)
        {
            TripSheetDef tripSheetDef = new TripSheetDef
            {
                ColDefList = new List<TripSheetColumn>()
            };

            switch (talsarexStyle)
            {
                // These six styles share one layout; a change to it affects all of them.
                case TripSheetDisplayOptions.LogisticareStyle.Standard:
                case TripSheetDisplayOptions.LogisticareStyle.Maine:
                case TripSheetDisplayOptions.LogisticareStyle.RhodeIsland:
                case TripSheetDisplayOptions.LogisticareStyle.HICF1500:
                case TripSheetDisplayOptions.LogisticareStyle.FT295:
                case TripSheetDisplayOptions.LogisticareStyle.FT296:
                    {
                        string[] headerArray = new string[]
                        {
                            "Date of Service",
                            "Talsarex Job# A or B",
                            "Recipients Name",
                            "A W S",
                            "Pick-up Time",
                            "Drop-Off Time",
                            "Will Call Time",
                            "Total Trip Mileage",
                            "Per Trip Billed Amount",
                            "Recipient's Signature",
                        };

                        // Pickup Time uses the recorded pickup arrival, while Drop-Off Time uses
                        // DropoffArriveTime, which the export writes as "NS" for dry-run trips.
                        TripSheetColumn.FieldType[] fieldTypeArray = new TripSheetColumn.FieldType[]
                        {
                            SVModel.TripSheetColumn.FieldType.ServiceDate,
                            SVModel.TripSheetColumn.FieldType.AuthorizationNumber,
                            SVModel.TripSheetColumn.FieldType.PassengerName,
                            SVModel.TripSheetColumn.FieldType.SpaceType,
                            SVModel.TripSheetColumn.FieldType.PickupArriveTimeActual,
                            SVModel.TripSheetColumn.FieldType.DropoffArriveTime,
                            SVModel.TripSheetColumn.FieldType.WillCallTime,
                            SVModel.TripSheetColumn.FieldType.ActualMileage,
                            SVModel.TripSheetColumn.FieldType.ChargeToBill,
                            SVModel.TripSheetColumn.FieldType.DropoffSignature
                        };

                        // Count() on an array gives its Length; ColumnNumber i matches the array
                        // index, so the OrderBy in the callers keeps this order.
                        for (int i = 0; i < headerArray.Count(); i++)
                        {
                            tripSheetDef.ColDefList.Add(new TripSheetColumn { ColumnNumber = i, Header = headerArray[i], PrimaryFieldType = fieldTypeArray[i] });
                        }
                    }
                    break;
                // Pickup and dropoff odometers come from the events, not from TripRun, and the
                // "AHCCCS #" column is filled from the customer's ClientCode.
                case TripSheetDisplayOptions.LogisticareStyle.AHCCCSArizona:
                    {
                        string[] headerArray = new string[]
                        {
                            "Date",
                            "Pick up time",
                            "Pick up odometer",
                            "Drop off time",
                            "Drop off odometer",
                            "Recipient Signature",
                            "Trip miles",
                            "Pick up location & address",
                            "Drop off location & address",
                            "AHCCCS #",
                        };
                        TripSheetColumn.FieldType[] fieldTypeArray = new TripSheetColumn.FieldType[]
                        {
                            SVModel.TripSheetColumn.FieldType.ServiceDate,
                            SVModel.TripSheetColumn.FieldType.PickupArriveTimeActual,
                            SVModel.TripSheetColumn.FieldType.PickupEventOdometer,
                            SVModel.TripSheetColumn.FieldType.DropoffArriveTime,
                            SVModel.TripSheetColumn.FieldType.DropoffEventOdometer,
                            SVModel.TripSheetColumn.FieldType.DropoffSignature,
                            SVModel.TripSheetColumn.FieldType.ActualMileage,
                            SVModel.TripSheetColumn.FieldType.PickupEventLocAddress,
                            SVModel.TripSheetColumn.FieldType.DropoffEventLocAddress,
                            SVModel.TripSheetColumn.FieldType.ClientCode
                        };

                        for (int i = 0; i < headerArray.Count(); i++)
                        {
                            tripSheetDef.ColDefList.Add(new TripSheetColumn { ColumnNumber = i, Header = headerArray[i], PrimaryFieldType = fieldTypeArray[i] });
                        }
                    }
                    break;
                // Same layout as the standard group without the Will Call Time column, so every
                // later column moves up one: Total Trip Mileage is ColumnNumber 6 here instead of
                // 7.
                case TripSheetDisplayOptions.LogisticareStyle.Arizona:
                    {
                        string[] headerArray = new string[]
                        {
                            "Date of Service",
                            "Talsarex Job# A or B",
                            "Recipients Name",
                            "A W VS S",
                            "Pick-up Time",
                            "Drop-Off Time",
                            "Total Trip Mileage",
                            "Per Trip Billed Amount",
                            "Recipient's Signature",
                        };

                        TripSheetColumn.FieldType[] fieldTypeArray = new TripSheetColumn.FieldType[]
                        {
                            SVModel.TripSheetColumn.FieldType.ServiceDate,
                            SVModel.TripSheetColumn.FieldType.AuthorizationNumber,
                            SVModel.TripSheetColumn.FieldType.PassengerName,
                            SVModel.TripSheetColumn.FieldType.SpaceType,
                            SVModel.TripSheetColumn.FieldType.PickupArriveTimeActual,
                            SVModel.TripSheetColumn.FieldType.DropoffArriveTime,
                            SVModel.TripSheetColumn.FieldType.ActualMileage,
                            SVModel.TripSheetColumn.FieldType.ChargeToBill,
                            SVModel.TripSheetColumn.FieldType.DropoffSignature
                        };

                        for (int i = 0; i < headerArray.Count(); i++)
                        {
                            tripSheetDef.ColDefList.Add(new TripSheetColumn { ColumnNumber = i, Header = headerArray[i], PrimaryFieldType = fieldTypeArray[i] });
                        }
                    }
                    break;
                // RNS and Wait Time map to NotUsedForToday, so the grid hides them while the CSV
                // keeps them as empty fields under their headers. The attendants column is filled
                // from AdditionalPassengers.
                case TripSheetDisplayOptions.LogisticareStyle.Virginia:
                    {
                        string[] headerArray = new string[]
                        {
                            "Date of Service",
                            "Talsarex Job# A or B",
                            "Recipients Name",
                            "A W S VS",
                            "RNS",
                            "Pick-up Time",
                            "Drop-Off Time",
                            "Will Call Time",
                            "Total Trip Mileage",
                            "Wait Time",
                            "Per Trip Billed Amount",
                            "Number if Attendants, Children or Wheelchair",
                            "Member's Signature or Attendant's Signature (if applicable)",
                        };
                        TripSheetColumn.FieldType[] fieldTypeArray = new TripSheetColumn.FieldType[]
                        {
                            SVModel.TripSheetColumn.FieldType.ServiceDate,
                            SVModel.TripSheetColumn.FieldType.AuthorizationNumber,
                            SVModel.TripSheetColumn.FieldType.PassengerName,
                            SVModel.TripSheetColumn.FieldType.SpaceType,
                            SVModel.TripSheetColumn.FieldType.NotUsedForToday,
                            SVModel.TripSheetColumn.FieldType.PickupArriveTimeActual,
                            SVModel.TripSheetColumn.FieldType.DropoffArriveTime,
                            SVModel.TripSheetColumn.FieldType.WillCallTime,
                            SVModel.TripSheetColumn.FieldType.ActualMileage,
                            SVModel.TripSheetColumn.FieldType.NotUsedForToday,
                            SVModel.TripSheetColumn.FieldType.ChargeToBill,
                            SVModel.TripSheetColumn.FieldType.AdditionalPassengers,
                            SVModel.TripSheetColumn.FieldType.DropoffSignature
                        };

                        for (int i = 0; i < headerArray.Count(); i++)
                        {
                            tripSheetDef.ColDefList.Add(new TripSheetColumn { ColumnNumber = i, Header = headerArray[i], PrimaryFieldType = fieldTypeArray[i] });
                        }
                    }
                    break;
                // "No Show" is filled from IsDryRun. The begin, end and total odometer columns
                // come from TripRun and are empty for a trip without a TripRun.
                case TripSheetDisplayOptions.LogisticareStyle.MTMTX:
                    {
                        string[] headerArray = new string[]
                        {
                            "Appointment Service Date",
                            "Vehicle ID",
                            "Vehicle Type",
                            "Driver's Full Name",
                            "Drivers License NO",
                            "Beginning Odometer",
                            "Ending Odometer",
                            "Total Daily Mileage",
                            "No Show",
                            "Authorization No.",
                            "Pickup Time IN",
                            "Pickup Time OUT",
                            "Pickup Address",
                            "Drop Off Time IN",
                            "Drop Off Time OUT",
                            "Drop Off Address",
                        };

                        // The IN and OUT times pair arrival with perform time for each event, and
                        // both dropoff columns write "NS" for a dry-run trip while the pickup
                        // columns do not.
                        TripSheetColumn.FieldType[] fieldTypeArray = new TripSheetColumn.FieldType[]
                        {
                            SVModel.TripSheetColumn.FieldType.ServiceDate,
                            SVModel.TripSheetColumn.FieldType.PerformedByVehicleName,
                            SVModel.TripSheetColumn.FieldType.PerformedByVehicleCapacityType,
                            SVModel.TripSheetColumn.FieldType.PerformedByDriverName,
                            SVModel.TripSheetColumn.FieldType.DriverDLNumber,
                            SVModel.TripSheetColumn.FieldType.ActualOdometerBegin,
                            SVModel.TripSheetColumn.FieldType.ActualOdometerEnd,
                            SVModel.TripSheetColumn.FieldType.TotalOdometer,
                            SVModel.TripSheetColumn.FieldType.IsDryRun,
                            SVModel.TripSheetColumn.FieldType.AuthorizationNumber,
                            SVModel.TripSheetColumn.FieldType.PickupArriveTimeActual,
                            SVModel.TripSheetColumn.FieldType.PickupPerformTime,
                            SVModel.TripSheetColumn.FieldType.PickupEventLocAddress,
                            SVModel.TripSheetColumn.FieldType.DropoffArriveTime,
                            SVModel.TripSheetColumn.FieldType.DropoffPerformTime,
                            SVModel.TripSheetColumn.FieldType.DropoffEventLocAddress
                        };

                        for (int i = 0; i < headerArray.Count(); i++)
                        {
                            tripSheetDef.ColDefList.Add(new TripSheetColumn { ColumnNumber = i, Header = headerArray[i], PrimaryFieldType = fieldTypeArray[i] });
                        }
                    }
                    break;
                // Vehicle ID# is filled from the VIN, starting and ending miles come from TripRun,
                // and the trip end time uses the dropoff perform time while PU Time uses the
                // recorded pickup arrival.
                case TripSheetDisplayOptions.LogisticareStyle.ParatransitPTS:
                    {
                        string[] headerArray = new string[]
                        {
                            "Trip Date:",
                            "Driver's Name:",
                            "Vehicle ID#",
                            "Starting miles:",
                            "Ending miles:",
                            "Client Name",
                            "Pickup Address",
                            "Beg Mlg",
                            "PU Time",
                            "Destination Address",
                            "Trip End Mlg",
                            "Trip End Time",
                            "Space Type",
                            "Total Mlg",
                            "Total Fare",
                        };

                        TripSheetColumn.FieldType[] fieldTypeArray = new TripSheetColumn.FieldType[]
                        {
                            SVModel.TripSheetColumn.FieldType.ServiceDate,
                            SVModel.TripSheetColumn.FieldType.PerformedByDriverName,
                            SVModel.TripSheetColumn.FieldType.PerformedByVehicleVIN,
                            SVModel.TripSheetColumn.FieldType.ActualOdometerBegin,
                            SVModel.TripSheetColumn.FieldType.ActualOdometerEnd,
                            SVModel.TripSheetColumn.FieldType.PassengerName,
                            SVModel.TripSheetColumn.FieldType.PickupEventLocAddress,
                            SVModel.TripSheetColumn.FieldType.PickupEventOdometer,
                            SVModel.TripSheetColumn.FieldType.PickupArriveTimeActual,
                            SVModel.TripSheetColumn.FieldType.DropoffEventLocAddress,
                            SVModel.TripSheetColumn.FieldType.DropoffEventOdometer,
                            SVModel.TripSheetColumn.FieldType.DropoffPerformTime,
                            SVModel.TripSheetColumn.FieldType.SpaceType,
                            SVModel.TripSheetColumn.FieldType.ActualMileage,
                            SVModel.TripSheetColumn.FieldType.ChargeToBill
                        };

                        for (int i = 0; i < headerArray.Count(); i++)
                        {
                            tripSheetDef.ColDefList.Add(new TripSheetColumn { ColumnNumber = i, Header = headerArray[i], PrimaryFieldType = fieldTypeArray[i] });
                        }
                    }
                    break;

                // Complete Vehicle Mileage is filled from TripRun's ending odometer, Driver's
                // Signature from the dropoff event's driver strokes, Leg ID Number from the
                // pickup's ServiceId and Transport Code from SpaceType.
                case TripSheetDisplayOptions.LogisticareStyle.SETRANS:
                    {
                        string[] headerArray = new string[]
                        {
                            "License Plate",
                            "Complete Vehicle Mileage",
                            "Last Four of VIN",
                            "Date",
                            "Driver's Name",
                            "Driver's Signature",
                            "Member Name",
                            "Pick-Up Time",
                            "Drop-Off Time",
                            "MBR Call Time",
                            "Member Signature",
                            "Leg ID Number",
                            "Pick-Up Mileage",
                            "Drop-Off Mileage",
                            "Transport Code"
                        };

                        TripSheetColumn.FieldType[] fieldTypeArray = new TripSheetColumn.FieldType[]
                        {
                            SVModel.TripSheetColumn.FieldType.PerformedByVehicleLicense,
                            SVModel.TripSheetColumn.FieldType.ActualOdometerEnd,
                            SVModel.TripSheetColumn.FieldType.PerformedByVehicleVIN,
                            SVModel.TripSheetColumn.FieldType.ServiceDate,
                            SVModel.TripSheetColumn.FieldType.PerformedByDriverName,
                            SVModel.TripSheetColumn.FieldType.DropoffCreSignature,
                            SVModel.TripSheetColumn.FieldType.PassengerName,
                            SVModel.TripSheetColumn.FieldType.PickupArriveTimeActual,
                            SVModel.TripSheetColumn.FieldType.DropoffArriveTime,
                            SVModel.TripSheetColumn.FieldType.WillCallTime,
                            SVModel.TripSheetColumn.FieldType.DropoffSignature,
                            SVModel.TripSheetColumn.FieldType.ServiceId,
                            SVModel.TripSheetColumn.FieldType.PickupEventOdometer,
                            SVModel.TripSheetColumn.FieldType.DropoffEventOdometer,
                            SVModel.TripSheetColumn.FieldType.SpaceType
                        };

                        for (int i = 0; i < headerArray.Count(); i++)
                        {
                            tripSheetDef.ColDefList.Add(new TripSheetColumn { ColumnNumber = i, Header = headerArray[i], PrimaryFieldType = fieldTypeArray[i] });
                        }
                    }
                    break;
            }
            // For a style without a case the definition still exists, but with an empty
            // ColDefList.
            return tripSheetDef;
        }
    }
}
