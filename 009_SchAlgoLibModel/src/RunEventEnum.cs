namespace SchAlgoLib.Model
{
    /// <summary>
    /// The kinds of events on a run and of trips.
    /// </summary>
    public class RunEventEnum
    {
        /// <summary>
        /// What a run event does: the vehicle leaving the garage, a rider's pickup or dropoff,
        /// the vehicle returning to the garage.
        /// </summary>
        public enum RunEventType
        {
            Pickup,
            Dropoff,
            PullOut,
            PullIn
        }

        /// <summary>
        /// Whether an event belongs to the leg that goes to an appointment or to the leg after it.
        /// </summary>
        public enum RunEventTripType
        {
            Appointment,
            Subsequent
        }

        /// <summary>
        /// Whether a trip goes to an appointment or returns from one.
        /// </summary>
        public enum TripType
        {
            Appointment,
            Return
        }
    }
}
