/*
 * Declares plain value-type records that each pair a key with a display name and, for most,
 * file-name strings, plus an enum of setting value kinds. As structs, assigned or passed copies
 * are independent, so editing a copy leaves the original unchanged.
 */
using UnityEngine;
using System.Security.Cryptography;
using UnityEngine.UI;

/// <summary>
/// Lists the value kinds a setting may take, from a flag to a string.
/// </summary>
public enum eSettingType
{
	BOOL,
	FLOAT,
	INT,
	UINT,
	STRING
};

public struct sPrintingAlignment
{
	public int nPrintingAlignment;
	public string printingAlignmentName;
};

public struct sPrintingUnit
{
	public int nPrintingUnits;
	public string printingUnitsAbbreviation;
	public string printingUnitsName;
};

public struct sNumberSystem
{
	public int nSystem;
	public string numberSystemName;
	public string numberSystemFileName;
	public string numberSystemThumbnailFileName;
	/// <summary>
	/// Apart from its index, this is the only record with a second integer field.
	/// </summary>
	public int paletteWidth;
};

public struct sCanvasMaterial

{
	public int nTexture;
	public string materialName;
	public string materialFileName;
	public string materialThumbnailFileName;
};

public struct sFrameMaterial
{
	public int nFrameMaterial;
	public string materialName;
	/// <summary>
	/// Frame materials keep separate bump and colour file names next to their thumbnail.
	/// </summary>
	public string materialBumpFileName;
	public string materialColorFileName;	
	public string materialThumbnailFileName;
};

public struct sLinesMaterial
{
	public int nLinesMaterial;
	public string materialName;
	public string materialFileName;
	public string materialThumbnailFileName;
};

public struct sMatMaterial
{
	public int nMatMaterial;
	public string materialName;
	public string materialFileName;
	public string materialThumbnailFileName;
};

public struct sPreferencesFillShape
{
	public int nPreferencesFillShape;
	public string preferencesFillShapeName;
	public string preferencesFillShapeFileName;
};

public struct sPreferencesLightPath
{
	public int nPreferencesLightPath;
	public string preferencesLightPathName;
	public string preferencesLightPathFileName;
};

public struct sLinesStyle
{
	public int nLinesStyle;
	public string styleName;
	public string styleThumbnailFileName;
};

public struct sMaterialCategory
{
	/// <summary>
	/// Keyed by an enum value rather than an int, unlike the other records.
	/// </summary>
	public eMaterialCategories materialCategory;
	public string materialCategoryName;
};
