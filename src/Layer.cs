/*
 * Base behaviour for one pattern render layer. Start pulls shared controllers, settings and the
 * piece list from Game.Instance and Pattern.Instance. UpdateLayer lazily creates a child
 * GameObject of the pattern, named after m_LayerName, with a mesh filter and renderer. It then
 * lets UpdateLayerContents call the virtual CreateMesh once each time m_bUpdateMesh is raised.
 * Reset destroys that GameObject so that the next UpdateLayer builds a new one. Two static helpers
 * turn a piece's region primitives of the current coverage into meshes and attach them as hidden
 * children of a given object.
 */
using UnityEngine;
using System.Collections.Generic;

public class Layer : MonoBehaviour
{
  /// <summary>
  /// Vertex budget for one combined mesh; LinesLayer opens a new line set when a piece's loop would
  /// push the running sum past it.
  /// </summary>
  public const int MAX_VERTICES_IN_MESH = 16000;

  public GameObject             m_GO;
  public MeshFilter             m_MF;
  public MeshRenderer           m_MR;
  public Renderer               m_MRRenderer;

  public PaletteController      m_PaletteController;
  public MaterialController     m_MaterialController;
  public Settings               m_Settings;
  public List<Piece>            m_Pieces;
  public Pattern                m_Pattern;
  public string                 m_LayerName;

  /// <summary>
  /// Awake raises this flag, and UpdateLayerContents clears it right after CreateMesh, so each
  /// raise gives one rebuild.
  /// </summary>
  public bool                   m_bUpdateMesh;

  public bool                   m_Started;



  public virtual void Awake ()
  {
    Game.Log ("Layer Awake");
    m_bUpdateMesh = true;
    m_Started = false;
    m_GO = null;
  }

  public virtual void Start ()
  {
    SetReferences ();
  }

  public void Update ()
  {
    m_Started = true;
  }

  /// <summary>
  /// Runs in Start and again before every CreateMesh, so a rebuild sees whatever piece list
  /// Pattern.Instance holds at that moment.
  /// </summary>
  public void SetReferences ()
  {
    m_PaletteController = Game.Instance.m_PaletteController;
    m_MaterialController = Game.Instance.m_MaterialController;
    m_Settings = Game.Instance.m_Settings;
    m_Pattern = Pattern.Instance;
    m_Pieces = Pattern.Instance.m_Pieces;
  }

  public virtual void Reset ()
  {
    if (m_GO)
      Destroy (m_GO);

    // Destroy is deferred, so the field is nulled at once; the next UpdateLayer then sees null and
    // builds a fresh object.
    m_GO = null;
  }

  public virtual void CreateMesh ()
  {
  }

  public virtual void RecreateMesh ()
  {
  }

  public virtual bool LayerSupported ()
  {
    return true;
  }

  public virtual void UpdateLayer ()
  {
    if (m_GO == null)
    {
      m_GO = new GameObject (m_LayerName);

      m_GO.AddComponent<MeshFilter>();
      m_MF = (MeshFilter)m_GO.GetComponent(typeof(MeshFilter));

      m_GO.AddComponent<MeshRenderer>();
      m_MR = (MeshRenderer)m_GO.GetComponent(typeof(MeshRenderer));
      m_MRRenderer = m_MR.GetComponent<Renderer>();

      // The shader is looked up by the layer name; when none is found, no material is assigned
      // here.
      if (Shader.Find (m_LayerName))
        m_MR.material = new Material (Shader.Find (m_LayerName));

      m_GO.transform.parent = m_Pattern.transform;
    }

    UpdateLayerContents();
  }

  public virtual void UpdateLayerContents ()
  {
    if (m_bUpdateMesh)
    {
      SetReferences ();

      CreateMesh ();

      m_bUpdateMesh = false;
    }
  }

  public static void AddFilledMeshToGameObject (Piece piece, 
                                                GameObject parentGO,
                                                bool bDeleteChildren,
                                                string goName)
  {
    // Clearing expects every existing child to carry a MeshFilter and a Renderer; their shared
    // mesh and material are destroyed as well, since Unity does not free those assets along with
    // the GameObject.
    if (bDeleteChildren)
    {
      foreach (Transform child in parentGO.transform)
      {
        Destroy (child.GetComponent<MeshFilter>().sharedMesh);
        Destroy (child.GetComponent<Renderer>().sharedMaterial);
        Destroy (child.gameObject);
      }
    }

    Primitive.ePrimitiveCoverage currentCoverage = Game.Instance.m_MaterialController.GetCurrentMaterialCoverageForSlot (piece.m_MaterialSlot);

    List<Mesh> meshes = CreateFilledMeshes (piece, currentCoverage);

    // With no primitive of this coverage, the parent is left without fill children, after any
    // clearing above.
    if (meshes == null)
      return;
    
    foreach (Mesh mesh in meshes)
    {
      GameObject fillGO = new GameObject (goName);
      fillGO.transform.parent = parentGO.transform;
      fillGO.AddComponent<MeshFilter>(); 
      MeshFilter mf = (MeshFilter)fillGO.GetComponent(typeof(MeshFilter));
      mf.mesh = mesh;

      fillGO.AddComponent <MeshRenderer>();
      MeshRenderer mr = (MeshRenderer)fillGO.GetComponent(typeof(MeshRenderer));

      // Each fill object takes the filling material of the piece's material slot.
      mr.GetComponent<Renderer>().material = Game.Instance.m_MaterialController.m_Materials[piece.m_MaterialSlot].GetFillingUnityMaterial();
      mr.GetComponent<Renderer>().enabled = false;  // Hide it just after it was added.
    }
  }

