/*
 * Lists the trip kinds, stored as short from 1; the default 0 matches no named member.
 */
namespace DaltaLio.Models.Enums
{
    public enum TripType : short
    {
        Appt = 1,
        Return = 2,
        WillCall = 3
    }
}
