/*
 * Scheduler model types: a trip paired with its charge and billing records, a short and long
 * service level name, a map polygon that tests whether a point lies inside it, and a trip filter
 * keyed by screen area. SVPolygon copies an NPolygon's lat/lon vertices. On the first PointInPoly
 * call it converts them through GeometricsBLL.ToWorld, caches them with a bounding box, and then
 * tests each point against that cache. TripFilter builds all of its holders up front and hands
 * them out by area.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Xml.Serialization;
using CymeVel.Model;
using CymeVel.Utils;
using SchAlgoLib.Model;
using SVModel;

namespace CymeVel.Model
{
    public class SchTripCharge
    {
        public SchTrip Trip { get; set; }
        public TripCharge Charge { get; set; }
        public TripBillingHistory BillingHistory { get; set; }
        public TripBillingHistory BillingAdjustment { get; set; }
    }
  
    public class ServiceLevel
    {
        public string ShortName { get; set; }
        public string LongName { get; set; }
    }
   
    /// <summary>
    /// SVPolygon
    /// <para>specialized version of SVModel.NPolygon, for the SVScheduler</para>
    /// <para>as an end user, if you didn't create the polygon here then you should not touch it</para>
    /// </summary>
    public class SVPolygon
    {
        /// <summary>
        /// World-coordinate copy of Vertices, built on the first PointInPoly call and then kept.
        /// Vertices must be final before that call, because later changes to them are not picked
        /// up.
        /// </summary>
        private WorldPoint[] _verts;
        /// <summary>
        /// Bounding box of _verts, filled in the same pass; starting from MaxValue and MinValue
        /// lets the first vertex set all four sides.
        /// </summary>
        private double _bottom, _left, _right, _top;
        public int PolygonId { get; set; }
        public string PolygonName { get; set; }
        public System.Windows.Media.Color FillColor { get; set; }

        public List<SVPolygonVert> Vertices { get; set; }

        /// <summary>
        /// 1) first create a bounding box around the polygon in "World Coordinates" (map coordinates, not lat - lon)
        /// 2) if the point in question is not inside the BBox, return false
        /// 3) else use the "Ray Casting Algorithm" for finding out whether the point is inside the polygon or not
        /// https://www.google.com/search?q=Ray+Casting+Algorithm
        /// </summary>
        public bool PointInPoly(WorldPoint thePoint)
        {
            //this code comes 95% from NPolygon
            int i, N, iIntersection;
            double Yh, x1, x2, y1, y2, xp, xpl;
            int lastSign;

            if (Vertices.Count == 0)
            {
                return false;
            }

            GeometricsBLL geo = new GeometricsBLL();
            if (_verts == null)
            {
                _verts = new WorldPoint[Vertices.Count];
                int vertexIndex = 0;
                _left = _bottom = double.MaxValue;
                _top = _right = double.MinValue;
                foreach (SVPolygonVert coord in Vertices)
                {
                    WorldPoint pt = geo.ToWorld(coord.Latitude, coord.Longitude);
                    _verts[vertexIndex++] = new WorldPoint(pt.X, pt.Y);
                    _left = Math.Min(_left, pt.X);
                    _bottom = Math.Min(_bottom, pt.Y);
                    _right = Math.Max(_right, pt.X);
                    _top = Math.Max(_top, pt.Y);
                }
            }

            lastSign = 0;
            iIntersection = 0;

            // A point outside the inclusive box cannot be inside, so the ray cast is skipped.
            if (!PointInPolyBBox(thePoint))
            {
                return false;
            }

            N = _verts.Length;
            if (N == 0)
            {
                return false;
            }

            //first check if the point is one of the vertices.
            for (i = 0; i < N; i++)
            {
                if (_verts[i].X == thePoint.X && _verts[i].Y == thePoint.Y)
                {
                    return true;
                }
            }

            //Ray Casting Algorithm 
            x1 = _verts[N - 1].X;
            // Walks back from the last vertex to the nearest vertex with a different X and seeds
            // lastSign with that edge's X direction. A ray through vertex 0 is then judged like
            // one through any other shared vertex. If every vertex has the same X, lastSign stays
            // 0.
            i = N - 2;
            while (i >= 0)
            {
                x2 = _verts[i].X;
                if (x2 != x1)
                {
                    lastSign = CalcSign(x2, x1);
                    break;
                }
                x1 = x2;
                i--;
            }

            xpl = thePoint.X;
            Yh = thePoint.Y;
            WorldPoint firstVertex = _verts[0];
            x1 = firstVertex.X;
            y1 = firstVertex.Y;
            // Each step takes the edge from vertex i-1 (x2, y2) to vertex i (x1, y1) and counts
            // the edges that a ray from the point toward larger Y crosses.
            for (i = 1; i < N; i++)
            {
                x2 = x1;
                x1 = _verts[i].X;
                y2 = y1;
                y1 = _verts[i].Y;
                // Keeps edges whose X span holds the point's X, ends included. When x2 equals x1
                // both halves are true, so vertical edges always pass and matter only through the
                // on-segment check below.
                if ((x2 >= x1 || xpl >= x2 && xpl <= x1) && (x2 <= x1 || xpl >= x1 && xpl <= x2))
                {
                    if (x2 == x1 && xpl == x2)
                    {
                        //The segment is vertical
                        if (Yh >= y2 && Yh <= y1 || Yh <= y2 && Yh >= y1)
                        {
                            return true;
                        }
                    }
                    if (x2 != x1)
                    {
                        // xp is the edge's Y at the point's X, found by linear interpolation.
                        // Example: for the edge (0,0) to (10,10), the point (4,7) gives xp = 0 +
                        // (10/10)*4 = 4, which is below 7, so there is no crossing; the point
                        // (4,2) gives the same xp = 4, which is at least 2, so it counts.
                        xp = y2 + (y1 - y2) / (x1 - x2) * (xpl - x2);
                        if (xp == Yh)
                        {    //интересующая точка лежит на одной из сторон многоугольника.
                            return true;
                        }
                        // A ray through the edge's start vertex counts only when the boundary
                        // changes X direction there. Together with the end-vertex case, a vertex
                        // where the boundary keeps going counts once, and a vertex where it turns
                        // back counts twice, which leaves parity unchanged.
                        if (xpl == x2)
                        {
                            if (Yh <= y2 && CalcSign(x2, x1) != lastSign)
                            {
                                iIntersection++;
                            }
                        }
                        else if (xpl == x1)
                        {
                            // Counts the crossing at the end vertex and records this edge's
                            // direction for the next edge's start-vertex check.
                            if (Yh <= y1)
                            {
                                lastSign = CalcSign(x2, x1);
                                iIntersection++;
                            }
                        }
                        else if (xp >= Yh)
                        {
                            iIntersection++;
                        }
                    }
                }
            }
            if (iIntersection % 2 != 0)
            {
                return true;
            }
            else return false;
        }

        /// <summary>
        /// Returns 1 when Xa &gt; Xb and -1 otherwise, so equal values give -1; in PointInPoly only
        /// edges whose X values differ reach it.
        /// </summary>
        private int CalcSign(double Xa, double Xb)
        {
            double Xr;
            Xr = Xa - Xb;
            if (Xr > 0)
            {
                return 1;
            }
            else
            {
                return -1;
            }
        }

        private bool PointInPolyBBox(WorldPoint p)
        {
            if (p.X >= _left && p.X <= _right && p.Y >= _bottom && p.Y <= _top)
            {
                return true;
            }
            else return false;
        }

        /// <summary>
        /// SVPolygon Constructor
        /// </summary>
        public SVPolygon(NPolygon nPoly)
        {
            PolygonId = nPoly.PolygonId;
            PolygonName = nPoly.PolygonName;
            // Copies the colour channels and sets alpha to 255, so the fill is fully opaque.
            System.Windows.Media.Color color = new System.Windows.Media.Color();
            color.R = nPoly.R;
            color.G = nPoly.G;
            color.B = nPoly.B;
            color.A = 255;
            FillColor = color;
            // Vertices keep the order of nPoly.Vertices, and PointInPoly walks them in that order;
            // Sequence is copied but not used for sorting.
            Vertices = new List<SVPolygonVert>();
            foreach (NPolygonVert v in nPoly.Vertices)
            {
                Vertices.Add(new SVPolygonVert()
                {
                    Latitude = v.Latitude,
                    Longitude = v.Longitude,
                    Sequence = v.Sequence
                });
            }
        }
    }

    public class SVPolygonVert
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public int Sequence { get; set; }
    }
}

namespace CymeVel.Model
{
    public class TripFilter
    {
        public enum TripFilterArea
        {
            Dispatch = 0,
            Home = 1,
            Schedule = 2,
            Print = 3,
            BatchSchedule = 4,
            BatchScriptStep = 5
        }

        List<TripFilterHolder> _tripFilterHolder = new List<TripFilterHolder>();

        /// <summary>
        /// Builds six holders, one for each TripFilterArea value from 0 to 5. Each has its own
        /// selection wrappers over the same source lists, so a choice made in one area does not
        /// show in another. Each holder reads the running App's user.
        /// </summary>
        public TripFilter(List<NSpaceType> spaceTypeList, List<FundingSource> fundingSourceList, List<SVModel.TripOther> tripOtherList)
        {

            // create a filter for each Area Use
            _tripFilterHolder.Add(new TripFilterHolder(spaceTypeList, fundingSourceList, tripOtherList));
            _tripFilterHolder.Add(new TripFilterHolder(spaceTypeList, fundingSourceList, tripOtherList));
            _tripFilterHolder.Add(new TripFilterHolder(spaceTypeList, fundingSourceList, tripOtherList));
            _tripFilterHolder.Add(new TripFilterHolder(spaceTypeList, fundingSourceList, tripOtherList));
            _tripFilterHolder.Add(new TripFilterHolder(spaceTypeList, fundingSourceList, tripOtherList));
            _tripFilterHolder.Add(new TripFilterHolder(spaceTypeList, fundingSourceList, tripOtherList));
        }

        public TripFilterHolder GetTripFilter(TripFilterArea area)
        {
            // The area is cast to an index, so the enum values must stay 0 to 5 in step with the
            // six holders; any other value throws ArgumentOutOfRangeException.
            return _tripFilterHolder[(int)area];
        }
    }
}
