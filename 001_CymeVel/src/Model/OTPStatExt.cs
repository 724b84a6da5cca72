using SVModel;

namespace CymeVel.Model
{
    /// <summary>
    /// Links one OTPStat with one of its hourly metrics, so a view can set that metric.
    /// </summary>
    public class OTPStatExt
    {
        /// <summary>
        /// The OTPStat record that is being represented
        /// </summary>
        public OTPStat Stat { get; set; }

        /// <summary>
        /// The metric object within the OTPStat Stat object that shows OTP performance for a particular hour
        /// this is the object that can be set by the user (is it on time?)
        /// </summary>
        public OTPStat.OTPHourMetric Metric { get; set; }
    }
}
