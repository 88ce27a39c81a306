/*
 * Builds and drives the layer that draws each piece's palette number as text on the pattern.
 * CreateMesh first has CreatePiecesNumbersMesh lay out glyph quads for each piece. It then joins
 * the arrays of the pieces that pass its filters into one mesh and gives it a new material.
 * UpdateLayerContents then runs each frame: it switches the renderer on or off for hint blinking
 * and sets colour, size, transparency and the number texture on that material. Only
 * CreatePiecesNumbersMesh fills the texture array, so CreateMesh must run before a texture is set.
 */
using UnityEngine;

public class NumbersLayer : Layer
{
    /// <summary>
    /// Nine textures, one per number pattern system; GetNumbersPatternSystem indexes this array
    /// directly, so that setting must stay within 0 to 8.
    /// </summary>
    Texture2D[]						m_NumberPatternSystemTextures;
	/// <summary>
	/// False until the first colour build, so that build happens even when the setting equals the
	/// unset m_LastNumbersColor.
	/// </summary>
	bool							m_bNumbersColorSet;
	uint							m_LastNumbersColor;
	JalvirioColor 						m_NumbersColor;

	//------------------------------------------------------------------
	public override void Awake()
	{
		base.Awake();
		m_LayerName			= "Numbers";
		m_bNumbersColorSet 	= false;
	}
	//-------------------------------------------------------------------------
	void CreatePiecesNumbersMesh()
	{
		for ( int i=0; i < m_Pieces.Count; i++ )
		{
			// The number shown is the palette ID plus one, so palette 0 is labelled 1.
			Game.Instance.m_Numbers.GenerateGlyphs( Numbers.eNumberDisplay.Pattern_Number_Display, m_Pieces[i].m_PaletteID + 1 );

			// The label is 250 units tall and 250 / aspect wide, e.g. an aspect of 0.5 gives 500
			// units; subtracting half of each from the ID point centres the label on it.
			float fTexAspect 	= 250.0f / Game.Instance.m_Numbers.GetGlyphsAspect();
			float fTexHeight	= 250.0f;

			int iNumGlyphs		= Game.Instance.m_Numbers.GetNumGlyphs();
			float fStartX		= m_Pieces[i].m_IDPoint.x - fTexAspect * 0.5f;
			float fStartY		= m_Pieces[i].m_IDPoint.y - fTexHeight * 0.5f;

			// Six vertices per glyph make two triangles with no shared vertices, so the triangle
			// array has the same length as the vertex array.
			int iNumVerts		= 6 * iNumGlyphs;
			m_Pieces[i].m_IDVerts  		= new Vector3[iNumVerts];
			m_Pieces[i].m_IDUVs  		= new Vector2[iNumVerts];
			m_Pieces[i].m_IDUV2s
				  						= new Vector2[iNumVerts];
			m_Pieces[i].m_IDColors		= new Color[iNumVerts];
			m_Pieces[i].m_IDTriangles  	= new int[iNumVerts];
			m_Pieces[i].m_IDNormals		= new Vector3[iNumVerts];

			int jj						= 0;

			for ( int j=0; j < Game.Instance.m_Numbers.GetNumGlyphs(); j++ )
			{
				Numbers.NumberGlyph glyph = Game.Instance.m_Numbers.GetGlyph( j );
				// Each glyph's size is its share of the whole glyph block, scaled to the label: a
				// dx of 20 in a block 80 wide on a 500-unit label gives 125 units. Every glyph
				// starts at fStartY, so shorter ones are bottom-aligned.
				float glyphWidth	= fTexAspect * glyph.dx / Game.Instance.m_Numbers.GetGlyphsWidth();
				float glyphHeight	= fTexHeight * glyph.dy / Game.Instance.m_Numbers.GetGlyphsHeight();

				m_Pieces[i].m_IDVerts[jj  ] 	= new Vector3( fStartX			, fStartY			 , PatternLayers.ID_Z_OFFSET);
				m_Pieces[i].m_IDVerts[jj+1]  	= new Vector3( fStartX     		, fStartY+glyphHeight, PatternLayers.ID_Z_OFFSET);
				m_Pieces[i].m_IDVerts[jj+2]  	= new Vector3( fStartX+glyphWidth, fStartY			 , PatternLayers.ID_Z_OFFSET);
				m_Pieces[i].m_IDVerts[jj+3]  	= new Vector3( fStartX+glyphWidth, fStartY			 , PatternLayers.ID_Z_OFFSET);
				m_Pieces[i].m_IDVerts[jj+4]  	= new Vector3( fStartX			, fStartY+glyphHeight, PatternLayers.ID_Z_OFFSET);
				m_Pieces[i].m_IDVerts[jj+5]  	= new Vector3( fStartX+glyphWidth, fStartY+glyphHeight, PatternLayers.ID_Z_OFFSET);

				m_Pieces[i].m_IDUVs[jj  ]	= new Vector2( glyph.x			  , glyph.y );
				m_Pieces[i].m_IDUVs[jj+1]	= new Vector2( glyph.x 			  , glyph.y + glyph.dy );
				m_Pieces[i].m_IDUVs[jj+2]	= new Vector2( glyph.x + glyph.dx , glyph.y );
				m_Pieces[i].m_IDUVs[jj+3]	= new Vector2( glyph.x + glyph.dx , glyph.y );
				m_Pieces[i].m_IDUVs[jj+4]	= new Vector2( glyph.x 			  , glyph.y + glyph.dy );
				m_Pieces[i].m_IDUVs[jj+5]	= new Vector2( glyph.x + glyph.dx , glyph.y + glyph.dy );

				for ( int k=0; k < 6; k++ )
				{
					// Every vertex carries the label centre in uv2, faces -Z and is white;
					// triangle indices are local to the piece and get offset when CreateMesh joins
					// the pieces.
					m_Pieces[i].m_IDUV2s[jj+k]		= new Vector2( m_Pieces[i].m_IDPoint.x, m_Pieces[i].m_IDPoint.y );
					m_Pieces[i].m_IDColors[jj+k]	= Color.white;
					m_Pieces[i].m_IDTriangles[jj+k]	= jj + k;
					m_Pieces[i].m_IDNormals[jj+k]	= new Vector3( 0.0f, 0.0f, -1.0f );
				}

				fStartX	+= glyphWidth;

				jj		+= 6;
			}
		}

		// The textures are reloaded from Resources on every mesh build.
		m_NumberPatternSystemTextures 	= new Texture2D[9];
		for ( int i=0; i < 9; i++ )
			m_NumberPatternSystemTextures[i] = (Texture2D)Resources.Load ( "PatternRendering/Numbers/numberSystemDistance"+i.ToString() );
    }
    //-------------------------------------------------------------------------
	public override void CreateMesh()
	{
        if ( m_GO.GetComponent(typeof(MeshCollider)) )
        {
		    MeshCollider mc 		= (MeshCollider)m_GO.GetComponent(typeof(MeshCollider));
            DestroyImmediate(mc);
        }

		Destroy( m_MF.sharedMesh );
		m_MF.mesh				= new Mesh();
		m_MF.mesh.name			= "Numbers";
		m_MF.mesh.Clear();

		// Data for each piece is built even when numbers are hidden; in that case the method
		// returns with the empty mesh and keeps the previous material.
		CreatePiecesNumbersMesh();

		if ( !Game.Instance.ShouldShowNumbersInPattern() )
			return;

		int iMeshIDVertCount	= 0;
		int iMeshIDUVCount		= 0;
		int iMeshIDUV2Count		= 0;
		int iMeshIDColorCount	= 0;
		int iMeshIDNormalsCount	= 0;
		int iMeshIDTriangleCount= 0;

		// The sizing pass and the copy pass apply identical filters, so a change to one must go
		// into the other, or the copy overruns or underfills the arrays.
		for ( int i=0; i < m_Pieces.Count; i++ )
		{
			// With hide-after-filling on, only Locked pieces keep their number.
			if ( m_Pieces[i].m_State != Piece.PieceState.Locked && m_Settings.GetNumbersHideAfterFilling() )
				continue;

			// This reduces to: in Hint mode, skip pieces whose palette ID differs from the working
			// ID; other modes skip nothing here.
			if ( m_Settings.GetProgramGameMode() == (int)Game.GameMode.Hint && !( m_Settings.GetProgramGameMode() == (int)Game.GameMode.Hint &&
				 m_Pieces[i].m_PaletteID == m_PaletteController.GetWorkingID() ) ) continue;

			iMeshIDVertCount 		+= m_Pieces[i].m_IDVerts.Length;
			iMeshIDUVCount			+= m_Pieces[i].m_IDUVs.Length;
			iMeshIDUV2Count			+= m_Pieces[i].m_IDUV2s.Length;
			iMeshIDColorCount		+= m_Pieces[i].m_IDColors.Length;
			iMeshIDNormalsCount		+= m_Pieces[i].m_IDNormals.Length;
			iMeshIDTriangleCount	+= m_Pieces[i].m_IDTriangles.Length;
		}

		Vector3[] iMeshIDVerts		= new Vector3[iMeshIDVertCount];
		Vector2[] iMeshIDUVs		= new Vector2[iMeshIDUVCount];
		Vector2[] iMeshIDUV2s		= new Vector2[iMeshIDUV2Count];
		Color[] iMeshIDColors		= new Color[iMeshIDColorCount];
		Vector3[] iMeshIDNormals	= new Vector3[iMeshIDNormalsCount];
		int[] iMeshIDTriangles		= new int[iMeshIDTriangleCount];

		int iVertIdx				= 0;
		int iUVIdx					= 0;
		int iUV2Idx					= 0;
		int iColorIdx				= 0;
		int iNormalsIdx				= 0;
		int iTriangleIdx			= 0;

		for ( int i=0; i < m_Pieces.Count; i++ )
		{
			if ( m_Pieces[i].m_State != Piece.PieceState.Locked && m_Settings.GetNumbersHideAfterFilling() )
				continue;

			if ( m_Settings.GetProgramGameMode() == (int)Game.GameMode.Hint && !( m_Settings.GetProgramGameMode() == (int)Game.GameMode.Hint &&
				 m_Pieces[i].m_PaletteID == m_PaletteController.GetWorkingID() ) ) continue;

			// offsetIdx is where this piece's vertices start in the combined arrays. After a first
			// piece with two glyphs (12 vertices), the next piece's index 0 becomes 12.
			int offsetIdx			= iVertIdx;

			for ( int vertCount = 0; vertCount < m_Pieces[i].m_IDVerts.Length; vertCount++ )
			{
				iMeshIDVerts[iVertIdx++]		= m_Pieces[i].m_IDVerts[vertCount];
				iMeshIDUVs[iUVIdx++]			= m_Pieces[i].m_IDUVs[vertCount];
				iMeshIDUV2s[iUV2Idx++]			= m_Pieces[i].m_IDUV2s[vertCount];
				iMeshIDColors[iColorIdx++]		= m_Pieces[i].m_IDColors[vertCount];
				iMeshIDNormals[iNormalsIdx++]	= m_Pieces[i].m_IDNormals[vertCount];
			}

			for ( int triangleCount = 0; triangleCount < m_Pieces[i].m_IDTriangles.Length; triangleCount++ )
				iMeshIDTriangles[iTriangleIdx++]	= offsetIdx + m_Pieces[i].m_IDTriangles[triangleCount];
		}

		m_MF.mesh.vertices		= iMeshIDVerts;
		m_MF.mesh.uv			= iMeshIDUVs;
		m_MF.mesh.uv2			= iMeshIDUV2s;
		m_MF.mesh.colors		= iMeshIDColors;
		m_MF.mesh.normals		= iMeshIDNormals;
		m_MF.mesh.triangles		= iMeshIDTriangles;
		m_MF.mesh.Optimize();

		// A new material replaces the old one (destroyed) on each rebuild, and UpdateLayerContents
		// sets its values every frame.
		Destroy( m_MRRenderer.sharedMaterial );
		m_MRRenderer.material	= new Material(Shader.Find("Numbers"));
	}
    //-------------------------------------------------------------------------
	public override void UpdateLayerContents()
	{
		if ( m_Settings == null )
			return;
		base.UpdateLayerContents();

		// The blink timing reads the paint scene's frame counter.
		if ( Game.Instance.m_PaintScene == null )
			return;

		if (m_MR != null)
		{
			if ( Game.Instance.ShouldShowNumbersInPattern() )
			{
				// Non-Hint modes always show the numbers. In Hint mode, styles 0, 1 and 2 blink:
				// FrameNum % 4 of 0 or 1 shows them and 2 or 3 hides them. Any other style hides
				// them.
				if ( ( m_Settings.GetProgramGameMode() == (int)Game.GameMode.Hint && m_Settings.GetPreferencesHintStyle() == 0 && Game.Instance.m_PaintScene.m_FrameNum % 4 < 2 ) ||
					 ( m_Settings.GetPreferencesHintStyle() == 1 && Game.Instance.m_PaintScene.m_FrameNum % 4 < 2 ) ||
					 ( m_Settings.GetPreferencesHintStyle() == 2 && Game.Instance.m_PaintScene.m_FrameNum % 4 < 2 ) ||
					 m_Settings.GetProgramGameMode() != (int)Game.GameMode.Hint )
				{
					m_MRRenderer.enabled	= true;
				}
				else
					m_MRRenderer.enabled	= false;

				// JalvirioColor is rebuilt only on first use or when the colour setting changes.
				if ( m_Settings.GetNumbersColor() != m_LastNumbersColor || m_bNumbersColorSet == false )
				{
					m_NumbersColor = new JalvirioColor( m_Settings.GetNumbersColor() );
					m_LastNumbersColor = m_Settings.GetNumbersColor();
					m_bNumbersColorSet = true;
				}

				m_MRRenderer.material.SetColor( "_IDColor", m_NumbersColor.m_Color );

				// The size setting is a percentage times 6, e.g. 50 gives 3.0, divided by the
				// camera scale factor; transparency likewise maps 75 to 0.75.
				float	fNumSize = ( (float)m_Settings.GetNumbersSize() * 0.01f ) * 6;
				m_MRRenderer.material.SetFloat( "_Size", fNumSize / m_Pattern.GetCameraScaleFactor() );

				m_MRRenderer.material.SetFloat( "_Transparency", ( (float)m_Settings.GetNumbersTransparency()*0.01f ) );

				m_MRRenderer.material.SetTexture( "_MainTex", m_NumberPatternSystemTextures[ m_Settings.GetNumbersPatternSystem() ] );

			}
			else
				m_MRRenderer.enabled	= false;
		}
	}

}
