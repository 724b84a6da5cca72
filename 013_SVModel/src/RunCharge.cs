/*
 * Holds one run charge line and writes it as quoted CSV: ReportHeader gives the eleven column
 * names, and ReportRow the matching eleven values for one instance. ExtAmount is stored as given,
 * not computed from Qty and Rate here.
 */
using System;
using System.Collections.ObjectModel;

namespace SVModel
{
    /// <summary>
    /// A charge line of a run, from hours or miles, with the legs it was computed from.
    /// </summary>
    public class RunCharge
    {
        /// <summary>
        /// Hourly is 0 and Mileage is 1. MileChargeCalMethod below has a single value, UseRounded,
        /// which is 0.
        /// </summary>
        public enum RunChargeType
        {
            Hourly,
            Mileage
        }

        public enum MileChargeCalMethod
        {
            UseRounded
        }

        public int WorkDayId { get; set; }
        public string RunName { get; set; }
        public DateTime ServiceDate { get; set; }
        public string DriverName { get; set; }
        public string VehicleName { get; set; }
        public string FundingSourceName { get; set; }
        public string Description { get; set; }
        public string ProcedureCode { get; set; }
        public string Unit { get; set; }
        public double Qty { get; set; }
        public decimal Rate { get; set; }
        public decimal ExtAmount { get; set; }
        public ObservableCollection<RunChargeLeg> LegList { get; set; }

        /// <summary>
        /// Column order here must match the value order written by ReportRow.
        /// </summary>
        public static string ReportHeader()
        {
            return "\"Date\",\"Run Name\",\"Driver\",\"Vehicle\",\"Funding Source\",\"Description\",\"Procedure Code\",\"Unit\",\"Qty\",\"Rate\",\"Ext Amount\"";
        }

        public string ReportRow()
        {
            // Each value is wrapped in double quotes, and the date and numbers are formatted in
            // the current culture. For example, Qty 2.5 and Rate 12.50m under a comma-decimal
            // culture give "2,5" and "12,50", and the quotes keep those commas from splitting the
            // row.
            return "\"" + ServiceDate.ToShortDateString() + "\"," +
                "\"" + RunName + "\"," +
                "\"" + DriverName + "\"," +
                "\"" + VehicleName + "\"," +
                "\"" + FundingSourceName + "\"," +
                "\"" + Description + "\"," +
                "\"" + ProcedureCode + "\"," +
                "\"" + Unit + "\"," +
                "\"" + Qty.ToString() + "\"," +
                "\"" + Rate.ToString() + "\"," +
                "\"" + ExtAmount.ToString() + "\"";
        }
    }
}
