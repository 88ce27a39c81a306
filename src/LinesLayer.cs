/*
 * Draws each piece's outline as a thin band mesh and batches the bands into combined meshes under
 * the layer's GameObject. InitializeLineRendering picks the pieces to manage and builds one line
 * mesh per piece from its first loop. It packs those pieces, in order, into line sets capped by
 * MAX_VERTICES_IN_MESH, and makes one child renderer per set that uses m_LinesMaterial. CreateMesh
 * decides per piece whether its lines show, and it rebuilds the combined mesh only for sets whose
 * pieces changed. UpdateLayerContents pushes the line size, dash, colour, transparency and texture
 * settings into each set's material on every call.
 */
using UnityEngine;
using System.Collections.Generic;

public class LinesLayer : Layer
{
  public Material    m_LinesMaterial;
  public Texture2D[] m_LinesMaterialAlphaTextures;

  /// <summary>
  /// One entry per line set; each set owns a child GameObject whose mesh combines the line meshes
  /// of its drawn pieces.
  /// </summary>
  public List<LineSetInfo> m_LineSetInfos;
  /// <summary>
  /// One line mesh per managed piece, indexed by managed index (position in m_ManagedPieceList),
  /// not by index into m_Pieces.
  /// </summary>
  public List<Mesh>        m_LineMeshes;

  /// <summary>
  /// Maps a managed index to the piece's index in m_Pieces; only pieces for which RenderPiece
  /// returned true are listed.
  /// </summary>
  private List<int>        m_ManagedPieceList;

  /// <summary>
  /// The set of each managed piece; null means CreateMesh must first run InitializeLineRendering,
  /// which RecreateMesh relies on.
  /// </summary>
  public LineSetInfo[]     m_LineSetAssignment;
  /// <summary>
  /// Whether each managed piece's lines were included the last time CreateMesh ran;
  /// InitializeLineRendering starts them all false.
  /// </summary>
  private bool[]           m_LinesDrawn;

  /// <summary>
  /// Together with m_LastLinesColor, this caches m_LinesColor so that it is rebuilt only when the
  /// colour setting changes.
  /// </summary>
  private bool             m_bLinesColorSet;
  private uint             m_LastLinesColor;
  private JalvirioColor         m_LinesColor;


  public class LineSetInfo
  {
    /// <summary>
    /// Managed indices of this set's pieces, not m_Pieces indices, so they index m_LinesDrawn and
    /// m_LineMeshes directly.
    /// </summary>
    public List <int>     m_ManagedPieces;
    public GameObject     m_GO;
    public MeshRenderer   m_MeshRenderer;
    public bool           m_bUpdateNeeded;

    /// <summary>
    /// Sum of the first-loop vertex counts of this set's pieces, checked against
    /// MAX_VERTICES_IN_MESH.
    /// </summary>
    public int            m_SumVerts;
  }



  public LinesLayer()
  {
  }

  public override void Awake()
  {
    m_LayerName = "Lines";
    m_bLinesColorSet = false;
  }

  public override void Start() 
  {
    base.Start();

    // A single material that every line-set renderer receives through sharedMaterial.
    m_LinesMaterial = new Material (Shader.Find ("Lines"));
  }

  public override void Reset ()
  {
    base.Reset ();

    // After the base destroys the GameObject, clearing the assignment makes the next CreateMesh
    // rebuild all line meshes and sets.
    RecreateMesh ();
  }

  /// <summary>
  /// Filter over m_Pieces; returning false keeps a piece out of every line mesh and set.
  /// </summary>
  public virtual bool RenderPiece (Piece piece)
  {
    return true;
  }

