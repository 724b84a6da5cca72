/*
 * Holds one hour's on-time counts as plain ints with no logic. OnTimePercent is stored, not
 * computed from the counts, so its scale is whatever the code that fills it used.
 */
namespace SVModel
{
    /// <summary>
    /// On-time performance counts for one hour of the day (HourOfDay 0 holds the totals).
    /// </summary>
    public class OTPStat
    {
        /// <summary>
        /// Seven values, numbered 0 to 6 in the listed order; nothing here maps a value to one of
        /// the count properties.
        /// </summary>
        public enum OTPHourMetric
        {
            Incomplete,
            Late,
            Early,
            Canceled,
            DryRun,
            DropoffLate,
            LatePickupReturn
        }

        public int HourOfDay { get; set; }
        public int Complete { get; set; }
        public int Incomplete { get; set; }
        public int Late { get; set; }
        public int Early { get; set; }
        public int Canceld { get; set; }
        public int DryRun { get; set; }
        public int Appointments { get; set; }
        public int Returns { get; set; }
        public int LatePickupReturn { get; set; }
        public int EarlyPickupReturn { get; set; }
        public int LatePickupAppt { get; set; }
        public int EarlyPickupAppt { get; set; }
        public int LateDropoffAppt { get; set; }
        public int EarlyDropoffAppt { get; set; }
        public double OnTimePercent { get; set; }
    }
}
