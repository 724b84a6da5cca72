namespace SchAlgoLib.Model
{
    /// <summary>
    /// A trip's will-call state as stored in its WillCallStatus byte: 0 for a trip with a known
    /// pickup time, 1 for a will-call trip (the rider calls when ready; its pickup is parked at
    /// 23:59 of the service date).
    /// </summary>
    public enum WillCallStatus : byte
    {
        Unscheduled = 0,
        Scheduled = 1,
        NeedsRide = 1
    }
}
