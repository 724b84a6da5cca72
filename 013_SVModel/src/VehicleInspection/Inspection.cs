/*
 * One vehicle inspection: who inspected which vehicle, when it started and ended, the recorded
 * details, the result and failure count, the template and zones it followed, and prepared CSV
 * strings for export.
 */
using System;
using System.Collections.Generic;

namespace SVModel.VehicleInspection
{
  public class Inspection
    {
        public NEmployee Inspector { get; set; }
        public Vehicle Vehicle { get; set; }
        public Guid InspectionId { get; set; }
        public Guid VehicleInspectionTemplateId { get; set; }
        public DateTime StartDateTime { get; set; }
        /// <summary>
        /// Nullable, so an inspection can be held without an end time.
        /// </summary>
        public DateTime? EndDateTime { get; set; }
        public string SignatureURL { get; set; }
        public List<InspectionDetail> InspectionDetail { get; set; }
        public string InspectionResult { get; set; }
        public int DetailInstancesFailed { get; set; }
        public InspectionTemplate Template { get; set; }
        public List<InspectionTemplateZone> Zones { get; set; }
        public DateTime? LastModified { get; set; }
        public bool IsWithFailure { get; set; }
        /// <summary>
        /// The CSV headings and values are plain stored strings and are not computed in this class.
        /// </summary>
        public string CsvRowHeadings { get; set; }
        public string CsvRowValues { get; set; }
        public string CsvDownload { get; set; }

        public string CsvHref { get; set; }


    }
}
