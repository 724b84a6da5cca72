namespace SVModel
{
    /// <summary>
    /// The service area a run template is bound to.
    /// </summary>
    public class ServiceAreaPolygon
    {
        public int ServiceAreaPolygonId { get; set; }
        public string Name { get; set; }
    }
}
