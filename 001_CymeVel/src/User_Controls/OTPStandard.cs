/*
 * Holds two app-wide OTP thresholds as static, settable values.
 */
namespace CymeVel.User_Controls
{
    class OTPStandard
    {
        public static double OTPBelowWhichBelowStandard { get; set; }
        public static double OTPUpperMeetsStandard { get; set; }
    }
}
