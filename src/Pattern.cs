using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the loaded pattern, its pieces and undo history, and survives scene loads.
/// </summary>
public class Pattern : MonoBehaviour {

    // Singleton instance
    private static Pattern instance;
    public static Pattern Instance
    {
        get
        {
            // Reuses an object named Pattern if one exists; otherwise creates one.
            if (instance == null)
            {
                GameObject patternObject = GameObject.Find("Pattern");

                if (patternObject)
                {
                    instance = patternObject.GetComponent<Pattern>();
                }
                else
                {
                    instance = new GameObject("Pattern").AddComponent<Pattern>();
                }
                Game.Log("Creating Pattern Instance");
            }

            return instance;
        }
    }

    public static uint JALVIRIO_PATTERNSIZE = 16000;
    public static float ID_INITIAL_SCALE = 50.0f;
    public static float JALVIRIO_PATTERN_LINE_THICKNESS_PERCENT = 0.0025f;
    public static uint JALVIRIO_MAXLOOPS = 1000;
    public static uint JALVIRIO_MAXPOINTSPOLYGON = 45000;

    public static int MAX_NUMBER_PIECES = 5000; // Maximum number of pieces in the pattern.
    public static int JALVIRIO_NUM_SMALL_PIECES = 10;

    // Representation as mesh.
    public int m_XRes;
    public int m_YRes;
    public float m_ImageAspectRatio;
    public float m_DisplayListFactorX;
    public float m_DisplayListFactorY;

    // For state transference between different scenes.
    public PatternLoader m_PatternLoader; // Class used to load in pattern.
    public PatternImage m_PatternImage; // The image of the pattern to be drawn and colored.

    public int m_PatternSizeWidth;
    public int m_PatternSizeHeight;
    public float m_PatternXMinPercent; // Percentage of the image that is a possible line art pixel position.
    public float m_PatternXMaxPercent; // Ditto.
    public float m_PatternYMinPercent; // Ditto.
    public float m_PatternYMaxPercent; // Ditto.

    // Now get into the actual pattern data.
    public int m_PiecesRemaining; // How many pieces are left to be filled?
    public int m_PiecesFilled; // How many pieces have been filled?
    public List<Piece> m_Pieces; // The pieces that make up the pattern.
    public int m_NumPieces;
    public string m_PatternID; // The ID of the pattern.
    public bool m_PatternLoaded; // Whether the pattern has been loaded.

    public JalvirioCamera m_Camera;
    public PaletteController m_PaletteController;
    public MaterialController m_MaterialController;
    public Settings m_Settings;

    public Stack<UndoInfo> m_Undos; // For undos.
    public Stack<UndoInfo> m_Redos;

    public PatternLayers m_PatternLayers; // Layers of line art, paint, etc.

    // Initialization.
    //*****************************
    public void Awake()
    {
        Game.Log("Pattern Awake");

        // Keeps the pattern across scene changes so the loaded state carries into other scenes.
        UnityEngine.Object.DontDestroyOnLoad(this);

        m_PatternLoaded = false;
        m_PatternID = string.Empty;
    }

    private void Start()
    {
        m_Undos = new Stack<UndoInfo>();
        m_PaletteController = Game.Instance.m_PaletteController;
        m_MaterialController = Game.Instance.m_MaterialController;
        m_Settings = Game.Instance.m_Settings;

        // The loader is added to the object named Pattern, which Start assumes exists.
        m_PatternLoader = GameObject.Find("Pattern").AddComponent<PatternLoader>(); // m_PatternLoader is attached to the PatternLoader instance.
    }

    public void Reset()
    {
        m_PatternID = string.Empty;
        m_PatternLoaded = false;
        m_PatternLoader.Reset();
        m_PatternLayers.Reset();
    }

    public void DeleteChildren()
    {
        Transform[] list = GameObject.Find("Pattern").GetComponentsInChildren<Transform>();
        foreach (Transform child in list)
        {
            // Keeps the root itself and destroys every descendant.
            if (child.name != "Pattern")
            {
                Destroy(child.gameObject);
            }
        }
    }

