using UnityEngine;

/// <summary>
/// This plugin controls all the materials in a fabric.
/// It's got 16 material slots.
/// </summary>
public class MaterialController
{
    /// <summary>
    /// Slot indices run from 0 to 15.
    /// </summary>
    public const int NUM_MATERIAL_SLOTS = 16;                                              
    public JalvirioMaterial[] m_Materials;//instances, one for each material id + variety of parameters
	public JalvirioMaterial[] m_BackupMaterials;

    //constructor
    public MaterialController() {
        m_Materials = new JalvirioMaterial[NUM_MATERIAL_SLOTS];
        m_BackupMaterials = new JalvirioMaterial[NUM_MATERIAL_SLOTS];
    }

	/// <summary>
	/// Every slot must be filled first, because copying a null slot throws. Piece counts are copied
	/// along with the rest.
	/// </summary>
	public void BackupMaterials(){
		for(int i=0;i<NUM_MATERIAL_SLOTS;i++){
			m_BackupMaterials[i] = new JalvirioMaterial(m_Materials[i]);
		}
	}

	/// <summary>
	/// Copies again rather than handing over the backups, so one backup can be restored more than
	/// once.
	/// </summary>
	public void RestoreMaterials(){
		for(int i=0;i<NUM_MATERIAL_SLOTS;i++){
			m_Materials[i] = new JalvirioMaterial(m_BackupMaterials[i]);
		}
	}


    /// <summary>
    /// Slot i starts with material ID i, so the definitions table needs at least 16 entries.
    /// </summary>
    public void Initialize()
    {
        //create 16 hard-coded slots for materials
        for(int i=0;i<NUM_MATERIAL_SLOTS;i++){
            m_Materials[i] = new JalvirioMaterial(i);
        }    
        // Overrides the default Colorize for slot 0 only.
        m_Materials[0].SetValue("Colorize",0);
    }
    public void ClearSlotCounts()
    {
        for(int i=0;i<NUM_MATERIAL_SLOTS;i++){
            m_Materials[i].m_PieceCount = 0;
        }
    }
    public void IncrementSlotCount(int slot)
    {
        m_Materials[slot].m_PieceCount++;
    }

    //Returns the current selected material in the current selected slot
    public int GetCurrentMaterialID()
    {
        int currentSlot = Game.Instance.m_Settings.GetMaterialsCurrentMaterialSlot();
        return m_Materials[currentSlot].m_MaterialID;
    }
    //returns the current selected material slot
    public int GetCurrentMaterialSlot()
    {
        return Game.Instance.m_Settings.GetMaterialsCurrentMaterialSlot();
    }
    public void SetMaterialInSlot(int slot,int matID)
    {
        // A fresh instance starts with a piece count of 0 and the definition's property list.
        m_Materials[slot] = new JalvirioMaterial(matID);
    }

    public Primitive.ePrimitiveCoverage GetCurrentMaterialCoverage()
    {
        int currentSlot = Game.Instance.m_Settings.GetMaterialsCurrentMaterialSlot();
        return GetCurrentMaterialCoverageForSlot(currentSlot);
    }
    /// <summary>
    /// Coverage comes from the material definition, not from the slot's own settings.
    /// </summary>
    public Primitive.ePrimitiveCoverage GetCurrentMaterialCoverageForSlot(int slot)
    {
        int currentMaterialID = m_Materials[slot].m_MaterialID;
        return JalvirioMaterialDefinition.m_TheMaterialDefinitions[currentMaterialID].m_Coverage;
    }
}
