using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One paintable piece of the pattern: its loops in pattern units (the outline first, then the
/// holes), its fill mesh, its label point and its paint state.
/// </summary>
public class Piece : ScriptableObject
{
    // A fill runs ReadyToFill -> Filling (FillingLayer shows it) -> DoneFilling -> Filled
    // (PaintedLayer has combined it).
    public enum PieceState
    {
        Unfilled = 0,
        // NumbersLayer keeps the number of a Locked piece and the status file saves only Unfilled
        // as unfilled, so Locked is the unfilled state under another name.
        Locked = Unfilled,
        ReadyToFill,
        Filling,
        DoneFilling,
        Filled,
    }

    public class PrimitiveSet
    {
        public List<Primitive> m_Primitives = new List<Primitive>();

        public List<Primitive> FindPiecePrimitivesByCoverage(Primitive.ePrimitiveCoverage coverage)
        {
            return m_Primitives.FindAll(p => p.m_Coverage == coverage);
        }
    }

    public int m_ID;    // Index in Pattern.m_Pieces.
    public int m_OriginalPaletteID;
    public int m_PaletteID;
    public int m_Layer;
    public int m_MaterialSlot;
    public PieceState m_State;
    public JalvirioColor m_ActualColor;
    public float m_Area;
    public bool m_bSmallPiece;
    public Vector3 m_IDPoint;
    public Vector3 m_MinPoint;
    public Vector3 m_MaxPoint;
    public Vector3 m_PickData;  // x, y: the pick over the pattern in 0..1; z: the pick time.
    public List<Loop> m_Loops = new List<Loop>();
    public PrimitiveSet m_RegionPrimitiveSet = new PrimitiveSet();

    // The label mesh, built by NumbersLayer.
    public Vector3[] m_IDVerts;
    public Vector2[] m_IDUVs;
    public Vector2[] m_IDUV2s;
    public Color[] m_IDColors;
    public int[] m_IDTriangles;
    public Vector3[] m_IDNormals;

    // Painting.
    //*********************************************************
    /// <summary>
    /// Takes the working colour and the current material slot. Outside Creative mode only an
    /// unfilled piece of the working colour takes paint; Instant mode has no palette, so a piece
    /// gets its own colour there. False means nothing was painted.
    /// </summary>
    public bool ApplyPaintToPiece()
    {
        int mode = Game.Instance.m_Settings.GetProgramGameMode();
        int colorID = Game.Instance.m_PaletteController.GetWorkingID();
        if (mode == (int)Game.GameMode.InstantPaint)
        {
            colorID = m_PaletteID;
        }
        if (mode != (int)Game.GameMode.CreativePaint && (m_State != PieceState.Unfilled || m_PaletteID != colorID))
        {
            return false;
        }

        PushUndo();
        m_ActualColor = new JalvirioColor(Game.Instance.m_PaletteController.GetWorkingPaletteColor(colorID).m_Color);
        m_MaterialSlot = Game.Instance.m_MaterialController.GetCurrentMaterialSlot();
        m_State = PieceState.ReadyToFill;
        // Pattern flags the numbers, lines and painted layers; the filling layer, which takes a
        // ReadyToFill piece on towards Filled, is flagged here.
        Pattern.Instance.m_PatternLayers.m_Layers[4].m_bUpdateMesh = true;
        return true;
    }

    /// <summary>
    /// The default fill change is colour and material together, so a material pick paints too.
    /// </summary>
    public bool ApplyMaterialToPiece()
    {
        return ApplyPaintToPiece();
    }

    public void Erase()
    {
        if (m_State == PieceState.Unfilled)
        {
            return;
        }
        PushUndo();
        m_State = PieceState.Unfilled;
        // The filling layer drops the fill mesh of a piece that is back to the default state.
        Pattern.Instance.m_PatternLayers.m_Layers[4].m_bUpdateMesh = true;
    }

    /// <summary>
    /// Fills an unfilled piece with its own colour at once: the painted layer, which Pattern.Finish
    /// flags, takes DoneFilling to Filled without the filling effect.
    /// </summary>
    public void Finish()
    {
        if (m_State != PieceState.Unfilled)
        {
            return;
        }
        PushUndo();
        m_ActualColor = new JalvirioColor(Game.Instance.m_PaletteController.GetWorkingPaletteColor(m_PaletteID).m_Color);
        m_MaterialSlot = Game.Instance.m_MaterialController.GetCurrentMaterialSlot();
        m_State = PieceState.DoneFilling;
    }

    public void Restart()
    {
        m_State = PieceState.Unfilled;
    }

    public void Undo(UndoInfo info)
    {
        m_State = info.m_State;
        m_ActualColor = info.m_ActualColor;
        m_MaterialSlot = info.m_MaterialSlot;
        Pattern.Instance.m_PatternLayers.m_Layers[4].m_bUpdateMesh = true;
    }

    private void PushUndo()
    {
        UndoInfo info = new UndoInfo();
        info.m_PieceID = m_ID;
        info.m_State = m_State;
        info.m_ActualColor = m_ActualColor;
        info.m_MaterialSlot = m_MaterialSlot;
        Pattern.Instance.m_Undos.Push(info);
    }

    // Geometry.
    //*********************************************************
    /// <summary>
    /// Triangulates the outline less the holes into the WHOLE_PIECE primitive by ear clipping,
    /// each hole first joined to the outline by a bridge. Triangles run clockwise, Unity's front
    /// face as seen by the camera.
    /// </summary>
    public void TesselatePiece()
    {
        Primitive primitive = new Primitive();
        primitive.m_Type = Primitive.ePrimitiveType.INDEXED_PRIMITIVE;
        primitive.m_Coverage = Primitive.ePrimitiveCoverage.WHOLE_PIECE;
        List<Vector3> v = primitive.m_Vertices;

        List<int> ring = null;
        List<List<int>> holes = new List<List<int>>();
        for (int l = 0; l < m_Loops.Count; ++l)
        {
            List<int> loop = new List<int>();
            foreach (Vector3 vert in m_Loops[l].m_Vertices)
            {
                loop.Add(v.Count);
                v.Add(vert);
                primitive.m_UVs.Add(new Vector2(0.5f + vert.x / Pattern.JALVIRIO_PATTERNSIZE, 0.5f + vert.y / Pattern.JALVIRIO_PATTERNSIZE));
            }
            // The outline runs counter-clockwise and the holes clockwise.
            double area = 0;
            for (int i = 0; i < loop.Count; ++i)
            {
                area += Cross(Vector3.zero, v[loop[i]], v[loop[(i + 1) % loop.Count]]);
            }
            if ((area > 0) != (l == 0))
            {
                loop.Reverse();
            }
            if (l == 0)
            {
                ring = loop;
            }
            else
            {
                holes.Add(loop);
            }
        }

        // Holes are joined from the rightmost one leftwards, so no bridge crosses a hole that is
        // not yet part of the ring.
        holes.Sort((a, b) => MaxX(v, b).CompareTo(MaxX(v, a)));
        foreach (List<int> hole in holes)
        {
            BridgeHole(v, ring, hole);
        }
        ClipEars(v, ring, primitive.m_Indices);

        primitive.m_NumVertices = v.Count;
        primitive.m_NumIndices = primitive.m_Indices.Count;
        primitive.m_NumTriangles = primitive.m_NumIndices / 3;
        m_RegionPrimitiveSet.m_Primitives.Add(primitive);
    }

    public void ComputeArea()
    {
        double area = 0;
        Primitive primitive = m_RegionPrimitiveSet.m_Primitives[0];
        for (int i = 0; i + 2 < primitive.m_Indices.Count; i += 3)
        {
            area += Math.Abs(Cross(primitive.m_Vertices[primitive.m_Indices[i]], primitive.m_Vertices[primitive.m_Indices[i + 1]], primitive.m_Vertices[primitive.m_Indices[i + 2]]));
        }
        m_Area = (float)(area / 2);
    }

    public void ComputeMinMaxPoints()
    {
        m_MinPoint = new Vector3(float.MaxValue, float.MaxValue, 0);
        m_MaxPoint = new Vector3(float.MinValue, float.MinValue, 0);
        foreach (Loop loop in m_Loops)
        {
            foreach (Vector3 vert in loop.m_Vertices)
            {
                m_MinPoint = new Vector3(Math.Min(m_MinPoint.x, vert.x), Math.Min(m_MinPoint.y, vert.y), 0);
                m_MaxPoint = new Vector3(Math.Max(m_MaxPoint.x, vert.x), Math.Max(m_MaxPoint.y, vert.y), 0);
            }
        }
    }

    /// <summary>
    /// Puts the label at the inside point farthest from the piece's loops: the centroid of the
    /// largest triangle to start with, then a grid over the bounds, refined twice around the best.
    /// </summary>
    public void ComputeIDLocation()
    {
        const int GRID = 16;
        Primitive primitive = m_RegionPrimitiveSet.m_Primitives[0];
        Vector3 best = (m_MinPoint + m_MaxPoint) * 0.5f;
        double bestArea = 0;
        for (int i = 0; i + 2 < primitive.m_Indices.Count; i += 3)
        {
            Vector3 a = primitive.m_Vertices[primitive.m_Indices[i]];
            Vector3 b = primitive.m_Vertices[primitive.m_Indices[i + 1]];
            Vector3 c = primitive.m_Vertices[primitive.m_Indices[i + 2]];
            double area = Math.Abs(Cross(a, b, c));
            if (area > bestArea)
            {
                bestArea = area;
                best = (a + b + c) / 3.0f;
            }
        }
        float bestDistance = DistanceToLoops(best);

        Vector3 lo = m_MinPoint;
        Vector3 hi = m_MaxPoint;
        for (int pass = 0; pass < 3; ++pass)
        {
            Vector3 step = (hi - lo) / GRID;
            for (int i = 0; i <= GRID; ++i)
            {
                for (int j = 0; j <= GRID; ++j)
                {
                    Vector3 p = new Vector3(lo.x + i * step.x, lo.y + j * step.y, 0);
                    float distance = DistanceToLoops(p);
                    if (distance > bestDistance && InPiece(p))
                    {
                        best = p;
                        bestDistance = distance;
                    }
                }
            }
            lo = best - step;
            hi = best + step;
        }
        m_IDPoint = best;
    }

    public bool InPiece(Vector3 point)
    {
        if (point.x < m_MinPoint.x || point.x > m_MaxPoint.x || point.y < m_MinPoint.y || point.y > m_MaxPoint.y)
        {
            return false;
        }
        Primitive primitive = m_RegionPrimitiveSet.m_Primitives[0];
        for (int i = 0; i + 2 < primitive.m_Indices.Count; i += 3)
        {
            if (InTriangle(point, primitive.m_Vertices[primitive.m_Indices[i]], primitive.m_Vertices[primitive.m_Indices[i + 1]], primitive.m_Vertices[primitive.m_Indices[i + 2]]))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 0 inside the piece, otherwise the distance to its nearest loop.
    /// </summary>
    public float ClosestDistanceToPiece(Vector3 point)
    {
        return InPiece(point) ? 0.0f : DistanceToLoops(point);
    }

    private float DistanceToLoops(Vector3 point)
    {
        double best = double.MaxValue;
        foreach (Loop loop in m_Loops)
        {
            for (int i = 0; i < loop.m_Vertices.Length; ++i)
            {
                Vector3 a = loop.m_Vertices[i];
                Vector3 b = loop.m_Vertices[(i + 1) % loop.m_Vertices.Length];
                double dx = b.x - a.x, dy = b.y - a.y;
                double len2 = dx * dx + dy * dy;
                double t = len2 > 0 ? Math.Max(0, Math.Min(1, ((point.x - a.x) * dx + (point.y - a.y) * dy) / len2)) : 0;
                double ex = a.x + t * dx - point.x, ey = a.y + t * dy - point.y;
                best = Math.Min(best, ex * ex + ey * ey);
            }
        }
        return (float)Math.Sqrt(best);
    }

    // Twice the signed area of a, b, c: positive when they turn counter-clockwise. Doubles, since
    // pattern units squared pass float precision.
    private static double Cross(Vector3 a, Vector3 b, Vector3 c)
    {
        return ((double)b.x - a.x) * ((double)c.y - a.y) - ((double)b.y - a.y) * ((double)c.x - a.x);
    }

    // Inclusive of the edges, for either winding.
    private static bool InTriangle(Vector3 p, Vector3 a, Vector3 b, Vector3 c)
    {
        double d1 = Cross(a, b, p), d2 = Cross(b, c, p), d3 = Cross(c, a, p);
        return !((d1 < 0 || d2 < 0 || d3 < 0) && (d1 > 0 || d2 > 0 || d3 > 0));
    }

    private static float MaxX(List<Vector3> v, List<int> loop)
    {
        float x = float.MinValue;
        foreach (int i in loop)
        {
            x = Math.Max(x, v[i].x);
        }
        return x;
    }

    /// <summary>
    /// Joins a clockwise hole into the counter-clockwise ring by a bridge from the hole's
    /// rightmost vertex M to a ring vertex it sees, found along the ray from M to +x. A hole the
    /// ray shows to be outside the ring is left out.
    /// </summary>
    private static void BridgeHole(List<Vector3> v, List<int> ring, List<int> hole)
    {
        int m = 0;
        for (int j = 1; j < hole.Count; ++j)
        {
            if (v[hole[j]].x > v[hole[m]].x)
            {
                m = j;
            }
        }
        Vector3 pm = v[hole[m]];

        // The nearest ring edge the ray crosses; P is its end with the larger x.
        double hitX = double.MaxValue;
        int k = -1;
        int crossings = 0;
        for (int j = 0; j < ring.Count; ++j)
        {
            Vector3 p = v[ring[j]];
            Vector3 q = v[ring[(j + 1) % ring.Count]];
            if ((p.y > pm.y) == (q.y > pm.y))
            {
                continue;
            }
            double x = p.x + ((double)pm.y - p.y) * ((double)q.x - p.x) / ((double)q.y - p.y);
            if (x < pm.x)
            {
                continue;
            }
            ++crossings;
            if (x < hitX)
            {
                hitX = x;
                k = p.x > q.x ? j : (j + 1) % ring.Count;
            }
        }
        if (crossings % 2 == 0)
        {
            return;
        }

        // A ring vertex inside the triangle M, hit, P may hide P from M; the one at the smallest
        // angle to the ray (then the nearest) is seen.
        Vector3 hit = new Vector3((float)hitX, pm.y, 0);
        Vector3 pp = v[ring[k]];
        int pick = k;
        double bestTan = double.MaxValue;
        for (int j = 0; j < ring.Count; ++j)
        {
            Vector3 r = v[ring[j]];
            if (r.x <= pm.x || !InTriangle(r, pm, hit, pp))
            {
                continue;
            }
            double tan = Math.Abs(r.y - pm.y) / (r.x - pm.x);
            if (tan < bestTan || (tan == bestTan && r.x < v[ring[pick]].x))
            {
                bestTan = tan;
                pick = j;
            }
        }
        // A vertex already used by a bridge is in the ring twice: take the copy whose corner
        // opens towards M.
        for (int j = 0; j < ring.Count; ++j)
        {
            if (ring[j] == ring[pick] && LocallyInside(v, ring, j, pm))
            {
                pick = j;
                break;
            }
        }

        List<int> bridge = new List<int>();
        for (int j = 0; j <= hole.Count; ++j)
        {
            bridge.Add(hole[(m + j) % hole.Count]);
        }
        bridge.Add(ring[pick]);
        ring.InsertRange(pick + 1, bridge);
    }

    // Whether p lies within the interior angle of the ring at index j.
    private static bool LocallyInside(List<Vector3> v, List<int> ring, int j, Vector3 p)
    {
        Vector3 a = v[ring[(j + ring.Count - 1) % ring.Count]];
        Vector3 b = v[ring[j]];
        Vector3 c = v[ring[(j + 1) % ring.Count]];
        if (Cross(a, b, c) >= 0)
        {
            return Cross(a, b, p) >= 0 && Cross(b, c, p) >= 0;
        }
        return Cross(a, b, p) >= 0 || Cross(b, c, p) >= 0;
    }

    /// <summary>
    /// Cuts ears off the counter-clockwise ring until three vertices are left. Flat corners go
    /// without a triangle; a ring with no clean ear left (bad input) still ends.
    /// </summary>
    private static void ClipEars(List<Vector3> v, List<int> ring, List<int> indices)
    {
        int i = 0;
        int misses = 0;
        while (ring.Count >= 3)
        {
            int n = ring.Count;
            i %= n;
            int a = ring[(i + n - 1) % n];
            int b = ring[i];
            int c = ring[(i + 1) % n];
            double turn = Cross(v[a], v[b], v[c]);
            if (n == 3 || turn == 0 || misses > 2 * n || (turn > 0 && (misses > n || IsEar(v, ring, i))))
            {
                if (turn > 0)
                {
                    indices.Add(a);
                    indices.Add(c);
                    indices.Add(b);
                }
                ring.RemoveAt(i);
                misses = 0;
                if (i > 0)
                {
                    --i;
                }
            }
            else
            {
                ++i;
                ++misses;
            }
        }
    }

    // No other ring vertex lies in the triangle at ring index i, save copies of its corners.
    private static bool IsEar(List<Vector3> v, List<int> ring, int i)
    {
        int n = ring.Count;
        Vector3 a = v[ring[(i + n - 1) % n]];
        Vector3 b = v[ring[i]];
        Vector3 c = v[ring[(i + 1) % n]];
        for (int j = 0; j < n; ++j)
        {
            Vector3 p = v[ring[j]];
            if (p == a || p == b || p == c)
            {
                continue;
            }
            if (InTriangle(p, a, b, c))
            {
                return false;
            }
        }
        return true;
    }
}
