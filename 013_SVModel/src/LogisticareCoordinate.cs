namespace SVModel
{
    /// <summary>
    /// A latitude and longitude as the broker's API takes them (rounded by the caller).
    /// </summary>
    public class LogisticareCoordinate
    {
        public decimal? Latitude { get; set; }
        public decimal? Longitude { get; set; }
    }
}