    public float GetCameraScaleFactor()
    {
        if (m_Camera == null && GameObject.Find("Main Camera"))
        {
            m_Camera = (JalvirioCamera)(GameObject.Find("Main Camera").GetComponent(typeof(JalvirioCamera)));
        }

        if (m_Camera)
        {
            return m_Camera.GetScaleFactor();
        }

        return 1.0f;
    }

    // Standard routine.
    //*****************************
    public void Update()
    {
        if (!m_PatternLoaded)
        {
            return;
        }

        if (!Game.Instance.m_PaintScene || !Game.Instance.m_PaintScene.m_bActive)
        {
            return;
        }
    }

    public void OnApplicationQuit()
    {
        Game.Log("Pattern OnApplicationQuit");

        // Clears the singleton so a later access does not return a destroyed object.
        instance = null;
    }

    // Undo.
    //*********************************************************
    public void Undo()
    {
        if (m_Undos.Count == 0)
        {
            return;
        }

        // Cancel by going until marker is reached.
        while (m_Undos.Count > 0)
        {
            UndoInfo info = m_Undos.Peek();
            if (info.m_Marker)
            {
                m_Undos.Pop();
                break;
            }
            info = m_Undos.Pop();
            m_Pieces[info.m_PieceID].Undo(info);
        }

        CalculateNumberPiecesRemaining();

        // Layers 1, 2 and 5 are rebuilt after any change to piece state.
        m_PatternLayers.m_Layers[1].m_bUpdateMesh = true;
        m_PatternLayers.m_Layers[5].m_bUpdateMesh = true;
        m_PatternLayers.m_Layers[2].m_bUpdateMesh = true;
    }

    // Queries of the pattern.
    //*********************************************************
    public int GetLoadingProgress()
    {
        return (m_PatternLoader.m_Progress);
    }

    // Save a coloring status.
    //*********************************************************
    public void SaveStatus()
    {
        if (!m_PatternLoaded)
        {
            return;
        }

        PatternInventory.PatternInfo pi;
        Game.Instance.m_PatternInventory.GetPatternInfoFromPatternID(m_PatternID, out pi);

        // Save the status.
        m_PatternLoader.WriteStatusFile(pi.staPath);
        m_PatternLoader.WriteMistakeFile(pi.mistakePath);
    }

    // Load coloring status from file.
    //*********************************************************
    public void LoadStatus()
    {
        if (!m_PatternLoaded)
        {
            return;
        }

        PatternInventory.PatternInfo pi;
        Game.Instance.m_PatternInventory.GetPatternInfoFromPatternID(m_PatternID, out pi);

        // Load in the status, reconcile the palette.
        m_PatternLoader.ReadStatusFile(pi.staPath);
        m_PatternLoader.ReadMistakeFile(pi.mistakePath);
    }

    // Coroutine to load a pattern.
    public System.Collections.IEnumerator LoadPattern(string patternID)
    {
        m_PatternLoaded = false;

        Game.Log("Pattern LoadPattern patternID=" + patternID + " m_PatternID=" + m_PatternID);

        yield return StartCoroutine(m_PatternLoader.LoadPattern(patternID));
        Game.Log("Pattern LoadPattern..pattern loaded");

		// Waits until the loader reports 100 percent before loading the image.
		while(m_PatternLoader.m_Progress < 100)
        {
            yield return true;
        }

		yield return StartCoroutine(Game.Instance.m_PatternInventory.LoadCurrentPatternImage());
        Game.Log("Pattern LoadPattern..waiting for pattern image");

		m_PatternImage = new PatternImage();

		m_PatternImage.CreateGradient(); // Initialize bitmap in advance of rendering.

		while(Game.Instance.m_PatternInventory.m_CurrentPatternImageTexture == null)
        {
            yield return true;
        }

        // Must run after the pieces are loaded and before the pattern is marked loaded.
        FindSmallestPieces();

        m_PatternLoaded = true;

        yield return true;
    }

