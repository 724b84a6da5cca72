/*
 * Describes one navigation link: its name, an exclusion flag and a target address.
 */
using System;

namespace CymeVel
{
    public class ApplicationLink
    {
        public string LinkName { get; set; }
        public Boolean Exclude { get; set; }
        public Uri NavigationURI { get; set; }
    }
}
