/*
 * One named zone of an inspection template, ordered by Sequence, holding its item templates and
 * the details recorded against them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace SVModel.VehicleInspection
{
   public class InspectionTemplateZone
    {
        public Guid ZoneRowId { get; set; }
        public Guid InspectionTemplateRowId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public int Sequence { get; set; }
        public List<InspectionTemplateDetail> DetailTemplates { get; set; }
        public List<InspectionDetail> Details { get; set; }
    }
}