    // The same as LoadPattern, but from a given pattern info.
    public System.Collections.IEnumerator LoadPatternFromPI(PatternInventory.PatternInfo pi)
    {
        yield return StartCoroutine(m_PatternLoader.LoadPatternFromPI(pi));

        FindSmallestPieces();
        m_PatternLoaded = true;

        yield return true;
    }

    // Find the pieces that should receive labels (numbers).
    //*********************************************************
    public void FindSmallestPieces()
    {
        // Marks JALVIRIO_NUM_SMALL_PIECES pieces, picking the smallest unmarked one each pass.
        for (int i = 0; i < JALVIRIO_NUM_SMALL_PIECES; i++)
        {
            // Find the smallest piece that isn't already marked.
            int area = -1;
            int idpiece = -1;

            for (int j = 0; j < m_NumPieces; j++)
            {
                if (m_Pieces[j].m_bSmallPiece)
                {
                    continue;
                }
                if (area == -1)
                {
                    area = (int)(m_Pieces[j].m_Area);
                    idpiece = j;
                }
                if (m_Pieces[j].m_Area < area)
                {
                    area = (int)(m_Pieces[j].m_Area);
                    idpiece = j;
                }
            }

            // If we're out of pieces, put it in the smallest one we previously found.
            if (idpiece < 0)
            {
                idpiece = 0;
            }

            // Mark the piece as a small piece.
            m_Pieces[idpiece].m_bSmallPiece = true;
        }
    }

    // Working palette stuff - maps original palettes to multiple palettes where areas are limited, etc.
    //*********************************************************
    public void UpdateWorkingPalette()
    {
        m_PaletteController.PrepareWorkingPalette(this, m_Settings.GetProgramGameMode() == (int)Game.GameMode.CreativePaint ? m_Settings.GetPaletteCurrentPaletteName() : "Pattern", m_Settings.GetPaletteDisplayOrder(), m_Settings.GetPaletteDisplayOrderReverse(), m_Settings.GetPaletteRemoveUnusedColors());
        m_PatternLayers.m_Layers[1].m_bUpdateMesh = true;
    }

    public void Restart(bool bRestartPieces)
    {
        m_MaterialController.Initialize();

        // Restart all pieces.
        if (bRestartPieces)
        {
            for (int i = 0; i < m_Pieces.Count; i++)
            {
                m_Pieces[i].Restart();
            }
        }

        // Clear the undo stack.
        m_Undos.Clear();

        m_PaletteController.SetWorkingID(0);
        CalculateNumberPiecesRemaining();

        UpdateWorkingPalette();

        m_PatternLayers.UpdateAllLayers();
    }

    /// <summary>
    /// Fill in all pieces.
    /// </summary>
    public void Finish()
    {
        Game.Log("Pattern Finish");

        // The marker lets Undo restore every piece Finish changes in one step.
        AddUndoMarker();

        for (int i = 0; i < m_Pieces.Count; i++)
        {
            m_Pieces[i].Finish();
        }

        if (m_Settings.GetProgramGameMode() == (int)Game.GameMode.InstantPaint || m_Settings.GetProgramGameMode() == (int)Game.GameMode.Normal)
        {
            m_PaletteController.SetWorkingID(-1);
        }

        // Removes the marker only if nothing was pushed above it, so an empty action leaves no
        // undo step.
        CheckForUndoMarker();

        m_PatternLayers.m_Layers[1].m_bUpdateMesh = true;
        m_PatternLayers.m_Layers[5].m_bUpdateMesh = true;
        m_PatternLayers.m_Layers[2].m_bUpdateMesh = true;

        CalculateNumberPiecesRemaining();
    }