  public void InitializeLineRendering ()
  {
    m_ManagedPieceList = new List<int> ();
    for (int p = 0; p < m_Pieces.Count; p++)
    {
      if (RenderPiece (m_Pieces [p]))
      {
        m_ManagedPieceList.Add (p);
      }
    }

    // Old meshes are destroyed explicitly, since Unity meshes are not freed just by dropping the
    // list.
    if (m_LineMeshes != null)
      foreach (Mesh mesh in m_LineMeshes)
        Destroy (mesh);
    m_LineMeshes = new List<Mesh> ();
    for (int mp = 0; mp < m_ManagedPieceList.Count; mp++)
    {
      int p = m_ManagedPieceList [mp];

      m_LineMeshes.Add (CreateLineMesh (m_Pieces [p]));
    }

    m_LineSetInfos = new List<LineSetInfo> ();

    m_LineSetAssignment = new LineSetInfo [m_ManagedPieceList.Count];
  
    LineSetInfo info = new LineSetInfo ();
    info.m_ManagedPieces = new List<int> ();
    info.m_SumVerts = 0;
    m_LineSetInfos.Add (info);
    // Pieces fill the current set in order, and a new set starts when adding a piece's loop would
    // pass the budget. Example with 16000: loops of 9000 and 8000 vertices sum to 17000, so the
    // second piece opens set 1 with a sum of 8000. A first piece above 16000 leaves set 0 empty.
    for (int mp = 0; mp < m_ManagedPieceList.Count; mp++)
    {
      int p = m_ManagedPieceList [mp];
      
      if (info.m_SumVerts + m_Pieces [p].m_Loops [0].m_Vertices.Length > MAX_VERTICES_IN_MESH)
      {
        info = new LineSetInfo ();
        info.m_ManagedPieces = new List<int> ();
        info.m_SumVerts = 0;
        m_LineSetInfos.Add (info);
      }
      
      info.m_SumVerts += m_Pieces[p].m_Loops[0].m_Vertices.Length;
      
      m_LineSetAssignment [mp] = m_LineSetInfos [m_LineSetInfos.Count - 1];
      info.m_ManagedPieces.Add (mp);
    }

    // Delete all children LineSets:
    foreach (Transform child in m_GO.transform)
    {
      // This needs m_GO, which UpdateLayer creates before UpdateLayerContents gets here; each old
      // set mesh is destroyed along with its object.
      Destroy (child.GetComponent<MeshFilter>().sharedMesh);
      Destroy (child.gameObject);
    }

    for (int i = 0; i < m_LineSetInfos.Count; i++)
    {
      m_LineSetInfos [i].m_GO = new GameObject ("LineSet" + i.ToString ());
      m_LineSetInfos [i].m_GO.transform.SetParent (m_GO.transform);

      m_LineSetInfos [i].m_GO.AddComponent<MeshFilter>();
      m_LineSetInfos [i].m_GO.AddComponent<MeshRenderer>();
      m_LineSetInfos [i].m_MeshRenderer = (MeshRenderer)m_LineSetInfos [i].m_GO.GetComponent (typeof(MeshRenderer));
      m_LineSetInfos [i].m_MeshRenderer.sharedMaterial = m_LinesMaterial;
      m_LineSetInfos [i].m_MeshRenderer.enabled = true;
    }

    // All false, so on the first CreateMesh every piece whose lines should show marks its set for
    // an update.
    m_LinesDrawn = new bool [m_ManagedPieceList.Count];
    for (int p = 0; p < m_ManagedPieceList.Count; p++)
      m_LinesDrawn [p] = false;

    // Load 5 Textures for material choices
    m_LinesMaterialAlphaTextures = new Texture2D[5];

    for (int i = 0; i < 5; i++)
    {
      // UpdateLayerContents indexes these five textures by the lines-material setting, so that
      // setting must stay within 0..4.
      m_LinesMaterialAlphaTextures [i] = (Texture2D)Resources.Load ("PatternRendering/Lines/lines_alpha" + i.ToString());
    }
  }

  public virtual Color GetLineColor ()
  {
    // Opaque white, except in Hint mode with a nonzero hint style, where alpha drops to 0.05. This
    // colour is baked into vertex colours by CreateLineMesh, which this class calls only from
    // InitializeLineRendering.
    if (m_Settings.GetProgramGameMode () != (int)Game.GameMode.Hint ||
        m_Settings.GetPreferencesHintStyle () == 0)
    {
      return new Color (1.0f, 1.0f, 1.0f, 1.0f);
    }
    else
    {
      return new Color (1.0f, 1.0f, 1.0f, 0.05f);
    }
  }

  public virtual float GetZ ()
  {
    return PatternLayers.LINE_Z_OFFSET;
  }

