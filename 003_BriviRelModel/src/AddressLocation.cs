using SchAlgoLib.Model;

namespace BriviRel.Model
{
    /// <summary>
    /// An address with its coordinates: the scheduler model's NAddressLocation under the name that
    /// the ride requests and provider lookups use.
    /// </summary>
    public class AddressLocation : NAddressLocation
    {
    }
}