    //*****************************
    public Piece FindPieceFromPoint(Vector3 point)
    {
        if (m_Settings.GetProgramGameMode() == (int)Game.GameMode.Hint && m_Settings.GetPreferencesHintStyle() == 0)
        {
            // The pick tolerance shrinks as the camera zooms in, so it stays the same size on
            // screen.
            float threshholdDistance = m_Settings.GetPreferencesHintPickToleranceDistance() * 60 / GetCameraScaleFactor();
            // first find all pieces that intersect
            List<int> pieceList = m_PatternImage.m_RTree.Intersects(new RTree.Rectangle(point.x - threshholdDistance, point.y - threshholdDistance, point.x + threshholdDistance, point.y + threshholdDistance, 0, 0));
            Piece closestCorrectPiece = null;
            float minClosestDistance = 0.0f;
            foreach (int id in pieceList)
            {
                // Check that the piece is unpainted and matches the working palette.
                if (m_Pieces[id].m_State == Piece.PieceState.Unfilled && m_Pieces[id].m_PaletteID == Game.Instance.m_PaletteController.GetWorkingID())
                {
                    // find the bezier curve closest to your pick
                    float dist = m_Pieces[id].ClosestDistanceToPiece(point);
                    if (closestCorrectPiece == null || dist < minClosestDistance)
                    {
                        closestCorrectPiece = m_Pieces[id];
                        minClosestDistance = dist;
                    }
                }
            }
            if (closestCorrectPiece != null)
            {
                return closestCorrectPiece;
            }
        }
        else
        {
            // Outside hint mode, or when no matching piece is near, the exact hit test is used;
            // hint mode returns null here.
            List<int> pieceList = m_PatternImage.m_RTree.Nearest(new RTree.Point(point.x, point.y, point.z), 0.0f); // Find intersecting pieces.

            // Exactly 1? Then we're done.
            if (pieceList.Count == 1)
            {
                return (m_Pieces[pieceList[0]]);
            }

            // More than one? Then we have to find which one we actually hit.
            foreach (int id in pieceList)
            {
                if (m_Pieces[id].InPiece(point))
                {
                    return (m_Pieces[id]);
                }
            }
        }
        // Didn't hit any pieces.
        return null;
    }

    // Erase a piece, all pieces of its color, or all pieces.
    //*********************************************************
    public void Erase(Piece piece, Vector3 hitpoint, ePickClicks pickClicks)
    {
        Game.Log("Erase piece=" + piece.m_ID + " pickClicks=" + pickClicks);

        switch (pickClicks)
        {
            case ePickClicks.SINGLE_CLICK:
                piece.Erase(); // Resolve the piece.
                break;
            case ePickClicks.DOUBLE_CLICK:
                for (int i = 0; i < m_Pieces.Count; i++)
                {
                    if (m_Pieces[i].m_PaletteID != piece.m_PaletteID)
                    {
                        continue;
                    }
                    m_Pieces[i].Erase(); // Resolve the piece.
                }
                break;
            case ePickClicks.TRIPLE_CLICK:
                for (int i = 0; i < m_Pieces.Count; i++)
                {
                    m_Pieces[i].Erase(); // Resolve the piece.
                }
                break;
        }

        CalculateNumberPiecesRemaining();

        m_PatternLayers.m_Layers[1].m_bUpdateMesh = true;
        m_PatternLayers.m_Layers[5].m_bUpdateMesh = true;
        m_PatternLayers.m_Layers[2].m_bUpdateMesh = true;
    }

    public void AddUndoMarker()
    {
        UndoInfo info;
        info = new UndoInfo();
        info.m_Marker = true;
        m_Undos.Push(info);
    }

    public void CheckForUndoMarker()
    {
        while (m_Undos.Count > 0)
        {
            if (m_Undos.Peek().m_Marker)
            {
                m_Undos.Pop();
            }
            else
            {
                break;
            }
        }
    }