  public Mesh CreateLineMesh (Piece piece)
  {
    Mesh mesh = new Mesh ();

    float dist = 0.0f;

    int numVertices = piece.m_Loops [0].m_Vertices.Length;

    // Four vertices per edge, two at each end, plus two that close the strip. Example: a loop of 3
    // vertices gives 14 mesh vertices, 12 triangles and 36 indices.
    int numMeshVertices = numVertices * 4 + 2;

    Vector3[] vertices = new Vector3 [numMeshVertices];
    Vector2[] uvs = new Vector2 [numMeshVertices];
    Vector2[] uv2s = new Vector2 [numMeshVertices];
    Color[] colors = new Color [numMeshVertices];
    Vector3[] normals = new Vector3 [numMeshVertices];
    Vector4[] tangents = new Vector4 [numMeshVertices];

    // Each side of the band is offset from the centreline by this distance along the edge's
    // perpendicular.
    float PIECE_LINE_THICKNESS_WIDTH = Pattern.JALVIRIO_PATTERN_LINE_THICKNESS_PERCENT * Mathf.Max (Pattern.Instance.m_PatternSizeWidth, Pattern.Instance.m_PatternSizeHeight);

    Color linecolor = GetLineColor ();

    int mesh_idx = 0;

    for (int i = 0; i < numVertices; i++)
    {
      // Wraps to vertex 0, so the last edge closes the loop.
      int next_i = (i == numVertices - 1) ? 0 : i + 1;

      float x1 = piece.m_Loops [0].m_Vertices [i].x;
      float y1 = piece.m_Loops [0].m_Vertices [i].y;

      float x2 = piece.m_Loops [0].m_Vertices [next_i].x;
      float y2 = piece.m_Loops [0].m_Vertices [next_i].y;

      float linelen = Mathf.Pow ((x2 - x1) * (x2 - x1) + (y2 - y1) * (y2 - y1), 0.5f);

      JalvirioVector jalvirio = new JalvirioVector (piece.m_Loops [0].m_Vertices[i], piece.m_Loops [0].m_Vertices[next_i]);
      Vector3 perp = jalvirio.m_Perpendicular;

      // Top left
      vertices [mesh_idx].x = x1 + perp.x * PIECE_LINE_THICKNESS_WIDTH;
      vertices [mesh_idx].y = y1 + perp.y * PIECE_LINE_THICKNESS_WIDTH;
      vertices [mesh_idx].z = GetZ();

      // UV holds the unoffset centreline point, so both sides of the band share it.
      uvs [mesh_idx].x = x1;
      uvs [mesh_idx].y = y1;

      // UV2.x is the distance travelled along the loop at this end of the edge, and UV2.y is 0 on
      // the + side and 1 on the - side. Example: a square of side 2 gives edge ends at 0 and 2,
      // then 2 and 4, up to 8.
      uv2s [mesh_idx].x = dist;
      uv2s [mesh_idx].y = 0;

      colors [mesh_idx] = linecolor;

      normals [mesh_idx] = new Vector3 (0,0,-1);
      
      tangents [mesh_idx] = new Vector4 (1,0,0,0);

      mesh_idx++;

      // Bottom left
      vertices [mesh_idx].x = x1 - perp.x * PIECE_LINE_THICKNESS_WIDTH;
      vertices [mesh_idx].y = y1 - perp.y * PIECE_LINE_THICKNESS_WIDTH;
      vertices [mesh_idx].z = GetZ();
      
      uvs [mesh_idx].x = x1;
      uvs [mesh_idx].y = y1;
      
      uv2s [mesh_idx].x = dist;
      uv2s [mesh_idx].y = 1;

      colors [mesh_idx] = linecolor;

      normals [mesh_idx] = new Vector3 (0,0,-1);
      
      tangents [mesh_idx] = new Vector4 (1,0,0,0);

      mesh_idx++;

      dist += linelen;

      // Top right
      vertices [mesh_idx].x = x2 + perp.x * PIECE_LINE_THICKNESS_WIDTH;
      vertices [mesh_idx].y = y2 + perp.y * PIECE_LINE_THICKNESS_WIDTH;
      vertices [mesh_idx].z = GetZ();
      
      uvs [mesh_idx].x = x2;
      uvs [mesh_idx].y = y2;
      
      uv2s [mesh_idx].x = dist;
      uv2s [mesh_idx].y = 0;
    
      colors [mesh_idx] = linecolor;
      
      normals [mesh_idx] = new Vector3 (0,0,-1);
      
      tangents [mesh_idx] = new Vector4 (1,0,0,0); 

      mesh_idx++;

      // Bottom right
      vertices [mesh_idx].x = x2 - perp.x * PIECE_LINE_THICKNESS_WIDTH;
      vertices [mesh_idx].y = y2 - perp.y * PIECE_LINE_THICKNESS_WIDTH;
      vertices [mesh_idx].z = GetZ();
      
      uvs [mesh_idx].x = x2;
      uvs [mesh_idx].y = y2;
      
      uv2s [mesh_idx].x = dist;
      uv2s [mesh_idx].y = 1;
   
      colors [mesh_idx] = linecolor;
      
      normals [mesh_idx] = new Vector3 (0,0,-1);
      
      tangents [mesh_idx] = new Vector4 (1,0,0,0);

      mesh_idx++;
    }

    // Repeat 2 vertices at the end. 
    vertices [mesh_idx] = vertices [0];
    uvs [mesh_idx] = uvs [0];
    uv2s [mesh_idx] = uv2s [0];
    colors [mesh_idx] = colors [0]; 
    normals [mesh_idx] = new Vector3 (0,0,-1);
    tangents [mesh_idx] = new Vector4 (1,0,0,0);
    mesh_idx++;

    vertices [mesh_idx] = vertices [1];
    uvs [mesh_idx] = uvs [1];
    uv2s [mesh_idx] = uv2s [1];
    colors [mesh_idx] = colors [1];
    normals [mesh_idx] = new Vector3 (0,0,-1);
    tangents [mesh_idx] = new Vector4 (1,0,0,0);
    mesh_idx++;

    // Each i from 0 to mesh_idx-3 starts the triangle (i, i+1, i+2), strip-style, and the
    // triangles between consecutive edges fill each corner joint.
    int numMeshIndices = (mesh_idx - 2) * 3;

    int[] indices = new int [numMeshIndices];

    // Weave the points so that the triangles are facing each other using the cross product order. 
    for (int i = 0; i < mesh_idx - 2; i++)
    {
      Vector3 v1 = vertices [i+1] - vertices [i];
      Vector3 v2 = vertices [i+2] - vertices [i];

      // This is the z of the 2D cross product. When it is positive, (i, i+1, i+2) already winds
      // counter-clockwise with x right and y up; otherwise the order is reversed. Every
      // non-degenerate triangle therefore ends up with the same winding.
      float scaleddotprod = v1.x * v2.y - v1.y * v2.x;

      if (scaleddotprod > 0)
      {
        indices [i*3] = i;
        indices [i*3 + 1] = i + 1;
        indices [i*3 + 2] = i + 2;
      }
      else
      {
        indices [i*3] = i + 2;
        indices [i*3 + 1] = i + 1;
        indices [i*3 + 2] = i;
      }
    }

    mesh.vertices = vertices;
    mesh.uv = uvs;
    mesh.uv2 = uv2s;
    mesh.colors = colors;
    mesh.normals = normals;
    mesh.tangents = tangents;
    mesh.triangles = indices;
    
    mesh.Optimize();

    return mesh;
  }

