/*
 * Settable data holder for one provider: two integer ids, an address and an approximate mileage
 * value.
 */
namespace BriviRel.Model
{
    public class BriviRelProviderInfo
    {
        public int SVClientId { get; set; }
        public int SVCustomerId { get; set; }
        public AddressLocation Address { get; set; }
        public double ApproxMilesToGarage { get; set; }
    }
}
