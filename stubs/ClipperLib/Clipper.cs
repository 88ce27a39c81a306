// Stands in for the ClipperLib polygon clipping library (the older Clipper API: IntPoint, IntRect,
// Clipper with AddPolygon(s), Execute, GetBounds, Orientation and Area) that PatternLoader uses
// to cut regions to the pattern's clip rectangle. A thin adapter over the NuGet package Clipper2.
// Orientation and Area keep the old sign: positive for counter-clockwise with y up.
using System.Collections.Generic;
using C2 = Clipper2Lib;

namespace ClipperLib
{
    public struct IntPoint
    {
        public long X;
        public long Y;

        public IntPoint(long x, long y)
        {
            X = x;
            Y = y;
        }
    }

    public struct IntRect
    {
        public long left;
        public long top;
        public long right;
        public long bottom;
    }

    public enum ClipType { ctIntersection }

    public enum PolyType { ptSubject, ptClip }

    // Clipper2 takes one fill rule for both subject and clip; with even-odd the only one in use,
    // the two always agree.
    public enum PolyFillType { pftEvenOdd }

    public class Clipper
    {
        private readonly C2.Clipper64 m_Clipper = new C2.Clipper64();

        public void AddPolygon(List<IntPoint> polygon, PolyType polyType)
        {
            if (polyType == PolyType.ptSubject)
            {
                m_Clipper.AddSubject(ToPath(polygon));
            }
            else
            {
                m_Clipper.AddClip(ToPath(polygon));
            }
        }

        public void AddPolygons(List<List<IntPoint>> polygons, PolyType polyType)
        {
            foreach (List<IntPoint> polygon in polygons)
            {
                AddPolygon(polygon, polyType);
            }
        }

        // Fills the caller's list: outer loops come out positive and holes negative.
        public bool Execute(ClipType clipType, List<List<IntPoint>> solution, PolyFillType subjFillType, PolyFillType clipFillType)
        {
            C2.Paths64 result = new C2.Paths64();
            bool succeeded = m_Clipper.Execute(C2.ClipType.Intersection, C2.FillRule.EvenOdd, result);
            solution.Clear();
            foreach (C2.Path64 path in result)
            {
                List<IntPoint> polygon = new List<IntPoint>(path.Count);
                foreach (C2.Point64 pt in path)
                {
                    polygon.Add(new IntPoint(pt.X, pt.Y));
                }
                solution.Add(polygon);
            }
            return succeeded;
        }

        // The bounds of everything added; all 0 when nothing was.
        public IntRect GetBounds()
        {
            C2.Rect64 r = m_Clipper.GetBounds();
            IntRect rect;
            rect.left = r.left;
            rect.top = r.top;
            rect.right = r.right;
            rect.bottom = r.bottom;
            return rect;
        }

        public static bool Orientation(List<IntPoint> polygon)
        {
            return C2.Clipper.IsPositive(ToPath(polygon));
        }

        public static double Area(List<IntPoint> polygon)
        {
            return C2.Clipper.Area(ToPath(polygon));
        }

        private static C2.Path64 ToPath(List<IntPoint> polygon)
        {
            C2.Path64 path = new C2.Path64(polygon.Count);
            foreach (IntPoint pt in polygon)
            {
                path.Add(new C2.Point64(pt.X, pt.Y));
            }
            return path;
        }
    }
}