    public bool ApplyPaintMaterial(Piece piece, Vector3 hitpoint, ePickClicks pickClicks)
    {
        AddUndoMarker();
        bool bPainted = false;

        // Go ahead and degrade the piece, which causes that material to be applied.
        switch (pickClicks)
        {
            case ePickClicks.SINGLE_CLICK:
                // Maps pattern coordinates from the range of plus and minus half JALVIRIO_PATTERNSIZE
                // onto 0 to 1; the z holds the pick time.
                piece.m_PickData = new Vector3(0.5f + hitpoint.x / (float)JALVIRIO_PATTERNSIZE, 0.5f + hitpoint.y / (float)JALVIRIO_PATTERNSIZE, Time.time);
                if (Game.Instance.m_Settings.GetProgramPickMode() == (int)PickMode.REVEAL) // Painting?
                {
                    bPainted =  piece.ApplyPaintToPiece();
                }
                else
                {
                    bPainted = piece.ApplyMaterialToPiece();
                }
                break;
            case ePickClicks.DOUBLE_CLICK:
                // Double and triple clicks always count as painted, even if no piece changed.
                bPainted = true;
                for (int i = 0; i < m_Pieces.Count; i++)
                {
                    if (m_Pieces[i].m_PaletteID != piece.m_PaletteID)
                    {
                        continue;
                    }
                    if (i == piece.m_ID)
                    {
                        m_Pieces[i].m_PickData = new Vector3(0.5f + hitpoint.x / (float)JALVIRIO_PATTERNSIZE, 0.5f + hitpoint.y / (float)JALVIRIO_PATTERNSIZE, Time.time);
                    }
                    else
                    {
                        // Pieces other than the clicked one use their ID point as the pick
                        // position.
                        m_Pieces[i].m_PickData = new Vector3(0.5f + m_Pieces[i].m_IDPoint[0] / (float)JALVIRIO_PATTERNSIZE, 0.5f + m_Pieces[i].m_IDPoint[1] / (float)JALVIRIO_PATTERNSIZE, Time.time);
                    }

                    if (Game.Instance.m_Settings.GetProgramPickMode() == (int)PickMode.REVEAL) // Painting?
                    {
                        m_Pieces[i].ApplyPaintToPiece();
                    }
                    else
                    {
                        m_Pieces[i].ApplyMaterialToPiece();
                    }
                }
                break;
            case ePickClicks.TRIPLE_CLICK:
                bPainted = true;
                for (int i = 0; i < m_Pieces.Count; i++)
                {
                    if (i == piece.m_ID)
                    {
                        m_Pieces[i].m_PickData = new Vector3(0.5f + hitpoint.x / (float)JALVIRIO_PATTERNSIZE, 0.5f + hitpoint.y / (float)JALVIRIO_PATTERNSIZE, Time.time);
                    }
                    else
                    {
                        m_Pieces[i].m_PickData = new Vector3(0.5f + m_Pieces[i].m_IDPoint[0] / (float)JALVIRIO_PATTERNSIZE, 0.5f + m_Pieces[i].m_IDPoint[1] / (float)JALVIRIO_PATTERNSIZE, Time.time);
                    }

                    if (Game.Instance.m_Settings.GetProgramPickMode() == (int)PickMode.REVEAL) // Painting?
                    {
                        m_Pieces[i].ApplyPaintToPiece();
                    }
                    else
                    {
                        m_Pieces[i].ApplyMaterialToPiece();
                    }
                }
                break;
        }

        if (!bPainted)
        {
            // Nothing was painted, so we remove this undo from the queue.
            CheckForUndoMarker(); // Takes the marker back off.
            return false;
        }

        CalculateNumberPiecesRemaining();

        // Scored mode scores the fill, and below the color it finishes.
        bool bScored = Game.Instance.ShouldShowScore();
        if (bScored)
        {
            Game.Instance.m_ScoreKeeper.PaintPiece(piece.m_PaletteID);
        }

        m_PatternLayers.m_Layers[1].CreateMesh();

        if (Game.Instance.ShouldAdvancePalette())
        {
            // Advances only when the last piece of the painted color was filled.
            if (m_PaletteController.GetWorkingPaletteNumberUnfilledPieces(piece.m_PaletteID) == 0)
            {
                if (bScored)
                {
                    Game.Instance.m_ScoreKeeper.FinishColor();
                }
                Game.Instance.m_AudioController.PlayAudio(AudioController.eAudioClips.CompleteColor);
                PaletteAutoAdvance(piece.m_ID);

                Game.Instance.m_PaletteDialog.m_bUpdatePalette = true;
                Game.Instance.m_PaintScene.m_bUpdatePaletteLaunchButton = true;
            }
        }

        m_PatternLayers.m_Layers[5].m_bUpdateMesh = true;
        m_PatternLayers.m_Layers[2].m_bUpdateMesh = true;

        // Removes the marker only if nothing was pushed after it.
        CheckForUndoMarker();
        return true;
    }

