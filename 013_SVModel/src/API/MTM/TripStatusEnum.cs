/*
 * Gives names to four trip status codes with fixed numeric values.
 */
namespace SVModel.API.MTM
{
    public enum TripStatusEnum
    {
        VALID = 1,
        NOSHOWBYMEMBER = 7,
        MEMBERCANCEL = 10,
        TURNBACK = 11
    }
}
