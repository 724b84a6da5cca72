/*
 * Carries signature image data as text in its single property.
 */
namespace CymeVel.Model.LogisticareAPI
{
    public class Signature
    {
        public string Base64ImageData { get; set; }
    }
}
