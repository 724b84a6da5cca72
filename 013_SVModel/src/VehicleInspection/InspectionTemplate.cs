/*
 * A reusable inspection template: a name, a type, ordered zones, optional mileage and day
 * intervals, the vehicles it applies to and the inspections made from it, plus publish and
 * inactive flags.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace SVModel.VehicleInspection
{
    public class InspectionTemplate
    {
        /// <summary>
        /// The Display names give the labels shown to users, such as "Pre-Trip". The underlying
        /// values run 0 to 3 in declaration order, so reordering them changes any value stored as
        /// an integer.
        /// </summary>
        public enum InspectionType
        {
                [Display(Name = "Pre-Trip")]
                Pre,
                [Display(Name = "Post-Trip")]
                Post,
                [Display(Name = "On Demand")]
                OnDemand,
                 [Display(Name = "Interval")]
                 Interval
        }
        public Guid TemplateId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public List<InspectionTemplateZone> InspectionZones { get; set; }
       
        public InspectionType Type { get; set; }

        /// <summary>
        /// Both intervals are nullable, so either one can be left unset.
        /// </summary>
        public int? IntervalMiles {get;set;}
        public int? IntervalDays { get; set; }

        public List<Vehicle> Vehicles { get; set; }

        public List<Inspection> Inspections { get; set; }
        public bool IsPublished { get; set; }
        public bool IsInactive { get; set; }
        public DateTime? WhenPublished { get; set; }

        public bool IsWithFailure { get; set; }
    }
}
