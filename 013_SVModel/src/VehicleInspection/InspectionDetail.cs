/*
 * One recorded item within an inspection: its zone and item template, when and where it was
 * captured, the value entered and any comment.
 */
using System;

namespace SVModel.VehicleInspection
{
    public class InspectionDetail
    {
        public Guid VehicleInspectionDetailRowId { get; set; }
        public InspectionTemplateZone InspectionZone { get; set; }
        public InspectionTemplateDetail InspectionZoneDetail { get; set; }
        public DateTime InspectedDateTime { get; set; }
        public string Value { get; set; }
        public string InspectionComment { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public InspectionTemplateDetail Template { get; set; }
  

    }
}
