using System.Collections.Generic;

namespace SVModel
{
    /// <summary>
    /// A named area drawn on the map: its fill color and its vertices in order.
    /// </summary>
    public class NPolygon
    {
        public int PolygonId { get; set; }
        public string PolygonName { get; set; }
        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }
        public List<NPolygonVert> Vertices { get; set; }
    }
}
