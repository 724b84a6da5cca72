namespace CymeVel.Utils
{
    using System.Configuration;

    /// <summary>
    /// Class Config
    /// </summary>
    public static class Config
    {
        #region Constants

        private const string FORGOT_PASSWORD_KEY = "ForgotPasswordLink";
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the Forgot Password application configuration key.
        /// </summary>
        /// <value>The Forgot Password application configuration key.</value>
        public static string ForgotPasswordLink
        {
            get
            {
                // Returns null when the key is not in appSettings.
                return ConfigurationManager.AppSettings[FORGOT_PASSWORD_KEY];
            }
        }

        #endregion
    }
}
