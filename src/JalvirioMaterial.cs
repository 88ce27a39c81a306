/*
 * Holds one material's editable state: a material ID, its own copies of the property values taken
 * from the shared definition table at that index, and a piece count. Properties are read and
 * written by UI name. The Unity helpers build materials from the definition's shader names.
 * SetMaterialParameters and SetFillingMaterialParameters then push the values onto such a material
 * as shader uniforms, and which uniforms are set depends on the shader name. MaterialCategory
 * pairs enum values with display names.
 */
using UnityEngine;
using System.Collections.Generic;

//there will be a list of these properties to be displayed.
public enum eMaterialCategories
{
    /// <summary>
    /// Values count up from 0 in declaration order; the MaterialCategory table below lists the
    /// first fourteen of them in that same order.
    /// </summary>
    MEDIA_MATERIAL_CATEGORY = 0,
    ANIMAL_MATERIAL_CATEGORY,
    GEOMETRIC_MATERIAL_CATEGORY,
    FABRIC_MATERIAL_CATEGORY,
    WOOD_MATERIAL_CATEGORY,
    BUILDING_MATERIAL_CATEGORY,
    METAL_MATERIAL_CATEGORY,
    FLUID_MATERIAL_CATEGORY,
    WEATHER_MATERIAL_CATEGORY,
    PLANT_MATERIAL_CATEGORY,
    ABSTRACT_MATERIAL_CATEGORY,
    LIQUID_MATERIAL_CATEGORY,
    SUN_AND_SKY_MATERIAL_CATEGORY,
    ROCKS_MATERIAL_CATEGORY,
    ELEMENTS_MATERIAL_CATEGORY,
    FURNISHINGS_MATERIAL_CATEGORY,
    NONE_MATERIAL_CATEGORY,
    SCIENCE_MATERIAL_CATEGORY,
    SPACE_MATERIAL_CATEGORY,
    TRINKETS_MATERIAL_CATEGORY,
    WORLD_MATERIAL_CATEGORY
};

/// <summary>
/// This constitutes an actual material instance.
/// </summary>
//There will be a list of these
public class JalvirioMaterial
{
    private static Dictionary<string,int> db;
    private static Dictionary<string,int> dc;

    /// <summary>
    /// Each entry pairs a UI name with an integer value; both constructors fill this with copies,
    /// so edits stay local to this material.
    /// </summary>
    public List<JalvirioMaterialProperty> m_Properties;
    public int m_MaterialID;
    /// <summary>
    /// Starts at 0 for a new material and is carried over unchanged by the copy constructor.
    /// </summary>
    public int m_PieceCount;
    //Constructor
    public JalvirioMaterial(int materialID)
    {
        // The property objects are copied too, so SetValue on this material changes neither the
        // definition nor any other material made from it.
        m_MaterialID = materialID;
        //copy the list of property descriptors and values
        m_Properties = JalvirioMaterialDefinition.m_TheMaterialDefinitions[m_MaterialID].m_Properties.ConvertAll(prop => prop.Copy());
        m_PieceCount = 0;
    }
    /// <summary>
    /// Copies the ID and piece count and gives the new material its own property copies, so the two
    /// can then be edited independently.
    /// </summary>
    public JalvirioMaterial(JalvirioMaterial mat)
    {
        m_MaterialID = mat.m_MaterialID;
        m_PieceCount = mat.m_PieceCount;
        //copy the list of property descriptors and values
        m_Properties = mat.m_Properties.ConvertAll(prop => prop.Copy());
    }

    //getter function sorting through the property list for a specific property and returns the value. if not found, return 0
    public int GetValue(string propertyname)
    {
        // Linear scan where the first name match wins; a missing property and a property set to 0
        // both read as 0.
        foreach(JalvirioMaterialProperty prop in m_Properties)
        {
            if(prop.m_UIName == propertyname)
            {
                return prop.m_Value;
            }
        }
        return 0;
    }
    //setter function sorting through the property list for a specific property and sets its value
    public void SetValue(string propertyname,int value)
    {
        // Unlike GetValue, the loop does not stop at a match, so every property with this name is
        // set; an unknown name changes nothing.
        foreach(JalvirioMaterialProperty prop in m_Properties)
        {
            if(prop.m_UIName == propertyname)
            {
                prop.m_Value = value;
            }
        }
    }

    public JalvirioMaterialDefinition GetDefinition()
    {
        return JalvirioMaterialDefinition.m_TheMaterialDefinitions[m_MaterialID];
    }

    public Material GetFillingUnityMaterial()
    {
        // Builds a new Material on every call, looking up the definition's filling shader by name.
        return new Material(Shader.Find(JalvirioMaterialDefinition.m_TheMaterialDefinitions[m_MaterialID].m_FillingShaderName));
    }


    public Material GetUnityMaterial()
    {
        //create a unity material and return it.
        return new Material(Shader.Find(JalvirioMaterialDefinition.m_TheMaterialDefinitions[m_MaterialID].m_ShaderName));
    }

