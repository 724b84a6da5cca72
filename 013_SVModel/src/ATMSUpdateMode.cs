/*
 * Full takes value 0; serviceOnlyUpdate is pinned to 2, leaving 1 unnamed.
 */
namespace SVModel
{
    public enum ATMSUpdateMode
    {
        Full,
        serviceOnlyUpdate = 2
    }
}
