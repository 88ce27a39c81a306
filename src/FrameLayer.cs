/*
 * Builds a picture frame as eight flat quads lying outside the pattern, beyond a mat border, and
 * shades it with the "Frame" shader. CreateMesh derives mat and frame thickness from the pattern
 * width and the size settings. It then sets four corner points and texture coordinates for each
 * corner square and side strip, splitting every quad into two triangles of one mesh, and loads
 * four bump and four colour textures. UpdateLayerContents only picks which bump and colour pair
 * the material uses, by the frame material setting, so CreateMesh must have run first.
 */
using UnityEngine;

public class FrameLayer : Layer
{
	/// <summary>
	/// A percentage scale: frame thickness is width × 0.20 × 0.01 × the frame size setting, so a
	/// width of 100 with setting 50 gives 10, and setting 100 gives 20 % of the width.
	/// </summary>
	public static float MAX_FRAME_SIZE_PERCENT = 0.20f;
	
	Texture2D[] m_FrameMaterialBumpTextures;
	Texture2D[] m_FrameMaterialColorTextures;
	
	public override void Awake()
	{
		Start();
		
		m_LayerName = "Frame";
	}
	
	public override void Start()
	{		
		base.Start();
	}
	
    public override void CreateMesh()
    {
        // build mesh data
        int totalVertices = 8 * 6;
        Vector3[] vertices = new Vector3[totalVertices];
        Vector2[] uv = new Vector2[totalVertices];
		Vector2[] uv2 = new Vector2[totalVertices];
        Color[] colors = new Color[totalVertices];
        Vector3[] normals = new Vector3[totalVertices];
		Vector4[] tangents = new Vector4[totalVertices];
        int[] indices = new int[totalVertices];
		
		// Mat and frame thickness both scale with the pattern width, so the top and bottom strips
		// are as thick as the sides.
		float matSize = (m_Pattern.m_PatternSizeWidth * MatLayer.MAX_MAT_SIZE_PERCENT * 0.01f) * m_Settings.GetMatSize();
		float frameSize = (m_Pattern.m_PatternSizeWidth * MAX_FRAME_SIZE_PERCENT * 0.01f) * m_Settings.GetFrameSize();
		float halfW = m_Pattern.m_PatternSizeWidth * 0.5f;
		float halfH = m_Pattern.m_PatternSizeHeight * 0.5f;
		
		// Write position in all the per-vertex arrays, advancing six per segment.
		int curVertex = 0;
		
		for (int j = 0; j < 8; j++)
      	{
      		// a to d are the segment's four corners, split below into triangles (a,b,c) and
      		// (a,c,d).
      		Vector3 a = new Vector3(0,0,0);	// curVert
      		Vector3 b = new Vector3(0,0,0);
      		Vector3 c = new Vector3(0,0,0);
      		Vector3 d = new Vector3(0,0,0);
      		Vector2 uvA = new Vector2(0,0); // curUVs
      		Vector2 uvB = new Vector2(0,0);
      		Vector2 uvC = new Vector2(0,0);
      		Vector2 uvD = new Vector2(0,0);
      		switch (j)
      		{
	  			// Segments run clockwise from the top left. With half width 5, half height 4, mat
	  			// 1 and frame 2, this corner is the square from x -8 to -6 and y 5 to 7, and the
	  			// top strip after it spans x -6 to 6, filling the gap between the corner squares.
	  			case 0: // TOP LEFT CORNER
	  				a = new Vector3(-halfW - matSize			, halfH + matSize				, PatternLayers.FRAME_Z_OFFSET);
      				b = new Vector3(-halfW - matSize - frameSize, halfH + matSize				, PatternLayers.FRAME_Z_OFFSET);
      				c = new Vector3(-halfW - matSize - frameSize, halfH + matSize + frameSize	, PatternLayers.FRAME_Z_OFFSET);
      				d = new Vector3(-halfW - matSize			, halfH + matSize + frameSize	, PatternLayers.FRAME_Z_OFFSET);
      				// Corners use only the first quarter of the texture in u, 0 to 0.25, with v
      				// running 0 to 1.
      				uvA = new Vector2(0.25f 	, 0);
      				uvB = new Vector2(0 			, 0);
      				uvC = new Vector2(0 			, 1);
      				uvD = new Vector2(0.25f		, 1);
	  				break;
	  			// Side strips stretch u from 0.25 to 1 along their length, with v 0 on the inner
	  			// edge and 1 on the outer edge; the other three sides follow the same rule.
	  			case 1: // TOP
      				a = new Vector3(-halfW - matSize		, halfH + matSize				, PatternLayers.FRAME_Z_OFFSET);
      				b = new Vector3(-halfW - matSize		, halfH + matSize + frameSize	, PatternLayers.FRAME_Z_OFFSET);
      				c = new Vector3(halfW + matSize			, halfH + matSize + frameSize	, PatternLayers.FRAME_Z_OFFSET);
      				d = new Vector3(halfW + matSize			, halfH + matSize				, PatternLayers.FRAME_Z_OFFSET);
      				uvA = new Vector2(0.25f 	, 0);
      				uvB = new Vector2(0.25f		, 1); 
      				uvC = new Vector2(1.00f		, 1); 
      				uvD = new Vector2(1.00f		, 0); 
	  				break;
	  			case 2: // TOP RIGHT CORNER
      				a = new Vector3(halfW + matSize		, halfH + matSize			, PatternLayers.FRAME_Z_OFFSET);
      				b = new Vector3(halfW + matSize		, halfH + matSize + frameSize	, PatternLayers.FRAME_Z_OFFSET);
      				c = new Vector3(halfW + matSize + frameSize	, halfH + matSize + frameSize	, PatternLayers.FRAME_Z_OFFSET);
      				d = new Vector3(halfW + matSize + frameSize	, halfH + matSize			, PatternLayers.FRAME_Z_OFFSET);
      				uvA = new Vector2(0.25f	, 0); 
      				uvB = new Vector2(0.25f	, 1); 
      				uvC = new Vector2(0.00f	, 1); 
      				uvD = new Vector2(0.00f	, 0); 
      				break;
      			case 3: // right
      				a = new Vector3(halfW + matSize				, halfH + matSize		, PatternLayers.FRAME_Z_OFFSET);
      				b = new Vector3(halfW + matSize	+ frameSize	, halfH + matSize		, PatternLayers.FRAME_Z_OFFSET);
      				c = new Vector3(halfW + matSize	+ frameSize	, -halfH - matSize		, PatternLayers.FRAME_Z_OFFSET);
      				d = new Vector3(halfW + matSize				, -halfH - matSize		, PatternLayers.FRAME_Z_OFFSET);
      				uvA = new Vector2(0.25f, 0); 
      				uvB = new Vector2(0.25f, 1); 
      				uvC = new Vector2(1.00f, 1); 
      				uvD = new Vector2(1.00f, 0); 
      				break;
      			case 4: // BOTTOM RIGHT CORNER
      				a = new Vector3(halfW + matSize				, -halfH - matSize				, PatternLayers.FRAME_Z_OFFSET);
      				b = new Vector3(halfW + matSize	+ frameSize	, -halfH - matSize				, PatternLayers.FRAME_Z_OFFSET);
      				c = new Vector3(halfW + matSize	+ frameSize	, -halfH - matSize - frameSize	, PatternLayers.FRAME_Z_OFFSET);
      				d = new Vector3(halfW + matSize				, -halfH - matSize - frameSize	, PatternLayers.FRAME_Z_OFFSET);
      				uvA = new Vector2(0.25f, 0); 
      				uvB = new Vector2(0, 0); 
      				uvC = new Vector2(0, 1); 
      				uvD = new Vector2(0.25f, 1); 
      				break;
      			case 5: // bottom
      				a = new Vector3(halfW + matSize				, -halfH - matSize				, PatternLayers.FRAME_Z_OFFSET);
      				b = new Vector3(halfW + matSize				, -halfH - matSize - frameSize	, PatternLayers.FRAME_Z_OFFSET);
      				c = new Vector3(-halfW - matSize			, -halfH - matSize - frameSize	, PatternLayers.FRAME_Z_OFFSET);
      				d = new Vector3(-halfW - matSize			, -halfH - matSize				, PatternLayers.FRAME_Z_OFFSET);
      				uvA = new Vector2(1.00f	, 0f); 
      				uvB = new Vector2(1.00f	, 1f); 
      				uvC = new Vector2(0.25f	, 1f); 
      				uvD = new Vector2(0.25f	, 0f); 
      				break;
      			case 6: // BOTTOM LEFT CORNER
      				a = new Vector3(-halfW - matSize			, -halfH - matSize				, PatternLayers.FRAME_Z_OFFSET);
      				b = new Vector3(-halfW - matSize			, -halfH - matSize - frameSize	, PatternLayers.FRAME_Z_OFFSET);
      				c = new Vector3(-halfW - matSize - frameSize, -halfH - matSize - frameSize	, PatternLayers.FRAME_Z_OFFSET);
      				d = new Vector3(-halfW - matSize - frameSize, -halfH - matSize				, PatternLayers.FRAME_Z_OFFSET);
      				uvA = new Vector2(0.25f , 0); 
      				uvB = new Vector2(0.25f , 1); 
      				uvC = new Vector2(0 	, 1); 
      				uvD = new Vector2(0 	, 0); 
      				break;
      			case 7: // left
      				a = new Vector3(-halfW - matSize			, -halfH - matSize			, PatternLayers.FRAME_Z_OFFSET);
      				b = new Vector3(-halfW - matSize - frameSize	, -halfH - matSize			, PatternLayers.FRAME_Z_OFFSET);
      				c = new Vector3(-halfW - matSize - frameSize	, halfH + matSize				, PatternLayers.FRAME_Z_OFFSET);
      				d = new Vector3(-halfW - matSize			, halfH + matSize				, PatternLayers.FRAME_Z_OFFSET);
      				uvA = new Vector2(1.00f	, 0); 
      				uvB = new Vector2(1.00f	, 1); 
      				uvC = new Vector2(0.25f	, 1); 
      				uvD = new Vector2(0.25f	, 0); 
      				break;
      			// Unreached, as j only runs 0 to 7; a to d would otherwise stay at the origin.
      			default:
      				break;
      		}
      		// Vertices a and c are written twice because the two triangles share that diagonal
      		// without sharing indices.
      		vertices[curVertex] = new Vector3(a.x, a.y, a.z);
      		vertices[curVertex + 1] = new Vector3(b.x, b.y, b.z);
      		vertices[curVertex + 2] = new Vector3(c.x, c.y, c.z);
      		vertices[curVertex + 3] = new Vector3(a.x, a.y, a.z);
      		vertices[curVertex + 4] = new Vector3(c.x, c.y, c.z);
      		vertices[curVertex + 5] = new Vector3(d.x, d.y, d.z);
 			uv[curVertex + 0] = new Vector2(uvA.x,uvA.y);
			uv[curVertex + 1] = new Vector2(uvB.x,uvB.y);
			uv[curVertex + 2] = new Vector2(uvC.x,uvC.y);
			uv[curVertex + 3] = new Vector2(uvA.x,uvA.y);
			uv[curVertex + 4] = new Vector2(uvC.x,uvC.y);
			uv[curVertex + 5] = new Vector2(uvD.x,uvD.y);
			// Every uv2 is zero here, unlike the canvas, whose uv2 spans 0 to 1.
			uv2[curVertex + 0] = new Vector2(0.0f,0.0f);
			uv2[curVertex + 1] = new Vector2(0.0f,0.0f);
			uv2[curVertex + 2] = new Vector2(0.0f,0.0f);
			uv2[curVertex + 3] = new Vector2(0.0f,0.0f);
			uv2[curVertex + 4] = new Vector2(0.0f,0.0f);
			uv2[curVertex + 5] = new Vector2(0.0f,0.0f);
			colors[curVertex + 0] = Color.green;
			colors[curVertex + 1] = Color.green;
			colors[curVertex + 2] = Color.green;
			colors[curVertex + 3] = Color.green;
			colors[curVertex + 4] = Color.green;
			colors[curVertex + 5] = Color.green;
			normals[curVertex + 0] = new Vector3(0, 0, -1);
			normals[curVertex + 1] = new Vector3(0, 0, -1);
			normals[curVertex + 2] = new Vector3(0, 0, -1);
			normals[curVertex + 3] = new Vector3(0, 0, -1);
			normals[curVertex + 4] = new Vector3(0, 0, -1);
			normals[curVertex + 5] = new Vector3(0, 0, -1);
			// The index list is the identity, one index per written vertex, so each run of six
			// vertices is read as two triangles in order.
			indices[curVertex] = curVertex; curVertex++;// order for tri list
			indices[curVertex] = curVertex;	curVertex++;  
			indices[curVertex] = curVertex; curVertex++;  
			indices[curVertex] = curVertex; curVertex++;  
			indices[curVertex] = curVertex; curVertex++; 
			indices[curVertex] = curVertex; curVertex++;
			// The increments above moved curVertex past this segment; stepping back six lets the
			// tangents land in the same slots, and the += 6 after restores it for the next
			// segment.
			curVertex -=6;
			tangents[curVertex + 0] = new Vector4(1, 0, 0, 0);
			tangents[curVertex + 1] = new Vector4(1, 0, 0, 0);
			tangents[curVertex + 2] = new Vector4(1, 0, 0, 0);
			tangents[curVertex + 3] = new Vector4(1, 0, 0, 0);
			tangents[curVertex + 4] = new Vector4(1, 0, 0, 0);
			tangents[curVertex + 5] = new Vector4(1, 0, 0, 0);
			curVertex += 6;
		}
	
        m_MF.mesh.vertices = vertices;
        m_MF.mesh.uv = uv;
		m_MF.mesh.uv2 = uv2;
        m_MF.mesh.colors = colors;
        m_MF.mesh.normals = normals;
        m_MF.mesh.triangles = indices;
		m_MF.mesh.tangents = tangents;
		
		// Material                 
		m_MR.GetComponent<Renderer>().material = new Material(Shader.Find("Frame"));
		
		// Placeholder colour; UpdateLayerContents refreshes only the textures.
		m_MR.GetComponent<Renderer>().material.SetColor("_FrameColor", Color.blue);
		
		// Four variants each, loaded as frame_bump0-3 and frame_color0-3; GetFrameMaterial()
		// indexes both arrays, so it must return 0 to 3.
		m_FrameMaterialBumpTextures = new Texture2D[4];
		m_FrameMaterialColorTextures = new Texture2D[4];
		
		for( int i = 0; i < 4; i++ )
		{
			m_FrameMaterialBumpTextures[i] = (Texture2D)Resources.Load("PatternRendering/Frame/frame_bump" + i.ToString());
			m_FrameMaterialColorTextures[i] = (Texture2D)Resources.Load("PatternRendering/Frame/frame_color" + i.ToString());
		}
    }
	
	public override void UpdateLayerContents()
	{
		// Only the renderer is checked; the texture arrays exist only after CreateMesh has run.
		if (m_MR != null)
		{
			//Apply Frame Material Textures
			m_MR.GetComponent<Renderer>().material.SetTexture("_BumpTex", m_FrameMaterialBumpTextures[m_Settings.GetFrameMaterial()] );
			m_MR.GetComponent<Renderer>().material.SetTexture("_ColorTex", m_FrameMaterialColorTextures[m_Settings.GetFrameMaterial()] );
		}
	}
}
