/*
 * Holds the base URL and function code for one of three preset environments, and lets an
 * environment variable replace the preset URL.
 */
using System;

namespace DaltaLio.SDK
{
    public class AppEnvironment
    {
        public string Url { get; }
        public string FunctionCode { get; }

        /// <summary>
        /// Environment variable that, when set, replaces the preset's base URL (e.g. a trip-offers
        /// service on this machine for tests).
        /// </summary>
        public const string URL_SETTING = "DALTALIO_TRIPOFFERS_URL";

        /// <summary>
        /// The override is read when each instance is built; an unset or empty variable keeps the
        /// preset URL.
        /// </summary>
        private AppEnvironment(string url, string functionCode)
        {
            var urlSetting = Environment.GetEnvironmentVariable(URL_SETTING);
            Url = string.IsNullOrEmpty(urlSetting) ? url : urlSetting;
            FunctionCode = functionCode;
        }

        /// <summary>
        /// Each preset is an expression-bodied property, so every access builds a new instance and
        /// reads the environment variable again.
        /// </summary>
        public static AppEnvironment DEVELOPMENT =>
            new AppEnvironment(
                "https://trip-offers-dev.example",
                "<DEVELOPMENT_FUNCTION_CODE>");

        public static AppEnvironment TEST =>
            new AppEnvironment(
                "https://trip-offers-test.example",
                "<TEST_FUNCTION_CODE>");

        public static AppEnvironment PRODUCTION =>
            new AppEnvironment(
                "https://trip-offers-prod.example",
                "<PRODUCTION_FUNCTION_CODE>");
    }
}
