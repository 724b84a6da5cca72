/*
 * Pairs a trip operation outcome, success or failure, with create, update or cancel.
 */
namespace SVModel
{
    public enum EnumTripOperationStatus
    {
        Success,
        Failure
    }

    public enum EnumTripOperationType
    {
        Create,
        Update,
        Cancel
    }
}
