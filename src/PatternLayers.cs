/*
 * Owns the pattern's six rendering layers and controls when they update. Start takes controller,
 * settings and pattern references from the singletons and adds the layers as components of the
 * Pattern GameObject in a fixed order. Update calls UpdateLayer on supported layers only after
 * every layer has started, the pattern is loaded and the render status reports the load finished.
 * The other methods pass a request to all layers, except NewPaletteColorSelected, which picks
 * layers by their position in the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class PatternLayers : MonoBehaviour
{
	[HideInInspector]
	public PaletteController			m_PaletteController;
	[HideInInspector]
	public MaterialController			m_MaterialController;
	[HideInInspector]
	public Settings						m_Settings;
	public List<Piece>					m_Pieces;
	public Pattern						m_Pattern;

	public List<Layer>					m_Layers;
	public bool							m_bStarted;

	/// <summary>
	/// Depth offsets shared by the layers; NumbersLayer places its glyph vertices at ID_Z_OFFSET.
	/// </summary>
	public static float ID_Z_OFFSET 		= -20.0f;
	public static float HINT_LINE_Z_OFFSET = -3.0f;
	public static float LINE_Z_OFFSET 		= -2.0f;
	public static float PIECE_Z_OFFSET      = -1.0f;
	public static float MAT_Z_OFFSET      	= -0.8f;
	public static float FRAME_Z_OFFSET      = -0.7f;
	public static float CANVAS_Z_OFFSET		= -0.5f;

	//-------------------------------------------------------------------------
	public void Awake()
	{

	}

	void Start()
	{
		////////////////////////////////////////////////////////////////////
		//	Instantiate each of our 6 layers for our pattern.
		//
		////////////////////////////////////////////////////////////////////
		m_bStarted				= false;
		m_PaletteController		= Game.Instance.m_PaletteController;
		m_MaterialController	= Game.Instance.m_MaterialController;
		m_Settings				= Game.Instance.m_Settings;
		m_Pattern				= Pattern.Instance;
		// m_Pieces is the same list object as Pattern.Instance.m_Pieces, not a copy.
		m_Pieces				= Pattern.Instance.m_Pieces;
		m_Layers				= new List<Layer>();
		// Order matters: NewPaletteColorSelected relies on index 1 being NumbersLayer and indices
		// 2 and 3 being LinesLayer and HintLinesLayer.
		m_Layers.Add( GameObject.Find ( "Pattern" ).AddComponent<CanvasLayer>() );
		m_Layers.Add( GameObject.Find ( "Pattern" ).AddComponent<NumbersLayer>() );
		m_Layers.Add( GameObject.Find ( "Pattern" ).AddComponent<LinesLayer>() );
		m_Layers.Add( GameObject.Find ( "Pattern" ).AddComponent<HintLinesLayer>() );
		m_Layers.Add( GameObject.Find ( "Pattern" ).AddComponent<FillingLayer>() );
		m_Layers.Add( GameObject.Find ( "Pattern" ).AddComponent<PaintedLayer>() );
	}

	public void Reset()
	{
		foreach(Layer layer in m_Layers)
		{
			layer.Reset();
		}
	}

	//-------------------------------------------------------------------------
	//	Tell each layer to recreate its mesh.
	//-------------------------------------------------------------------------
	public void UpdateAllLayers()
	{
		// This only raises each flag and the rebuild happens later, whereas ForceRecreateMesh
		// rebuilds at once.
		foreach ( Layer l in m_Layers )
		{
			if ( l.LayerSupported() )
				l.m_bUpdateMesh		= true;
		}
	}

	//-------------------------------------------------------------------------
	//	Tell each layer to recreate its mesh.
	//-------------------------------------------------------------------------
	public void ForceRecreateMesh()
	{
		foreach ( Layer l in m_Layers )
		{
			if ( l.LayerSupported() )
				l.RecreateMesh();
		}
	}

	//-------------------------------------------------------------------------
	//	Turn on/off which layers are active based on game/etc state.
	//-------------------------------------------------------------------------
	public void EnableLayers()
	{
		foreach( Layer layer in m_Layers)
		{
			if (layer.m_GO)
			{
				// A layer's m_GO can be null, in which case only the component itself is toggled.
				layer.m_GO.SetActive(layer.LayerSupported());
			}
            layer.enabled = layer.LayerSupported();
		}
	}

	//-------------------------------------------------------------------------
	//	Start each layer based on state as needed.
	//-------------------------------------------------------------------------
	public void Update()
	{
		// Set on every call, even when a check below returns early.
		m_bStarted	= true;

		if ( !m_Pattern )
			return;

		//	Abort if all layers haven't had a chance to start.
		for ( int i=0; i < m_Layers.Count; i++ )
		{
			if ( !m_Layers[i].m_Started )
				return;
		}

		if ( !m_Pattern.m_PatternLoaded )
			return;

		if ( Game.Instance.m_PatternRenderStatus != Game.ePatternRenderStatus.PatternLoadFinished )
			return;

		for ( int i=0; i < m_Layers.Count; i++ )
		{
			//	If this layer should be enabled and updated, then do so.
			if ( m_Layers[i].LayerSupported() )
			{
				m_Layers[i].UpdateLayer();
			}
		}
	}

	//-------------------------------------------------------------------------
	//	When a new IDINSTANCE is created and selected, make each layer update.
	//-------------------------------------------------------------------------
	public void	NewPaletteColorSelected()
	{
		// The numbers layer is rebuilt for every new colour; the lines and hint lines layers only
		// in Hint mode.
		m_Layers[1].m_bUpdateMesh	= true;
		if ( m_Settings.GetProgramGameMode() == (int)Game.GameMode.Hint )
		{
			m_Layers[2].m_bUpdateMesh = true;
			m_Layers[3].m_bUpdateMesh = true;
		}
	}
}
