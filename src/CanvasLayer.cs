/*
 * Builds one flat rectangle the size of the pattern, shades it with the "Canvas" shader, and keeps
 * that shader's inputs in step with the canvas settings. CreateMesh writes the mesh, creates the
 * material and loads seven bump textures. UpdateLayerContents then pushes the colour, image blend,
 * current pattern image, chosen bump texture, scale and magnitude on every call. It converts the
 * settings colour only when its stored value changes, and it reads the material and texture array
 * that CreateMesh sets up, so CreateMesh must run first.
 */
using UnityEngine;

public class CanvasLayer : Layer
{
    Texture2D[] m_CanvasMaterialTextures;
	
	/// <summary>
	/// The flag forces the first update to convert the colour even when the setting equals
	/// m_LastCanvasColor's starting value, 0.
	/// </summary>
	bool 			m_bCanvasColorSet = false;
	uint 			m_LastCanvasColor = 0;
	/// <summary>
	/// Cached converted colour, rebuilt only when the setting changes but read on every update.
	/// </summary>
	JalvirioColor 		m_CanvasColor;	

	public override void Awake()
	{
		Start();
		
		m_LayerName = "Canvas";
		
		// Resetting the cache here makes the next UpdateLayerContents convert the canvas colour
		// afresh.
		m_LastCanvasColor = 0;
		m_bCanvasColorSet = false;
	}
	
    public override void CreateMesh()
    {
		m_MF.mesh = new Mesh();
		m_MF.mesh.name = "Canvas";
        m_MF.mesh.Clear();
		
        // build mesh data
        int totalVertices = 6;
        // Six unshared vertices form two triangles, (0,1,2) and (3,4,5), through an identity index
        // list.
        Vector3[] vertices = new Vector3[totalVertices];
        Vector2[] uv = new Vector2[totalVertices];
        Vector2[] uv2 = new Vector2[totalVertices];
        Color[] colors = new Color[totalVertices];
        Vector3[] normals = new Vector3[totalVertices];
        Vector4[] tangents = new Vector4[totalVertices];
        int[] indices = new int[totalVertices];
		
        // The quad is centred on the origin: a 10 by 8 pattern gives corners from (-5,-4) to
        // (5,4), all at the canvas Z offset.
        vertices[0] = new Vector3(-m_Pattern.m_PatternSizeWidth * 0.5f, -m_Pattern.m_PatternSizeHeight * 0.5f, PatternLayers.CANVAS_Z_OFFSET);
        vertices[1] = new Vector3(-m_Pattern.m_PatternSizeWidth * 0.5f,  m_Pattern.m_PatternSizeHeight * 0.5f, PatternLayers.CANVAS_Z_OFFSET);
        vertices[2] = new Vector3( m_Pattern.m_PatternSizeWidth * 0.5f, -m_Pattern.m_PatternSizeHeight * 0.5f, PatternLayers.CANVAS_Z_OFFSET);
        vertices[3] = new Vector3( m_Pattern.m_PatternSizeWidth * 0.5f, -m_Pattern.m_PatternSizeHeight * 0.5f, PatternLayers.CANVAS_Z_OFFSET);
        vertices[4] = new Vector3(-m_Pattern.m_PatternSizeWidth * 0.5f,  m_Pattern.m_PatternSizeHeight * 0.5f, PatternLayers.CANVAS_Z_OFFSET);
        vertices[5] = new Vector3( m_Pattern.m_PatternSizeWidth * 0.5f,  m_Pattern.m_PatternSizeHeight * 0.5f, PatternLayers.CANVAS_Z_OFFSET);
		
        // The first UV set covers only the pattern's min/max percent window, while uv2 below
        // always spans the full 0 to 1 range.
        uv[0] = new Vector2( m_Pattern.m_PatternXMinPercent, m_Pattern.m_PatternYMinPercent);
        uv[1] = new Vector2( m_Pattern.m_PatternXMinPercent, m_Pattern.m_PatternYMaxPercent);
        uv[2] = new Vector2( m_Pattern.m_PatternXMaxPercent, m_Pattern.m_PatternYMinPercent);
        uv[3] = new Vector2( m_Pattern.m_PatternXMaxPercent, m_Pattern.m_PatternYMinPercent);
        uv[4] = new Vector2( m_Pattern.m_PatternXMinPercent, m_Pattern.m_PatternYMaxPercent);
        uv[5] = new Vector2( m_Pattern.m_PatternXMaxPercent, m_Pattern.m_PatternYMaxPercent);
		
		uv2[0] = new Vector2( 0.0f, 0.0f);
        uv2[1] = new Vector2( 0.0f, 1.0f);
        uv2[2] = new Vector2( 1.0f, 0.0f);
        uv2[3] = new Vector2( 1.0f, 0.0f);
        uv2[4] = new Vector2( 0.0f, 1.0f);
        uv2[5] = new Vector2( 1.0f, 1.0f);
		
		
        for (int i = 0; i < totalVertices; ++i)
        {
            colors[i] = new Color(1, 1, 1, 1);
			normals[i] = new Vector3( 0, 0, -1 ); 
			indices[i] = i;
			tangents[i] = new Vector4(1, 0, 0, 0);
        }
		
        m_MF.mesh.vertices = vertices;
        m_MF.mesh.uv = uv;
        m_MF.mesh.uv2 = uv2;
        m_MF.mesh.colors = colors;
        m_MF.mesh.normals = normals;
        m_MF.mesh.triangles = indices;
		m_MF.mesh.tangents = tangents;
		m_MF.mesh.Optimize();
		
		// Material                 
		m_MR.GetComponent<Renderer>().material = new Material(Shader.Find("Canvas"));
		// Blue is only a starting value; UpdateLayerContents overwrites _CanvasColor with the
		// settings colour.
		m_MR.GetComponent<Renderer>().material.SetColor("_CanvasColor", Color.blue);
		
		m_MR.GetComponent<Renderer>().material.SetColor("_Color", Color.blue);
		
		
		// Loads canvas_bump0 to canvas_bump6; GetCanvasMaterial() indexes this array, so it must
		// return 0 to 6.
		m_CanvasMaterialTextures = new Texture2D[7];
		for( int i = 0; i < 7; ++i )
		{
			m_CanvasMaterialTextures[i] = (Texture2D)Resources.Load("PatternRendering/Canvas/canvas_bump" + i);
		}
    }
	
