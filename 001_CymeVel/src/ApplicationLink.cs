/*
 * One navigation page: its name, target URI and whether it is excluded.
 */
using System;

namespace CymeVel
{
    public class ApplicationLink
    {
        public string LinkName { get; set; }
        public bool Exclude { get; set; }
        public Uri NavigationURI { get; set; }
    }
}