  public static List<Mesh> CreateFilledMeshes (Piece piece, Primitive.ePrimitiveCoverage coverage)
  {
    List <Primitive> filledPrimitives = piece.m_RegionPrimitiveSet.FindPiecePrimitivesByCoverage (coverage);

    // Returns null rather than an empty list when nothing matches, and AddFilledMeshToGameObject
    // checks for that.
    if (filledPrimitives == null || filledPrimitives.Count == 0)
      return null;
    
    List<Mesh> meshes = new List<Mesh>();
    
    int id = 0;

    foreach (Primitive primitive in filledPrimitives)
    {
      Mesh mesh = new Mesh();
      mesh.name = "Piece" + piece.m_ID.ToString() + " " + id.ToString();
      mesh.Clear ();
            
      int numVertices = primitive.m_Vertices.Count;
            
      Vector3[] vertices = new Vector3[numVertices];
      Vector2[] uvs = new Vector2[numVertices];
      Vector2[] uv2s = new Vector2[numVertices];
      Color[] colors = new Color[numVertices];
      Vector3[] normals = new Vector3[numVertices];
      Vector4[] tangents = new Vector4[numVertices];
      
      for (int i = 0; i < numVertices; i++)
      {
        // Find the density and set the alpha to that density. 
        int density = 0;    
        // Picks the first schedule step d in 0..99 whose bound is at least i, or ends at 100.
        // Example: schedule[0]=9 and schedule[1]=19 give vertices 0-9 an alpha of 0.0 and vertices
        // 10-19 an alpha of 0.01, while a vertex beyond schedule[99] gets 1.0. The schedule needs
        // at least 100 entries.
        for (; density < 100; density++)
        {
          if (i <= primitive.m_DensitySchedule[density])
            break;
        }

        // Only x and y come from the primitive; every fill vertex sits at the fixed PIECE_Z_OFFSET
        // depth.
        vertices[i] = new Vector3 (primitive.m_Vertices[i].x, 
                                   primitive.m_Vertices[i].y, 
                                   PatternLayers.PIECE_Z_OFFSET);

        uvs[i] = primitive.m_UVs[i];
        // UV2 is copied only when the primitive has any, and then it must hold one entry per
        // vertex.
        if (primitive.m_UV2s.Count > 0)
          uv2s[i] = primitive.m_UV2s[i];
        
        colors[i].r = piece.m_ActualColor.m_Color.r;
        colors[i].g = piece.m_ActualColor.m_Color.g;
        colors[i].b = piece.m_ActualColor.m_Color.b;
        colors[i].a = density * 0.01f;
        
        normals[i] = new Vector3 (0, 0, -1);
        
        tangents[i] = new Vector4 (1, 0, 0, 0);
      }
      
      int numIndices = 0;
      int[] indices = null;

      // Each mesh takes its own primitive's type. For any type not listed, indices stays null.
      switch (primitive.m_Type)
      {
      case Primitive.ePrimitiveType.STRIP_PRIMITIVE:
      case Primitive.ePrimitiveType.TRIANGLE_PRIMITIVE:
      case Primitive.ePrimitiveType.INDEXED_PRIMITIVE:
        // All three listed types copy m_Indices unchanged, and mesh.triangles reads them as a
        // plain triangle list.
        numIndices = primitive.m_Indices.Count;
        indices = new int[numIndices];
        
        for (int i = 0; i < numIndices; i++)
        {
          indices[i] = primitive.m_Indices[i];
        }       
        break;   
      }
            
      mesh.vertices = vertices;
      mesh.uv = uvs;
      if (primitive.m_UV2s.Count > 0)
        mesh.uv2 = uv2s;
      mesh.colors = colors;
      mesh.normals = normals;
      mesh.tangents = tangents;
      mesh.triangles = indices;
      
      mesh.Optimize();
      
      meshes.Add (mesh);
    }
    
    return meshes;
  }
}
