/*
 * Builds page definitions for the two custom report kinds. Both public factories call CreateDef
 * for the shared page settings and then AddColumns with parallel arrays of widths, field types,
 * headers and subheaders, so they differ only in context and the column data they pass. Each call
 * gives a fresh sheet id and fresh column ids.
 */
using System;
using System.Collections.Generic;

namespace SVModel
{
    /// <summary>
    /// A custom trip sheet or billing sheet: page layout and its columns.
    /// </summary>
    public class TripSheetDef
    {
        /// <summary>
        /// Members take values 0 and 1 in declaration order, so inserting one shifts the values
        /// after it.
        /// </summary>
        public enum ReportContext
        {
            TripSheet,
            BillingSheet
        }

        public Guid TripSheetId { get; set; }
        public int ReportNum { get; set; }
        public string Name { get; set; }
        public string NickName { get; set; }
        public ReportContext Context { get; set; }
        public string Heading { get; set; }
        public string Footing { get; set; }
        public bool IsPortrait { get; set; }
        public double FontSize { get; set; }
        public double RowHeight { get; set; }
        public string TimeFormatString { get; set; }
        public bool UseMailingAddress { get; set; }
        public List<TripSheetColumn> ColDefList { get; set; }

        /// <summary>
        /// A new trip sheet with the default columns, landscape, under a new id.
        /// </summary>
        public static TripSheetDef CreateDefaultTripSheetDef(int reportNum, string name, string timeFormatString)
        {
            var def = CreateDef(reportNum, name, timeFormatString, ReportContext.TripSheet);
            // Eleven columns whose widths add up to 915; only the last column gets a subheader,
            // the others get empty strings.
            AddColumns(def, new double[] { 75, 70, 50, 70, 120, 70, 70, 120, 70, 100, 100 },
                new[] { TripSheetColumn.FieldType.Name, TripSheetColumn.FieldType.BlankSpace, TripSheetColumn.FieldType.Miles, TripSheetColumn.FieldType.ScheduledTime, TripSheetColumn.FieldType.PickupAddress,
                    TripSheetColumn.FieldType.ActualTime, TripSheetColumn.FieldType.DepartTime, TripSheetColumn.FieldType.DestinationAddress, TripSheetColumn.FieldType.ArrivalTime, TripSheetColumn.FieldType.RegistrationNum, TripSheetColumn.FieldType.SignatureBlock },
                new[] { "Passenger", "Space", "Miles", "Sch Pickup", "Pickup Address", "Actual Pickup Time", "Departure Time", "Dropoff Address", "Dest Arrival", "Authorization / Passenger Id / Cost", "Passenger / Facility Signature" },
                new[] { "", "", "", "", "", "", "", "", "", "", "Driver and Passenger confirm by initialing that passenger was properly secured" });
            return def;
        }

        /// <summary>
        /// A new billing sheet with the default columns, landscape, under a new id.
        /// </summary>
        public static TripSheetDef CreateDefaultBillingSheetDef(int reportNum, string name, string timeFormatString)
        {
            var def = CreateDef(reportNum, name, timeFormatString, ReportContext.BillingSheet);
            // Eleven columns with widths adding up to 940; the all-null subheader array becomes
            // eleven empty subheaders through the null fallback in AddColumns.
            AddColumns(def, new double[] { 75, 75, 120, 120, 75, 75, 75, 75, 75, 75, 100 },
                new[] { TripSheetColumn.FieldType.TripDate, TripSheetColumn.FieldType.RunName, TripSheetColumn.FieldType.PickupAddress, TripSheetColumn.FieldType.DestinationAddress,
                    TripSheetColumn.FieldType.NumOfSpaces, TripSheetColumn.FieldType.Miles, TripSheetColumn.FieldType.BillingChargeName,
                    TripSheetColumn.FieldType.BillingQuantity, TripSheetColumn.FieldType.BillingRate, TripSheetColumn.FieldType.BillingExtAmount, TripSheetColumn.FieldType.RegistrationNum },
                new[] { "Date", "Run", "Pickup Address", "Dropoff Address", "Num Spaces", "Miles", "Charge Name", "Quantity", "$ Rate", "$ Ext Amount", "Authorization / Passenger Id" },
                new string[11]);
            return def;
        }

        private static TripSheetDef CreateDef(int reportNum, string name, string timeFormatString, ReportContext context)
        {
            // Page defaults for both kinds: landscape, font 10, row height 75 and an empty column
            // list ready for AddColumns; Heading, Footing, NickName and UseMailingAddress keep
            // their type defaults of null or false.
            return new TripSheetDef { TripSheetId = Guid.NewGuid(), ReportNum = reportNum, Name = name, TimeFormatString = timeFormatString, Context = context, IsPortrait = false, FontSize = 10, RowHeight = 75, ColDefList = new List<TripSheetColumn>() };
        }

        /// <summary>
        /// The arrays are parallel; ColumnNumber starts at 1.
        /// </summary>
        private static void AddColumns(TripSheetDef def, double[] widths, TripSheetColumn.FieldType[] fieldTypes, string[] headers, string[] subHeaders)
        {
            // The loop runs over widths, so each other array needs at least that many entries or
            // indexing throws IndexOutOfRangeException, and extra entries are ignored; index 0
            // becomes ColumnNumber 1 and index 10 becomes 11.
            for (int i = 0; i < widths.Length; i++)
            {
                // A null subheader becomes an empty string, while a null header is stored as null;
                // no column gets an additional field type.
                def.ColDefList.Add(new TripSheetColumn { ColumnNumber = i + 1, ColWidth = widths[i], Header = headers[i], SubHeader = subHeaders[i] ?? string.Empty, PrimaryFieldType = fieldTypes[i], AdditionalFieldType = null, CanNullAddFieldVisibility = false, TripSheeColId = Guid.NewGuid() });
            }
        }
    }
}
