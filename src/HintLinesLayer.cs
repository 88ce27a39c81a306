using UnityEngine;

public class HintLinesLayer : LinesLayer
{
	public HintLinesLayer() : base()
	{
	}

	public override void Awake()
	{
		Start();
		m_LayerName = "HintLines";
	}
	
	/// <summary>
	/// Only pieces of the working palette ID qualify, and only in game mode 2 with hint style 1 or
	/// 2. Every other case returns false.
	/// </summary>
	public override bool RenderPiece(Piece piece)
	{
		if (m_Settings.GetProgramGameMode() != (int)Game.GameMode.Hint)
		{
			return false;
		}

		if (m_Settings.GetProgramGameMode() == (int)Game.GameMode.Hint)
		{	
	        if (m_Settings.GetPreferencesHintStyle() == 1 || 
				m_Settings.GetPreferencesHintStyle() == 2)
	        {
				// ONLY piece with the working palette ID should be rendered by this layer - that is its 
				// main purpose the same palette is used for hints and interior lines
				if (piece.m_PaletteID == m_PaletteController.GetWorkingID())
				{
					return true;
				}
			}
		}
		return false;
	}
	
	public override float GetZ()
	{
		return PatternLayers.HINT_LINE_Z_OFFSET;
	}
	
	public override Color GetLineColor()
	{
		// hint lines are always WHITE, regardless what the Pattern background color
		// is	
		
		return new Color(1.0f,1,1,1);
	}
	
    public override void CreateMesh()
    {
		// Cleared on every build, since the pieces that qualify change with the working palette
		// ID.
		m_LineSetAssignment = null;
		base.CreateMesh();
    }

	public override bool LayerSupported()
	{
		// Support hint lines only in PLAY mode, not builder. 
		return (m_Settings.GetProgramGameMode() == (int)Game.GameMode.Hint);
	}
	
	
	public override void UpdateLayerContents()
	{
		// RenderPiece and LayerSupported read settings, so nothing runs before they exist.
		if (m_Settings == null) return;
		base.UpdateLayerContents();
		

        if (m_LineSetInfos == null)
        {
        	return;
        }
        
        // go through all line sets and update their renderers
        foreach (LinesLayer.LineSetInfo li in m_LineSetInfos)
        {
        	// Line sets without a GameObject are skipped. The rest have their renderers switched
        	// on at every update.
        	if(li.m_GO == null) continue;
        	
			MeshRenderer mr = (MeshRenderer) li.m_GO.GetComponent(typeof(MeshRenderer));
			mr.enabled = true;
		}
	}
}
