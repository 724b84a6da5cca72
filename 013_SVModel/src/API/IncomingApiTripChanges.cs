/*
 * Records one change text sent for a trip, keyed by row id, client, brokerage, trip GUID and
 * service date, with an optional cancel flag and an acceptance date and name.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace SVModel.API
{
    public class IncomingApiTripChanges
    {
        /// <summary>
        /// Required always passes on the Guid, int and DateTime fields because they can't be null,
        /// so Guid.Empty and 0 pass too.
        /// </summary>
        [Required]
        public Guid RowId { get; set; }
        [Required]
        public int SVClientId { get; set; }

        [Required]
        [MaxLength(100)]
        public string Brokerage { get; set; }

        [Required]
        public Guid TripGUID { get; set; }

        [Required]
        public DateTime ServiceDate { get; set; }

        [Required]
        [MaxLength(500)]
        public string TripChanges { get; set; }

        public Nullable<bool> IsCanceled { get; set; }

        public Nullable<DateTime> AcceptedDate { get; set; }

        [MaxLength(100)]
        public string AcceptedBy { get; set; }


    }
}
