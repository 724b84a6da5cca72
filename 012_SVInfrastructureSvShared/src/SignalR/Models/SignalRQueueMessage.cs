/*
 * Data bag that SignalRService serializes to JSON and puts on the "signalr" queue. It carries a
 * position, where Lat and Lon always have a value and speed, altitude and bearing may be null,
 * plus run, vehicle, employee, service, client and trip identifiers.
 */
using System;

namespace SVInfrastructure.SvShared.SignalR.Models
{
    public class SignalRQueueMessage
    {
        public string Source { get; set; }
        public string Action { get; set; }
        public int? RunId { get; set; }
        public double Lat { get; set; }
        public double Lon { get; set; }
        public double? Speed { get; set; }
        public double? Altitude { get; set; }
        public int? VehicleId { get; set; }
        public double? Bearing { get; set; }
        public string DateTimeStr { get; set; }
        public int EmployeeId { get; set; }
        public string BrokerageOnVehicle { get; set; }
        public int? Odometer { get; set; }
        /// <summary>
        /// This is a nullable DateTime, kept apart from the string DateTimeStr; under default
        /// Newtonsoft settings both are written, and a null one is written as JSON null.
        /// </summary>
        public DateTime? DateTimeString { get; set; }
        public int ServiceId { get; set; }
        public int SvClientId { get; set; }
        public string UserName { get; set; }
        public Guid? TripGuid { get; set; }
    }
}
