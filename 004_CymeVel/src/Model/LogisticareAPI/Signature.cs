/*
 * Carries one image as a Base64 string in a single property.
 */
namespace CymeVel.Model.LogisticareAPI
{
    public class Signature
    {
        public string Base64ImageData { get; set; }
    }
}
