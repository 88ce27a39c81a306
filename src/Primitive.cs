using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A triangle mesh of a piece in pattern units, with UVs over the whole pattern. STRIP primitives
/// are turned into triangles when read, so m_Indices always lists triangles.
/// </summary>
public class Primitive
{
    // The byte values are those stored in .segt files.
    public enum ePrimitiveType
    {
        TRIANGLE_PRIMITIVE = 0,
        STRIP_PRIMITIVE = 1,
        INDEXED_PRIMITIVE = 2,
    }

    public enum ePrimitiveCoverage
    {
        WHOLE_PIECE,
        STIPPLE,
        HATCH,
        PSSTIPPLE,
    }

    public ePrimitiveType m_Type;
    public ePrimitiveCoverage m_Coverage;
    public int m_NumVertices;
    public int m_NumIndices;
    public int m_NumTriangles;
    public List<Vector3> m_Vertices;
    public List<Vector2> m_UVs;
    public List<Vector2> m_UV2s;
    public List<int> m_Indices;
    // Ascending vertex-index thresholds of the alpha steps (Layer.CreateFilledMeshes); -1
    // everywhere leaves every vertex at full alpha.
    public int[] m_DensitySchedule;

    public Primitive()
    {
        m_Vertices = new List<Vector3>();
        m_UVs = new List<Vector2>();
        m_UV2s = new List<Vector2>();
        m_Indices = new List<int>();
        m_DensitySchedule = new int[100];
        for (int i = 0; i < m_DensitySchedule.Length; ++i)
        {
            m_DensitySchedule[i] = -1;
        }
    }
}
