/*
 * Bundles employees, work templates, work days, vehicles, a server response and two role or
 * authentication flags into one object.
 */
using System.Collections.Generic;

namespace SVModel
{
    public class EmployeeSchedule
    {
        /// <summary>
        /// A single NEmployee is kept beside the nEmployees list, and nothing here ties it to that
        /// list.
        /// </summary>
        public NEmployee nEmployee { get; set; }
        public List<NEmployee> nEmployees { get; set; }
        public List<ServiceWorkTemplate> serviceWorkTemplates { get; set; }
        public List<ServiceWorkDay> serviceWorkDays { get; set; }
        public List<Vehicle> vehicles { get; set; }
        public SVServerResponse serverResponse { get; set; }
        public bool isAuthenticated { get; set; }
        public List<ServiceWorkDay> myServiceWorkDays { get; set; }
        public bool isInRoleDesktopClient { get; set; }


    }

}