  private bool DrawLines (int p)
  {
    // When lines hide after filling, ReadyToFill, Filling and Filled give false, while Unfilled
    // and any other state give true. With hiding off, every state gives true, because the last
    // check overrides the earlier ones.
    bool drawruleExempt = true;

    if (m_Pieces [p].m_State == Piece.PieceState.ReadyToFill ||
        m_Pieces [p].m_State == Piece.PieceState.Filling)
    {
      drawruleExempt = false;
    }

    if (m_Pieces [p].m_State == Piece.PieceState.Filled)
    {
      drawruleExempt = (Game.Instance.m_Settings.GetLinesHideAfterFilling () == true ? false : true);
    }

    if (m_Pieces [p].m_State == Piece.PieceState.Unfilled ||
        Game.Instance.m_Settings.GetLinesHideAfterFilling () == false)
    {
      drawruleExempt = true;
    }
    
    return drawruleExempt;
  }

  public override void RecreateMesh ()
  {
    m_LineSetAssignment = null;
  }

  public override void CreateMesh ()
  {
    if (m_LineSetAssignment == null)
    {
      InitializeLineRendering ();
    }

    for (int li = 0; li < m_LineSetInfos.Count; li++)
    {
      m_LineSetInfos [li].m_bUpdateNeeded = false;
    }

    for (int mp = 0; mp < m_ManagedPieceList.Count; mp++)
    {
      int p = m_ManagedPieceList [mp];

      // A set is marked when a piece's visibility flipped; in Hint mode, every set that holds a
      // managed piece is rebuilt on every call.
      if (m_LinesDrawn [mp] != DrawLines (p) ||
          m_Settings.GetProgramGameMode () == (int)Game.GameMode.Hint)
      {
        m_LineSetAssignment [mp].m_bUpdateNeeded = true;
      }

      m_LinesDrawn [mp] = DrawLines (p);
    }

    foreach (LineSetInfo info in m_LineSetInfos)
    {
      if (info.m_bUpdateNeeded)
      {
        UpdateLineSet (info);
      }
    }

    m_bUpdateMesh = false;
  }