    // Used by ApplyPaintMaterial() For Scene Color.
    private void PaletteAutoAdvance(int paintPiece)
    {
        if(m_Settings.GetPaletteAutoAdvance())
        {
            bool setWorkingID = false;
            // Searches the colors after the finished one first, then wraps to those before it; -1
            // means none are left.
            for (int i = m_Pieces[paintPiece].m_PaletteID + 1; i < m_PaletteController.GetNumColors(); i++)
            {
                if (m_PaletteController.GetWorkingPaletteNumberUnfilledPieces(i) > 0)
                {
                    setWorkingID = true;
                    m_PaletteController.SetWorkingID(i);
                    m_PatternLayers.NewPaletteColorSelected();
                    break;
                }
            }
            if (!setWorkingID)
            {
                for (int i = 0; i < m_Pieces[paintPiece].m_PaletteID; i++)
                {
                    if (m_PaletteController.GetWorkingPaletteNumberUnfilledPieces(i) > 0)
                    {
                        setWorkingID = true;
                        m_PaletteController.SetWorkingID(i);
                        m_PatternLayers.NewPaletteColorSelected();
                        break;
                    }
                }
            }
            if (!setWorkingID)
            {
                m_PaletteController.SetWorkingID(-1);
            }
        }
    }

    // Total area of the pieces with a given palette ID.
    //*********************************************************
    private float GetAreaWithPaletteID(int palID)
    {
        float area = 0.0f;

        for (ushort i = 0; i < m_NumPieces; i++)
        {
            if (m_Pieces[i].m_PaletteID == palID)
            {
                area += m_Pieces[i].m_Area;
            }
        }

        return area;
    }

    // Get the number of pieces with a given PaletteID.
    //*********************************************************
    public int GetNumPiecesWithPaletteID(int palID)
    {
        int numPieces = 0;

        for (int i = 0; i < m_NumPieces; i++)
        {
            if (m_Pieces[i].m_PaletteID == palID)
            {
                numPieces++;
            }
        }

        return numPieces;
    }

    public int GetNumPiecesRemainingWithCurrentPaletteID()
    {
        return GetNumPiecesRemainingWithPaletteID(m_PaletteController.GetWorkingID());
    }

    public int GetNumPiecesRemainingWithPaletteID(int palID)
    {
        int numRemaining = 0;
        if (m_Pieces != null)
        {
            for (int i = 0; i < m_Pieces.Count; i++)
            {
                if (m_Pieces[i].m_State == Piece.PieceState.Unfilled && m_Pieces[i].m_PaletteID == palID)
                {
                    ++numRemaining;
                }
            }
        }

        return numRemaining;
    }

    // Pattern Stats.
    //*********************************************************
    public int GetNumSmallPieces()
    {
        return 0; // Deprecated
    }

    //*********************************************************
    public int GetPercentFilled()
    {
        // Divides by zero when there are no pieces.
        return ((int)(100.0f * (float)m_PiecesFilled / (float)m_NumPieces));
    }

