namespace SVModel
{
    /// <summary>
    /// A rider's id with the client code a broker knows the rider by.
    /// </summary>
    public class CustomerCode
    {
        public int CustomerId { get; set; }
        public string ClientCode { get; set; }
    }
}
