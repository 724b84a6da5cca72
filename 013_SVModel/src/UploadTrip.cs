/*
 * Bundles a trip, its customer, client id and user name for upload.
 */
namespace SVModel
{
    public class UploadTrip
    {
        public int SVClientId { get; set; }
        public NSchTrip Trip { get; set; }
        public Customer TripCustomer { get; set; }
        public string UserName { get; set; }

    }
}
