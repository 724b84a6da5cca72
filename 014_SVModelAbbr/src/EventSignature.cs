/*
 * Plain class, with no data contract attributes, that carries signature strokes as a string
 * together with location, time, run, optional billing miles and an optional time row; Type tells
 * which kind of signature it is.
 */
namespace SVModelAbbr
{
    using System;
    
    
    public class EventSignature
    {
        
        public string XAMLStrokes { get; set; }
        
        public int ServiceId { get; set; }
        
        public double Latitude { get; set; }
        
        public double Longitude { get; set; }
        
        public System.DateTime DateTime { get; set; }
        
        public string DateTimeString { get; set; }
        
        public int RunId { get; set; }
        
        public System.Nullable<double> BillingMiles { get; set; }
        
        public SigType Type { get; set; }
        
        public System.Nullable<System.Guid> EmployeeTimeRowId { get; set; }
        
        /// <summary>
        /// Members take the values 0, 1 and 2 in declaration order, so inserting one in the middle
        /// renumbers the ones after it.
        /// </summary>
        public enum SigType
        {
            Passenger,
            Driver,
            FinishShift
        }
    }
}
