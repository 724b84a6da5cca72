/*
 * Names three brokerage kinds with implicit values 0, 1 and 2.
 */
namespace SVModel.Brokerage
{
    public enum BrokerageType
    {
        MTM,
        Logisticare,
        Circulation
    }
}
