/*
 * Holds a fixed catalogue of material definitions that the rest of the program reads by position.
 * A static constructor fills the shared list m_TheMaterialDefinitions once, calling the instance
 * constructor for every entry, so the list is ready before any static member is used or any
 * instance is created. Each definition bundles a display name, a category, a shader pair, a
 * thumbnail name, texture names, an ordered list of adjustable properties and a coverage mode.
 * GetDefaultValues turns one entry's property list into an int array in property order, and the
 * four Supports methods scan an instance's property list for a property by its UI name.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// One material choice. Callers identify an entry by its index in m_TheMaterialDefinitions, which
/// is the matID used by GetDefaultValues, not by its name.
/// </summary>
public class JalvirioMaterialDefinition
{
	/// <summary>
	/// Display text for the material. Nothing in this class looks entries up by this name, so
	/// duplicate names would not break the index-based lookups.
	/// </summary>
	public string m_MaterialUIName;
	/// <summary>
	/// Grouping for the material. The catalogue uses the NONE, FURNISHINGS, LIQUID, ELEMENTS,
	/// BUILDING, ANIMAL, SCIENCE, SPACE, FABRIC, WORLD and TRINKETS values; Solid Fill, Stained
	/// Card and the four stroke styles sit in NONE.
	/// </summary>
	public eMaterialCategories m_Category;
	
	/// <summary>
	/// Shader name stored as given. The catalogue pairs "Solid" with "SolidFilling" and "Pieces"
	/// with "PiecesFilling", while the stipple-style entries use "Stipple" for both this and the
	/// filling shader.
	/// </summary>
	public string m_ShaderName;
	/// <summary>
	/// Second shader name kept alongside m_ShaderName; the entries here always set both, never
	/// leaving one null.
	/// </summary>
	public string m_FillingShaderName;
	
	/// <summary>
	/// Thumbnail name stored as given; no check is made that it is non-null or non-empty.
	/// </summary>
	public string m_ThumbnailFile;
	public List<string> m_TextureFiles; // the textures needed for this material, from with a material is created
	
	public List<JalvirioMaterialProperty> m_Properties; // the runtime variables this shader supports
	
	/// <summary>
	/// How the material covers a primitive. Entries 0 through 47 use WHOLE_PIECE, and only the last
	/// three use STIPPLE, HATCH and PSSTIPPLE.
	/// </summary>
	public Primitive.ePrimitiveCoverage m_Coverage;
	

	
	/// <summary>
	/// Copies both lists into new lists, so later changes to the caller's lists do not reach this
	/// definition. The JalvirioMaterialProperty objects are shared, not duplicated. A null textureFiles
	/// or properties argument makes the foreach throw NullReferenceException.
	/// </summary>
	public JalvirioMaterialDefinition( string materialUIName,
	                              eMaterialCategories category,
	                              string shaderName,
								  string fillingShaderName,
	                              string thumbnailFile,
	                              List<string> textureFiles,
	                              List<JalvirioMaterialProperty> properties,
								  Primitive.ePrimitiveCoverage coverage)
								
	{
		// Plain reference assignments of the scalar arguments; none of them are validated, so a
		// null name or shader string is stored without error.
		m_MaterialUIName = materialUIName;
		m_Category = category;
		m_ShaderName = shaderName;
		m_FillingShaderName = fillingShaderName;
		m_ThumbnailFile = thumbnailFile;
		
		// A fresh list, so m_TextureFiles is never the caller's list object; adding or removing
		// items in the caller's list afterwards leaves this count unchanged.
		m_TextureFiles = new List<string>();
		foreach( string fileName in textureFiles )
		{
			m_TextureFiles.Add(fileName);
		}
		
		// Order is kept exactly, which matters because GetDefaultValues writes slot i of its
		// result from m_Properties[i].
		m_Properties = new List<JalvirioMaterialProperty>();
		foreach(JalvirioMaterialProperty prop in properties)
		{
			m_Properties.Add(prop);
		}
		
		m_Coverage = coverage;

	}
	
	
	/// <summary>
	/// Runs once, before the first access to any static member or the first instance creation, and
	/// builds all 51 entries in a fixed order. The order is the contract: an entry's position is
	/// its matID, so inserting or removing an entry shifts the ID of every entry after it.
	/// </summary>
	static JalvirioMaterialDefinition()
	{
		
		// Static field initializers run before the static constructor body, so the null
		// initializer on the field declaration runs first and this list replaces it rather than
		// being wiped afterwards.
		m_TheMaterialDefinitions = new List<JalvirioMaterialDefinition>();
		
		
		// Multi-pass Materials: texturing sandwiched between a background filling and overlaying color
		
		m_TheMaterialDefinitions.Add(new JalvirioMaterialDefinition("Solid Fill", eMaterialCategories.NONE_MATERIAL_CATEGORY, "Solid", "SolidFilling", "mat00000Thumb", new List<string>() {"mat00000Diffuse", "mat00000Bump"}, 
			new List<JalvirioMaterialProperty>() {new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Transparency)}, Primitive.ePrimitiveCoverage.WHOLE_PIECE));
		
		// Index 1, the first of the entries that use the Pieces shader pair. From here through
		// index 47 every entry gets four new property objects in the order Transparency, Scale,
		// Colorize, Rotation, so GetDefaultValues(1) returns an array of length 4.
		m_TheMaterialDefinitions.Add(new JalvirioMaterialDefinition("Light Wood", eMaterialCategories.FURNISHINGS_MATERIAL_CATEGORY, "Pieces", "PiecesFilling", "mat00001Thumb", new List<string>() {"mat00001Diffuse", "mat00001Bump"}, 
			new List<JalvirioMaterialProperty>() {new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Transparency),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Scale),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Colorize),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Rotation)}, Primitive.ePrimitiveCoverage.WHOLE_PIECE));
		
		// Index 2. Each entry builds its own property list, so no two entries share
		// JalvirioMaterialProperty objects.
		m_TheMaterialDefinitions.Add(new JalvirioMaterialDefinition("Medium Wood", eMaterialCategories.FURNISHINGS_MATERIAL_CATEGORY, "Pieces", "PiecesFilling", "mat00002Thumb", new List<string>() {"mat00002Diffuse", "mat00002Bump"}, 
			new List<JalvirioMaterialProperty>() {new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Transparency),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Scale),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Colorize),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Rotation)}, Primitive.ePrimitiveCoverage.WHOLE_PIECE));
		
		// Index 3, the last of the three FURNISHINGS wood entries at the start.
		m_TheMaterialDefinitions.Add(new JalvirioMaterialDefinition("Dark Wood", eMaterialCategories.FURNISHINGS_MATERIAL_CATEGORY, "Pieces", "PiecesFilling", "mat00003Thumb", new List<string>() {"mat00003Diffuse", "mat00003Bump"}, 
			new List<JalvirioMaterialProperty>() {new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Transparency),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Scale),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Colorize),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Rotation)}, Primitive.ePrimitiveCoverage.WHOLE_PIECE));
		
		// Index 4, the first LIQUID entry; others are at 14, 15 and 27.
		m_TheMaterialDefinitions.Add(new JalvirioMaterialDefinition("Sludge", eMaterialCategories.LIQUID_MATERIAL_CATEGORY, "Pieces", "PiecesFilling", "mat00004Thumb", new List<string>() {"mat00004Diffuse", "mat00004Bump"}, 
			new List<JalvirioMaterialProperty>() {new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Transparency),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Scale),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Colorize),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Rotation)}, Primitive.ePrimitiveCoverage.WHOLE_PIECE));
		
		// Index 5, with the same four properties and WHOLE_PIECE coverage as its neighbours.
		m_TheMaterialDefinitions.Add(new JalvirioMaterialDefinition("Artic", eMaterialCategories.ELEMENTS_MATERIAL_CATEGORY, "Pieces", "PiecesFilling", "mat00005Thumb", new List<string>() {"mat00005Diffuse", "mat00005Bump"}, 
			new List<JalvirioMaterialProperty>() {new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Transparency),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Scale),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Colorize),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Rotation)}, Primitive.ePrimitiveCoverage.WHOLE_PIECE));
		
		// Index 6.
		m_TheMaterialDefinitions.Add(new JalvirioMaterialDefinition("Moss", eMaterialCategories.ELEMENTS_MATERIAL_CATEGORY, "Pieces", "PiecesFilling", "mat00006Thumb", new List<string>() {"mat00006Diffuse", "mat00006Bump"}, 
			new List<JalvirioMaterialProperty>() {new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Transparency),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Scale),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Colorize),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Rotation)}, Primitive.ePrimitiveCoverage.WHOLE_PIECE));
		// Index 7, a BUILDING entry; the other BUILDING entry is index 11.
		m_TheMaterialDefinitions.Add(new JalvirioMaterialDefinition("Marble", eMaterialCategories.BUILDING_MATERIAL_CATEGORY, "Pieces", "PiecesFilling", "mat00007Thumb", new List<string>() {"mat00007Diffuse", "mat00007Bump"}, 
			new List<JalvirioMaterialProperty>() {new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Transparency),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Scale),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Colorize),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Rotation)}, Primitive.ePrimitiveCoverage.WHOLE_PIECE));
		// Index 8, the first ANIMAL entry; more follow at 9, 10, 22, 34, 35, 39, 40 and 46.
		m_TheMaterialDefinitions.Add(new JalvirioMaterialDefinition("Giraffi", eMaterialCategories.ANIMAL_MATERIAL_CATEGORY, "Pieces", "PiecesFilling", "mat00008Thumb", new List<string>() {"mat00008Diffuse", "mat00008Bump"}, 
			new List<JalvirioMaterialProperty>() {new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Transparency),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Scale),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Colorize),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Rotation)}, Primitive.ePrimitiveCoverage.WHOLE_PIECE));
		// Index 9.
		m_TheMaterialDefinitions.Add(new JalvirioMaterialDefinition("Tiger", eMaterialCategories.ANIMAL_MATERIAL_CATEGORY, "Pieces", "PiecesFilling", "mat00009Thumb", new List<string>() {"mat00009Diffuse", "mat00009Bump"}, 
			new List<JalvirioMaterialProperty>() {new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Transparency),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Scale),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Colorize),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Rotation)}, Primitive.ePrimitiveCoverage.WHOLE_PIECE));
		// Index 10.
		m_TheMaterialDefinitions.Add(new JalvirioMaterialDefinition("Zebra", eMaterialCategories.ANIMAL_MATERIAL_CATEGORY, "Pieces", "PiecesFilling", "mat00010Thumb", new List<string>() {"mat00010Diffuse", "mat00010Bump"}, 
			new List<JalvirioMaterialProperty>() {new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Transparency),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Scale),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Colorize),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Rotation)}, Primitive.ePrimitiveCoverage.WHOLE_PIECE));
		// Index 11.
		m_TheMaterialDefinitions.Add(new JalvirioMaterialDefinition("Rust", eMaterialCategories.BUILDING_MATERIAL_CATEGORY, "Pieces", "PiecesFilling", "mat00011Thumb", new List<string>() {"mat00011Diffuse", "mat00011Bump"}, 
			new List<JalvirioMaterialProperty>() {new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Transparency),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Scale),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Colorize),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Rotation)}, Primitive.ePrimitiveCoverage.WHOLE_PIECE));
		// Index 12, the first SCIENCE entry.
		m_TheMaterialDefinitions.Add(new JalvirioMaterialDefinition("Celluar", eMaterialCategories.SCIENCE_MATERIAL_CATEGORY, "Pieces", "PiecesFilling", "mat00012Thumb", new List<string>() {"mat00012Diffuse", "mat00012Bump"}, 
			new List<JalvirioMaterialProperty>() {new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Transparency),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Scale),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Colorize),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Rotation)}, Primitive.ePrimitiveCoverage.WHOLE_PIECE));
		
		// Index 13.
		m_TheMaterialDefinitions.Add(new JalvirioMaterialDefinition("Leaf", eMaterialCategories.SCIENCE_MATERIAL_CATEGORY, "Pieces", "PiecesFilling", "mat00013Thumb", new List<string>() {"mat00013Diffuse", "mat00013Bump"}, 
			new List<JalvirioMaterialProperty>() {new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Transparency),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Scale),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Colorize),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Rotation)}, Primitive.ePrimitiveCoverage.WHOLE_PIECE));
		
		// Index 14.
		m_TheMaterialDefinitions.Add(new JalvirioMaterialDefinition("Swimming Pool", eMaterialCategories.LIQUID_MATERIAL_CATEGORY, "Pieces", "PiecesFilling", "mat00014Thumb", new List<string>() {"mat00014Diffuse", "mat00014Bump"}, 
			new List<JalvirioMaterialProperty>() {new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Transparency),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Scale),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Colorize),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Rotation)}, Primitive.ePrimitiveCoverage.WHOLE_PIECE));
		
		// Index 15.
		m_TheMaterialDefinitions.Add(new JalvirioMaterialDefinition("Slim", eMaterialCategories.LIQUID_MATERIAL_CATEGORY, "Pieces", "PiecesFilling", "mat00015Thumb", new List<string>() {"mat00015Diffuse", "mat00015Bump"}, 
			new List<JalvirioMaterialProperty>() {new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Transparency),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Scale),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Colorize),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Rotation)}, Primitive.ePrimitiveCoverage.WHOLE_PIECE));
		
		// Index 16.
		m_TheMaterialDefinitions.Add(new JalvirioMaterialDefinition("Grass", eMaterialCategories.SCIENCE_MATERIAL_CATEGORY, "Pieces", "PiecesFilling", "mat00016Thumb", new List<string>() {"mat00016Diffuse", "mat00016Bump"}, 
			new List<JalvirioMaterialProperty>() {new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Transparency),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Scale),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Colorize),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Rotation)}, Primitive.ePrimitiveCoverage.WHOLE_PIECE));
		
		// Index 17, the first of three SPACE entries at 17 to 19.
		m_TheMaterialDefinitions.Add(new JalvirioMaterialDefinition("Nebula", eMaterialCategories.SPACE_MATERIAL_CATEGORY, "Pieces", "PiecesFilling", "mat00017Thumb", new List<string>() {"mat00017Diffuse", "mat00017Bump"}, 
			new List<JalvirioMaterialProperty>() {new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Transparency),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Scale),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Colorize),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Rotation)}, Primitive.ePrimitiveCoverage.WHOLE_PIECE));
		
		// Index 18.
		m_TheMaterialDefinitions.Add(new JalvirioMaterialDefinition("Clouds", eMaterialCategories.SPACE_MATERIAL_CATEGORY, "Pieces", "PiecesFilling", "mat00018Thumb", new List<string>() {"mat00018Diffuse", "mat00018Bump"}, 
			new List<JalvirioMaterialProperty>() {new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Transparency),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Scale),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Colorize),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Rotation)}, Primitive.ePrimitiveCoverage.WHOLE_PIECE));
		
		// Index 19.
		m_TheMaterialDefinitions.Add(new JalvirioMaterialDefinition("Endless Clouds", eMaterialCategories.SPACE_MATERIAL_CATEGORY, "Pieces", "PiecesFilling", "mat00019Thumb", new List<string>() {"mat00019Diffuse", "mat00019Bump"}, 
			new List<JalvirioMaterialProperty>() {new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Transparency),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Scale),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Colorize),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Rotation)}, Primitive.ePrimitiveCoverage.WHOLE_PIECE));
		
		// Index 20.
		m_TheMaterialDefinitions.Add(new JalvirioMaterialDefinition("Cold Fire", eMaterialCategories.ELEMENTS_MATERIAL_CATEGORY, "Pieces", "PiecesFilling", "mat00020Thumb", new List<string>() {"mat00020Diffuse", "mat00020Bump"}, 
			new List<JalvirioMaterialProperty>() {new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Transparency),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Scale),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Colorize),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Rotation)}, Primitive.ePrimitiveCoverage.WHOLE_PIECE));
		
		// Index 21, a FABRIC entry like index 23.
		m_TheMaterialDefinitions.Add(new JalvirioMaterialDefinition("Camouflage", eMaterialCategories.FABRIC_MATERIAL_CATEGORY, "Pieces", "PiecesFilling", "mat00021Thumb", new List<string>() {"mat00021Diffuse", "mat00021Bump"}, 
			new List<JalvirioMaterialProperty>() {new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Transparency),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Scale),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Colorize),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Rotation)}, Primitive.ePrimitiveCoverage.WHOLE_PIECE));
		
		// Index 22.
		m_TheMaterialDefinitions.Add(new JalvirioMaterialDefinition("Feathers", eMaterialCategories.ANIMAL_MATERIAL_CATEGORY, "Pieces", "PiecesFilling", "mat00022Thumb", new List<string>() {"mat00022Diffuse", "mat00022Bump"}, 
			new List<JalvirioMaterialProperty>() {new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Transparency),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Scale),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Colorize),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Rotation)}, Primitive.ePrimitiveCoverage.WHOLE_PIECE));
		
		// Index 23.
		m_TheMaterialDefinitions.Add(new JalvirioMaterialDefinition("Shag", eMaterialCategories.FABRIC_MATERIAL_CATEGORY, "Pieces", "PiecesFilling", "mat00023Thumb", new List<string>() {"mat00023Diffuse", "mat00023Bump"}, 
			new List<JalvirioMaterialProperty>() {new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Transparency),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Scale),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Colorize),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Rotation)}, Primitive.ePrimitiveCoverage.WHOLE_PIECE));
		
		// Index 24, the first WORLD entry; the others are 25, 26 and 32.
		m_TheMaterialDefinitions.Add(new JalvirioMaterialDefinition("Granite Rock", eMaterialCategories.WORLD_MATERIAL_CATEGORY, "Pieces", "PiecesFilling", "mat00024Thumb", new List<string>() {"mat00024Diffuse", "mat00024Bump"}, 
			new List<JalvirioMaterialProperty>() {new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Transparency),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Scale),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Colorize),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Rotation)}, Primitive.ePrimitiveCoverage.WHOLE_PIECE));
		
		// Index 25.
		m_TheMaterialDefinitions.Add(new JalvirioMaterialDefinition("Sand", eMaterialCategories.WORLD_MATERIAL_CATEGORY, "Pieces", "PiecesFilling", "mat00025Thumb", new List<string>() {"mat00025Diffuse", "mat00025Bump"}, 
			new List<JalvirioMaterialProperty>() {new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Transparency),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Scale),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Colorize),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Rotation)}, Primitive.ePrimitiveCoverage.WHOLE_PIECE));
		
		// Index 26. Its texture list is built with four entries instead of two, and the
		// constructor copies all of them, so m_TextureFiles.Count is 4 for this entry.
		m_TheMaterialDefinitions.Add(new JalvirioMaterialDefinition("Large Rocks", eMaterialCategories.WORLD_MATERIAL_CATEGORY, "Pieces", "PiecesFilling", "mat00026Thumb", new List<string>() {"mat00026Diffuse", "mat00026Bump", "", ""}, 
			new List<JalvirioMaterialProperty>() {new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Transparency),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Scale),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Colorize),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Rotation)}, Primitive.ePrimitiveCoverage.WHOLE_PIECE));
		
		// Index 27.
		m_TheMaterialDefinitions.Add(new JalvirioMaterialDefinition("Mud", eMaterialCategories.LIQUID_MATERIAL_CATEGORY, "Pieces", "PiecesFilling", "mat00027Thumb", new List<string>() {"mat00027Diffuse", "mat00027Bump"}, 
			new List<JalvirioMaterialProperty>() {new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Transparency),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Scale),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Colorize),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Rotation)}, Primitive.ePrimitiveCoverage.WHOLE_PIECE));
		
		// Index 28, the first TRINKETS entry; the others are 29, 30, 31 and 42.
		m_TheMaterialDefinitions.Add(new JalvirioMaterialDefinition("Chrome", eMaterialCategories.TRINKETS_MATERIAL_CATEGORY, "Pieces", "PiecesFilling", "mat00028Thumb", new List<string>() {"mat00028Diffuse", "mat00028Bump"}, 
			new List<JalvirioMaterialProperty>() {new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Transparency),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Scale),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Colorize),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Rotation)}, Primitive.ePrimitiveCoverage.WHOLE_PIECE));
		
		// Index 29.
		m_TheMaterialDefinitions.Add(new JalvirioMaterialDefinition("Foil", eMaterialCategories.TRINKETS_MATERIAL_CATEGORY, "Pieces", "PiecesFilling", "mat00029Thumb", new List<string>() {"mat00029Diffuse", "mat00029Bump"}, 
			new List<JalvirioMaterialProperty>() {new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Transparency),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Scale),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Colorize),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Rotation)}, Primitive.ePrimitiveCoverage.WHOLE_PIECE));
		
		// Index 30.
		m_TheMaterialDefinitions.Add(new JalvirioMaterialDefinition("Metal Swirl", eMaterialCategories.TRINKETS_MATERIAL_CATEGORY, "Pieces", "PiecesFilling", "mat00030Thumb", new List<string>() {"mat00030Diffuse", "mat00030Bump"}, 
			new List<JalvirioMaterialProperty>() {new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Transparency),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Scale),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Colorize),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Rotation)}, Primitive.ePrimitiveCoverage.WHOLE_PIECE));
		
		// Index 31.
		m_TheMaterialDefinitions.Add(new JalvirioMaterialDefinition("Gold Band", eMaterialCategories.TRINKETS_MATERIAL_CATEGORY, "Pieces", "PiecesFilling", "mat00031Thumb", new List<string>() {"mat00031Diffuse", "mat00031Bump"}, 
			new List<JalvirioMaterialProperty>() {new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Transparency),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Scale),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Colorize),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Rotation)}, Primitive.ePrimitiveCoverage.WHOLE_PIECE));
		
		// Index 32.
		m_TheMaterialDefinitions.Add(new JalvirioMaterialDefinition("Pink Rock", eMaterialCategories.WORLD_MATERIAL_CATEGORY, "Pieces", "PiecesFilling", "mat00032Thumb", new List<string>() {"mat00032Diffuse", "mat00032Bump"}, 
			new List<JalvirioMaterialProperty>() {new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Transparency),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Scale),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Colorize),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Rotation)}, Primitive.ePrimitiveCoverage.WHOLE_PIECE));
		
		// Index 33.
		m_TheMaterialDefinitions.Add(new JalvirioMaterialDefinition("Fruit Skin", eMaterialCategories.SCIENCE_MATERIAL_CATEGORY, "Pieces", "PiecesFilling", "mat00033Thumb", new List<string>() {"mat00033Diffuse", "mat00033Bump"}, 
			new List<JalvirioMaterialProperty>() {new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Transparency),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Scale),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Colorize),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Rotation)}, Primitive.ePrimitiveCoverage.WHOLE_PIECE));
		
		// Index 34.
		m_TheMaterialDefinitions.Add(new JalvirioMaterialDefinition("Gator Skin", eMaterialCategories.ANIMAL_MATERIAL_CATEGORY, "Pieces", "PiecesFilling", "mat00034Thumb", new List<string>() {"mat00034Diffuse", "mat00034Bump"}, 
			new List<JalvirioMaterialProperty>() {new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Transparency),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Scale),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Colorize),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Rotation)}, Primitive.ePrimitiveCoverage.WHOLE_PIECE));
		
		// Index 35.
		m_TheMaterialDefinitions.Add(new JalvirioMaterialDefinition("Elephant", eMaterialCategories.ANIMAL_MATERIAL_CATEGORY, "Pieces", "PiecesFilling", "mat00035Thumb", new List<string>() {"mat00035Diffuse", "mat00035Bump"}, 
			new List<JalvirioMaterialProperty>() {new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Transparency),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Scale),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Colorize),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Rotation)}, Primitive.ePrimitiveCoverage.WHOLE_PIECE));
		
		// Index 36. It is in the NONE category like Solid Fill but uses the Pieces shader pair and
		// the four-property list.
		m_TheMaterialDefinitions.Add(new JalvirioMaterialDefinition("Stained Card", eMaterialCategories.NONE_MATERIAL_CATEGORY, "Pieces", "PiecesFilling", "mat00036Thumb", new List<string>() {"mat00036Diffuse", "mat00036Bump"}, 
			new List<JalvirioMaterialProperty>() {new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Transparency),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Scale),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Colorize),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Rotation)}, Primitive.ePrimitiveCoverage.WHOLE_PIECE));
		
		// Index 37, a FURNISHINGS entry placed after the earlier wood entries.
		m_TheMaterialDefinitions.Add(new JalvirioMaterialDefinition("Barrel", eMaterialCategories.FURNISHINGS_MATERIAL_CATEGORY, "Pieces", "PiecesFilling", "mat00037Thumb", new List<string>() {"mat00037Diffuse", "mat00037Bump"}, 
			new List<JalvirioMaterialProperty>() {new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Transparency),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Scale),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Colorize),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Rotation)}, Primitive.ePrimitiveCoverage.WHOLE_PIECE));
		
		// Index 38.
		m_TheMaterialDefinitions.Add(new JalvirioMaterialDefinition("Grassy Mud", eMaterialCategories.SCIENCE_MATERIAL_CATEGORY, "Pieces", "PiecesFilling", "mat00038Thumb", new List<string>() {"mat00038Diffuse", "mat00038Bump"}, 
			new List<JalvirioMaterialProperty>() {new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Transparency),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Scale),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Colorize),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Rotation)}, Primitive.ePrimitiveCoverage.WHOLE_PIECE));
		
		// Index 39.
		m_TheMaterialDefinitions.Add(new JalvirioMaterialDefinition("Leopard", eMaterialCategories.ANIMAL_MATERIAL_CATEGORY, "Pieces", "PiecesFilling", "mat00039Thumb", new List<string>() {"mat00039Diffuse", "mat00039Bump"}, 
			new List<JalvirioMaterialProperty>() {new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Transparency),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Scale),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Colorize),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Rotation)}, Primitive.ePrimitiveCoverage.WHOLE_PIECE));
		
		
		// Index 40.
		m_TheMaterialDefinitions.Add(new JalvirioMaterialDefinition("Snake", eMaterialCategories.ANIMAL_MATERIAL_CATEGORY, "Pieces", "PiecesFilling", "mat00040Thumb", new List<string>() {"mat00040Diffuse", "mat00040Bump"}, 
			new List<JalvirioMaterialProperty>() {new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Transparency),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Scale),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Colorize),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Rotation)}, Primitive.ePrimitiveCoverage.WHOLE_PIECE));
		
		// Index 41.
		m_TheMaterialDefinitions.Add(new JalvirioMaterialDefinition("Vegetable", eMaterialCategories.SCIENCE_MATERIAL_CATEGORY, "Pieces", "PiecesFilling", "mat00041Thumb", new List<string>() {"mat00041Diffuse", "mat00041Bump"},
			new List<JalvirioMaterialProperty>() {new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Transparency),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Scale),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Colorize),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Rotation)}, Primitive.ePrimitiveCoverage.WHOLE_PIECE));
		
		// Index 42.
		m_TheMaterialDefinitions.Add(new JalvirioMaterialDefinition("Gold Swirl", eMaterialCategories.TRINKETS_MATERIAL_CATEGORY, "Pieces", "PiecesFilling", "mat00042Thumb", new List<string>() {"mat00042Diffuse", "mat00042Bump"}, 
			new List<JalvirioMaterialProperty>() {new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Transparency),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Scale),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Colorize),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Rotation)}, Primitive.ePrimitiveCoverage.WHOLE_PIECE));
		
		// Index 43.
		m_TheMaterialDefinitions.Add(new JalvirioMaterialDefinition("Grassy Walk", eMaterialCategories.SCIENCE_MATERIAL_CATEGORY, "Pieces", "PiecesFilling", "mat00043Thumb", new List<string>() {"mat00043Diffuse", "mat00043Bump"}, 
			new List<JalvirioMaterialProperty>() {new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Transparency),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Scale),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Colorize),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Rotation)}, Primitive.ePrimitiveCoverage.WHOLE_PIECE));
		
		// Index 44.
		m_TheMaterialDefinitions.Add(new JalvirioMaterialDefinition("Dried Flowers", eMaterialCategories.SCIENCE_MATERIAL_CATEGORY, "Pieces", "PiecesFilling", "mat00044Thumb", new List<string>() {"mat00044Diffuse", "mat00044Bump"}, 
			new List<JalvirioMaterialProperty>() {new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Transparency),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Scale),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Colorize),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Rotation)}, Primitive.ePrimitiveCoverage.WHOLE_PIECE));
		
		// Index 45.
		m_TheMaterialDefinitions.Add(new JalvirioMaterialDefinition("Stony Mountain", eMaterialCategories.SCIENCE_MATERIAL_CATEGORY, "Pieces", "PiecesFilling", "mat00045Thumb", new List<string>() {"mat00045Diffuse", "mat00045Bump"}, 
			new List<JalvirioMaterialProperty>() {new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Transparency),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Scale),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Colorize),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Rotation)}, Primitive.ePrimitiveCoverage.WHOLE_PIECE));
		
		
		// Index 46, the last entry with the Pieces shader pair. The next one, index 47, keeps the
		// same four properties but uses a different main shader and two TAM texture names.
		m_TheMaterialDefinitions.Add(new JalvirioMaterialDefinition("Skin", eMaterialCategories.ANIMAL_MATERIAL_CATEGORY, "Pieces", "PiecesFilling", "mat00046Thumb", new List<string>() {"mat00046Diffuse", "mat00046Bump"}, 
			new List<JalvirioMaterialProperty>() {new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Transparency),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Scale),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Colorize),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Rotation)}, Primitive.ePrimitiveCoverage.WHOLE_PIECE));
		
		//  Stroke styles
		m_TheMaterialDefinitions.Add(new JalvirioMaterialDefinition("Pencil", eMaterialCategories.NONE_MATERIAL_CATEGORY, "PieceTAMMaterial", "PiecesFilling", "mat00047Thumb", 
			new List<string>() {"mat00047TAM1", "mat00047TAM2" }, 
			new List<JalvirioMaterialProperty>() {new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Transparency), 
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Scale),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Colorize),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Rotation)}, Primitive.ePrimitiveCoverage.WHOLE_PIECE));
		
		// Index 48. This and the next two entries use a single texture name, the Stipple shader
		// for both shader fields, and three properties in the order Transparency, Size, Density,
		// so GetDefaultValues(48) returns an array of length 3.
		m_TheMaterialDefinitions.Add(new JalvirioMaterialDefinition("Stipple", eMaterialCategories.NONE_MATERIAL_CATEGORY, "Stipple", "Stipple", "mat00048Thumb", 
			new List<string>() {"mat00048Stipple"}, 
			new List<JalvirioMaterialProperty>() {new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Transparency),                                           
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Size),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Density)}, Primitive.ePrimitiveCoverage.STIPPLE));
		
		// Index 49, same layout as index 48 but with HATCH coverage.
		m_TheMaterialDefinitions.Add(new JalvirioMaterialDefinition("Hatch", eMaterialCategories.NONE_MATERIAL_CATEGORY, "Stipple", "Stipple", "mat00049Thumb", 
			new List<string>() {"mat00049Hatch"}, 
			new List<JalvirioMaterialProperty>() {new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Transparency),                                           
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Size),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Density)}, Primitive.ePrimitiveCoverage.HATCH));
		
		// Index 50, the last entry, so valid matIDs run from 0 to 50.
		m_TheMaterialDefinitions.Add(new JalvirioMaterialDefinition("PSStipple", eMaterialCategories.NONE_MATERIAL_CATEGORY, "Stipple", "Stipple", "mat00050Thumb", 
			new List<string>() {"mat00050PSStipple"},			
			new List<JalvirioMaterialProperty>() {new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Transparency),                                           
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Size),
											new JalvirioMaterialProperty(JalvirioMaterialProperty.eStandardProperty.Density)}, Primitive.ePrimitiveCoverage.PSSTIPPLE));
		
	}
	
	
	/// <summary>
	/// Shared catalogue, indexed by matID. It is public and mutable, so any code that adds, removes
	/// or reorders entries changes what every later matID refers to.
	/// </summary>
	public static List<JalvirioMaterialDefinition> m_TheMaterialDefinitions = null;
	
	/// <summary>
	/// Builds a new int array holding each property's default value, in the same order as the
	/// entry's m_Properties. A matID outside 0 to 50 makes the list indexer throw
	/// ArgumentOutOfRangeException. For example, matID 0 (Solid Fill) yields one value, the
	/// Transparency default, and matID 48 yields three values, for Transparency, Size and Density.
	/// </summary>
	public static int[] GetDefaultValues( int matID)
	{
		// The length matches the property count: 1 for index 0, 4 for indexes 1 to 47, and 3 for
		// indexes 48 to 50.
		int[] defaults = new int[ m_TheMaterialDefinitions[matID].m_Properties.Count];
		for( int i = 0; i < m_TheMaterialDefinitions[matID].m_Properties.Count; i++)
		{
			// Slot i always belongs to m_Properties[i], so callers can line the array up with the
			// property list by position.
			defaults[i] = m_TheMaterialDefinitions[matID].m_Properties[i].m_DefaultValue;
		}
		
		// The array is newly allocated on each call, so changing it does not alter the catalogue.
		return defaults;
	}
	
	/// <summary>
	/// Scans this instance's properties in order and returns true at the first one whose m_UIName
	/// is exactly "Rotation". The string == comparison is ordinal and case-sensitive, so "rotation"
	/// would not match, and an empty property list returns false.
	/// </summary>
	public bool SupportsRotation() 
	{ 
		foreach (JalvirioMaterialProperty aProperty in m_Properties) 
		{
			if (aProperty.m_UIName == "Rotation")
				return true;
		}
	
		return false;
	}
	
	/// <summary>
	/// Same scan as SupportsRotation, looking for a property named exactly "Transparency". Every
	/// catalogue entry puts its Transparency property first, so when the name matches the loop
	/// stops after one item.
	/// </summary>
	public bool SupportsTransparency() 
	{ 
		foreach (JalvirioMaterialProperty aProperty in m_Properties) 
		{
			if (aProperty.m_UIName == "Transparency")
				return true;
		}
	
		return false;
	}

	/// <summary>
	/// Same scan for a property named exactly "Scale". The result depends only on m_UIName text,
	/// not on the eStandardProperty value the property was built from.
	/// </summary>
	public bool SupportsScale() 
	{ 
		foreach (JalvirioMaterialProperty aProperty in m_Properties) 
		{
			if (aProperty.m_UIName == "Scale")
				return true;
		}
	
		return false;
	}
	
	/// <summary>
	/// Same scan for a property named exactly "Colorize". A string == comparison with a null
	/// m_UIName returns false rather than throwing, so a property without a name is skipped.
	/// </summary>
	public bool SupportsColorize() 
	{ 
		foreach (JalvirioMaterialProperty aProperty in m_Properties) 
		{
			if (aProperty.m_UIName == "Colorize")
				return true;
		}
	
		return false;
	}

	
}
