/// <summary>
/// Records of a raw pattern file as PatternLoader reads them. They are structs so the loader can
/// fill the fields of an array element in place.
/// </summary>
public struct JalvirioPoint
{
    public ushort x;
    public ushort y;
}

/// <summary>
/// A cubic Bezier curve: four control points and the number of line segments to draw it with.
/// </summary>
public struct JalvirioCurve
{
    public JalvirioPoint m_Curve0;
    public JalvirioPoint m_Curve1;
    public JalvirioPoint m_Curve2;
    public JalvirioPoint m_Curve3;
    public byte m_NumSegments;
}

/// <summary>
/// An inclusive run of curves (or of points, for raster patterns).
/// </summary>
public struct JalvirioEdge
{
    public ushort m_StartCurveID;
    public ushort m_FinishCurveID;
    public ushort m_StartPointID;
    public ushort m_FinishPointID;
}

/// <summary>
/// An edge walked forwards (non-zero) or backwards (0).
/// </summary>
public struct JalvirioPath
{
    public ushort m_EdgeID;
    public byte m_bStartFinish;
}

/// <summary>
/// An inclusive run of paths that closes on itself.
/// </summary>
public struct JalvirioLoop
{
    public ushort m_StartPathID;
    public ushort m_FinishPathID;
}

/// <summary>
/// An inclusive run of loops: the first is the outline, the rest are holes. The ID point is in
/// file units.
/// </summary>
public struct JalvirioRegion
{
    public ushort m_StartLoopID;
    public ushort m_FinishLoopID;
    public ushort m_OriginalPaletteID;
    public ushort m_IDX;
    public ushort m_IDY;
}
