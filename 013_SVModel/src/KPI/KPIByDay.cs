/*
 * Extends KPIRevenue with a service date and seven breakdown lists, and writes one day as a
 * comma-separated row. Setting ServiceDate raises a change notification through OnPropertyChanged,
 * but the lists and other fields do not. Each count property reports the size of one list, or 0
 * when that list is null, so readers need no null checks. ToExcelRow writes the date first, then
 * counts, revenues and miles from KPIRevenue, then five of the list counts, and ends the row with
 * CRLF.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SVModel;
using System.ComponentModel;

namespace SVModel.KPI
{
    public class KPIByDay : KPIRevenue, INotifyPropertyChanged
    {
        private DateTime _ServiceDate;
        public DateTime ServiceDate 
        {
            get { return _ServiceDate; }
            // The notification fires on every set, even when the value is unchanged.
            set
            {
                _ServiceDate = value;
                OnPropertyChanged("ServiceDate");
            }
        }
        public List<SVModel.KPI.KPIRevenue> KPIFundingSource { get; set; }
        public List<SVModel.KPI.KPIRevenue> KPISpaceType { get; set; }
        public List<SVModel.KPI.KPIRevenue> KPIVehicleGroup { get; set; }
        public List<SVModel.KPI.KPIRevenue> KPIDriverByRun { get; set; }
        public List<SVModel.KPI.KPIRevenue> KPIDriverByPerformedTrip { get; set; }
        public List<SVModel.KPI.KPIRevenue> KPIRun { get; set; }
        public List<SVModel.KPI.KPIRevenue> KPIByVehicle { get; set; }
        /// <summary>
        /// Count() on a List reads its Count property, and a null list gives 0 rather than
        /// throwing.
        /// </summary>
        public int NumFundingSource
        {
            get
            {
                if (KPIFundingSource != null)
                    return KPIFundingSource.Count();
                else
                    return 0;
            }
        }
        public int NumSpaceType
        {
            get
            {
                if (KPISpaceType != null)
                    return KPISpaceType.Count();
                else
                    return 0;
            }
        }
        public int NumVehicleGroup
        {
            get
            {
                if (KPIVehicleGroup != null)
                    return KPIVehicleGroup.Count();
                else
                    return 0;
            }

        }
        public int NumDriverByRun
        {
            get
            {
                if (KPIDriverByRun != null)
                    return KPIDriverByRun.Count();
                else
                    return 0;
            }
        }
        public int NumDriverByPerformedTrip
        {
            get
            {
                if (KPIDriverByPerformedTrip != null)
                    return KPIDriverByPerformedTrip.Count();
                else
                    return 0;
            }

        }
        public int NumRun
        {
            get
            {
                if (KPIRun != null)
                    return KPIRun.Count();
                else
                    return 0;
            }

        }
        public int NumByVehicle
        {
            get
            {
                if (KPIByVehicle != null)
                    return KPIByVehicle.Count();
                else
                    return 0;
            }
        }

        /// <summary>
        /// Builds one row of 20 fields in a fixed order, so any change to that order shifts every
        /// later column for readers of the output.
        /// </summary>
        public string ToExcelRow()
        {
            List<string> stringRow = new List<string>();

            // Only the date is quoted through FormatCSVField, and the numeric fields are written
            // unquoted.
            stringRow.Add(FormatCSVField(ServiceDate.ToShortDateString()));
            stringRow.Add(this.NumTrip.ToString());
            stringRow.Add(this.NumPerformedTrip.ToString());
            stringRow.Add(this.NumUnPerformedTrip.ToString());
            stringRow.Add(this.NumAdvanceCancel.ToString());
            stringRow.Add(this.NumDriverCancel.ToString());
            stringRow.Add(this.NumUnscheduledTrip.ToString());
            // Decimal.Round to 2 places uses banker's rounding, so 2.345 becomes 2.34 and 2.355
            // becomes 2.36; no trailing zeros are added.
            stringRow.Add(Decimal.Round(this.TripRevenue, 2).ToString());
            // A missing RunRevenue writes an empty field, so the row still has 20 columns.
            stringRow.Add(RunRevenue.HasValue ? Decimal.Round(this.RunRevenue.Value, 2).ToString() : string.Empty);
            stringRow.Add(Decimal.Round(this.TotalRevenue, 2).ToString());
            stringRow.Add(Decimal.Round(this.RevenuePerTotalMile, 2).ToString());
            stringRow.Add(Decimal.Round(this.RevenuePerCapacitatedMile, 2).ToString());
            // Format f2 always shows two decimals, so 12.5 miles becomes 12.50.
            stringRow.Add(this.TotalMiles.ToString("f2"));
            stringRow.Add(this.CapacitatedMiles.ToString("f2"));
            stringRow.Add(this.EmptyMiles.ToString("f2"));
            // NumRun and NumByVehicle are not written to the row.
            stringRow.Add(this.NumFundingSource.ToString());
            stringRow.Add(this.NumSpaceType.ToString());
            stringRow.Add(this.NumVehicleGroup.ToString());
            stringRow.Add(this.NumDriverByRun.ToString());
            stringRow.Add(this.NumDriverByPerformedTrip.ToString());

            StringBuilder sb = new StringBuilder();
            // Fields are joined by commas and the row ends with CRLF, so rows can be concatenated
            // into a file as they are.
            sb.Append(String.Join(",", stringRow.ToArray())).Append("\r\n");

            return sb.ToString();
        }

        /// <summary>
        /// Wraps the value in double quotes, doubles embedded quotes and strips CR and LF so one
        /// record stays on one line. A null value becomes "".
        /// </summary>
        public string FormatCSVField(string data)
        {
            // For example, a"b becomes "a""b", and a value with a line break loses that break.
            // Quotes are doubled before the outer pair is added, so the outer pair is never
            // escaped.
            return String.Format("\"{0}\"", (data == null ? String.Empty : data.Replace("\"", "\"\"").Replace("\n", "").Replace("\r", "")));
        }

      
    }
}
