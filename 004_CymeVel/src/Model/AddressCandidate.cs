/*
 * Plain data holder for one address match: street, city, state, zip, a summary string, and the
 * match's latitude and longitude.
 */
using System;

namespace CymeVel.Model
{
    public class AddressCandidate
    {

        public String Address { get; set; }
        public String City { get; set; }
        public String State { get; set; }
        public String Zip { get; set; }
        public String AddressSummary { get; set; }

        public Double Latitude { get; set; }
        public Double Longitude { get; set; }
    }
}