  /// <summary>
  /// Combines only the currently drawn line meshes of the set with an identity transform. A new
  /// mesh is assigned on every call, and the old one destroyed.
  /// </summary>
  private void UpdateLineSet (LineSetInfo info)
  {
    List<Mesh> managedMeshes = new List<Mesh> ();
    
    foreach (int p in info.m_ManagedPieces)
    {
      if (m_LinesDrawn [p] == false)
      {
        continue;
      }
      
      managedMeshes.Add (m_LineMeshes [p]);
    }
    
    CombineInstance[] combine = new CombineInstance[managedMeshes.Count];
    for (int x = 0; x < managedMeshes.Count; x++)
    {
      combine [x].mesh = managedMeshes [x];
      combine [x].transform = Matrix4x4.identity;
    }
    
    MeshFilter meshFilter = (MeshFilter)info.m_GO.GetComponent (typeof(MeshFilter));
    Destroy (meshFilter.sharedMesh);
    meshFilter.mesh = new Mesh ();
    meshFilter.mesh.CombineMeshes (combine);
  }

  public override void UpdateLayerContents ()
  {
    // Runs the base first so that settings reach any sets a rebuild just made; before the first
    // initialization there are no sets and nothing is updated.
    base.UpdateLayerContents ();

    float camerascalefactor = Pattern.Instance.GetCameraScaleFactor ();

    if (m_LineSetInfos == null)
      return;

    for (int li = 0; li < m_LineSetInfos.Count; li++)
    {
      if (m_LineSetInfos [li].m_GO == null)
        continue;

      const float SIZE_SCALAR = 16.0f; 
      // Example: a lines-size setting of 50 gives 16 * 50 / 100 = 8, and each length below is
      // divided by the camera scale factor.
      float pixelsize = SIZE_SCALAR * Game.Instance.m_Settings.GetLinesSize () / 100.0f;

      // Reading .material gives each set's renderer its own material instance the first time, so
      // these values land per set rather than on m_LinesMaterial.
      m_LineSetInfos [li].m_MeshRenderer.material.SetFloat ("_Size", pixelsize / camerascalefactor);

      float dashwidth = Pattern.JALVIRIO_PATTERN_LINE_THICKNESS_PERCENT * Mathf.Max (Pattern.Instance.m_PatternSizeWidth, Pattern.Instance.m_PatternSizeHeight);

      m_LineSetInfos [li].m_MeshRenderer.material.SetFloat ("_StyleLength", pixelsize / camerascalefactor * dashwidth * 20);

      // Style 0 sets a dash length of 0, style 1 the longest and style 2 half of that; any other
      // value leaves the previous dash length in place.
      switch (Game.Instance.m_Settings.GetLinesStyle ())
      {
      case 0:
        m_LineSetInfos [li].m_MeshRenderer.material.SetFloat ("_DashLength", pixelsize / camerascalefactor * 0);
        break;
      case 1:
        m_LineSetInfos [li].m_MeshRenderer.material.SetFloat ("_DashLength", pixelsize / camerascalefactor * 240);
        break;
      case 2:
        m_LineSetInfos [li].m_MeshRenderer.material.SetFloat ("_DashLength", pixelsize / camerascalefactor * 120);
        break;
      }

      if (Game.Instance.m_Settings.GetLinesColor () != m_LastLinesColor ||
          m_bLinesColorSet == false)
      {
        m_LinesColor = new JalvirioColor (Game.Instance.m_Settings.GetLinesColor());
        m_LastLinesColor = Game.Instance.m_Settings.GetLinesColor();
        m_bLinesColorSet = true;
      }

      m_LineSetInfos [li].m_MeshRenderer.material.SetColor ("_LinesColor", m_LinesColor.m_Color);
      m_LineSetInfos [li].m_MeshRenderer.material.SetFloat ("_Transparency", Game.Instance.m_Settings.GetLinesTransparency() / 100.0f);

      // Indexes the five textures loaded in InitializeLineRendering.
      m_LineSetInfos [li].m_MeshRenderer.material.SetTexture ("_AlphaTex", m_LinesMaterialAlphaTextures[Game.Instance.m_Settings.GetLinesMaterial()]);
    } 
  }
}
