/*
 * Builds QuickBooks invoice-import CSV text from scheduled trips. Each trip charge becomes one
 * row, and rows are grouped into invoices either per customer or per funding source. Both public
 * builders check the due-date inputs first and write the header. Each then fills a list of export
 * objects, one per charge, and renders each object with BuildQuickBooksRow. That row builder, like
 * the header, passes every field through FormatCSVField, so the eleven header columns and row
 * columns must stay in the same order.
 */
using CymeVel.Model;
using SchAlgoLib.Model;
using SVModel;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace CymeVel.Tools
{
    public class QuickBooksExport
    {
        /// <summary>
        /// Shared by every row of one invoice; QuickBooks groups rows into an invoice by this
        /// value.
        /// </summary>
        public string InvoiceNumber { get; set; }
        public string CustomerName { get; set; }
        /// <summary>
        /// DateTime.MinValue means the column is written empty; the by-customer export uses this
        /// for every row after a customer's first.
        /// </summary>
        public DateTime InvoiceDate { get; set; }
        public DateTime DueDate { get; set; }
        public decimal ItemAmount { get; set; }
        public DateTime ServiceDate { get; set; }
        public string Item { get; set; }
        public string ItemDescription { get; set; }
        public string TrackingNumber { get; set; }
        /// <summary>
        /// In the by-customer export this is the row's own trip charge, with null treated as zero.
        /// In the by-funding-source export it is the sum over all trips of that funding source.
        /// </summary>
        public decimal TotalAmount { get; set; }
        public string FundingSourceName { get; set; }

        public static string BuildQuickBooksExportFileByCustomer(List<SchTrip> schTrips, DateTime dueDate, int numDays = 0)
        {
            // At least one due-date source is required: an explicit date, or a nonzero day offset
            // that CalculateDueDate adds to each trip's service date.
            if (dueDate == DateTime.MinValue && numDays == 0)
            {
                throw new Exception("Invalid Due Date for QuickBooks Export.");

            }

            StringBuilder sb = new StringBuilder();
            sb.Append(BuildQuickBooksHeader());

            // One invoice is produced per distinct customer id found in the trips.
            var customerIds = schTrips.Select(c => c.CustomerId).ToList().Distinct().ToList();
            DateTime currentDate = DateTime.Now;
            // Sequence number appended to each customer invoice number, starting at 1 and
            // advancing once per customer.
            var dayCount = 1;

            List<QuickBooksExport> exports = new List<QuickBooksExport>();
            foreach (var id in customerIds)
            {
                var customerTrips = schTrips.Where(t => t.CustomerId.Equals(id)).Distinct().ToList();
                if (customerTrips != null && customerTrips.Count > 0)
                {
                    var servDate = customerTrips.First().ServiceDate;
                    // Six digits of the first trip's service date (yyMMdd) followed by the counter
                    // padded to four digits; for example a counter of 12 appends "0012".
                    string invoiceNo =
                        $"{servDate.ToString("yyMMdd")}{dayCount.ToString("000#")}";
                    // Counts charge rows across all of this customer's trips, so only the very
                    // first row carries the invoice header values.
                    var counter = 1;
                    foreach (var trip in customerTrips)
                    {
                        foreach (var tripCharge in trip.TripCharges)
                        {
                            var tripType = trip.TheTripType.ToString();
                            QuickBooksExport exportItem;
                            // The first row holds invoice date, customer, due date and funding
                            // source. Later rows of the same invoice leave these blank (MinValue
                            // or empty), and BuildQuickBooksRow writes them as empty columns.
                            if (counter == 1)
                            {
                                exportItem = new QuickBooksExport()
                                {
                                    InvoiceNumber = invoiceNo,
                                    InvoiceDate = currentDate,
                                    CustomerName =
                                        ConvertToTitleCase((string.Format("{0} {1}", trip.TripCustomer.FirstName.Trim(), trip.TripCustomer.LastName.Trim()))),
                                    DueDate = CalculateDueDate(trip, dueDate, numDays),
                                    Item = tripType,
                                    ItemDescription = ConvertToTitleCase(tripCharge.Description),
                                    ItemAmount = tripCharge.ExtAmount,
                                    TrackingNumber = trip.AuthorizationNumber,
                                    ServiceDate = trip.ServiceDate,
                                    TotalAmount = trip.TripCharge ?? 0.0m,
                                    FundingSourceName = trip.FundingSource.Name
                                };
                            }
                            else
                            {
                                exportItem = new QuickBooksExport()
                                {
                                    InvoiceNumber = invoiceNo,
                                    InvoiceDate = DateTime.MinValue,
                                    CustomerName = string.Empty,
                                    DueDate = DateTime.MinValue,
                                    Item = tripType,
                                    ItemDescription = ConvertToTitleCase(tripCharge.Description),
                                    ItemAmount = tripCharge.ExtAmount,
                                    TrackingNumber = trip.AuthorizationNumber,
                                    ServiceDate = trip.ServiceDate,
                                    TotalAmount = trip.TripCharge ?? 0.0m,
                                    FundingSourceName = string.Empty
                                };
                            }

                            exports.Add(exportItem);
                            counter++;
                        }
                    }

                    // Advances once per customer that produced an invoice, keeping invoice numbers
                    // unique within one run when customers share a service date.
                    dayCount++;
                }
            }

            if (exports.Count > 0)
            {
                foreach (QuickBooksExport export in exports)
                {
                    sb.Append(BuildQuickBooksRow(export));
                }
            }

            return sb.ToString();
        }

        public static string BuildQuickBooksExportFileByFundingSource(List<SchTrip> schTrips, DateTime dueDate, int numDays = 0)
        {
            if (dueDate == DateTime.MinValue && numDays == 0)
            {
                throw new Exception("Invalid Due Date for QuickBooks Export.");

            }

            StringBuilder sb = new StringBuilder();
            sb.Append(BuildQuickBooksHeader());

            // One invoice is produced per distinct funding source id, mixing trips from many
            // customers.
            var fundingSourceIds = schTrips.Select(c => c.FundingSourceId).ToList().Distinct().ToList();
            DateTime currentDate = DateTime.Now;

            List<QuickBooksExport> exports = new List<QuickBooksExport>();
            foreach (var id in fundingSourceIds)
            {
                var fundingSourceTrips = schTrips.Where(t => t.FundingSourceId.Equals(id)).Distinct().ToList();
                if (fundingSourceTrips != null && fundingSourceTrips.Count > 0)
                {
                    var servDate = fundingSourceTrips.First().ServiceDate;
                    string invoiceNo =
                        $"{servDate.ToString("yyMMdd")}{id.ToString("00000#")}";
                    // These hold the previous row's values so repeated names can be suppressed.
                    // They are reset for each funding source, so each invoice's first row always
                    // shows both names.
                    var customerName = string.Empty;
                    var fundingSourceName = string.Empty;
                    var tripTotal = 0.0m;
                    // Precomputes the invoice total across every trip of this funding source,
                    // skipping trips with no charge, so each row can carry it.
                    foreach (var trip in fundingSourceTrips)
                    {
                        if (trip.TripCharge.HasValue)
                        {
                            tripTotal += trip.TripCharge.Value;
                        }
                    }

                    foreach (var trip in fundingSourceTrips)
                    {
                        foreach (var tripCharge in trip.TripCharges)
                        {
                            var linkName = ConvertToTitleCase((string.Format("{0} {1}", trip.TripCustomer.FirstName.Trim(), trip.TripCustomer.LastName.Trim())));
                            QuickBooksExport exportItem = new QuickBooksExport()
                            {
                                InvoiceNumber = invoiceNo,
                                InvoiceDate = currentDate,
                                CustomerName = customerName.Equals(linkName) ? string.Empty : linkName,
                                DueDate = CalculateDueDate(trip, dueDate, numDays),
                                Item = trip.TheTripType.ToString(),
                                ItemAmount = tripCharge.ExtAmount,
                                ItemDescription = ConvertToTitleCase(tripCharge.Description),
                                TrackingNumber = trip.AuthorizationNumber,
                                ServiceDate = trip.ServiceDate,
                                TotalAmount = tripTotal,
                                FundingSourceName = fundingSourceName.Equals(trip.FundingSource.Name) ? string.Empty : trip.FundingSource.Name
                            };

                            // Updated after the row is built so that the next row compares against
                            // this one.
                            customerName = ConvertToTitleCase((string.Format("{0} {1}", trip.TripCustomer.FirstName.Trim(), trip.TripCustomer.LastName.Trim())));
                            fundingSourceName = trip.FundingSource.Name;

                            exports.Add(exportItem);
                        }
                    }
                }
            }

            if (exports.Count > 0)
            {
                foreach (QuickBooksExport export in exports)
                {
                    sb.Append(BuildQuickBooksRow(export));
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// An explicit due date wins. Otherwise the trip's service date is offset by numDays; with
        /// numDays 30, a trip served on day D is due on D plus 30.
        /// </summary>
        private static DateTime CalculateDueDate(SchTrip trip, DateTime dueDate, int numDays)
        {
            if (dueDate != DateTime.MinValue)
            {
                return dueDate;
            }

            return trip.ServiceDate.AddDays(numDays);
        }

        private static string FormatCSVField(string data)
        {
            // Null or empty data becomes an unquoted empty field. Other text is wrapped in quotes,
            // embedded quotes are doubled and CR/LF characters are removed, which keeps each
            // record on one line.
            string item = string.IsNullOrEmpty(data) ? string.Empty : String.Format("\"{0}\"", data == null ? string.Empty : data.Replace("\"", "\"\"").Replace("\n", "").Replace("\r", ""));

            // Repeats until no doubled comma is left, because one Replace pass can leave pairs
            // behind; "a,,,b" becomes "a,b" after two passes.
            while (item.Contains(",,"))
            {
                item = item.Replace(",,", ",");
            }

            return item;
        }

        private static string BuildQuickBooksHeader()
        {
            // Column order here must match the order used in BuildQuickBooksRow.
            List<string> row = new List<string>();
            row.Add(FormatCSVField("InvoiceNo")); // InvoiceNumber
            row.Add(FormatCSVField("FundingSource")); // FundingSourceName
            row.Add(FormatCSVField("Customer")); // FirstName LastName
            row.Add(FormatCSVField("InvoiceDate")); // InvoiceDate
            row.Add(FormatCSVField("DueDate")); // DueDate
            row.Add(FormatCSVField("Item"));  // Service code
            row.Add(FormatCSVField("ItemDescription")); // Charge description
            row.Add((FormatCSVField("ItemAmount")));
            row.Add(FormatCSVField("Tracking no"));
            row.Add(FormatCSVField("Service Date"));
            row.Add(FormatCSVField("TotalAmount")); // Trip Balance

            StringBuilder csvRow = new StringBuilder();
            // CRLF line endings are used for the header and for every data row.
            csvRow.Append(string.Join(",", row.ToArray())).Append("\r\n");
            return csvRow.ToString();
        }

        private static string ConvertToTitleCase(string toConvert)
        {
            // Lowercasing first matters because en-US ToTitleCase leaves fully uppercase words
            // unchanged. With it, "JOHN SMITH" becomes "John Smith". A null input throws at
            // ToLower.
            CultureInfo cultureInfo = new System.Globalization.CultureInfo("en-US", false);
            TextInfo textInfo = cultureInfo.TextInfo;
            return textInfo.ToTitleCase(toConvert.ToLower());
        }

        private static string BuildQuickBooksRow(QuickBooksExport exportItem)
        {
            var invoiceDate = string.Empty;
            var dueDate = string.Empty;
            // A MinValue date marks a value deliberately left blank, for example on continuation
            // rows of a customer invoice, and is written as an empty column.
            if (exportItem.InvoiceDate != DateTime.MinValue)
            {
                invoiceDate = exportItem.InvoiceDate.ToShortDateString();
            }
            if (exportItem.DueDate != DateTime.MinValue)
            {
                dueDate = exportItem.DueDate.ToShortDateString();
            }

            List<string> row = new List<string>();
            row.Add(FormatCSVField(exportItem.InvoiceNumber)); // InvoiceNumber
            row.Add(FormatCSVField(exportItem.FundingSourceName)); // FundingSourceName
            row.Add(FormatCSVField(exportItem.CustomerName)); // FirstName LastName
            row.Add(FormatCSVField(invoiceDate)); // Invoice Date - empty when not set
            row.Add(FormatCSVField(dueDate)); // DueDate - empty when not set
            row.Add(FormatCSVField(exportItem.Item));  // Service code
            row.Add(FormatCSVField(exportItem.ItemDescription)); // Service Line Item Description
            // Amounts are formatted as current-culture currency, for example 12.5 as "$12.50"
            // under en-US, so the output depends on the culture the process runs under.
            row.Add(FormatCSVField(exportItem.ItemAmount.ToString("C")));
            row.Add(FormatCSVField(exportItem.TrackingNumber));
            // The service date has no MinValue check and is written on every row.
            row.Add(FormatCSVField(exportItem.ServiceDate.ToShortDateString()));
            row.Add(FormatCSVField(exportItem.TotalAmount.ToString("C"))); // Trip Balance
            StringBuilder csvRow = new StringBuilder();
            csvRow.Append(String.Join(",", row.ToArray())).Append("\r\n");
            return csvRow.ToString();
        }
    }

}
