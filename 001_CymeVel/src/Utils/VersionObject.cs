using System;
using System.Collections.Generic;

namespace CymeVel.Utils
{
    /// <summary>
    /// Supplies the version label shown by the app and the set of columns a custom trip import must
    /// contain.
    /// </summary>
    internal static class VersionObject
    {
        #region vars 

        /// <summary>
        /// Built lazily on first use by either member, and not guarded against concurrent first
        /// calls.
        /// </summary>
        private static Dictionary<string, string> _dictRequiredFields;

        private const string ISTEST = ""; // determines if we are a test or prod build of the app and should get a "T" suffix

        /// <summary>
        /// The running version: the ClickOnce deployment's when network deployed, else this
        /// assembly's (the MSI install).
        /// </summary>
        public static Version Version
        {
            get
            {
                if (System.Deployment.Application.ApplicationDeployment.IsNetworkDeployed)
                {
                    return System.Deployment.Application.ApplicationDeployment.CurrentDeployment.CurrentVersion;
                }
                return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            }
        }

        /// <summary>
        /// Under ClickOnce this reports the deployment version; a local run has no deployment
        /// version and shows "(?)" instead.
        /// </summary>
        public static string APP_VERSION
        {
            get
            {
                if (_dictRequiredFields == null)
                {
                    ConstructRequiredFieldDict();
                }

                string version = string.Empty;
                if (System.Deployment.Application.ApplicationDeployment.IsNetworkDeployed)
                {
                    // desktop app is currently network deployed, so get proper clickonce version number
                    return (System.Deployment.Application.ApplicationDeployment.CurrentDeployment.CurrentVersion.ToString() + " Desktop " + version).Trim();
                }
                else
                {
                    // desktop app is not network deployed (i.e.; installed locally)... fall out
                    return "(?) Desktop " + version + ISTEST;
                }

            }
        }

        /// <summary>
        /// The match is exact and case sensitive, for example "servicedate" does not count as
        /// "ServiceDate".
        /// </summary>
        public static bool IsRequiredCustomImportField(string field)
        {
            if (_dictRequiredFields == null)
            {
                ConstructRequiredFieldDict();
            }

            return _dictRequiredFields.ContainsKey(field);
        }

        private static void ConstructRequiredFieldDict()
        {
            // Keys must be unique; a repeated entry would make Add throw the first time the set is
            // built.
            string[] clientHeaders = { "ServiceDate", "PickupReqTime", "FirstName", "LastName", "PickupAddress", "PickupCity", "PickupState", "DropoffAddress", "DropoffCity", "DropoffState" };

            _dictRequiredFields = new Dictionary<string, string>();
            foreach (string field in clientHeaders)
            {
                _dictRequiredFields.Add(field, field);
            }


        }

        #endregion

    }
}
