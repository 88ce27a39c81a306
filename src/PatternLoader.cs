/*
 * Turns a pattern file into a list of fillable pieces, and saves and restores the player's
 * progress on them. LoadPattern looks the ID up in the pattern inventory. LoadPatternFromPI then
 * reads a tessellated SEGT file if one exists, or else the raw curve file. The raw path parses
 * curves, edges, paths, loops and regions into the member arrays and compacts the palette.
 * BuildPieces then flattens each region into integer loops, which CreatePolygons clips against the
 * pattern's visible rectangle. Both readers call ComputePatternSizeOffset first, because every
 * later coordinate uses the scale factors and offsets it stores on the Pattern. Loading runs as
 * coroutines that update m_Progress and yield so a loading bar can redraw.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using ClipperLib;

public class PatternLoader : MonoBehaviour
{
    // Region Type Constants
    public static uint JALVIRIO_RASTERCURVATURE = 1;
    /// <summary>
    /// Half-width of the coordinate range packed into 16 bits in tessellated files. Values from
    /// -20000 to +20000 map onto 0..65535 by the two Convert methods below.
    /// </summary>
    public static uint JALVIRIO_PATTERNOVERSIZE = 20000;
    /// <summary>
    /// Initial length of the buffer BuildPieces passes to Bezier.DrawBezierCurve.
    /// </summary>
    public static uint JALVIRIO_MAXPOINTSCURVE = 5000;
    /// <summary>
    /// Clipped polygons whose absolute area is at or below this many square display units are
    /// dropped by CreatePolygons.
    /// </summary>
    public static double JALVIRIO_PATTERN_PIECE_TOLERANACE = 200;

    /// <summary>
    /// The header fields and the arrays below are all filled by ReadJalvirioFile and then consumed
    /// by BuildPieces; the tessellated reader does not touch them.
    /// </summary>
    public byte m_JalvirioMethod;
    /// <summary>
    /// When this equals JALVIRIO_RASTERCURVATURE, the file stores plain points instead of Bezier
    /// curves, and edges index points.
    /// </summary>
    public byte m_Curvature;	// user has a "curvature-per-pixel" control for each Pattern.
    public ushort m_NumPoints;
    public ushort m_NumCurves;
    public ushort m_NumEdges;
    public ushort m_NumPaths;
    public ushort m_NumLoops;
    /// <summary>
    /// Read as a 16-bit count like the others, but held as int.
    /// </summary>
    public int m_NumRegions;

    public JalvirioCurve[] m_Curves;
    public JalvirioEdge[] m_Edges;
    public JalvirioPath[] m_Paths;
    public JalvirioLoop[] m_Loops;
    public JalvirioRegion[] m_Regions;
    public JalvirioPoint[] m_Points;

    /// <summary>
    /// Span of the file's own coordinate space. ComputePatternSizeOffset divides by it to get the
    /// per-unit scale into pattern units.
    /// </summary>
    public int m_DisplayListSize;
    /// <summary>
    /// Negative half of the pattern width and height, added after scaling so the full pattern is
    /// centred on the origin.
    /// </summary>
    public int m_PatternOffsetX;
    public int m_PatternOffsetY;

    // reusable structures
    private List<List<IntPoint>> m_RegionLoops;
    /// <summary>
    /// The single clip rectangle, built once at the start of BuildPieces and intersected with every
    /// region.
    /// </summary>
    private List<List<IntPoint>> m_ClipArea;
    /// <summary>
    /// Output of CreatePolygons as polygon, then loop, then vertex. The first loop of each polygon
    /// is the outer boundary and any further loops are its holes.
    /// </summary>
    private List<List<List<IntPoint>>> m_PiecePolygons;
    /// <summary>
    /// Set by CreatePolygons when a region clips to a single loop of nearly unchanged area.
    /// BuildPieces then uses the region's stored ID point instead of computing one.
    /// </summary>
    private bool m_bSamePolygon;

    public PaletteController m_PaletteController;
    public Settings m_Settings;
    public Pattern m_Pattern;
    public List<Piece> m_Pieces;
    public int m_Progress;      // Progress of parsing pattern into game terms.  Used for loading bar.

    /// <summary>
    /// Caches the game singletons. The load, save and build methods dereference these fields, so
    /// Start must have run before any of them is called.
    /// </summary>
    void Start()
    {
        m_Progress = 0;
        m_PaletteController = Game.Instance.m_PaletteController;
        m_Settings = Game.Instance.m_Settings;
        m_Pattern = Pattern.Instance;
    }

    /// <summary>
    /// Clears only the progress value and the loaded flag. The current pattern ID and the pieces
    /// stay, so a later LoadPattern with the same ID still returns at once.
    /// </summary>
    public void Reset()
    {
        m_Progress = 0;
        m_Pattern.m_PatternLoaded = false;
    }

    /// <summary>
    /// A pattern that is already current, or one the inventory does not know, ends the coroutine
    /// here and leaves the pieces as they are.
    /// </summary>
    public IEnumerator LoadPattern(string patternID)
    {
        if (patternID == m_Pattern.m_PatternID)
        {
            yield break;
        }

        m_Pattern.m_PatternLoaded = false;
        PatternInventory.PatternInfo pi;
        if (!Game.Instance.m_PatternInventory.GetPatternInfoFromPatternID(patternID, out pi))
        {
            yield break;
        }
        // Runs only after the lookup succeeds, so an unknown ID changes neither the set ID nor
        // m_PatternID.
        Game.Instance.m_PatternInventory.SetSetIDFromPatternID(patternID);

        // Set pattern info fields.
        m_Pattern.m_PatternID = patternID;

        // Waits for the whole load, including piece building, before this coroutine finishes.
        yield return StartCoroutine(LoadPatternFromPI(pi));
    }

    /// <summary>
    /// Loads straight from inventory data without the same-ID check in LoadPattern. The min/max
    /// percentages copied here define the clip rectangle that BuildPieces uses later.
    /// </summary>
    public IEnumerator LoadPatternFromPI(PatternInventory.PatternInfo pi)
    {
        m_Pattern.m_PatternXMinPercent = pi.xMinPercent;
        m_Pattern.m_PatternXMaxPercent = pi.xMaxPercent;
        m_Pattern.m_PatternYMinPercent = pi.yMinPercent;
        m_Pattern.m_PatternYMaxPercent = pi.yMaxPercent;
        m_Pattern.m_Pieces = new List<Piece>();
        // m_Pieces is taken from Pattern.Instance, the same object Start stored in m_Pattern.
        // Pieces added through m_Pieces therefore show up in m_Pattern.m_Pieces, which later sets
        // m_NumPieces.
        m_Pieces = Pattern.Instance.m_Pieces;

        // A tessellated file already holds triangulated pieces, so it skips curve flattening and
        // clipping entirely. The raw file is used only when no SEGT file exists.
        if (File.Exists(pi.segtPath))
        {
            yield return StartCoroutine(ReadJalvirioTesselatedFile(pi.segtPath));
        } else {
            yield return StartCoroutine(ReadJalvirioFile(pi.jalvirioPath));
        }
    }

    /// <summary>
    /// Parses the raw file in one fixed order: a 4-byte label, two 32-bit resolutions, the method
    /// and curvature bytes, a 32-bit display list size, and seven 16-bit counts. Curve or point
    /// data, edges, paths, loops, regions and RGB colours follow. All multi-byte values go through
    /// BitConverter, so they are read in the machine's byte order.
    /// </summary>
    public IEnumerator ReadJalvirioFile(string jalvirioPath)
    {
        // The file stream stays open until BuildPieces finishes, because the yield sits inside
        // this using block.
        using (FileStream fileStream = File.OpenRead(jalvirioPath))
        {
            ePatternPrecision precision = ePatternPrecision.FINE_PATTERN_PRECISION;

            // The whole file is copied into the stream's buffer with a single Read, and the
            // BinaryReader then walks that memory copy.
            MemoryStream memStream = new MemoryStream();
            memStream.SetLength(fileStream.Length);
            fileStream.Read(memStream.GetBuffer(), 0, (int)fileStream.Length);

            BinaryReader br = new BinaryReader(memStream);
            // The 4-byte file label is skipped without being checked.
            br.ReadBytes(4);
            m_Pattern.m_XRes = (int)System.BitConverter.ToUInt32(br.ReadBytes(4), 0);
            m_Pattern.m_YRes = (int)System.BitConverter.ToUInt32(br.ReadBytes(4), 0);
            m_JalvirioMethod = br.ReadBytes(1)[0];
            m_Curvature = br.ReadBytes(1)[0];
            m_DisplayListSize = (int)System.BitConverter.ToUInt32(br.ReadBytes(4), 0);
            // Must follow the reads of XRes, YRes and DisplayListSize, and must precede
            // BuildPieces, which uses the factors and offsets it sets.
            ComputePatternSizeOffset();

            m_NumPoints = System.BitConverter.ToUInt16(br.ReadBytes(2), 0);
            m_NumCurves = System.BitConverter.ToUInt16(br.ReadBytes(2), 0);
            m_NumEdges = System.BitConverter.ToUInt16(br.ReadBytes(2), 0);
            m_NumPaths = System.BitConverter.ToUInt16(br.ReadBytes(2), 0);
            m_NumLoops = System.BitConverter.ToUInt16(br.ReadBytes(2), 0);
            m_NumRegions = System.BitConverter.ToUInt16(br.ReadBytes(2), 0);
            int numColors = System.BitConverter.ToUInt16(br.ReadBytes(2), 0);

            // Curve patterns store Bezier control points; raster-curvature patterns store plain
            // points instead, and edges refer to whichever of the two was read. Each raster point
            // also becomes a curve whose four control points are that point, so BuildPieces joins
            // the points with straight lines.
            if (m_Curvature != JALVIRIO_RASTERCURVATURE)
            {
                // Each curve record is 17 bytes: four 16-bit control points, then one byte with
                // the requested segment count.
                m_Curves = new JalvirioCurve[m_NumCurves];
                for (int i = 0; i < m_NumCurves; ++i)
                {
                    m_Curves[i].m_Curve0.x = System.BitConverter.ToUInt16(br.ReadBytes(2), 0);
                    m_Curves[i].m_Curve0.y = System.BitConverter.ToUInt16(br.ReadBytes(2), 0);
                    m_Curves[i].m_Curve1.x = System.BitConverter.ToUInt16(br.ReadBytes(2), 0);
                    m_Curves[i].m_Curve1.y = System.BitConverter.ToUInt16(br.ReadBytes(2), 0);
                    m_Curves[i].m_Curve2.x = System.BitConverter.ToUInt16(br.ReadBytes(2), 0);
                    m_Curves[i].m_Curve2.y = System.BitConverter.ToUInt16(br.ReadBytes(2), 0);
                    m_Curves[i].m_Curve3.x = System.BitConverter.ToUInt16(br.ReadBytes(2), 0);
                    m_Curves[i].m_Curve3.y = System.BitConverter.ToUInt16(br.ReadBytes(2), 0);
                    m_Curves[i].m_NumSegments = br.ReadBytes(1)[0];
                }

                // Adjust requested level of detail for long curves.
                for (int i = 0; i < m_NumCurves; ++i)
                {
                    Vector2[] cur = new Vector2[4];
                    cur[0].x = m_Curves[i].m_Curve0.x;
                    cur[0].y = m_Curves[i].m_Curve0.y;
                    cur[1].x = m_Curves[i].m_Curve1.x;
                    cur[1].y = m_Curves[i].m_Curve1.y;
                    cur[2].x = m_Curves[i].m_Curve2.x;
                    cur[2].y = m_Curves[i].m_Curve2.y;
                    cur[3].x = m_Curves[i].m_Curve3.x;
                    cur[3].y = m_Curves[i].m_Curve3.y;
                    // Compares each curve's length with a nominal segment size and may lower its
                    // segment count, never raise it.
                    float len = Bezier.CurveLength(cur);
                    float jalvirioLen = len / m_Curves[i].m_NumSegments;

                    double m_NominalSegmentSize = 0;
                    switch (precision)
                    {
                        case ePatternPrecision.FINE_PATTERN_PRECISION:
                            // precision is fixed to FINE above, so the nominal segment size is
                            // always one three-hundredth of the display list size.
                            m_NominalSegmentSize = m_DisplayListSize / 300.0;
                            break;
                        case ePatternPrecision.COURSE_PATTERN_PRECISION:
                            m_NominalSegmentSize = m_DisplayListSize / 1.0;
                            break;
                    }

                    // Example with a display list size of 30000 (nominal size 100): a curve of
                    // length 450 with 8 segments has 56.25 per segment. numsegments becomes Max(2,
                    // 4) = 4, and Min(8, 4) leaves 4 segments. Curves with one segment, or with
                    // 10000 or more per segment, are left alone.
                    if (jalvirioLen < 10000 && m_Curves[i].m_NumSegments > 1)
                    {    // if segment is too long, consider requesting more segments.
                        int numsegments = Math.Max(2, (int)(len/m_NominalSegmentSize));
                        m_Curves[i].m_NumSegments = (byte)Math.Min(m_Curves[i].m_NumSegments, numsegments);   // don't up-sample the number of segments per this curve, since we're not going to get that fidelity into the final shape.
                    }
                }
            } else {
                m_Points = new JalvirioPoint[m_NumPoints];
                // m_Curves gets one entry per point here, so curve IDs and point IDs share the
                // same index space.
                m_Curves = new JalvirioCurve[m_NumPoints];
                for (int i = 0; i < m_NumPoints; ++i)
                {
                    m_Points[i].x = System.BitConverter.ToUInt16(br.ReadBytes(2), 0);
                    m_Points[i].y = System.BitConverter.ToUInt16(br.ReadBytes(2), 0);
                    // All four control points equal the point, so DrawBezierCurve gives that
                    // single position for the one segment.
                    m_Curves[i].m_Curve0 = m_Curves[i].m_Curve1 = m_Curves[i].m_Curve2 = m_Curves[i].m_Curve3 = m_Points[i];
                    m_Curves[i].m_NumSegments = 1;
                }
            }

            m_Edges = new JalvirioEdge[m_NumEdges];
            for (ushort e = 0; e < m_NumEdges; ++e)
            {
                // Raster edges copy their point IDs into the curve ID fields. BuildPieces reads
                // only curve IDs, so it handles both formats the same way.
                if (m_Curvature != JALVIRIO_RASTERCURVATURE)
                {
                    m_Edges[e].m_StartCurveID = System.BitConverter.ToUInt16(br.ReadBytes(2), 0);
                    m_Edges[e].m_FinishCurveID = System.BitConverter.ToUInt16(br.ReadBytes(2), 0);
                    m_Edges[e].m_StartPointID = 0;
                    m_Edges[e].m_FinishPointID = 0;
                } else {
                    m_Edges[e].m_StartPointID = System.BitConverter.ToUInt16(br.ReadBytes(2), 0);
                    m_Edges[e].m_FinishPointID = System.BitConverter.ToUInt16(br.ReadBytes(2), 0);
                    m_Edges[e].m_StartCurveID = m_Edges[e].m_StartPointID;
                    m_Edges[e].m_FinishCurveID = m_Edges[e].m_FinishPointID;
                }
            }

            m_Paths = new JalvirioPath[m_NumPaths];
            for (ushort p = 0; p < m_NumPaths; ++p)
            {
                // m_bStartFinish picks the direction: nonzero walks the edge's curves from start
                // to finish, and zero walks them backwards with the control points reversed.
                m_Paths[p].m_EdgeID = System.BitConverter.ToUInt16(br.ReadBytes(2), 0);
                m_Paths[p].m_bStartFinish = br.ReadBytes(1)[0];
            }

            m_Loops = new JalvirioLoop[m_NumLoops];
            for (ushort l = 0; l < m_NumLoops; ++l)
            {
                // Start and finish path IDs form an inclusive range into m_Paths.
                m_Loops[l].m_StartPathID = System.BitConverter.ToUInt16(br.ReadBytes(2), 0);
                m_Loops[l].m_FinishPathID = System.BitConverter.ToUInt16(br.ReadBytes(2), 0);
            }

            m_Regions = new JalvirioRegion[m_NumRegions];
            for (int r = 0; r < m_NumRegions; ++r)
            {
                // Each region record is 10 bytes: an inclusive loop range, a palette index, and an
                // ID point in file coordinates.
                m_Regions[r].m_StartLoopID = System.BitConverter.ToUInt16(br.ReadBytes(2), 0);
                m_Regions[r].m_FinishLoopID = System.BitConverter.ToUInt16(br.ReadBytes(2), 0);
                m_Regions[r].m_OriginalPaletteID = System.BitConverter.ToUInt16(br.ReadBytes(2), 0);
                m_Regions[r].m_IDX = System.BitConverter.ToUInt16(br.ReadBytes(2), 0);
                m_Regions[r].m_IDY = System.BitConverter.ToUInt16(br.ReadBytes(2), 0);
            }

            // Only add palette entries if they are actually used in the display list.
            //  We need to remap the original palette index to a new palette index if an intermediate value is not used.
            ushort[] colorRemap = new ushort[1000];
            bool[] bColorUsed = new bool[1000];
            ushort numcolorsused = 0;
            for (int c = 0; c < numColors; ++c)
            {
                colorRemap[c] = 0;
                bColorUsed[c] = false;
                // The first matching region is enough to mark a colour as used, so each used
                // colour gets exactly one new index, in original order.
                for (int r = 0; r < m_NumRegions; ++r)
                {
                    if (m_Regions[r].m_OriginalPaletteID == c)
                    {
                        bColorUsed[c] = true;
                        colorRemap[c] = numcolorsused;
                        ++numcolorsused;
                        break;
                    }
                }
            }
            // Rewrites every region's palette ID from its file index to its compacted index.
            // Pieces built later carry the compacted value.
            for (int r = 0; r < m_NumRegions; ++r)
            {
                m_Regions[r].m_OriginalPaletteID = colorRemap[m_Regions[r].m_OriginalPaletteID];
            }

            byte[] rgb;
            m_PaletteController.ResetOriginalPalette();
            // All numColors RGB triples are read, used or not, so the reader stays aligned with
            // the bytes that follow. Each channel is scaled from 0..255 to 0..1.
            for (int c = 0; c < numColors; ++c)
            {
                rgb = br.ReadBytes(3);
                if (bColorUsed[c])
                {
                    // Swatches are appended in original index order, which matches the numbering
                    // in colorRemap.
                    m_PaletteController.AddOriginalSwatchToEnd(new JalvirioColor(rgb[0] / 255.0f, rgb[1] / 255.0f, rgb[2] / 255.0f));
                }
            }
            m_PaletteController.DoneReadingOriginalColors();

            // The final 2 bytes in the file are reserved for future expansion.
            System.BitConverter.ToUInt16(br.ReadBytes(2), 0);

            // Flattens and clips the regions now that every array and the palette are in place.
            yield return StartCoroutine(BuildPieces());
        }
    }

    /// <summary>
    /// Maps 0..65535 onto -JALVIRIO_PATTERNOVERSIZE..+JALVIRIO_PATTERNOVERSIZE, so 0 gives -20000, 65535
    /// gives +20000 and 32768 gives about 0.3. Must stay the exact inverse of
    /// ConvertPatternFloatToUINT16 or saved tessellated files will load shifted.
    /// </summary>
    private float ConvertPatternUINT16ToFloat(ushort u)
    {
        // Multiplies before dividing in floating point, so 65535 gives exactly the full range.
        return u * 2 * JALVIRIO_PATTERNOVERSIZE / 65535.0f - JALVIRIO_PATTERNOVERSIZE;
    }

    /// <summary>
    /// The cast truncates, so 0.0 gives 32767 (from 32767.5). Reading that back gives slightly
    /// below zero, a shift of under one pattern unit.
    /// </summary>
    private ushort ConvertPatternFloatToUINT16(float f)
    {
        return (ushort)((f + JALVIRIO_PATTERNOVERSIZE) * 65535.0f / (JALVIRIO_PATTERNOVERSIZE * 2));
    }

    /// <summary>
    /// Writes two text lines: the label MistakeCount, then the count from the miss keeper.
    /// </summary>
    public void WriteMistakeFile(string mistakePath)
    {
        Debug.Log(mistakePath + "Path");
        using (StreamWriter sw = new StreamWriter(mistakePath))
        {
            sw.WriteLine("MistakeCount");
            sw.WriteLine(Game.Instance.m_MissKeeper.GetNumMisses());
        }
    }

    /// <summary>
    /// Skips empty lines and returns the next non-empty one, or null at end of stream. This lets
    /// the mistake file tolerate blank lines between the label and its value.
    /// </summary>
    public string ReadLine(StreamReader sr)
    {
        string line;
        while ((line = sr.ReadLine()) != null)
        {
            if (line.Length != 0)
            {
                return line;
            }
        }
        return null;
    }

    public void ReadMistakeFile(string mistakePath)
    {
        Game.Instance.m_MissKeeper.Reset(0); // Reset mistakes to 0, in case the file does not exist.
        if (!File.Exists(mistakePath))
            return;

        int mistakeCount = 0;
        using (StreamReader sr = new StreamReader(mistakePath))
        {
            string line;
            // Scans the whole file. If the label appears more than once, the last value wins, and
            // a value that fails to parse sets the count to 0.
            while ((line = ReadLine(sr)) != null)
            {
                if (line == "MistakeCount")
                {
                    int.TryParse(ReadLine(sr), out mistakeCount);
                }
            }
        }
        Game.Instance.m_MissKeeper.Reset(mistakeCount);
    }

    /// <summary>
    /// Each piece gets one record of a state bool, a 32-bit colour and the material slot, written
    /// in m_Pieces order. ReadStatusFile and GetPercentCompleteFromStatusFile depend on this order
    /// and on a 9-byte record.
    /// </summary>
    public void WriteStatusFile(string staPath)
    {
        Debug.Log(staPath + "Path");
        using (FileStream fileStream = File.OpenWrite(staPath))
        {
            byte[] val;

            for (int p = 0; p < m_Pattern.m_NumPieces; ++p)
            {
                // Any state other than Unfilled is saved as true. ReadStatusFile turns true back
                // into Filled, so intermediate states come back as Filled.
                bool pieceState = (m_Pieces[p].m_State == Piece.PieceState.Unfilled) ? false : true;
                val = System.BitConverter.GetBytes(pieceState);
                fileStream.Write(val, 0, val.GetLength(0));

                val = System.BitConverter.GetBytes(m_Pieces[p].m_ActualColor.GetUINT());
                fileStream.Write(val, 0, val.GetLength(0));

                val = System.BitConverter.GetBytes(m_Pieces[p].m_MaterialSlot);
                fileStream.Write(val, 0, val.GetLength(0));
            }
            fileStream.Close();
        }
    }

    /// <summary>
    /// Needs m_Pieces already loaded with m_Pattern.m_NumPieces entries, because each record is
    /// applied to the piece at the same index. A missing file leaves the pieces as they are.
    /// </summary>
    public void ReadStatusFile(string staPath)
    {
        Debug.Log(staPath + "Path");

        if (!File.Exists(staPath))
            return;

        using (FileStream fileStream = File.OpenRead(staPath))
        {
            MemoryStream memStream = new MemoryStream();
            memStream.SetLength(fileStream.Length);
            fileStream.Read(memStream.GetBuffer(), 0, (int)fileStream.Length);

            BinaryReader br = new BinaryReader(memStream);
            for (int p = 0; p < m_Pattern.m_NumPieces; ++p)
            {
                bool pieceState = System.BitConverter.ToBoolean(br.ReadBytes(1), 0);
                m_Pieces[p].m_State = (pieceState == true) ? Piece.PieceState.Filled : Piece.PieceState.Unfilled;

                uint uint_color = System.BitConverter.ToUInt32(br.ReadBytes(4), 0);
                m_Pieces[p].m_ActualColor = new JalvirioColor(uint_color);

                // Read as a 4-byte int, matching the 1 + 4 + 4 record size that
                // GetPercentCompleteFromStatusFile assumes.
                m_Pieces[p].m_MaterialSlot = System.BitConverter.ToInt32(br.ReadBytes(4), 0);
            }
            fileStream.Close();
        }
    }

    /// <summary>
    /// Works from the file alone, without a loaded pattern, by counting 9-byte records.
    /// </summary>
    public float GetPercentCompleteFromStatusFile(string staPath)
    {
        Game.Log("Reading status file " + staPath);
        if (!File.Exists(staPath))
            return 0;

        using (FileStream fileStream = File.OpenRead(staPath))
        {
            MemoryStream memStream = new MemoryStream();
            memStream.SetLength(fileStream.Length);
            fileStream.Read(memStream.GetBuffer(), 0, (int)fileStream.Length);
            // Example: a 90-byte file holds 10 records. If 4 of them are filled, the method
            // returns 0.4. Trailing bytes that do not make a full record are dropped by the
            // integer division.
            int nPieceStates = (int)fileStream.Length / 9;

            BinaryReader br = new BinaryReader(memStream);
            int numCompleted = 0;
            for (int p = 0; p < nPieceStates; ++p)
            {
                bool pieceState = System.BitConverter.ToBoolean(br.ReadBytes(1), 0);
                if (pieceState)
                {
                    numCompleted++;
                }

                 // The colour and material slot are read only to move past them to the next
                 // record.
                 System.BitConverter.ToUInt32(br.ReadBytes(4), 0);

                 System.BitConverter.ToUInt32(br.ReadBytes(4), 0);
            }
            fileStream.Close();

            return (1.0f*numCompleted)/nPieceStates;
        }
    }

    /* Layout of the tesselated file:
         * FileLabel: "SEGT"   Unsigned Char * 4
         * PatternXRes, PatternYRes, DisplayListSize: DWORD
         * numPieces: WORD
         * numColors: WORD, followed by numColors colors: DWORD
         * for each piece p = 0 .. numPieces - 1:
         *      PrimitiveType:  Unsigned Char
         *      NumVertices:  WORD, followed by xVert, yVert: WORD each
         *      for indexed primitives: NumIndices: WORD, followed by indices: WORD each
         *      NumLoopVertices:  WORD, followed by xVert, yVert: WORD each
         *      Color: DWORD
         *      OriginalPaletteID, ID, Layer: WORD
         *      ID_X, ID_Y: WORD
         */
    private void WriteJalvirioTesselatedFile(string segtPath)
    {
        // File.OpenWrite writes from the start of the file. The reader later depends on every
        // per-piece field appearing in exactly the order listed above.
        using (FileStream fileStream = File.OpenWrite(segtPath))
        {
            byte[] val;

            val = System.Text.Encoding.ASCII.GetBytes("SEGT");
            fileStream.Write(val, 0, val.GetLength(0));

            val = System.BitConverter.GetBytes((uint)m_Pattern.m_XRes);
            fileStream.Write(val, 0, val.GetLength(0));

            val = System.BitConverter.GetBytes((uint)m_Pattern.m_YRes);
            fileStream.Write(val, 0, val.GetLength(0));

            val = System.BitConverter.GetBytes((uint)m_DisplayListSize);
            fileStream.Write(val, 0, val.GetLength(0));

            val = System.BitConverter.GetBytes((ushort)m_Pattern.m_NumPieces);
            fileStream.Write(val, 0, val.GetLength(0));

            val = System.BitConverter.GetBytes((ushort)m_PaletteController.GetOriginalPalette().GetNumColors());
            fileStream.Write(val, 0, val.GetLength(0));
            for (int c = 0; c < m_PaletteController.GetOriginalPalette().GetNumColors(); ++c)
            {
                val = System.BitConverter.GetBytes(m_PaletteController.GetOriginalPalette().GetColor(c).GetUINT());
                fileStream.Write(val, 0, val.GetLength(0));
            }

            for (int p = 0; p < m_Pattern.m_NumPieces; ++p)
            {
                // Only the first primitive and the first loop of each piece are written;
                // ReadJalvirioTesselatedFile rebuilds exactly one of each per piece.
                val = System.BitConverter.GetBytes((short)(byte)m_Pieces[p].m_RegionPrimitiveSet.m_Primitives[0].m_Type);
                fileStream.Write(val, 0, 1);                                  // enumerated type

                val = System.BitConverter.GetBytes((ushort)m_Pieces[p].m_RegionPrimitiveSet.m_Primitives[0].m_NumVertices);
                fileStream.Write(val, 0, val.GetLength(0));                 // NumVertices
                for (ushort v = 0; v < m_Pieces[p].m_RegionPrimitiveSet.m_Primitives[0].m_NumVertices; ++v)
                {
                    // Vertices are packed into 16 bits through ConvertPatternFloatToUINT16, so
                    // positions come back rounded to about 0.6 pattern units.
                    val = System.BitConverter.GetBytes(ConvertPatternFloatToUINT16(m_Pieces[p].m_RegionPrimitiveSet.m_Primitives[0].m_Vertices[v].x));
                    fileStream.Write(val, 0, val.GetLength(0));             // X-coord
                    val = System.BitConverter.GetBytes(ConvertPatternFloatToUINT16(m_Pieces[p].m_RegionPrimitiveSet.m_Primitives[0].m_Vertices[v].y));
                    fileStream.Write(val, 0, val.GetLength(0));             // Y-coord
                }

                switch (m_Pieces[p].m_RegionPrimitiveSet.m_Primitives[0].m_Type)
                {
                    // Plain triangle lists write no index data. The reader rebuilds indices 0..n-1
                    // from the vertex count.
                    case Primitive.ePrimitiveType.TRIANGLE_PRIMITIVE:         
                        break;
                    case Primitive.ePrimitiveType.INDEXED_PRIMITIVE:
                        val = System.BitConverter.GetBytes((ushort)m_Pieces[p].m_RegionPrimitiveSet.m_Primitives[0].m_NumIndices);
                        fileStream.Write(val, 0, val.GetLength(0));                 // NumIndices
                        for (ushort v = 0; v < (ushort)m_Pieces[p].m_RegionPrimitiveSet.m_Primitives[0].m_NumIndices; ++v)
                        {
                            val = System.BitConverter.GetBytes((ushort)m_Pieces[p].m_RegionPrimitiveSet.m_Primitives[0].m_Indices[v]);
                            fileStream.Write(val, 0, val.GetLength(0));             // Index
                        }
                        break;
                }

                // Only the outer boundary loop is stored. Holes reach the file only through the
                // triangulated primitive.
                val = System.BitConverter.GetBytes((ushort)m_Pieces[p].m_Loops[0].m_Vertices.GetLength(0));
                fileStream.Write(val, 0, val.GetLength(0));     // NumVertices bounding loop
                for (ushort v = 0; v < m_Pieces[p].m_Loops[0].m_Vertices.GetLength(0); ++v)
                {
                    val = System.BitConverter.GetBytes(ConvertPatternFloatToUINT16(m_Pieces[p].m_Loops[0].m_Vertices[v].x));
                    fileStream.Write(val, 0, val.GetLength(0));         // Loop x-coord
                    val = System.BitConverter.GetBytes(ConvertPatternFloatToUINT16(m_Pieces[p].m_Loops[0].m_Vertices[v].y));
                    fileStream.Write(val, 0, val.GetLength(0));         // Loop y-coord
                }
                val = System.BitConverter.GetBytes(m_Pieces[p].m_ActualColor.GetUINT());
                fileStream.Write(val, 0, val.GetLength(0));                 // Color

                val = System.BitConverter.GetBytes((ushort)m_Pieces[p].m_OriginalPaletteID);
                fileStream.Write(val, 0, val.GetLength(0));                 // OriginalPaletteID

                val = System.BitConverter.GetBytes((ushort)m_Pieces[p].m_ID);
                fileStream.Write(val, 0, val.GetLength(0));                 // ID

                val = System.BitConverter.GetBytes((ushort)m_Pieces[p].m_Layer);
                fileStream.Write(val, 0, val.GetLength(0));                 // Layer region on

                val = System.BitConverter.GetBytes(ConvertPatternFloatToUINT16(m_Pieces[p].m_IDPoint.x));
                fileStream.Write(val, 0, val.GetLength(0));                 // ID point x
                val = System.BitConverter.GetBytes(ConvertPatternFloatToUINT16(m_Pieces[p].m_IDPoint.y));
                fileStream.Write(val, 0, val.GetLength(0));                 // ID point y
            }
        }
    }

    /// <summary>
    /// Rebuilds pieces straight from triangulated data without curve flattening or clipping. It
    /// yields once per piece so the loading bar advances. Pieces are appended to m_Pieces, which
    /// LoadPatternFromPI has just reset.
    /// </summary>
    public IEnumerator ReadJalvirioTesselatedFile(string segtPath) {
        using (FileStream fileStream = File.OpenRead(segtPath))
        {
            MemoryStream memStream = new MemoryStream();
            memStream.SetLength(fileStream.Length);
            fileStream.Read(memStream.GetBuffer(), 0, (int)fileStream.Length);

            BinaryReader br = new BinaryReader(memStream);
            // The 4-byte SEGT label is skipped unchecked. The two resolutions and the display list
            // size then feed ComputePatternSizeOffset, as in the raw reader.
            br.ReadBytes(4);
            m_Pattern.m_XRes = (int)System.BitConverter.ToUInt32(br.ReadBytes(4), 0);
            m_Pattern.m_YRes = (int)System.BitConverter.ToUInt32(br.ReadBytes(4), 0);
            m_DisplayListSize = (int)System.BitConverter.ToUInt32(br.ReadBytes(4), 0);
            ComputePatternSizeOffset();

            // A local with the same name as a member; it holds the count read from this file.
            int m_NumPieces = System.BitConverter.ToUInt16(br.ReadBytes(2), 0);
            int numColors = System.BitConverter.ToUInt16(br.ReadBytes(2), 0);

            m_PaletteController.ResetOriginalPalette();
            for (ushort c = 0; c < numColors; ++c)
            {
                // Colours here are full 32-bit values, unlike the 3-byte RGB triples of the raw
                // file, and there is no used-colour filtering.
                m_PaletteController.AddOriginalSwatchToEnd(new JalvirioColor(System.BitConverter.ToUInt32(br.ReadBytes(4), 0)));
            }
            m_PaletteController.DoneReadingOriginalColors();


            // Read the pieces
            int pieceIndex = 0;
            while (pieceIndex < m_NumPieces)
            {
                // Example: piece 25 of 100 sets progress to 25 and then yields, so the bar updates
                // before each piece is parsed.
                m_Progress = (int)(100.0f * pieceIndex / m_NumPieces);
                yield return null;

                Piece piece = ScriptableObject.CreateInstance("Piece") as Piece;
                Primitive primitive = new Primitive();
                // Each loaded piece has exactly one primitive that covers the whole piece.
                primitive.m_Coverage = Primitive.ePrimitiveCoverage.WHOLE_PIECE;

                primitive.m_Type = (Primitive.ePrimitiveType)br.ReadBytes(1)[0];

                primitive.m_NumVertices = System.BitConverter.ToUInt16(br.ReadBytes(2), 0);
                primitive.m_Vertices = new List<Vector3>();

                for (ushort v = 0; v < primitive.m_NumVertices; ++v)
                {
                    ushort x = System.BitConverter.ToUInt16(br.ReadBytes(2), 0);
                    ushort y = System.BitConverter.ToUInt16(br.ReadBytes(2), 0);
                    Vector3 vert = new Vector3();
                    vert.x = ConvertPatternUINT16ToFloat(x);
                    vert.y = ConvertPatternUINT16ToFloat(y);
                    vert.z = 0;
                    primitive.m_Vertices.Add(vert);
                    // UVs map pattern coordinates centred on 0 into 0..1 across JALVIRIO_PATTERNSIZE.
                    primitive.m_UVs.Add(new Vector2(0.5f + vert.x / Pattern.JALVIRIO_PATTERNSIZE, 0.5f + vert.y / Pattern.JALVIRIO_PATTERNSIZE));
                }

                primitive.m_Indices = new List<int>();
                switch (primitive.m_Type)
                {
                    // Unrolls a strip into a triangle list. Even i gives (i+2, i+1, i) and odd i
                    // gives (i, i+1, i+2); with 4 vertices that is (2,1,0) and (1,2,3). The
                    // alternation keeps the winding consistent, and afterwards the primitive is
                    // treated as plain triangles.
                    case Primitive.ePrimitiveType.STRIP_PRIMITIVE:
                        // If STRIP_PRIMITIVE, convert to triangles for processing.
                        primitive.m_NumTriangles = primitive.m_NumVertices - 2;
                        primitive.m_NumIndices = primitive.m_NumTriangles * 3;
                        primitive.m_Indices = new List<int>();
                        for (int i = 0; i < primitive.m_NumTriangles; ++i) {
                            primitive.m_Indices.Add(i % 2 == 1 ? i : i + 2);
                            primitive.m_Indices.Add(i + 1);
                            primitive.m_Indices.Add(i % 2 == 1 ? i + 2 : i);
                        }
                        primitive.m_Type = Primitive.ePrimitiveType.TRIANGLE_PRIMITIVE;
                        break;
                    case Primitive.ePrimitiveType.TRIANGLE_PRIMITIVE:
                        // If a TRIANGLE_PRIMITIVE, infer the Indices.
                        primitive.m_NumIndices = primitive.m_NumVertices;
                        primitive.m_NumTriangles = primitive.m_NumIndices / 3;
                        primitive.m_Indices = new List<int>();
                        for (int i = 0; i < primitive.m_NumIndices; ++i) {
                            primitive.m_Indices.Add(i);
                        }
                        break;
                    case Primitive.ePrimitiveType.INDEXED_PRIMITIVE:
                        // If Indexed, parse the numIndices and Indices
                        primitive.m_NumIndices = System.BitConverter.ToInt16(br.ReadBytes(2), 0);
                        primitive.m_NumTriangles = primitive.m_NumIndices / 3;
                        for (ushort index = 0; index < primitive.m_NumIndices; ++index) {
                            primitive.m_Indices.Add(System.BitConverter.ToInt16(br.ReadBytes(2), 0));
                        }
                        break;
                }
                piece.m_RegionPrimitiveSet.m_Primitives.Add(primitive);

                Loop lp = new Loop();
                // One boundary loop per piece, matching the single loop the writer stores.
                ushort nLoopVertices = System.BitConverter.ToUInt16(br.ReadBytes(2), 0);
                lp.m_Vertices = new Vector3[nLoopVertices];
                for (ushort v = 0; v < nLoopVertices; ++v)
                {
                    ushort x = System.BitConverter.ToUInt16(br.ReadBytes(2), 0);
                    ushort y = System.BitConverter.ToUInt16(br.ReadBytes(2), 0);
                    Vector3 vert;
                    vert.x = ConvertPatternUINT16ToFloat(x);
                    vert.y = ConvertPatternUINT16ToFloat(y);
                    vert.z = 0;
                    lp.m_Vertices[v] = vert;
                }
                piece.m_Loops.Add(lp);

                piece.m_ActualColor = new JalvirioColor(System.BitConverter.ToUInt32(br.ReadBytes(4), 0));
                piece.m_OriginalPaletteID = System.BitConverter.ToUInt16(br.ReadBytes(2), 0);
                // The current palette ID starts equal to the saved original ID.
                piece.m_PaletteID = piece.m_OriginalPaletteID;
                piece.m_ID = System.BitConverter.ToUInt16(br.ReadBytes(2), 0);
                piece.m_Layer = System.BitConverter.ToUInt16(br.ReadBytes(2), 0);

                ushort x1 = System.BitConverter.ToUInt16(br.ReadBytes(2), 0);
                ushort y1 = System.BitConverter.ToUInt16(br.ReadBytes(2), 0);
                piece.m_IDPoint.x = ConvertPatternUINT16ToFloat(x1);
                piece.m_IDPoint.y = ConvertPatternUINT16ToFloat(y1);
                piece.m_IDPoint.z = 0;

                // Area and bounds are recomputed from the rebuilt geometry rather than stored in
                // the file.
                piece.ComputeArea();
                piece.ComputeMinMaxPoints();
                m_Pieces.Add(piece);

                pieceIndex++;
            }
            // m_Pieces and m_Pattern.m_Pieces are the same list, so this count includes every
            // piece added above.
            m_Pattern.m_NumPieces = m_Pattern.m_Pieces.Count;
        }

        m_Progress = 100;
        yield return true;
    }

    /// <summary>
    /// For each region, it walks loops, then paths, then edges, then curves. Each curve is
    /// flattened into points, and the points are scaled into pattern units, offset and rounded to
    /// integers for Clipper. CreatePolygons then clips each region and splits it, and every
    /// resulting polygon becomes a tessellated Piece centred on the clipped area.
    /// </summary>
    public IEnumerator BuildPieces() {
        m_ClipArea = new List<List<IntPoint>>(1);
        m_ClipArea.Add(new List<IntPoint>(4));
        // The clip rectangle is the inventory's min/max percentages of the full pattern size,
        // shifted by the centring offsets. It uses the sizes ComputePatternSizeOffset set, before
        // they are overwritten at the end of this method.
        long minX = m_PatternOffsetX + (long)(m_Pattern.m_PatternXMinPercent * m_Pattern.m_PatternSizeWidth);
        long maxX = m_PatternOffsetX + (long)(m_Pattern.m_PatternXMaxPercent * m_Pattern.m_PatternSizeWidth);
        long minY = m_PatternOffsetY + (long)(m_Pattern.m_PatternYMinPercent * m_Pattern.m_PatternSizeHeight);
        long maxY = m_PatternOffsetY + (long)(m_Pattern.m_PatternYMaxPercent * m_Pattern.m_PatternSizeHeight);
        m_ClipArea[0].Add(new IntPoint(minX, minY));
        m_ClipArea[0].Add(new IntPoint(maxX, minY));
        m_ClipArea[0].Add(new IntPoint(maxX, maxY));
        m_ClipArea[0].Add(new IntPoint(minX, maxY));
        // The rectangle must have the same positive orientation as the first region loop, for the
        // intersection in CreatePolygons.
        if (!Clipper.Orientation(m_ClipArea[0]))
        {   // m_ClipArea runs the wrong way, so reverse it.
            m_ClipArea[0].Reverse();
        }
        // Re-centres pieces on the clipped area. Example: with a pattern width of 20000 and an X
        // offset of -10000, percentages 0 to 0.5 give minX -10000 and maxX 0, so offsetX is +5000
        // and the visible half moves onto the origin.
        float offsetX = -(maxX + minX) / 2.0f;
        float offsetY = -(maxY + minY) / 2.0f;

        // Build up the pieces
        m_Pieces.Clear();
        Vector2[] m_CurvePoints = new Vector2[JALVIRIO_MAXPOINTSCURVE];
        // Example: 300 regions give an interval of 10, so the coroutine yields on every tenth
        // region, about 30 times. Fewer than 30 regions give an interval of 1 and a yield on every
        // region.
        int progressInterval = Math.Max(1, m_NumRegions / 30);  // We want to update the loading bar in discrete 30 steps.
        for (int regid = 0; regid < m_NumRegions; ++regid)
        {
            m_Progress = (int)(100.0f * regid / m_NumRegions);
            if (regid % progressInterval == 0)
            {
                yield return null;
            }
            m_RegionLoops = new List<List<IntPoint>>();
            // Loop and path ranges are inclusive at both ends.
            for (int j = m_Regions[regid].m_StartLoopID; j <= m_Regions[regid].m_FinishLoopID; ++j)
            {
                List<IntPoint> loop = new List<IntPoint>();
                for (int k = m_Loops[j].m_StartPathID; k <= m_Loops[j].m_FinishPathID; ++k)
                {
                    Vector2[] cur = new Vector2[4];
                    ushort e = m_Paths[k].m_EdgeID;
                    if (Convert.ToBoolean(m_Paths[k].m_bStartFinish))
                    {
                        for (int c = m_Edges[e].m_StartCurveID; c <= m_Edges[e].m_FinishCurveID; ++c)
                        {
                            cur[0].x = m_Curves[c].m_Curve0.x;
                            cur[0].y = m_Curves[c].m_Curve0.y;
                            cur[1].x = m_Curves[c].m_Curve1.x;
                            cur[1].y = m_Curves[c].m_Curve1.y;
                            cur[2].x = m_Curves[c].m_Curve2.x;
                            cur[2].y = m_Curves[c].m_Curve2.y;
                            cur[3].x = m_Curves[c].m_Curve3.x;
                            cur[3].y = m_Curves[c].m_Curve3.y;
                            // Points are rounded with Floor(x + 0.5), so 12.5 becomes 13 and -12.5
                            // becomes -12.
                            var nptsresult = Bezier.DrawBezierCurve(3, m_Curves[c].m_NumSegments, cur, out m_CurvePoints);
                            for (int i = 0; i < nptsresult; ++i)
                            {
                                IntPoint pt = new IntPoint(
                                    (long)Math.Floor(m_CurvePoints[i].x * m_Pattern.m_DisplayListFactorX + m_PatternOffsetX + 0.5),
                                    (long)Math.Floor(m_CurvePoints[i].y * m_Pattern.m_DisplayListFactorY + m_PatternOffsetY + 0.5));

                                // Consecutive equal points are skipped, including the shared
                                // endpoint where one curve meets the next, so the loop has no
                                // zero-length edges.
                                if (loop.Count > 0)
                                {
                                    if (pt.X != loop[loop.Count - 1].X || pt.Y != loop[loop.Count - 1].Y)
                                    {   // don't add duplicates
                                        loop.Add(pt);
                                    }
                                } else {
                                    loop.Add(pt);
                                }
                            }
                        }
                    } else {
                        // Walking curves backwards with reversed control points traces the same
                        // edge in the opposite direction. This lets two neighbouring regions share
                        // one edge.
                        for (int c = m_Edges[e].m_FinishCurveID; c >= m_Edges[e].m_StartCurveID; --c)
                        {
                            cur[0].x = m_Curves[c].m_Curve3.x;
                            cur[0].y = m_Curves[c].m_Curve3.y;
                            cur[1].x = m_Curves[c].m_Curve2.x;
                            cur[1].y = m_Curves[c].m_Curve2.y;
                            cur[2].x = m_Curves[c].m_Curve1.x;
                            cur[2].y = m_Curves[c].m_Curve1.y;
                            cur[3].x = m_Curves[c].m_Curve0.x;
                            cur[3].y = m_Curves[c].m_Curve0.y;
                            var nptsresult = Bezier.DrawBezierCurve(3, m_Curves[c].m_NumSegments, cur, out m_CurvePoints);
                            for (int i = 0; i < nptsresult; ++i)
                            {
                                IntPoint pt = new IntPoint(
                                    (long)Math.Floor(m_CurvePoints[i].x * m_Pattern.m_DisplayListFactorX + m_PatternOffsetX + 0.5),
                                    (long)Math.Floor(m_CurvePoints[i].y * m_Pattern.m_DisplayListFactorY + m_PatternOffsetY + 0.5));
                                if (loop.Count > 0)
                                {
                                    if (pt.X != loop[loop.Count - 1].X || pt.Y != loop[loop.Count - 1].Y)
                                    {   // don't add duplicates
                                        loop.Add(pt);
                                    }
                                } else {
                                    loop.Add(pt);
                                }
                            }
                        }
                    }
                }

                // The start point repeated at the end is dropped, because Clipper treats loops as
                // closed.
                if (loop[0].X == loop[loop.Count-1].X) {  // remove redundant endpoint
                    if (loop[0].Y == loop[loop.Count-1].Y) {
                        loop.RemoveAt(loop.Count-1);
                    }
                }

                // The region's first loop is forced to positive orientation and every later loop
                // to negative, so later loops act as holes in the even-odd intersection.
                bool bFirstLoop = (j == m_Regions[regid].m_StartLoopID);
                if ((bFirstLoop && (Clipper.Orientation(loop) == false)) ||
                    (bFirstLoop == false && Clipper.Orientation(loop) == true))
                {
                    loop.Reverse();
                }
                m_RegionLoops.Add(loop);
            }
            // Reads m_RegionLoops and m_ClipArea. If the clip fails it returns an empty list, and
            // the region then yields no pieces.
            CreatePolygons();   // fills out m_PiecePolygons

            for (int p = 0; p < m_PiecePolygons.Count; ++p)
            {
                Piece piece = ScriptableObject.CreateInstance("Piece") as Piece;

                piece.m_ActualColor = new JalvirioColor(0.0f, 0.0f, 0.0f);
                piece.m_OriginalPaletteID = m_Regions[regid].m_OriginalPaletteID;

                // IDs run 0, 1, 2 and so on across all regions, in creation order.
                piece.m_ID = m_Pieces.Count;

                for (int l = 0; l < m_PiecePolygons[p].Count; ++l)
                {
                    Loop loop = new Loop();
                    loop.m_Vertices = new Vector3[m_PiecePolygons[p][l].Count];
                    for (int v = 0; v < m_PiecePolygons[p][l].Count; ++v)
                    {
                        // Converts back from integer Clipper coordinates and applies the centring
                        // shift computed from the clip rectangle.
                        loop.m_Vertices[v].x = m_PiecePolygons[p][l][v].X + offsetX;
                        loop.m_Vertices[v].y = m_PiecePolygons[p][l][v].Y + offsetY;
                        loop.m_Vertices[v].z = 0;
                    }
                    piece.m_Loops.Add(loop);
                }

                // Tessellation and area come from the loops just filled in, so they must follow
                // the vertex copy.
                piece.TesselatePiece();
                piece.ComputeArea();
                piece.ComputeMinMaxPoints();
                // For a region left whole by clipping, the stored ID point goes through the same
                // scale, offset and centring as the loop points, but without rounding.
                if (m_bSamePolygon) {
                    piece.m_IDPoint.x = m_Regions[regid].m_IDX * m_Pattern.m_DisplayListFactorX + m_PatternOffsetX;
                    piece.m_IDPoint.y = m_Regions[regid].m_IDY * m_Pattern.m_DisplayListFactorY + m_PatternOffsetY;
                    piece.m_IDPoint.z = 0;
                    piece.m_IDPoint.x += offsetX;
                    piece.m_IDPoint.y += offsetY;
                } else {
                    piece.ComputeIDLocation();
                }
                m_Pieces.Add(piece);
            }
        }
        m_Pattern.m_NumPieces = m_Pattern.m_Pieces.Count;

        // Replaces the full-pattern size from ComputePatternSizeOffset with the size of the
        // clipped area.
        m_Pattern.m_PatternSizeWidth = (int)(maxX - minX);       // In display units
        m_Pattern.m_PatternSizeHeight = (int)(maxY - minY);

        m_Progress = 100;
        yield return true;
    }

    // Create Region polygons, unioned and intersected with the clip polygon
    private void CreatePolygons()
    {
        // Both outputs are reset first, so a failed Execute leaves no polygons and m_bSamePolygon
        // false.
        m_bSamePolygon = false;
        m_PiecePolygons = new List<List<List<IntPoint>>>(); //<polygon <loop <vertex>>>

        // Create the clipper objects
        Clipper subj = new Clipper();
        subj.AddPolygons(m_RegionLoops, PolyType.ptSubject);
        subj.AddPolygons(m_ClipArea, PolyType.ptClip);

        List<List<IntPoint>> intersection = new List<List<IntPoint>>();
        // Even-odd filling on both inputs makes the negative later loops cut holes in the first
        // loop.
        bool succeeded = subj.Execute(ClipType.ctIntersection, intersection, PolyFillType.pftEvenOdd, PolyFillType.pftEvenOdd);
        if (!succeeded)
        {
            return;
        }

        // Remove any pieces with an area of JALVIRIO_PATTERN_PIECE_TOLERANACE sq units or smaller
        for (int p = intersection.Count - 1; p >= 0; --p)
        {
            if (System.Math.Abs(Clipper.Area(intersection[p])) <= JALVIRIO_PATTERN_PIECE_TOLERANACE)
            {
                intersection.RemoveAt(p);
            }
        }

        // Combine any inner loops (holes) back with their parent polygon.
        // Inner loops (holes) have the opposite orientation
        //  and are contained within that parent loop.
        List<List<IntPoint>> positiveOrientationLoops = new List<List<IntPoint>>();
        List<List<IntPoint>> negativeOrientationLoops = new List<List<IntPoint>>();
        for (int l = 0; l < intersection.Count; ++l)
        {
            if (Clipper.Orientation(intersection[l]))
            {  // positive orientation is a filled shape; negative orientation loops are holes.
                positiveOrientationLoops.Add(intersection[l]);
            } else {
                negativeOrientationLoops.Add(intersection[l]);
            }
        }
        // Example: an original area of 100000 and a clipped area of 99950 differ by 50, which is
        // less than 0.1% of 100000 (100), so the region counts as unchanged. Only the first region
        // loop is compared.
        if (positiveOrientationLoops.Count == 1)
        {   // in case the pattern is a simple loop, remember that for special placement of the piece ID in BuildPieces
            double origArea = Math.Abs(Clipper.Area(m_RegionLoops[0]));
            double simpleArea = Math.Abs(Clipper.Area(positiveOrientationLoops[0]));
            if (Math.Abs(origArea - simpleArea) < 0.001 * Math.Max(origArea, simpleArea))
            {
                m_bSamePolygon = true;
            }
        }

        for (int p = 0; p < positiveOrientationLoops.Count; ++p)
        {
            List<List<IntPoint>> polygon = new List<List<IntPoint>>();
            polygon.Add(positiveOrientationLoops[p]);

            // A hole is attached to every outer loop whose bounding box strictly encloses the
            // hole's bounding box. A hole touching an edge of the box is not attached.
            if (negativeOrientationLoops.Count > 0)
            {
                // construct clipper for the outer contour to test containment
                Clipper clipper = new Clipper();
                clipper.AddPolygon(positiveOrientationLoops[p], PolyType.ptSubject);
                // GetBounds gives the extent of all polygons added to this Clipper, and here there
                // is only the outer loop.
                IntRect rect = clipper.GetBounds();

                for (int n = 0; n < negativeOrientationLoops.Count; ++n)
                {
                    // construct clipper for the hole polygon
                    Clipper clipper2 = new Clipper();
                    clipper2.AddPolygon(negativeOrientationLoops[n], PolyType.ptSubject);

                    // check if the bounds of the inner loop are within the bounds of the outer loop.  If so, this inner loop is truly nested in this outer loop and is a hole.
                    IntRect rect2 = clipper2.GetBounds();
                    if (rect2.left > rect.left && rect2.right < rect.right && rect2.top > rect.top && rect2.bottom < rect.bottom)
                    {
                        polygon.Add(negativeOrientationLoops[n]);
                    }
                }
            }

            m_PiecePolygons.Add(polygon);
        }
    }

    // Compute the offsets and ratios necessary to go from display coordinates to pattern coordinates.
    private void ComputePatternSizeOffset()
    {
        // The longer image side maps to JALVIRIO_PATTERNSIZE and the other side is scaled by the aspect
        // ratio. Example: 2000x1000 gives a ratio of 0.5, so height gets half the width's factor.
        // XRes of 0 makes the ratio infinite.
        m_Pattern.m_ImageAspectRatio = (float)m_Pattern.m_YRes / (float)m_Pattern.m_XRes;
        // Example: with XRes 2000 and YRes 1000 the ratio is 0.5. FactorX maps the display list
        // span onto JALVIRIO_PATTERNSIZE, and FactorY maps it onto half of that. Equal sides take
        // the else branch with a ratio of 1.
        if (m_Pattern.m_XRes > m_Pattern.m_YRes)
        {
            m_Pattern.m_DisplayListFactorX = (float)Pattern.JALVIRIO_PATTERNSIZE / (float)m_DisplayListSize;
            m_Pattern.m_DisplayListFactorY = (float)Pattern.JALVIRIO_PATTERNSIZE * m_Pattern.m_ImageAspectRatio / (float)m_DisplayListSize;
        } else {
            m_Pattern.m_DisplayListFactorY = (float)Pattern.JALVIRIO_PATTERNSIZE / (float)m_DisplayListSize;
            m_Pattern.m_DisplayListFactorX = (float)Pattern.JALVIRIO_PATTERNSIZE / m_Pattern.m_ImageAspectRatio / (float)m_DisplayListSize;
        }
        // The long side comes out at JALVIRIO_PATTERNSIZE and the short side at that size times
        // the aspect ratio. Both are truncated to whole units.
        m_Pattern.m_PatternSizeWidth = (int)(m_DisplayListSize * m_Pattern.m_DisplayListFactorX);
        m_Pattern.m_PatternSizeHeight = (int)(m_DisplayListSize * m_Pattern.m_DisplayListFactorY);
        // Negative half sizes. Added after scaling, they put the pattern's centre at the origin,
        // and BuildPieces and its clip rectangle rely on this.
        m_PatternOffsetX = (int)(-m_Pattern.m_PatternSizeWidth * 0.5f);
        m_PatternOffsetY = (int)(-m_Pattern.m_PatternSizeHeight * 0.5f);
    }

    /// <summary>
    /// Selects the nominal segment size in ReadJalvirioFile: FINE divides the display list size by
    /// 300 and COURSE uses it whole.
    /// </summary>
    enum ePatternPrecision
    {
        FINE_PATTERN_PRECISION,
        COURSE_PATTERN_PRECISION,
    }
}