	public override void UpdateLayerContents()
	{
		base.UpdateLayerContents();
		
		if (m_MR != null)
		{
			//Update Canvas Color			
			if(m_Settings.GetCanvasColor() != m_LastCanvasColor || !m_bCanvasColorSet)
			{				
				m_CanvasColor = new JalvirioColor(m_Settings.GetCanvasColor());
				
				m_LastCanvasColor = m_Settings.GetCanvasColor();
				m_bCanvasColorSet = true;
			}
			
			//Apply Canvas Color
			m_MR.GetComponent<Renderer>().material.SetColor("_CanvasColor", m_CanvasColor.m_Color);
			// Settings hold percentages, scaled to 0 to 1 here: a blend of 50 becomes 0.5, and
			// scale and magnitude below use the same conversion.
			m_MR.GetComponent<Renderer>().material.SetFloat("_ImageBlend", m_Settings.GetCanvasImageBlend() * 0.01f);
			m_MR.GetComponent<Renderer>().material.SetTexture("_ImageTex", Game.Instance.m_PatternInventory.m_CurrentPatternImageTexture );	
			m_MR.GetComponent<Renderer>().material.SetTexture("_BumpTex", m_CanvasMaterialTextures[m_Settings.GetCanvasMaterial()] );
			
			m_MR.GetComponent<Renderer>().material.SetFloat("_Scale", m_Settings.GetCanvasScale() * 0.01f);
			m_MR.GetComponent<Renderer>().material.SetFloat("_Magnitude", m_Settings.GetCanvasMagnitude() * 0.01f);
		}
	}
}
