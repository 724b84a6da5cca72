/*
 * Address used as an event location: a required street address up to 256 characters, an optional
 * name, second line, city, state and zip with their own caps, and coordinates.
 */
using System.ComponentModel.DataAnnotations;

namespace SVModel.API
{
    public class Location
    {
        [System.ComponentModel.DataAnnotations.MaxLength(50)]
        public string Name { get; set; }

        [System.ComponentModel.DataAnnotations.MaxLength(256)]
        [System.ComponentModel.DataAnnotations.Required]
        public string Address { get; set; }

        [System.ComponentModel.DataAnnotations.MaxLength(256)]
        public string Address1 { get; set; }

        [System.ComponentModel.DataAnnotations.MaxLength(100)]
        public string City { get; set; }

        [System.ComponentModel.DataAnnotations.MaxLength(50)]
        public string State { get; set; }

        [System.ComponentModel.DataAnnotations.MaxLength(50)]
        public string Zip { get; set; }

        /// <summary>
        /// Lat and Lon are doubles, so Required always passes and an unset coordinate reads as 0;
        /// no range check applies.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Required]
        public double Lat { get; set; }

        [System.ComponentModel.DataAnnotations.Required]
        public double Lon { get; set; }
    }
}