    // Update how many pieces we have left to fill. Get the material slot usages. Prepare working palette if the mode needs it.
    //*********************************************************
    public void CalculateNumberPiecesRemaining()
    {
        // With unpainted pieces this ends as the index of the last one.
        int lastID = 0; // The index of the last unpainted piece.

        m_PiecesRemaining = 0; // Reset counter for pieces still unpainted.
        m_PiecesFilled = 0;
        for (int i = 0; i < m_Pieces.Count; i++)
        {
            if (m_Pieces[i].m_State == Piece.PieceState.Unfilled)
            {
                ++m_PiecesRemaining;
                lastID = i;
            }
            else
            {
                ++m_PiecesFilled;
            }
        }

        // Count material slot usage.
        m_MaterialController.ClearSlotCounts();
        for (int i = 0; i < m_Pieces.Count; i++)
        {
            if (m_Pieces[i].m_State != Piece.PieceState.Unfilled)
            {
                m_MaterialController.IncrementSlotCount(m_Pieces[i].m_MaterialSlot);
            }
        }

        // Count the number of pieces with each working palette. Keep this up to date to avoid messing up palette UI behavior on paint scene.
        if (Game.Instance.ShouldCalculateUnfilledPieces())
        {
            if (m_PaletteController.GetNumColors() > 0)
            {
                m_PaletteController.ClearWorkingPaletteNumberUnfilledPieces();
                for (int i = 0; i < m_Pieces.Count; i++)
                {
                    if (m_Pieces[i].m_State == Piece.PieceState.Unfilled)
                    {
                        m_PaletteController.IncrementWorkingPaletteNumberUnfilledPieces(m_Pieces[i].m_PaletteID);
                    }
                }
            }
        }

        // When no color is selected but pieces remain, selects the color of the last unpainted
        // piece.
        if (m_PiecesRemaining > 0 && m_PaletteController.GetWorkingID() < 0)
        {
            m_PaletteController.SetWorkingID(m_Pieces[lastID].m_PaletteID);
        }

        // Reports progress to the inventory after every recount.
        Game.Instance.m_PatternInventory.UpdatePatternPainting(m_PiecesFilled);
    }

    // Helper for SyncWithPalette.
    private int FindID(int originalID, Palette palette, Palette originalPalette)
    {
        // Search for the entry in the palette with the same ID that was there before. Necessary
        // for special colors like black overflow.
        if (palette == originalPalette)
        {
            for (int i = 0; i < palette.GetNumColors(); i++)
            {
                int originalPaletteID = palette.GetOriginalSortOrderPaletteID(i);

                if (originalPaletteID == originalID)
                {
                    return i;
                }
            }

            // Falls back to entry 0 when no entry has the original ID.
            return 0; // Should never happen, but if it does return a safe ID.
        }
        // If not the same palette, find the closest.
        JalvirioColor originalJalvirioColor = originalPalette.GetColor(originalID);
        // Entry 0 is kept if no color is closer than this bound.
        float minDistance = 3.0f; // Larger than any distance between colors.
        int closest = 0;
        for (int i = 0; i < palette.GetNumColors(); i++)
        {
            float distance = originalJalvirioColor.GetDistance(palette.GetColor(i));
            if (distance < minDistance)
            {
                closest = i;
                minDistance = distance;
            }
        }
        return (closest);
    }

    // Reconcile appropriate palette with pattern.
    //*****************************
    public void SyncWithPalette(Palette palette, Palette originalPalette)
    {
        if (m_NumPieces == 0)
        {
            return;
        }

        // Go through every piece in the image; set the palette entry to the closest one in the new palette, based
        // on the original palette.
        for (int i = 0; i < m_NumPieces; i++)
        {
            // Remaps from the original palette ID each time, so repeated syncs do not drift.
            m_Pieces[i].m_PaletteID = FindID(m_Pieces[i].m_OriginalPaletteID, palette, originalPalette);
        }

        // Now count how many pieces we have with each palette specification.
        for (int i = 0; i < palette.GetNumColors(); i++)
        {
            palette.SetNumberPieces(i, GetNumPiecesWithPaletteID(i));
            palette.SetPatternArea(i, GetAreaWithPaletteID(i));
        }

        // Normalize area, so area 1.0 means the whole pattern.
        palette.NormalizePatternArea();

        // Clear the number of pieces unfilled in the palette.
        for (int i = 0; i < palette.GetNumColors(); i++)
        {
            palette.SetNumberUnfilledPieces(i, 0);
        }

        // Now go through all pieces; if they are unfilled, increment the palette's counter for the given
        // palette ID.
        for (int i = 0; i < m_Pieces.Count; i++)
        {
            if (m_Pieces[i].m_State == Piece.PieceState.Unfilled)
            {
                palette.IncrementNumberUnfilledPieces(m_Pieces[i].m_PaletteID);
            }
        }

        // Also refreshes the working palette counts and the remaining totals after remapping.
        CalculateNumberPiecesRemaining(); // Update calculated stats.
    }
};
