// Stands in for the RTree library (namespace RTree: RTree<T>, Rectangle, Point), the spatial index
// of piece bounding boxes that PatternImage builds and Pattern.FindPieceFromPoint queries.
// A plain list scan over the boxes instead of a tree.
using System;
using System.Collections.Generic;

namespace RTree
{
    public class Point
    {
        internal float[] m_Coords;

        public Point(float x, float y, float z)
        {
            m_Coords = new float[] { x, y, z };
        }
    }

    public class Rectangle
    {
        internal float[] m_Min;
        internal float[] m_Max;

        public Rectangle(float x1, float y1, float x2, float y2, float z1, float z2)
        {
            m_Min = new float[] { Math.Min(x1, x2), Math.Min(y1, y2), Math.Min(z1, z2) };
            m_Max = new float[] { Math.Max(x1, x2), Math.Max(y1, y2), Math.Max(z1, z2) };
        }

        internal bool Intersects(Rectangle r)
        {
            for (int i = 0; i < 3; ++i)
            {
                if (r.m_Min[i] > m_Max[i] || r.m_Max[i] < m_Min[i])
                {
                    return false;
                }
            }
            return true;
        }

        // 0 when p is inside or on the box.
        internal float Distance(Point p)
        {
            double sum = 0;
            for (int i = 0; i < 3; ++i)
            {
                double d = Math.Max(0, Math.Max(m_Min[i] - p.m_Coords[i], p.m_Coords[i] - m_Max[i]));
                sum += d * d;
            }
            return (float)Math.Sqrt(sum);
        }
    }

    public class RTree<T>
    {
        private readonly List<KeyValuePair<Rectangle, T>> m_Entries = new List<KeyValuePair<Rectangle, T>>();

        public void Add(Rectangle r, T item)
        {
            m_Entries.Add(new KeyValuePair<Rectangle, T>(r, item));
        }

        // Every item whose box overlaps r, edges included.
        public List<T> Intersects(Rectangle r)
        {
            List<T> result = new List<T>();
            foreach (KeyValuePair<Rectangle, T> entry in m_Entries)
            {
                if (entry.Key.Intersects(r))
                {
                    result.Add(entry.Value);
                }
            }
            return result;
        }

        // Every item whose box is nearest to p, if no farther than furthestDistance. With 0 that
        // is every item whose box holds p.
        public List<T> Nearest(Point p, float furthestDistance)
        {
            List<T> result = new List<T>();
            float nearest = furthestDistance;
            foreach (KeyValuePair<Rectangle, T> entry in m_Entries)
            {
                float d = entry.Key.Distance(p);
                if (d < nearest)
                {
                    result.Clear();
                    nearest = d;
                }
                if (d <= nearest)
                {
                    result.Add(entry.Value);
                }
            }
            return result;
        }
    }
}
