/*
 * Holds six report "include inactive" flags and stores them as XML through XmlSerializer: Save
 * writes the current instance to a file, and Read builds a new instance from one.
 * CreateSettingsDirectory returns a UserSettings folder beside the executable, creating it if
 * missing. It does so only when UserHasDirectoryAccessRights finds an allow rule for write rights
 * held by one of the current user's roles and no matching deny rule; otherwise it returns an empty
 * string.
 */
using System;
using System.IO;
using System.Security.AccessControl;
using System.Windows.Controls;

namespace CymeVel.Views
{
    public class MySettings
    {
        public bool IncludeInactiveFundingSources { get; set; }
        public bool IncludeInactiveRuns { get; set; }
        public bool IncludeInactiveVehicles { get; set; }
        public bool IncludeInactiveEmployees { get; set; }
        public bool IncludeInactiveSpaceTypes { get; set; }
        public bool IncludeInactivePatients { get; set; }

        public void Save(string filename) 
        { 
            // StreamWriter replaces any existing file, and disposal flushes the XML before Save
            // returns.
            using (var writer = new StreamWriter(filename)) 
            { 
                var serializer = new System.Xml.Serialization.XmlSerializer(typeof(MySettings)); 
                serializer.Serialize(writer, this); 
            } 
        }

        public static MySettings Read(string filename)
        {
            using (var reader = new StreamReader(filename))
            {
                var serializer = new System.Xml.Serialization.XmlSerializer(typeof(MySettings));
                // "as" gives null instead of throwing if the deserialized object is not a
                // MySettings.
                return serializer.Deserialize(reader) as MySettings;
            }
        }

        public static string CreateSettingsDirectory()
        {
            string settingsDir;
            string currentPath = System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
            // Check if current executable directory has write access
            if(UserHasDirectoryAccessRights(currentPath, FileSystemRights.Write))
            {
                settingsDir = currentPath + "\\UserSettings";
                if (!System.IO.Directory.Exists(settingsDir))
                    System.IO.Directory.CreateDirectory(settingsDir);
                // The returned path has no trailing separator, and callers get an empty string
                // when the write check fails, so they must test for that before adding a file
                // name.
                return settingsDir;
            }
            else
                return string.Empty;
        }

        private static bool UserHasDirectoryAccessRights(string path, FileSystemRights accessRights)
        {
            bool isWriteAccess = false;
            try
            {
                DirectoryInfo dInfo = new DirectoryInfo(path);
                // Both explicit and inherited rules are read, with identities as NTAccount names
                // so IsInRole can match them by name.
                AuthorizationRuleCollection collection = dInfo.GetAccessControl().GetAccessRules(true, true, typeof(System.Security.Principal.NTAccount));
                System.Security.Principal.WindowsIdentity identity = System.Security.Principal.WindowsIdentity.GetCurrent();
                System.Security.Principal.WindowsPrincipal principal = new System.Security.Principal.WindowsPrincipal(identity);
                foreach (AuthorizationRule reference in collection)
                {
                    FileSystemAccessRule rule = reference as FileSystemAccessRule;
                    if (rule != null)
                    {
                        // Any overlap of rights counts, so a rule granting only part of the
                        // requested rights still matches.
                        if ((rule.FileSystemRights & accessRights) > 0)
                        {
                            var ntAccount = reference.IdentityReference as System.Security.Principal.NTAccount;
                            if (ntAccount != null)
                            {
                                if (principal.IsInRole(ntAccount.Value))
                                {
                                    // A matching Deny returns false at once, even if an earlier
                                    // Allow rule already set the flag.
                                    if (rule.AccessControlType == System.Security.AccessControl.AccessControlType.Deny)
                                        return false;
                                    isWriteAccess = true;
                                }
                            }
                        }
                    }
                }
            }
            catch (UnauthorizedAccessException)
            {
                // Only a refused ACL read is treated as no access; other exceptions reach the
                // caller.
                isWriteAccess = false;
            }
            return isWriteAccess;
        }
    }

    /// <summary>
    /// Interaction logic for Reports.xaml
    /// </summary>
    public partial class Reports : Page
    {
        private static Action EmptyDelegate = delegate () { };

        private enum PrintBy {Run, Driver };
    }
}
