/*
 * Draws a frame around the pattern rectangle. CreateMesh builds four trapezoid bands (top, right,
 * bottom, left) from 24 unshared vertices, two triangles per band, and gives the renderer a new
 * material from the "Mat" shader. Each band reaches outward from the pattern edge by
 * MAX_MAT_SIZE_PERCENT of the pattern width, with its outer corners pushed out diagonally.
 * UpdateLayerContents copies the mat colour, bump texture, scale, magnitude and size from settings
 * into that material on every call, so CreateMesh must have run first.
 */
using UnityEngine;

public class MatLayer : Layer
{
  // Maximum size between 0 and 1. 
  public static float MAX_MAT_SIZE_PERCENT = 0.5f;

  /// <summary>
  /// Seven bump textures, loaded in CreateMesh and picked by the mat-material setting, which must
  /// stay within 0..6.
  /// </summary>
  private Texture2D[] m_MatMaterialTextures;

  public MatLayer()
  {

  }

  public override void Awake ()
  {
    base.Start ();
    // UpdateLayer uses this name both for the GameObject and for the shader lookup.
    m_LayerName = "Mat";
  }

  public override void Start() 
  {
    base.Start ();
  }

  public override void CreateMesh ()
  {
    // Relies on m_MF and m_MR from UpdateLayer; each rebuild assigns a new mesh.
    m_MF.mesh = new Mesh ();
    m_MF.mesh.name = "Mat";
    m_MF.mesh.Clear ();

    int numVertices = 24;

    Vector3[] vertices = new Vector3 [numVertices];
    Vector2[] uvs = new Vector2 [numVertices];
    Vector2[] uv2s = new Vector2 [numVertices];
    Color[] colors = new Color [numVertices];
    Vector3[] normals = new Vector3 [numVertices];
    Vector4[] tangents = new Vector4 [numVertices];
    int[] indices = new int [numVertices];
    
    // The band thickness uses the width for both axes. Example: width 10, height 6 and percent 0.5
    // give a thickness of 5, so the top band runs from (-5,3)-(5,3) on the pattern edge to
    // (-10,8)-(10,8).
    float max_mat_size = m_Pattern.m_PatternSizeWidth * MAX_MAT_SIZE_PERCENT;
    float width_over_2 = m_Pattern.m_PatternSizeWidth / 2.0f;
    float height_over_2 = m_Pattern.m_PatternSizeHeight / 2.0f;

    int id = 0;
    for (int i = 0; i < 4; i++)
    {
      Vector3 v1 = new Vector3(0,0,0); 
      Vector3 v2 = new Vector3(0,0,0); 
      Vector3 v3 = new Vector3(0,0,0); 
      Vector3 v4 = new Vector3(0,0,0); 

      // In every case v1 and v3 lie on the pattern edge and v2 and v4 are their outer partners,
      // going clockwise around the rectangle.
      switch (i)
      {
      case 0:
        // Top
        v1 = new Vector3(-width_over_2, height_over_2, PatternLayers.MAT_Z_OFFSET);
        v2 = new Vector3(-width_over_2 - max_mat_size, height_over_2 + max_mat_size, PatternLayers.MAT_Z_OFFSET);
        v3 = new Vector3(width_over_2, height_over_2, PatternLayers.MAT_Z_OFFSET);
        v4 = new Vector3(width_over_2 + max_mat_size, height_over_2 + max_mat_size, PatternLayers.MAT_Z_OFFSET);
        break;
      case 1:
        // Right
        v1 = new Vector3(width_over_2, height_over_2, PatternLayers.MAT_Z_OFFSET);
        v2 = new Vector3(width_over_2 + max_mat_size, height_over_2 + max_mat_size, PatternLayers.MAT_Z_OFFSET);
        v3 = new Vector3(width_over_2, -height_over_2, PatternLayers.MAT_Z_OFFSET);
        v4 = new Vector3(width_over_2 + max_mat_size, -height_over_2 - max_mat_size, PatternLayers.MAT_Z_OFFSET);
        break;
      case 2:
        // Down
        v1 = new Vector3(width_over_2, -height_over_2, PatternLayers.MAT_Z_OFFSET);
        v2 = new Vector3(width_over_2 + max_mat_size, -height_over_2 - max_mat_size, PatternLayers.MAT_Z_OFFSET);
        v3 = new Vector3(-width_over_2, -height_over_2, PatternLayers.MAT_Z_OFFSET);
        v4 = new Vector3(-width_over_2 - max_mat_size, -height_over_2 - max_mat_size, PatternLayers.MAT_Z_OFFSET);
        break;
      case 3:
        // Left
        v1 = new Vector3(-width_over_2, -height_over_2, PatternLayers.MAT_Z_OFFSET);
        v2 = new Vector3(-width_over_2 - max_mat_size, -height_over_2 - max_mat_size, PatternLayers.MAT_Z_OFFSET);
        v3 = new Vector3(-width_over_2, height_over_2, PatternLayers.MAT_Z_OFFSET);
        v4 = new Vector3(-width_over_2 - max_mat_size, height_over_2 + max_mat_size, PatternLayers.MAT_Z_OFFSET);
        break;
      }
      
      // Triangle 1
      vertices [id++] = new Vector3 (v1.x, v1.y, v1.z);
      vertices [id++] = new Vector3 (v2.x, v2.y, v2.z);
      vertices [id++] = new Vector3 (v3.x, v3.y, v3.z);
      
      // Triangle 2
      vertices [id++] = new Vector3 (v3.x, v3.y, v3.z);
      vertices [id++] = new Vector3 (v2.x, v2.y, v2.z);
      vertices [id++] = new Vector3 (v4.x, v4.y, v4.z);
      
      // Rewinds to the band's first of six slots, so every attribute array fills the same six
      // entries; after the last block, id has moved on by six to the next band.
      id -= 6;
      
      // Outer vertices copy the UV of their inner partner, so UV gives the pattern-edge position
      // along the band.
      uvs [id++] = new Vector2 (v1.x, v1.y);
      uvs [id++] = new Vector2 (v1.x, v1.y);
      uvs [id++] = new Vector2 (v3.x, v3.y);
      
      uvs [id++] = new Vector2 (v3.x, v3.y);
      uvs [id++] = new Vector2 (v1.x, v1.y);
      uvs [id++] = new Vector2 (v3.x, v3.y);
      
      // UVs are really in UV space
      id -= 6;
      
      // UV2.x is 0 at the pattern edge and 1 at the outer edge, measuring position across the
      // band.
      uv2s [id++] = new Vector2 (0, 0);
      uv2s [id++] = new Vector2 (1, 0);
      uv2s [id++] = new Vector2 (0, 0);
      
      uv2s [id++] = new Vector2 (0, 0);
      uv2s [id++] = new Vector2 (1, 0);
      uv2s [id++] = new Vector2 (1, 0);
      
      id -= 6;
      
      // Vertex colours are fixed green; the settings colour is passed separately as _MatColor.
      colors [id++] = Color.green;
      colors [id++] = Color.green;
      colors [id++] = Color.green;
      colors [id++] = Color.green;
      colors [id++] = Color.green;
      colors [id++] = Color.green;
      
      id -= 6;
      
      normals [id++] = new Vector3 (0, 0, -1);
      normals [id++] = new Vector3 (0, 0, -1);
      normals [id++] = new Vector3 (0, 0, -1);
      normals [id++] = new Vector3 (0, 0, -1);
      normals [id++] = new Vector3 (0, 0, -1);
      normals [id++] = new Vector3 (0, 0, -1);
      
      id -= 6;
      
      // Identity indices: each triangle is three consecutive vertices, and none are shared.
      indices [id] = id;
      id++;
      indices [id] = id;
      id++;
      indices [id] = id;
      id++;
      indices [id] = id;
      id++;
      indices [id] = id;
      id++;
      indices [id] = id;
      id++;
      
      id -= 6;
      
      tangents [id++] = new Vector4 (1,0,0,0);
      tangents [id++] = new Vector4 (1,0,0,0);
      tangents [id++] = new Vector4 (1,0,0,0);
      tangents [id++] = new Vector4 (1,0,0,0);
      tangents [id++] = new Vector4 (1,0,0,0);
      tangents [id++] = new Vector4 (1,0,0,0);
    }
      
    m_MF.mesh.vertices = vertices;
    m_MF.mesh.uv = uvs;
    m_MF.mesh.uv2 = uv2s;
    m_MF.mesh.colors = colors;
    m_MF.mesh.normals = normals;
    m_MF.mesh.triangles = indices;
    m_MF.mesh.tangents = tangents;
    
    m_MF.mesh.Optimize();
    
    // A fresh material on every rebuild; UpdateLayerContents replaces its blue _MatColor with the
    // settings colour.
    m_MR.GetComponent<Renderer>().material = new Material (Shader.Find ("Mat"));
    m_MR.GetComponent<Renderer>().material.SetColor ("_MatColor", Color.blue);

    // Load 7 Textures for material choices
    m_MatMaterialTextures = new Texture2D[7];
    
    for (int i = 0; i < 7; i++)
    {
      m_MatMaterialTextures [i] = (Texture2D)Resources.Load ("PatternRendering/Mat/mat_bump" + i.ToString());
    }
  }

  public override void UpdateLayerContents ()
  {
    // Does not call the base version, so it never leads to CreateMesh; it only writes material
    // properties.
    if (m_MR != null)
    {
      JalvirioColor kColor = new JalvirioColor (m_Settings.GetMatColor ());
      m_MR.GetComponent<Renderer>().material.SetColor ("_MatColor", kColor.m_Color);
      m_MR.GetComponent<Renderer>().material.SetTexture ("_BumpTex", m_MatMaterialTextures[m_Settings.GetMatMaterial ()]);
      // Settings are percentages scaled to fractions; for example, a scale of 150 becomes 1.5.
      m_MR.GetComponent<Renderer>().material.SetFloat ("_Scale", m_Settings.GetMatScale () * 0.01f);
      m_MR.GetComponent<Renderer>().material.SetFloat ("_Magnitude", m_Settings.GetMatMagnitude () * 0.01f);
      m_MR.GetComponent<Renderer>().material.SetFloat ("_Size", m_Settings.GetMatSize () * 0.01f);
    }
  }
}
