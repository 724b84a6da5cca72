namespace CymeVel.PopupWindows
{
    /// <summary>
    /// Data contract for representing the most pertinent information
    /// about a batch's scheduled run. 
    /// </summary>
    public class BatchScheduledRuns
    {        
        /// <summary>
        /// The name of the run.
        /// </summary>
        public string RunName { get; set; }
        
        /// <summary>
        /// The number of trips that the run is scheduled to include.
        /// </summary>
        public string TripsScheduled { get; set; }
        
        /// <summary>
        /// The total mileage of the run.
        /// </summary>
        public string TotalRunMileage { get; set; }
    }
}
