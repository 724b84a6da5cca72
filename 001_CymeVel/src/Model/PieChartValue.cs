/*
 * Holds revenue and percentage share for one space type, with matching CSV header and row text.
 */
namespace CymeVel.Model
{
    public class PieChartValue
    {
        public decimal Revenue { get; set; }

        public string SpaceType { get; set; }

        public double PercentageOfTotal { get; set; }

        public static string ReportHeader()
        {
            return "\"Space Type\",\"Revenue\",\"Percent of Total\"";
        }

        public string ReportRow()
        {
            // Revenue is rounded to two places and the percentage is printed with two decimals;
            // for example, 1234.567 and 12.3456 give 1234.57 and 12.35.
            return "\"" + this.SpaceType + "\",\"" + decimal.Round(this.Revenue, 2).ToString() + "\",\"" + this.PercentageOfTotal.ToString("f2") + "\"";
        }
    }
}