    public void SetMaterialParameters(Material mat)
    {
        // Switches on the definition's main shader name; a name matching no case leaves mat
        // untouched.
        switch(JalvirioMaterialDefinition.m_TheMaterialDefinitions[m_MaterialID].m_ShaderName)
        {
            case "Solid" :
            case "SolidFilling" :
                // Property values are percentages, so Transparency 50 becomes 0.5.
                mat.SetFloat("_Transparency", GetValue("Transparency")*0.01f);
                break;
            case "Pieces":
            case "PiecesFilling":
                // Only the first texture file of the definition is loaded, from the
                // PatternRendering/Materials resource folder.
                Texture2D tex = (Texture2D)Resources.Load("PatternRendering/Materials/"+JalvirioMaterialDefinition.m_TheMaterialDefinitions[m_MaterialID].m_TextureFiles[0]);
                mat.SetTexture("_DiffuseTex",tex);

                mat.SetFloat("_Colorize", GetValue("Colorize")*0.01f);
                JalvirioCamera cam = Pattern.Instance.m_Camera;
                //determine the scale based on the current size of the camera's view area/frustum - the view has to match the current view scale
                mat.SetFloat("_Scale", GetValue("Scale") * 0.01f / cam.GetScaleFactor());


                mat.SetFloat("_Transparency", GetValue("Transparency")*0.01f);
                // Rotation is scaled by PI * 0.02, so 50 gives PI (half a turn) and 100 gives 2*PI
                // (a full turn).
                mat.SetFloat("_Rotation", (float)(GetValue("Rotation") * System.Math.PI * 0.02f));
                break;
            case "Stipple":
            case "StippleFilling":
                mat.SetFloat("_Transparency", GetValue("Transparency")*0.01f);
                // Size and Density use the same percentage scaling as Transparency, for example
                // Size 25 becomes 0.25.
                mat.SetFloat("_Size", GetValue("Size")/100f);
                mat.SetFloat("_Density", GetValue("Density")/100f);
                Texture2D tex2 = (Texture2D)Resources.Load("PatternRendering/Materials/"+JalvirioMaterialDefinition.m_TheMaterialDefinitions[m_MaterialID].m_TextureFiles[0]);
                mat.SetTexture("_DiffuseTex",tex2);
            break;

        }
    }

    public void SetFillingMaterialParameters(Material mat,Vector3 m_PickData)
    {
        // Switches on the filling shader name; all three filling shaders get the same iris texture
        // and pick data.
        switch(JalvirioMaterialDefinition.m_TheMaterialDefinitions[m_MaterialID].m_FillingShaderName)
        {
            case "SolidFilling" :
            case "PiecesFilling" :
            case "StippleFilling" :
                mat.SetTexture("_IrisTex", (Texture)Resources.Load("PatternRendering/Iris"));
                // The w component carries Time.time, so the vector holds the time of the call
                // along with the pick position.
                mat.SetVector("_PickData",new Vector4(m_PickData.x,m_PickData.y,m_PickData.z,Time.time));
            break;
        }
    }


}



public class MaterialCategory
{
    /// <summary>
    /// Maps category enum values to display names in enum order, with fourteen entries.
    /// </summary>
    public static sMaterialCategory[] m_MaterialCategories =
    {
        new sMaterialCategory { materialCategory = eMaterialCategories.MEDIA_MATERIAL_CATEGORY, materialCategoryName = "Media" },
        new sMaterialCategory { materialCategory = eMaterialCategories.ANIMAL_MATERIAL_CATEGORY, materialCategoryName = "Animal" },
        new sMaterialCategory { materialCategory = eMaterialCategories.GEOMETRIC_MATERIAL_CATEGORY, materialCategoryName = "Geometric" },
        new sMaterialCategory { materialCategory = eMaterialCategories.FABRIC_MATERIAL_CATEGORY, materialCategoryName = "Fabric" },
        new sMaterialCategory { materialCategory = eMaterialCategories.WOOD_MATERIAL_CATEGORY, materialCategoryName = "Wood" },
        new sMaterialCategory { materialCategory = eMaterialCategories.BUILDING_MATERIAL_CATEGORY, materialCategoryName = "Building" },
        new sMaterialCategory { materialCategory = eMaterialCategories.METAL_MATERIAL_CATEGORY, materialCategoryName = "Metal" },
        new sMaterialCategory { materialCategory = eMaterialCategories.FLUID_MATERIAL_CATEGORY, materialCategoryName = "Fluid" },
        new sMaterialCategory { materialCategory = eMaterialCategories.WEATHER_MATERIAL_CATEGORY, materialCategoryName = "Weather" },
        new sMaterialCategory { materialCategory = eMaterialCategories.PLANT_MATERIAL_CATEGORY, materialCategoryName = "Plant" },
        new sMaterialCategory { materialCategory = eMaterialCategories.ABSTRACT_MATERIAL_CATEGORY, materialCategoryName = "Abstract" },
        new sMaterialCategory { materialCategory = eMaterialCategories.LIQUID_MATERIAL_CATEGORY, materialCategoryName = "Liquid" },
        new sMaterialCategory { materialCategory = eMaterialCategories.SUN_AND_SKY_MATERIAL_CATEGORY, materialCategoryName = "Sun and Sky" },
        new sMaterialCategory { materialCategory = eMaterialCategories.ROCKS_MATERIAL_CATEGORY, materialCategoryName = "Rocks" }
    };

    public MaterialCategory()
    {
    }
}
