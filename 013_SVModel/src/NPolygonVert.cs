namespace SVModel
{
    /// <summary>
    /// One vertex of an NPolygon.
    /// </summary>
    public class NPolygonVert
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public int Sequence { get; set; }
    }
}
