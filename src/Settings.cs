/*
 * Keeps a fixed table of 85 typed program settings. Each setting is addressed by an integer ID
 * constant, and the table moves between memory, a text file and a backup copy. The constructor
 * fills m_Settings by position from the static m_InitialSettings table and then calls
 * SetDefaultValue on every entry. SaveSettings writes name/value line pairs, and ReadSettings
 * matches names back to entries and parses each value by its declared type. BackupSettings must
 * run before RestoreSettings or SetFromBackup. The rest of the class is one-line accessors and
 * public static lookup tables for numbering systems and materials.
 */
using System;
using System.IO;

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holder for the program's stored settings.
/// </summary>
public class Settings
{
    //---------------------------------------------------------------
	// Class private fields.
	//---------------------------------------------------------------

    // Number of settings.
    private const int SETTINGS_COUNT                            = 85;

    // Array of all settings.
    private JalvirioSetting[] m_Settings;

    // Array for use by backup and restore functions.
    private JalvirioSetting[] m_BackupSettings;

    //===============================================================	
	// Settings Constants.

    // PROGRAM SETTINGS ID.
    private const int PROGRAM_VERSION                            = 0;
    /// <summary>
    /// Each ID constant is both a row position in m_InitialSettings and an index into m_Settings.
    /// The constructor copies the table by position, and every accessor indexes with these values.
    /// Adding, removing or reordering a table row therefore means renumbering the constants and
    /// SETTINGS_COUNT together. Otherwise an accessor reaches a neighbouring entry, whose declared
    /// type may differ.
    /// </summary>
    private const int PROGRAM_INSTALL_PATH                       = 1;
    /// <summary>
    /// Game mode is stored as INT. SetProgramGameMode turns any value above 5 into 0 before
    /// writing. A value read from the settings file is assigned through SetiValue without that
    /// check.
    /// </summary>
    private const int PROGRAM_GAME_MODE                          = 2;
    /// <summary>
    /// Pick mode is a plain INT with a table default of 0. Its setter stores the argument
    /// unchanged, and its getter returns it unchanged.
    /// </summary>
    private const int PROGRAM_PICK_MODE                          = 3;
    /// <summary>
    /// Colour scheme, like pick mode, is an INT with default 0. SetProgramColorScheme applies no
    /// range, so any int the caller passes is kept and saved.
    /// </summary>
    private const int PROGRAM_COLOR_SCHEME                       = 4;
    /// <summary>
    /// Entries 5 to 7 are the only FLOAT settings in the table. They take their defaults from the
    /// eighth constructor argument (1.1, 128 and 0.8). Every other entry passes 0 there.
    /// </summary>
    private const int PROGRAM_ZOOM_FACTOR                        = 5;
    private const int PROGRAM_MAXZOOM                            = 6;
    private const int PROGRAM_MINZOOM                            = 7;
    /// <summary>
    /// The user seed is kept as a STRING with an empty default. It goes through the settings file
    /// as raw text, with no parsing on load.
    /// </summary>
    private const int PROGRAM_USERSEED                           = 8;
    /// <summary>
    /// Full screen is BOOL. SaveSettings writes the bool's text form, True or False, and
    /// ReadSettings turns that text back into a bool with Boolean.Parse.
    /// </summary>
    private const int PROGRAM_FULLSCREEN                         = 9;
    /// <summary>
    /// Language is the one entry whose default comes from a method call when the static table is
    /// built. The result of LanguageController.getSysLanguage() is cast to int and passed as the
    /// int default.
    /// </summary>
    private const int PROGRAM_LANGUAGE                           = 10;
    /// <summary>
    /// The first install date is held as a plain INT. Its setter and getter pass the raw int
    /// through with no conversion, so any encoding of the date is up to the caller.
    /// </summary>
    private const int PROGRAM_FIRST_INSTALL_DATE                 = 11;

	// PROGRAM SETTING DEFAULTS.
    private const float DEFAULT_PROGRAM_ZOOM_FACTOR             = 1.1f;
    /// <summary>
    /// The zoom factor default, 1.1, is passed as the float default of the Zoom Factor entry.
    /// SetProgramZoomFactor stores any float as given.
    /// </summary>
    private const float DEFAULT_PROGRAM_MAX_ZOOM                = 128f;
    /// <summary>
    /// The defaults 128 and 0.8 seed the Max Zoom and Min Zoom entries. Both setters store their
    /// float argument unchanged, so keeping min below max is up to the caller.
    /// </summary>
    private const float DEFAULT_PROGRAM_MIN_ZOOM                = 0.8f;

    // PALETTE SETTINGS ID.
    private const int PALETTE_CURRENT_PALETTE_NAME               = 12;
    /// <summary>
    /// Display order is held as INT. SetPaletteDisplayOrder casts the ePaletteDisplayOrder value to
    /// int, and GetPaletteDisplayOrder casts it back. A number loaded from the file that names no
    /// enum member still casts without an exception.
    /// </summary>
    private const int PALETTE_DISPLAY_ORDER                      = 13;
    /// <summary>
    /// Display-order reverse is a separate BOOL, so the order and its direction are saved, loaded
    /// and reset as two independent entries.
    /// </summary>
    private const int PALETTE_DISPLAY_ORDER_REVERSE              = 14;
    private const int PALETTE_REMOVE_UNUSED_COLORS               = 15;
	/// <summary>
	/// Among the palette BOOL entries, only HIDE_COLOR_WHEN_FINISHED and AUTOADVANCE pass true as
	/// the fifth table argument. Display-order reverse, remove-unused-colours and show-colour-names
	/// pass false.
	/// </summary>
	private const int PALETTE_HIDE_COLOR_WHEN_FINISHED           = 16;
	/// <summary>
	/// Show colour names passes false as its fifth table argument. Its accessors are public, unlike
	/// the colour-section accessors that follow.
	/// </summary>
	private const int PALETTE_SHOW_COLOR_NAMES                   = 17;
	/// <summary>
	/// Auto advance is entry 18, the last palette ID. The colour section continues at 19 in both
	/// the constants and the table rows.
	/// </summary>
	private const int PALETTE_AUTOADVANCE		                 = 18;
	
	// PALETTE SETTINGS APPLIED LIMITS.
	private const int MAXMIUM_NUMBER_PALETTES					= 100;
	private const int MAXMIUM_PALETTE_SIZE						= 100;	
	
	// PALETTE SETTING DEFAULTS.
	private const int DEFAULT_PALETTE_SWATCH_WIDTH				= 8;
	/// <summary>
	/// The default palette name is passed as the string default (ninth argument) of the
	/// PALETTE_CURRENT_PALETTE_NAME entry.
	/// </summary>
	private const string DEFAULT_PALETTE_NAME					= "Pattern";
	/// <summary>
	/// A const can have an enum type because enum members are compile-time constants.
	/// </summary>
	private const ePaletteDisplayOrder 
		DEFAULT_PALETTE_DISPLAY_ORDER							= ePaletteDisplayOrder.ORIGINAL_DISPLAY_ORDER;
	/// <summary>
	/// These three booleans have the same values as the fifth argument of their table entries:
	/// false for remove-unused-colours, and true for hide-when-finished and auto-advance.
	/// </summary>
	private const bool DEFAULT_PALETTE_REMOVE_UNUSED_COLORS		= false;
	private const bool DEFAULT_PALETTE_HIDE_WHEN_FINISHED		= true;
	private const bool DEFAULT_PALETTE_AUTO_ADVANCE				= true;
	
	// COLOR SETTINGS ID.
    private const int COLORS_COLORWHEEL                          = 19;
    /// <summary>
    /// Colour entries 19 to 26 are reached only through accessors declared without an access
    /// modifier, which makes them private to Settings. Other classes change this section only
    /// through the whole-table operations: reset, backup, restore and file load.
    /// </summary>
    private const int COLORS_STEPS                               = 20;
    /// <summary>
    /// Colors Steps takes COLORS_DEFAULT_NUM_COLOR_STEPS, 12, as its int default. The private
    /// setter stores any int given.
    /// </summary>
    private const int COLORS_REVERSE                             = 21;
    /// <summary>
    /// Reverse is a BOOL passing false as its fifth argument. Offset beside it is an INT with
    /// default 0.
    /// </summary>
    private const int COLORS_OFFSET                              = 22;
    /// <summary>
    /// Number of image colours takes NUMBERS_SMALL_NUMBER_SETTING, 20, as its default. That
    /// constant therefore serves both the numbers and the colours sections, and changing it moves
    /// this default as well.
    /// </summary>
    private const int COLORS_NUMIMAGECOLORS                      = 23;
    /// <summary>
    /// Fill is an INT with a literal default of 5 in its table row. The private accessors cast it
    /// to and from ePaletteColorFill.
    /// </summary>
    private const int COLORS_FILL                                = 24;
    /// <summary>
    /// Show numbers and scale colours both pass true as the fifth table argument. They are the only
    /// colour entries that do so.
    /// </summary>
    private const int COLORS_SHOW_NUMBERS                        = 25;
    private const int COLORS_SCALE_COLORS                        = 26;

	// COLOR SETTING DEFAULTS.
    private const int COLORS_DEFAULT_NUM_COLOR_STEPS            = 12;		// Number of default color steps.

    // PATTERN SETTINGS ID. 
    private const int PATTERN_CURRENT_PATTERN_CODE               = 27;
    /// <summary>
    /// Pattern sorting and set sorting are stored as INT. Their accessors cast them to and from
    /// ePatternSorting and ePatternSetSorting.
    /// </summary>
    private const int PATTERN_SORTING                            = 28;
    /// <summary>
    /// Set sorting is the last pattern entry, 29. The background IDs continue at 30, although they
    /// are declared further down.
    /// </summary>
    private const int PATTERN_SET_SORTING                        = 29;
	
	// PATTERN SETTING DEFAULTS
	private static string PATTERN_DEFAULT_PATTERN_CODE          = "SPMM001";

	/// <summary>
	/// These two enum defaults are public, unlike most defaults in this class, so other classes can
	/// refer to them without an instance.
	/// </summary>
	public const ePatternSorting 
		DEFAULT_PATTERN_SORTING						            = ePatternSorting.PATTERN_SET_SORTING;
	public const ePatternSetSorting 
		DEFAULT_PATTERN_SET_SORTING				                = ePatternSetSorting.TITLE_SORTING;
	
	// NUMBERS SETTING NUMERICAL INDEXES.
	public static sNumberSystem[] m_NumberSystems = {
		new sNumberSystem() { nSystem = 0, numberSystemName = "Arabic", numberSystemFileName = "numberSystemDistance0", numberSystemThumbnailFileName = "numberSystemThumbnail0", paletteWidth = 8},
		new sNumberSystem() { nSystem = 1, numberSystemName = "Roman", numberSystemFileName = "numberSystemDistance1", numberSystemThumbnailFileName = "numberSystemThumbnail1", paletteWidth = 5},
		new sNumberSystem() { nSystem = 2, numberSystemName = "Hebrew", numberSystemFileName = "numberSystemDistance2", numberSystemThumbnailFileName = "numberSystemThumbnail2", paletteWidth = 5},
		new sNumberSystem() { nSystem = 3, numberSystemName = "Chinese", numberSystemFileName = "numberSystemDistance3", numberSystemThumbnailFileName = "numberSystemThumbnail3", paletteWidth = 5},
		new sNumberSystem() { nSystem = 4, numberSystemName = "Greek", numberSystemFileName = "numberSystemDistance4", numberSystemThumbnailFileName = "numberSystemThumbnail4", paletteWidth = 5},
		new sNumberSystem() { nSystem = 5, numberSystemName = "Thai", numberSystemFileName = "numberSystemDistance5", numberSystemThumbnailFileName = "numberSystemThumbnail5", paletteWidth = 5},
		new sNumberSystem() { nSystem = 6, numberSystemName = "Indian", numberSystemFileName = "numberSystemDistance6", numberSystemThumbnailFileName = "numberSystemThumbnail6", paletteWidth = 5},
		new sNumberSystem() { nSystem = 7, numberSystemName = "Korean", numberSystemFileName = "numberSystemDistance7", numberSystemThumbnailFileName = "numberSystemThumbnail7", paletteWidth = 5},
 		new sNumberSystem() { nSystem = 8, numberSystemName = "Braille", numberSystemFileName = "numberSystemDistance8", numberSystemThumbnailFileName = "numberSystemThumbnail8", paletteWidth = 5}
	};
	
	// NUMBERS SETTING DESCRIPTIONS.
    public const int NUMBERS_SMALL_NUMBER_SETTING               = 20;
    /// <summary>
    /// The three number-size steps are 20, 50 and 80. NUMBERS_DEFAULT_SIZE, 50, equals the medium
    /// step. The small step also seeds the Colors Number Image Colors entry.
    /// </summary>
    public const int NUMBERS_MEDIUM_NUMBER_SETTING              = 50;
    public const int NUMBERS_LARGE_NUMBER_SETTING               = 80;

    // NUMBERS SETTINGS ID.
    private const int NUMBERS_PALETTE_SYSTEM                     = 42;
    /// <summary>
    /// Both numbering-system IDs store a plain index into m_NumberSystems.
    /// GetNumbersPaletteSystemStruct and GetNumbersPatternSystemStruct use the stored int directly
    /// as the array index. The array has nine rows, so only 0 to 8 work. Any other stored value,
    /// whether set or loaded, makes those getters throw IndexOutOfRangeException. For example, a
    /// stored 3 returns the row named Chinese, with paletteWidth 5.
    /// </summary>
    private const int NUMBERS_PATTERN_SYSTEM                     = 43;
    /// <summary>
    /// The pattern system defaults to 0, like the palette system. Index 0 selects the Arabic row,
    /// the only m_NumberSystems row whose paletteWidth is 8 rather than 5.
    /// </summary>
    private const int NUMBERS_SYNC_PALETTEPATTERN                = 44;
    /// <summary>
    /// Sync is only a stored BOOL. Setting it does not copy one system index onto the other
    /// anywhere in Settings.
    /// </summary>
    private const int NUMBERS_SIZE                               = 45;
    /// <summary>
    /// Size and transparency take NUMBERS_DEFAULT_SIZE and NUMBERS_DEFAULT_TRANSPARENCY, 50 and
    /// 100, as their int defaults.
    /// </summary>
    private const int NUMBERS_COLOR                              = 46;
    /// <summary>
    /// Transparency is stored as a plain INT. Its setter does not check the argument against the
    /// 100 default or any other range.
    /// </summary>
    private const int NUMBERS_TRANSPARENCY                       = 47;
    /// <summary>
    /// Hide after filling passes true as its fifth table argument, the same value as
    /// NUMBERS_DEFAULT_HIDE_AFTER_FILLING.
    /// </summary>
    private const int NUMBERS_HIDE_AFTER_FILLING                 = 48;

	// NUMBERS SETTING DEFAULTS.
	public const uint NUMBERS_DEFAULT_PATTERN_FONTCOLOR         = 4278190080;
	/// <summary>
	/// The numbers size default, 50, matches NUMBERS_MEDIUM_NUMBER_SETTING, so a fresh table starts
	/// on the medium step.
	/// </summary>
	public const int NUMBERS_DEFAULT_SIZE                       = 50;
	public const int NUMBERS_DEFAULT_TRANSPARENCY               = 100;
	public const bool NUMBERS_DEFAULT_HIDE_AFTER_FILLING        = true;

    // BACKGROUND SETTINGS ID.
    private const int BACKGROUND_COLOR                           = 30;
    /// <summary>
    /// Background colour is a UINT entry, with its default in the seventh (uint) constructor
    /// argument. It is saved as decimal text and loaded with UInt32.Parse, which accepts plain
    /// digits but not a 0x prefix.
    /// </summary>
    private const int BACKGROUND_MARGIN                          = 31;
	
	// BACKGROUND SETTING DEFAULTS.
    public const uint BACKGROUND_DEFAULT_BACKGROUND_COLOR       = 0xFF000000;
    /// <summary>
    /// The background margin, 50, is an int default. The setter stores any int, including
    /// negatives, unchanged.
    /// </summary>
    public const int BACKGROUND_DEFAULT_BACKGROUND_MARGIN       = 50;

    // FRAME SETTINGS ID.
    private const int FRAME_SIZE                                 = 32;
    /// <summary>
    /// Frame material is an int index. Each m_FrameMaterials row has an nFrameMaterial equal to its
    /// array position, 0 to 3, and the default is row 0.
    /// </summary>
    private const int FRAME_MATERIAL                             = 33;
	
	// FRAME SETTING UPPER AND LOWER LIMITS.
	private const int FRAME_MIN_FRAME_SIZE                      = 0;
	private const int FRAME_MAX_FRAME_SIZE                      = 100;
	
	// FRAME SETTING DEFAULTS.
	private const int FRAME_DEFAULT_FRAME_SIZE                  = 50;
	private const int FRAME_DEFAULT_FRAME_MATERIAL              = 0;

	// LINES SETTINGS ID.
    private const int LINES_SIZE                                 = 34;
    /// <summary>
    /// Lines colour is declared UINT, so it is saved with GetuValue and loaded with UInt32.Parse.
    /// The other line entries are INT, except the hide-after-filling BOOL.
    /// </summary>
    private const int LINES_COLOR                                = 35;
    private const int LINES_TRANSPARENCY                         = 36;
    /// <summary>
    /// Style and material are int indices. m_LinesStyles rows use nLinesStyle 0 to 2, and
    /// m_LinesMaterials rows use nLinesMaterial 0 to 4, each equal to the row's position. Both
    /// defaults are 0.
    /// </summary>
    private const int LINES_STYLE                                = 37;
    private const int LINES_MATERIAL                             = 38;
    /// <summary>
    /// Edge fade and scroll speed both default to 50 through LINES_DEFAULT_EDGE_FADE and
    /// LINES_DEFAULT_SCROLL_SPEED. Their setters store any int.
    /// </summary>
    private const int LINES_EDGE_FADE                            = 39;
    private const int LINES_SCROLL_SPEED                         = 40;
    /// <summary>
    /// Hide after filling passes true as its fifth table argument, like the matching numbers entry.
    /// </summary>
    private const int LINES_HIDE_AFTER_FILLING                   = 41;
	
	// LINES SETTING DEFAULTS.
	private const int LINES_DEFAULT_SIZE                        = 8;
    public const int LINES_SMALL_SIZE_SETTING                   = 4;
    public const int LINES_MEDIUM_SIZE_SETTING                  = 8;
    public const int LINES_LARGE_SIZE_SETTING                   = 12;
	/// <summary>
	/// These private line defaults are passed straight into the int position of the matching table
	/// rows. Editing a value here changes the starting value of that line setting.
	/// </summary>
	private const int LINES_DEFAULT_TRANSPARENCY                = 100;
	private const int LINES_DEFAULT_STYLE                       = 0;
	private const int LINES_DEFAULT_COLOR                       = 0;
	private const int LINES_DEFAULT_MATERIAL                    = 0;
	private const int LINES_DEFAULT_EDGE_FADE                   = 50;
	private const int LINES_DEFAULT_SCROLL_SPEED                = 50;	
	/// <summary>
	/// The boolean hide-after-filling default, true, matches the true fifth argument of the Lines
	/// Hide After Filling row.
	/// </summary>
	private const bool LINES_DEFAULT_HIDE_AFTER_FILLING         = true;

	/// <summary>
	/// Public static lookup of frame materials. Each row names its bump, colour and thumbnail
	/// resources by file name. nFrameMaterial equals the row's array index, so a new material must
	/// be appended with the next number to keep the two in step. Because the array is public and
	/// static, all Settings instances share its rows, and any class can replace them.
	/// </summary>
	public static sFrameMaterial[] m_FrameMaterials = {
		new sFrameMaterial() {nFrameMaterial = 0, materialName = "Wood 1", materialBumpFileName = "frame_bump0", materialColorFileName = "frame_color0", materialThumbnailFileName = "frame_thumb0"},
		new sFrameMaterial() {nFrameMaterial = 1, materialName = "Gilded", materialBumpFileName = "frame_bump1", materialColorFileName = "frame_color1", materialThumbnailFileName = "frame_thumb1"},
		new sFrameMaterial() {nFrameMaterial = 2, materialName = "Wood 2", materialBumpFileName = "frame_bump2", materialColorFileName = "frame_color2", materialThumbnailFileName = "frame_thumb2"},
		new sFrameMaterial() {nFrameMaterial = 3, materialName = "Wood 3", materialBumpFileName = "frame_bump3", materialColorFileName = "frame_color3", materialThumbnailFileName = "frame_thumb3"},
	};
		
	/// <summary>
	/// Five line materials, numbered 0 to 4 by position. Each has a single alpha texture name,
	/// whereas frame materials have separate bump and colour names.
	/// </summary>
	public static sLinesMaterial[] m_LinesMaterials = {
		new sLinesMaterial() {nLinesMaterial = 0, materialName = "Flat", materialFileName = "lines_alpha0", materialThumbnailFileName = "lines_thumb0"},
		new sLinesMaterial() {nLinesMaterial = 1, materialName = "Chalk", materialFileName = "lines_alpha1", materialThumbnailFileName = "lines_thumb1"},
		new sLinesMaterial() {nLinesMaterial = 2, materialName = "Glitter", materialFileName = "lines_alpha2", materialThumbnailFileName = "lines_thumb2"},
		new sLinesMaterial() {nLinesMaterial = 3, materialName = "Paint", materialFileName = "lines_alpha3", materialThumbnailFileName = "lines_thumb3"},
		new sLinesMaterial() {nLinesMaterial = 4, materialName = "Spray Paint", materialFileName = "lines_alpha4", materialThumbnailFileName = "lines_thumb4"},
	};
		
	/// <summary>
	/// Three line styles, numbered 0 to 2 by position. Each carries only a display name and a
	/// thumbnail file name, with no texture file of its own.
	/// </summary>
	public static sLinesStyle[] m_LinesStyles = {
		new sLinesStyle() {nLinesStyle = 0, styleName = "Solid", styleThumbnailFileName = "lines_style_thumb0"},
		new sLinesStyle() {nLinesStyle = 1, styleName = "Dashed", styleThumbnailFileName = "lines_style_thumb1"},
		new sLinesStyle() {nLinesStyle = 2, styleName = "Dotted", styleThumbnailFileName = "lines_style_thumb2"},
	};
	
	// MAT SETTINGS ID.
    private const int MAT_SIZE                                   = 49;
    /// <summary>
    /// Mat IDs 49 to 54 follow the numbers section in the table, even though their constants are
    /// declared after the line lookups. The numeric value, not the declaration order, fixes each
    /// table position.
    /// </summary>
    private const int MAT_MATERIAL                               = 50;
    private const int MAT_MAGNITUDE                              = 51;
    /// <summary>
    /// Mat colour is the section's only UINT. Its default goes in the uint argument, and it is
    /// saved and loaded as decimal text.
    /// </summary>
    private const int MAT_COLOR                                  = 52;
    private const int MAT_TRANSPARENCY                           = 53;
    /// <summary>
    /// Mat scale defaults to MAT_DEFAULT_MAT_SCALE, 50. The canvas scale default has the same
    /// value.
    /// </summary>
    private const int MAT_SCALE                                  = 54;
	
	// MAT SETTING UPPER AND LOWER LIMITS.
	private const int MAT_MIN_MAT_SIZE                          = 0;
	private const int MAT_MAX_MAT_SIZE                          = 100;	
	private const int MAT_MIN_MAT_TRANSPARENCY                  = 0;
	private const int MAT_MAX_MAT_TRANSPARENCY                  = 20;	
	private const int MAT_MIN_MAT_MAGNITUDE                     = 0;
	private const int MAT_MAX_MAT_MAGNITUDE                     = 20;	

	// MAT SETTING DEFAULTS.
	private const int MAT_DEFAULT_MAT_HSIZE                     = 20;
	private const int MAT_DEFAULT_MAT_VSIZE                     = 20;
	/// <summary>
	/// The mat transparency default, 20, sits at the upper bound MAT_MAX_MAT_TRANSPARENCY.
	/// </summary>
	private const int MAT_DEFAULT_MAT_TRANSPARENCY              = 20;
	private const int MAT_DEFAULT_MAT_MATERIAL                  = 0;
	private const int MAT_DEFAULT_MAT_MAGNITUDE                 = 100;
	private const int MAT_DEFAULT_MAT_SCALE                     = 50;
	/// <summary>
	/// In the settings file this default is written as the decimal text 4278255360, the value of
	/// 0xFF00FF00.
	/// </summary>
	private const uint MAT_DEFAULT_MAT_COLOR                    = 0xFF00FF00;
	
	/// <summary>
	/// Seven mat materials, each naming one bump texture and a thumbnail. nMatMaterial matches the
	/// row index, 0 to 6, and MAT_DEFAULT_MAT_MATERIAL, 0, selects the first row, Flat.
	/// </summary>
	public static sMatMaterial[] m_MatMaterials = { 
		new sMatMaterial() {nMatMaterial = 0, materialName = "Flat", materialFileName = "mat_bump0", materialThumbnailFileName = "mat_thumb0"},
		new sMatMaterial() {nMatMaterial = 1, materialName = "Cloth", materialFileName = "mat_bump1", materialThumbnailFileName = "mat_thumb1"},
		new sMatMaterial() {nMatMaterial = 2, materialName = "Leather", materialFileName = "mat_bump2", materialThumbnailFileName = "mat_thumb2"},
		new sMatMaterial() {nMatMaterial = 3, materialName = "Mat Board", materialFileName = "mat_bump3", materialThumbnailFileName = "mat_thumb3"},
		new sMatMaterial() {nMatMaterial = 4, materialName = "Suede", materialFileName = "mat_bump4", materialThumbnailFileName = "mat_thumb4"},
		new sMatMaterial() {nMatMaterial = 5, materialName = "Linen", materialFileName = "mat_bump5", materialThumbnailFileName = "mat_thumb5"},
		new sMatMaterial() {nMatMaterial = 6, materialName = "Silk", materialFileName = "mat_bump6", materialThumbnailFileName = "mat_thumb6"},
	};
	
	// CANVAS SETTINGS ID.
    private const int CANVAS_MATERIAL                            = 55;
    /// <summary>
    /// Canvas IDs 55 to 59 are all INT except CANVAS_COLOR, which is UINT with its default in the
    /// uint argument.
    /// </summary>
    private const int CANVAS_COLOR                               = 56;
    private const int CANVAS_MAGNITUDE                           = 57;
    /// <summary>
    /// Image blend and scale come after magnitude in the table. Their setters and getters appear in
    /// scale-then-blend order, but the IDs fix the positions.
    /// </summary>
    private const int CANVAS_IMAGEBLEND                          = 58;
    private const int CANVAS_SCALE                               = 59;
	
	// CANVAS SETTING UPPER AND LOWER LIMITS.
	private const int CANVAS_MIN_CANVAS_MAGNITUDE               = 0;
	private const int CANVAS_MAX_CANVAS_MAGNITUDE               = 20;	

	// CANVAS SETTING DEFAULTS.
	private const int CANVAS_DEFAULT_CANVAS_TEXTURE             = 0;
	/// <summary>
	/// 0xFFFFFFFF is UInt32.MaxValue, written to the file as 4294967295.
	/// </summary>
	private const uint CANVAS_DEFAULT_CANVAS_COLOR              = 0xFFFFFFFF;
	private const int CANVAS_DEFAULT_CANVAS_MAGNITUDE           = 10;
	/// <summary>
	/// The image blend default is 0. Scale defaults to 50, the same as the mat scale.
	/// </summary>
	private const int CANVAS_DEFAULT_CANVAS_IMAGEBLEND          = 0;
	private const int CANVAS_DEFAULT_CANVAS_SCALE               = 50;

	/// <summary>
	/// Canvas materials mirror m_MatMaterials row for row, with the same seven names in the same
	/// order. They use canvas_ resource names, and their index field is named nTexture.
	/// CANVAS_DEFAULT_CANVAS_TEXTURE, 0, selects Flat.
	/// </summary>
	public static sCanvasMaterial[] m_CanvasMaterials = {
		new sCanvasMaterial() {nTexture = 0, materialName = "Flat", materialFileName = "canvas_bump0", materialThumbnailFileName = "canvas_thumb0"},
		new sCanvasMaterial() {nTexture = 1, materialName = "Cloth", materialFileName = "canvas_bump1", materialThumbnailFileName = "canvas_thumb1"},
		new sCanvasMaterial() {nTexture = 2, materialName = "Leather", materialFileName = "canvas_bump2", materialThumbnailFileName = "canvas_thumb2"},
		new sCanvasMaterial() {nTexture = 3, materialName = "Mat Board", materialFileName = "canvas_bump3", materialThumbnailFileName = "canvas_thumb3"},
		new sCanvasMaterial() {nTexture = 4, materialName = "Suede", materialFileName = "canvas_bump4", materialThumbnailFileName = "canvas_thumb4"},
		new sCanvasMaterial() {nTexture = 5, materialName = "Linen", materialFileName = "canvas_bump5", materialThumbnailFileName = "canvas_thumb5"},
		new sCanvasMaterial() {nTexture = 6, materialName = "Silk", materialFileName = "canvas_bump6", materialThumbnailFileName = "canvas_thumb6"},
	};

	// PREFERENCES SETTINGS ID.
    private const int PREFERENCES_FILL_SHAPE                     = 60;
    /// <summary>
    /// Preference IDs 60 to 76 form the largest section. All seventeen rows are tagged
    /// PREFERENCES_SETTINGS_SECTION, so ResetSettings with that section calls SetDefaultValue on
    /// each of them and no others.
    /// </summary>
    private const int PREFERENCES_FILL_SPEED                     = 61;
    /// <summary>
    /// The music and sound-effect switches are BOOLs that pass true as the fifth table argument.
    /// Their volumes are separate INT entries with default 50.
    /// </summary>
    private const int PREFERENCES_BACKGROUND_MUSIC               = 62;
    private const int PREFERENCES_BACKGROUND_MUSIC_VOLUME        = 63;
    private const int PREFERENCES_SOUND_FX                       = 64;
    private const int PREFERENCES_SOUND_FX_VOLUME                = 65;
    /// <summary>
    /// Hint style is stored as a plain int. Its setter and getter take and return int, not
    /// ePreferencesHintStyle.
    /// </summary>
    private const int PREFERENCES_HINT_STYLE                     = 66;
    /// <summary>
    /// The hint pick tolerance switch is a BOOL, and its distance at 68 is an INT defaulting to 10.
    /// The two are saved and reset as independent entries.
    /// </summary>
    private const int PREFERENCES_HINT_PICK_TOLERANCE            = 67;
    private const int PREFERENCES_HINT_PICK_TOLERANCE_DISTANCE   = 68;
    /// <summary>
    /// This entry is INT although its accessors use bool. The setter stores 1 for true and 0 for
    /// false, and the getter returns true for any nonzero value. A file value of 2 therefore reads
    /// back as true.
    /// </summary>
    private const int PREFERENCES_FILL_ALL_NUMBERED_PIECES       = 69;
    /// <summary>
    /// Picking tolerance defaults to 50 and is unrelated to the hint tolerance distance at 68. Each
    /// has its own row.
    /// </summary>
    private const int PREFERENCES_PICKING_TOLERANCE              = 70;
    /// <summary>
    /// Light path and light speed are INT entries with defaults 0 and 50.
    /// </summary>
    private const int PREFERENCES_LIGHT_PATH                     = 71;
    private const int PREFERENCES_LIGHT_SPEED                    = 72;
    /// <summary>
    /// Show mistakes and enable finish are BOOLs that pass true as their fifth table argument.
    /// </summary>
    private const int PREFERENCES_SHOW_MISTAKES                  = 73;
    private const int PREFERENCES_ENABLE_FINISH                  = 74;
    /// <summary>
    /// Finish option is stored as a plain int with table default 0, and its accessors do not cast
    /// it to ePreferencesFinishOption.
    /// </summary>
    private const int PREFERENCES_FINISH_OPTION                  = 75;
    /// <summary>
    /// Control panel location takes PREFERENCES_DEFAULT_CONTROL_PANEL_LOCATION, 2, as its int
    /// default.
    /// </summary>
    private const int PREFERENCES_CONTROL_PANEL_LOCATION         = 76;
	
	// PREFERENCES SETTING DEFAULTS.
	private const int PREFERENCES_DEFAULT_FILL_SHAPE            = 0;
    private const int PREFERENCES_DEFAULT_FILL_SPEED            = 50; 
    /// <summary>
    /// The true defaults for music and sound effects match the true fifth argument of their table
    /// rows.
    /// </summary>
    private const bool PREFERENCES_DEFAULT_BACKGROUND_MUSIC     = true;
    private const int PREFERENCES_DEFAULT_BACKGROUND_MUSIC_VOLUME = 50;
    private const bool PREFERENCES_DEFAULT_SOUND_FX             = true;
    private const int PREFERENCES_DEFAULT_SOUND_FX_VOLUME       = 50;
    private const ePreferencesHintStyle 
		PREFERENCES_DEFAULT_HINT_STYLE                          = ePreferencesHintStyle.NUMBERS_BLINK_HINT_STYLE;
    private const bool PREFERENCES_DEFAULT_HINT_NUMBERS_ISOLATE = true;
    private const bool PREFERENCES_DEFAULT_HINT_LINES_BLINK     = false;
    private const bool PREFERENCES_DEFAULT_HINT_LINES_ISOLATE   = true;
    private const bool PREFERENCES_DEFAULT_HINT_PICKING_TOLERANCE = true;
    /// <summary>
    /// The hint pick tolerance distance, 10, seeds entry 68.
    /// </summary>
    private const int PREFERENCES_DEFAULT_HINT_PICKING_TOLERANCE_DISTANCE = 10; 
    private const int PREFERENCES_DEFAULT_PICKING_TOLERANCE     = 50;
    private const int PREFERENCES_DEFAULT_LIGHT_PATH            = 0;
    private const int PREFERENCES_DEFAULT_LIGHT_SPEED           = 50;
    /// <summary>
    /// The control panel location default, 2, is the only nonzero location-style default in this
    /// section.
    /// </summary>
    private const int PREFERENCES_DEFAULT_CONTROL_PANEL_LOCATION = 2;
    private const ePreferencesFinishOption 
		PREFERENCES_DEFAULT_FINISH_OPTION                       = ePreferencesFinishOption.IMMEDIATE_FINISH_OPTION;
	
	// MATERIALS SETTINGS ID.
    private const int MATERIALS_CURRENT_MATERIAL_SLOT            = 77;
    /// <summary>
    /// Materials IDs 77 to 82 and fill IDs 83 and 84 are the only rows that pass false for both
    /// trailing constructor flags. Every earlier row passes true for the first of those two flags.
    /// </summary>
    private const int MATERIALS_CATEGORY                         = 78;
    private const int MATERIALS_PREVIEW_COLOR                    = 79;
    private const int MATERIALS_APPLY_TO_ALL                     = 80;
    /// <summary>
    /// Highlight is a BOOL. Its colour at 82 is a UINT whose accessors take and return int.
    /// </summary>
    private const int MATERIALS_HIGHLIGHT                        = 81;
    /// <summary>
    /// The highlight colour round-trips through int casts in the unchecked default context. The
    /// stored uint 0xFFFFFF00 (4294967040) is returned by GetMaterialsHighlightColor as -256.
    /// Passing -256 to the setter stores 4294967040 again.
    /// </summary>
    private const int MATERIALS_HIGHLIGHT_COLOR                  = 82;
	
	// MATERIALS SETTING DEFAULTS.
    private const int MATERIALS_DEFAULT_MATERIAL_SLOT           = 0;
    private const int MATERIALS_DEFAULT_CATEGORY                = 0;
	/// <summary>
	/// The preview colour default is written in decimal as 4294901760.
	/// </summary>
	private const uint MATERIALS_DEFAULT_PREVIEW_COLOR          = 0xFFFF0000;   // ARGB, opaque.
	private const bool MATERIALS_DEFAULT_APPLY_TO_ALL           = false;
	/// <summary>
	/// This value is returned through the int-typed getter as -256.
	/// </summary>
	private const uint MATERIALS_DEFAULT_HIGHLIGHT_COLOR        = 0xFFFFFF00;
	private const int NUM_PATTERN_MATERIALS                     = 48;
	
	// FILL SETTINGS ID.
    private const int FILL_APPLICATION                           = 83;
	/// <summary>
	/// Fill entries are reached only through private accessors. Outside Settings they change only
	/// through the whole-table operations.
	/// </summary>
	private const int FILL_CHANGE                                = 84;
	
	// FILL SETTING DEFAULT.
	private const eFillApplication FILL_DEFAULT_FILL_APPLICATION = eFillApplication.PIECE_FILL_APPLICATION;
	private const eFillChange FILL_DEFAULT_FILL_CHANGE           = eFillChange.COLOR_AND_MATERIAL_FILL_CHANGE;
	
	//===============================================================	
	// Setting data.
	private static JalvirioSetting[] m_InitialSettings = 
	{
		// PROGRAM SETTINGS ID [0-11].
		new JalvirioSetting(eSettingID.PROGRAM_VERSION, "Version", eSettingType.STRING, eSettingSection.PROGRAM_SETTINGS_SECTION, false, 0, 0, 0, Game.VERSION_STRING, true, true),
		new JalvirioSetting(eSettingID.PROGRAM_INSTALL_PATH, "Install Path", eSettingType.STRING, eSettingSection.PROGRAM_SETTINGS_SECTION, false, 0, 0, 0, String.Empty, true, false),
		new JalvirioSetting(eSettingID.PROGRAM_GAME_MODE, "Game Mode", eSettingType.INT, eSettingSection.PROGRAM_SETTINGS_SECTION, false, 0, 0, 0, String.Empty, true, true),
		new JalvirioSetting(eSettingID.PROGRAM_PICK_MODE, "Pick Mode", eSettingType.INT, eSettingSection.PROGRAM_SETTINGS_SECTION, false, 0, 0, 0, String.Empty, true, false),
		new JalvirioSetting(eSettingID.PROGRAM_COLOR_SCHEME, "Color Scheme", eSettingType.INT, eSettingSection.PROGRAM_SETTINGS_SECTION, false, 0, 0, 0, String.Empty, true,true),
		new JalvirioSetting(eSettingID.PROGRAM_ZOOM_FACTOR, "Zoom Factor", eSettingType.FLOAT, eSettingSection.PROGRAM_SETTINGS_SECTION, false, 0, 0, DEFAULT_PROGRAM_ZOOM_FACTOR, String.Empty, true, false),
		new JalvirioSetting(eSettingID.PROGRAM_MAXZOOM, "Max Zoom", eSettingType.FLOAT, eSettingSection.PROGRAM_SETTINGS_SECTION, false, 0, 0, DEFAULT_PROGRAM_MAX_ZOOM, String.Empty, true, false),
		new JalvirioSetting(eSettingID.PROGRAM_MINZOOM, "Min Zoom", eSettingType.FLOAT, eSettingSection.PROGRAM_SETTINGS_SECTION, false, 0, 0, DEFAULT_PROGRAM_MIN_ZOOM, String.Empty, true, false),
		new JalvirioSetting(eSettingID.PROGRAM_USERSEED, "User Seed", eSettingType.STRING, eSettingSection.PROGRAM_SETTINGS_SECTION, false, 0, 0, 0, String.Empty, true, false),
		new JalvirioSetting(eSettingID.PROGRAM_FULLSCREEN, "Full Screen", eSettingType.BOOL, eSettingSection.PROGRAM_SETTINGS_SECTION, false, 0, 0, 0, String.Empty, true, true),
		new JalvirioSetting(eSettingID.PROGRAM_LANGUAGE, "Language", eSettingType.INT, eSettingSection.PROGRAM_SETTINGS_SECTION, false, (int)LanguageController.getSysLanguage(), 0, 0, String.Empty, true, true),
		new JalvirioSetting(eSettingID.PROGRAM_FIRST_INSTALL_DATE, "First Install Date", eSettingType.INT, eSettingSection.PROGRAM_SETTINGS_SECTION, false, 0, 0, 0, String.Empty, true, true),

		// PALETTE SETTINGS ID [12-18].
    	new JalvirioSetting(eSettingID.PALETTE_CURRENT_PALETTE_NAME, "Palette Current Palette Name", eSettingType.STRING, eSettingSection.PALETTE_SETTINGS_SECTION, false, 0, 0, 0, DEFAULT_PALETTE_NAME, true, false),
		new JalvirioSetting(eSettingID.PALETTE_DISPLAY_ORDER, "Palette Display Order", eSettingType.INT, eSettingSection.PALETTE_SETTINGS_SECTION, false, 0, 0, 0, String.Empty, true, false),
		new JalvirioSetting(eSettingID.PALETTE_DISPLAY_ORDER_REVERSE, "Palette Display Order Reverse", eSettingType.BOOL, eSettingSection.PALETTE_SETTINGS_SECTION, false, 0, 0, 0, String.Empty, true, false),
		new JalvirioSetting(eSettingID.PALETTE_REMOVE_UNUSED_COLORS, "Palette Remove Unused Colors", eSettingType.BOOL, eSettingSection.PALETTE_SETTINGS_SECTION, false, 0, 0, 0, String.Empty, true, false),		
		new JalvirioSetting(eSettingID.PALETTE_HIDE_COLOR_WHEN_FINISHED, "Palette Hide Color When Finished", eSettingType.BOOL, eSettingSection.PALETTE_SETTINGS_SECTION, true, 0, 0, 0, String.Empty, true, true),
		new JalvirioSetting(eSettingID.PALETTE_SHOW_COLOR_NAMES, "Palette Show Color Names", eSettingType.BOOL, eSettingSection.PALETTE_SETTINGS_SECTION, false, 0, 0, 0, String.Empty, true, true),
		new JalvirioSetting(eSettingID.PALETTE_AUTOADVANCE, "Palette Auto Advance", eSettingType.BOOL, eSettingSection.PALETTE_SETTINGS_SECTION, true, 0, 0, 0, String.Empty, true, true),

		// COLORS SETTINGS ID [19-26].
   		new JalvirioSetting(eSettingID.COLORS_COLORWHEEL, "Colors Color Wheel", eSettingType.INT, eSettingSection.COLORS_SETTINGS_SECTION, false, 0, 0, 0, String.Empty, true, true),
		new JalvirioSetting(eSettingID.COLORS_STEPS, "Colors Steps", eSettingType.INT, eSettingSection.COLORS_SETTINGS_SECTION, false, COLORS_DEFAULT_NUM_COLOR_STEPS, 0, 0, String.Empty, true, true),
		new JalvirioSetting(eSettingID.COLORS_REVERSE, "Colors Reverse", eSettingType.BOOL, eSettingSection.COLORS_SETTINGS_SECTION, false, 0, 0, 0, String.Empty, true, true),
    	new JalvirioSetting(eSettingID.COLORS_OFFSET, "Colors Offset", eSettingType.INT, eSettingSection.COLORS_SETTINGS_SECTION, false, 0, 0, 0, String.Empty, true, true),
		new JalvirioSetting(eSettingID.COLORS_NUMIMAGECOLORS, "Colors Number Image Colors", eSettingType.INT, eSettingSection.COLORS_SETTINGS_SECTION, false, NUMBERS_SMALL_NUMBER_SETTING, 0, 0, String.Empty, true, true),
		new JalvirioSetting(eSettingID.COLORS_FILL, "Colors Fill", eSettingType.INT, eSettingSection.COLORS_SETTINGS_SECTION, false, 5, 0, 0, String.Empty, true, true),
		new JalvirioSetting(eSettingID.COLORS_SHOW_NUMBERS, "Colors Show Numbers", eSettingType.BOOL, eSettingSection.COLORS_SETTINGS_SECTION, true, 0, 0, 0, String.Empty, true, true),
		new JalvirioSetting(eSettingID.COLORS_SCALE_COLORS, "Colors Scale Colors", eSettingType.BOOL, eSettingSection.COLORS_SETTINGS_SECTION, true, 0, 0, 0, String.Empty, true, true),

		// PATTERN SETTINGS ID [27-29].
      	new JalvirioSetting(eSettingID.PATTERN_CURRENT_PATTERN_CODE, "Current Pattern Code", eSettingType.STRING, eSettingSection.PATTERN_SETTINGS_SECTION, false, 0, 0, 0, PATTERN_DEFAULT_PATTERN_CODE, true, true),
		new JalvirioSetting(eSettingID.PATTERN_SORTING, "Pattern Sorting", eSettingType.INT, eSettingSection.PATTERN_SETTINGS_SECTION, false, 0, 0, 0, String.Empty, true, true),
		new JalvirioSetting(eSettingID.PATTERN_SET_SORTING, "Pattern Set Sorting", eSettingType.INT, eSettingSection.PATTERN_SETTINGS_SECTION, false, 0, 0, 0, String.Empty, true, true),

		// BACKGROUND SETTINGS ID [30,31].
    	new JalvirioSetting(eSettingID.BACKGROUND_COLOR, "Background Color", eSettingType.UINT, eSettingSection.BACKGROUND_SETTINGS_SECTION, false, 0, BACKGROUND_DEFAULT_BACKGROUND_COLOR, 0, String.Empty, true, true),
		new JalvirioSetting(eSettingID.BACKGROUND_MARGIN, "Background Margin", eSettingType.INT, eSettingSection.BACKGROUND_SETTINGS_SECTION, false, BACKGROUND_DEFAULT_BACKGROUND_MARGIN, 0, 0, String.Empty, true, true),

		// FRAME SETTINGS ID [32,33].
    	new JalvirioSetting(eSettingID.FRAME_SIZE, "Frame Size", eSettingType.INT, eSettingSection.FRAME_SETTINGS_SECTION, false, FRAME_DEFAULT_FRAME_SIZE, 0, 0, String.Empty, true, true),
		new JalvirioSetting(eSettingID.FRAME_MATERIAL, "Frame Material", eSettingType.INT, eSettingSection.FRAME_SETTINGS_SECTION, false, FRAME_DEFAULT_FRAME_MATERIAL, 0, 0, String.Empty, true, true),

		// LINES SETTINGS ID [34-41].
   		new JalvirioSetting(eSettingID.LINES_SIZE, "Lines Size", eSettingType.INT, eSettingSection.LINES_SETTINGS_SECTION, false, LINES_DEFAULT_SIZE, 0, 0, String.Empty, true, true),
		new JalvirioSetting(eSettingID.LINES_COLOR, "Lines Color", eSettingType.UINT, eSettingSection.LINES_SETTINGS_SECTION, false, LINES_DEFAULT_COLOR, 0, 0, String.Empty, true, true),
		new JalvirioSetting(eSettingID.LINES_TRANSPARENCY, "Lines Transparency", eSettingType.INT, eSettingSection.LINES_SETTINGS_SECTION, false, LINES_DEFAULT_TRANSPARENCY, 0, 0, String.Empty, true, true),
		new JalvirioSetting(eSettingID.LINES_STYLE, "Lines Style", eSettingType.INT, eSettingSection.LINES_SETTINGS_SECTION, false, LINES_DEFAULT_STYLE, 0, 0, String.Empty, true, true),
		new JalvirioSetting(eSettingID.LINES_MATERIAL, "Lines Material", eSettingType.INT, eSettingSection.LINES_SETTINGS_SECTION, false, LINES_DEFAULT_MATERIAL, 0, 0, String.Empty, true,true),
		new JalvirioSetting(eSettingID.LINES_EDGE_FADE, "Lines Edge Fade", eSettingType.INT, eSettingSection.LINES_SETTINGS_SECTION, false, LINES_DEFAULT_EDGE_FADE, 0, 0, String.Empty, true, true),
		new JalvirioSetting(eSettingID.LINES_SCROLL_SPEED, "Lines Scroll Speed", eSettingType.INT, eSettingSection.LINES_SETTINGS_SECTION, false, LINES_DEFAULT_SCROLL_SPEED, 0, 0, String.Empty, true, true),
		new JalvirioSetting(eSettingID.LINES_HIDE_AFTER_FILLING, "Lines Hide After Filling", eSettingType.BOOL, eSettingSection.LINES_SETTINGS_SECTION, true, 0, 0, 0, String.Empty, true, true),

		// NUMBERS SETTINGS ID [42-48].
		new JalvirioSetting(eSettingID.NUMBERS_PALETTE_SYSTEM, "Numbers Palette System", eSettingType.INT, eSettingSection.NUMBERS_SETTINGS_SECTION, false, 0, 0, 0, String.Empty, true, true),
		new JalvirioSetting(eSettingID.NUMBERS_PATTERN_SYSTEM, "Numbers Pattern System", eSettingType.INT, eSettingSection.NUMBERS_SETTINGS_SECTION, false, 0, 0, 0, String.Empty, true, true),
		new JalvirioSetting(eSettingID.NUMBERS_SYNC_PALETTEPATTERN, "Numbers Sync PalettePattern", eSettingType.BOOL, eSettingSection.NUMBERS_SETTINGS_SECTION, false, 0, 0, 0, String.Empty, true, true),
   		new JalvirioSetting(eSettingID.NUMBERS_SIZE, "Numbers Size", eSettingType.INT, eSettingSection.NUMBERS_SETTINGS_SECTION, false, NUMBERS_DEFAULT_SIZE, 0, 0, String.Empty, true, true),
		new JalvirioSetting(eSettingID.NUMBERS_COLOR, "Numbers Color", eSettingType.UINT, eSettingSection.NUMBERS_SETTINGS_SECTION, false, 0, NUMBERS_DEFAULT_PATTERN_FONTCOLOR, 0, String.Empty, true, true),
		new JalvirioSetting(eSettingID.NUMBERS_TRANSPARENCY, "Numbers Transparency", eSettingType.INT, eSettingSection.NUMBERS_SETTINGS_SECTION, false, NUMBERS_DEFAULT_TRANSPARENCY, 0, 0, String.Empty, true, true),
		new JalvirioSetting(eSettingID.NUMBERS_HIDE_AFTER_FILLING, "Numbers Hide After Filling", eSettingType.BOOL, eSettingSection.NUMBERS_SETTINGS_SECTION, true, 0, 0, 0, String.Empty, true, true),

		// MAT SETTINGS ID [49-54].
		new JalvirioSetting(eSettingID.MAT_SIZE, "Mat Size", eSettingType.INT, eSettingSection.MAT_SETTINGS_SECTION, false, MAT_DEFAULT_MAT_HSIZE, 0, 0, String.Empty, true, true),
		new JalvirioSetting(eSettingID.MAT_MATERIAL, "Mat Material", eSettingType.INT, eSettingSection.MAT_SETTINGS_SECTION, false, MAT_DEFAULT_MAT_MATERIAL, 0, 0, String.Empty, true, true),
   		new JalvirioSetting(eSettingID.MAT_MAGNITUDE, "Mat Magnitude", eSettingType.INT, eSettingSection.MAT_SETTINGS_SECTION, false, MAT_DEFAULT_MAT_MAGNITUDE, 0, 0, String.Empty, true, true),
		new JalvirioSetting(eSettingID.MAT_COLOR, "Mat Color", eSettingType.UINT, eSettingSection.MAT_SETTINGS_SECTION, false, 0, MAT_DEFAULT_MAT_COLOR, 0, String.Empty, true, true),
   		new JalvirioSetting(eSettingID.MAT_TRANSPARENCY, "Mat Transparency", eSettingType.INT, eSettingSection.MAT_SETTINGS_SECTION, false, MAT_DEFAULT_MAT_TRANSPARENCY, 0, 0, String.Empty, true, true),
		new JalvirioSetting(eSettingID.MAT_SCALE, "Mat Scale", eSettingType.INT, eSettingSection.MAT_SETTINGS_SECTION, false, MAT_DEFAULT_MAT_SCALE, 0, 0, String.Empty, true, true),

		// CANVAS SETTINGS ID [55-59].
		new JalvirioSetting(eSettingID.CANVAS_MATERIAL, "Canvas Material", eSettingType.INT, eSettingSection.CANVAS_SETTINGS_SECTION, false, CANVAS_DEFAULT_CANVAS_TEXTURE, 0, 0, String.Empty, true, true),
		new JalvirioSetting(eSettingID.CANVAS_COLOR, "Canvas Color", eSettingType.UINT, eSettingSection.CANVAS_SETTINGS_SECTION, false, 0, CANVAS_DEFAULT_CANVAS_COLOR, 0, String.Empty, true, true),
		new JalvirioSetting(eSettingID.CANVAS_MAGNITUDE, "Canvas Magnitude", eSettingType.INT, eSettingSection.CANVAS_SETTINGS_SECTION, false, CANVAS_DEFAULT_CANVAS_MAGNITUDE, 0, 0, String.Empty, true, true),
   		new JalvirioSetting(eSettingID.CANVAS_IMAGEBLEND, "Canvas Image Blend", eSettingType.INT, eSettingSection.CANVAS_SETTINGS_SECTION, false, CANVAS_DEFAULT_CANVAS_IMAGEBLEND, 0, 0, String.Empty, true, true),
		new JalvirioSetting(eSettingID.CANVAS_SCALE, "Canvas Scale", eSettingType.INT, eSettingSection.CANVAS_SETTINGS_SECTION, false, CANVAS_DEFAULT_CANVAS_SCALE, 0, 0, String.Empty, true, true),

		// PREFERENCES SETTINGS ID [60-76].
   		new JalvirioSetting(eSettingID.PREFERENCES_FILL_SHAPE, "Preferences Fill Shape", eSettingType.INT, eSettingSection.PREFERENCES_SETTINGS_SECTION, false, PREFERENCES_DEFAULT_FILL_SHAPE, 0, 0, String.Empty, true, true),
		new JalvirioSetting(eSettingID.PREFERENCES_FILL_SPEED, "Preferences Fill Speed", eSettingType.INT, eSettingSection.PREFERENCES_SETTINGS_SECTION, false, PREFERENCES_DEFAULT_FILL_SPEED, 0, 0, String.Empty, true, true),
		new JalvirioSetting(eSettingID.PREFERENCES_BACKGROUND_MUSIC, "Preferences Background Music", eSettingType.BOOL, eSettingSection.PREFERENCES_SETTINGS_SECTION, true, 0, 0, 0, String.Empty, true, true),		
		new JalvirioSetting(eSettingID.PREFERENCES_BACKGROUND_MUSIC_VOLUME, "Preferences Background Music Volume", eSettingType.INT, eSettingSection.PREFERENCES_SETTINGS_SECTION, false, PREFERENCES_DEFAULT_BACKGROUND_MUSIC_VOLUME, 0, 0, String.Empty, true, true),
		new JalvirioSetting(eSettingID.PREFERENCES_SOUND_FX, "Preferences Sound FX", eSettingType.BOOL, eSettingSection.PREFERENCES_SETTINGS_SECTION, true, 0, 0, 0, String.Empty, true, true),
		new JalvirioSetting(eSettingID.PREFERENCES_SOUND_FX_VOLUME, "Preferences Sound FX Volume", eSettingType.INT, eSettingSection.PREFERENCES_SETTINGS_SECTION, false, PREFERENCES_DEFAULT_SOUND_FX_VOLUME, 0, 0, String.Empty, true, true),
   		new JalvirioSetting(eSettingID.PREFERENCES_HINT_STYLE, "Preferences Hint Style", eSettingType.INT, eSettingSection.PREFERENCES_SETTINGS_SECTION, false, 0, 0, 0, String.Empty, true, true),
   		new JalvirioSetting(eSettingID.PREFERENCES_HINT_PICK_TOLERANCE, "Preferences Hint Pick Tolerance", eSettingType.BOOL, eSettingSection.PREFERENCES_SETTINGS_SECTION, true, 0, 0, 0, String.Empty, true, true),
   		new JalvirioSetting(eSettingID.PREFERENCES_HINT_PICK_TOLERANCE_DISTANCE, "Preferences Hint Pick Tolerance Distance", eSettingType.INT, eSettingSection.PREFERENCES_SETTINGS_SECTION, false, PREFERENCES_DEFAULT_HINT_PICKING_TOLERANCE_DISTANCE, 0, 0, String.Empty, true, true),
		new JalvirioSetting(eSettingID.PREFERENCES_FILL_ALL_NUMBERED_PIECES, "Preferences Fill All Numbered Pieces", eSettingType.INT, eSettingSection.PREFERENCES_SETTINGS_SECTION, false, 0, 0, 0, String.Empty, true, true),
		new JalvirioSetting(eSettingID.PREFERENCES_PICKING_TOLERANCE, "Preferences Picking Tolerance", eSettingType.INT, eSettingSection.PREFERENCES_SETTINGS_SECTION, false, PREFERENCES_DEFAULT_PICKING_TOLERANCE, 0, 0, String.Empty, true, true),
		new JalvirioSetting(eSettingID.PREFERENCES_LIGHT_PATH, "Preferences Light Path", eSettingType.INT, eSettingSection.PREFERENCES_SETTINGS_SECTION, false, PREFERENCES_DEFAULT_LIGHT_PATH, 0, 0, String.Empty, true, true),
   		new JalvirioSetting(eSettingID.PREFERENCES_LIGHT_SPEED, "Preferences Light Speed", eSettingType.INT, eSettingSection.PREFERENCES_SETTINGS_SECTION, false, PREFERENCES_DEFAULT_LIGHT_SPEED, 0, 0, String.Empty, true, true),
		new JalvirioSetting(eSettingID.PREFERENCES_SHOW_MISTAKES, "Preferences Show Mistakes", eSettingType.BOOL, eSettingSection.PREFERENCES_SETTINGS_SECTION, true, 0, 0, 0, String.Empty, true, true),
		new JalvirioSetting(eSettingID.PREFERENCES_ENABLE_FINISH, "Preferences Enable Finish", eSettingType.BOOL, eSettingSection.PREFERENCES_SETTINGS_SECTION, true, 0, 0, 0, String.Empty, true, true),
		new JalvirioSetting(eSettingID.PREFERENCES_FINISH_OPTION, "Preferences Finish Option", eSettingType.INT, eSettingSection.PREFERENCES_SETTINGS_SECTION, false, 0, 0, 0, String.Empty, true, true),
		new JalvirioSetting(eSettingID.PREFERENCES_CONTROL_PANEL_LOCATION, "Preferences Control Panel Location", eSettingType.INT, eSettingSection.PREFERENCES_SETTINGS_SECTION, false, PREFERENCES_DEFAULT_CONTROL_PANEL_LOCATION, 0, 0, String.Empty, true, true),

		// MATERIALS SETTINGS ID [77-82].
   		new JalvirioSetting(eSettingID.MATERIALS_CURRENT_MATERIAL_SLOT, "Materials Current Material Slot", eSettingType.INT, eSettingSection.MATERIALS_SETTINGS_SECTION, false, MATERIALS_DEFAULT_MATERIAL_SLOT, 0, 0, String.Empty, false, false),
		new JalvirioSetting(eSettingID.MATERIALS_CATEGORY, "Materials Category", eSettingType.INT, eSettingSection.MATERIALS_SETTINGS_SECTION, false, MATERIALS_DEFAULT_CATEGORY, 0, 0, String.Empty, false, false),
		new JalvirioSetting(eSettingID.MATERIALS_PREVIEW_COLOR, "Materials Preview Color", eSettingType.UINT, eSettingSection.MATERIALS_SETTINGS_SECTION, false, 0, MATERIALS_DEFAULT_PREVIEW_COLOR, 0, String.Empty, false, false),
		new JalvirioSetting(eSettingID.MATERIALS_APPLY_TO_ALL, "Materials Apply To All", eSettingType.BOOL, eSettingSection.MATERIALS_SETTINGS_SECTION, false, 0, 0xFFFF0000, 0, String.Empty, false, false),
   		new JalvirioSetting(eSettingID.MATERIALS_HIGHLIGHT, "Materials Highlight", eSettingType.BOOL, eSettingSection.MATERIALS_SETTINGS_SECTION, false, 0, 0, 0, String.Empty, false, false),
		new JalvirioSetting(eSettingID.MATERIALS_HIGHLIGHT_COLOR, "Materials Highlight Color", eSettingType.UINT, eSettingSection.MATERIALS_SETTINGS_SECTION, false, 0, MATERIALS_DEFAULT_HIGHLIGHT_COLOR, 0, String.Empty, false, false),

		// FILL SETTINGS ID [83,84].
   		new JalvirioSetting(eSettingID.FILL_APPLICATION, "Fill Application", eSettingType.INT, eSettingSection.FILL_SETTINGS_SECTION, false, 0, 0, 0, String.Empty, false, false),
		new JalvirioSetting(eSettingID.FILL_CHANGE, "Fill Change", eSettingType.INT, eSettingSection.FILL_SETTINGS_SECTION, false, 0, 0, 0, String.Empty, false, false),
	};

    //===============================================================	
	// Member functions.

	//---------------------------------------------------------------
	// Constructor.
	public Settings()
    {
        // Create new settings.
        m_Settings = new JalvirioSetting[SETTINGS_COUNT];

        // Create backup settings structures.
        m_BackupSettings = new JalvirioSetting[SETTINGS_COUNT];

        // Initialize settings from initial settings array.
        for (int i = 0; i < SETTINGS_COUNT; ++i)
        {
            // Entries are taken by position, which ties each ID constant to its table row. The
            // loop needs m_InitialSettings to have at least SETTINGS_COUNT rows; with fewer it
            // throws IndexOutOfRangeException.
            m_Settings[i] = m_InitialSettings[i];
        }

        // SetDefaultValue runs on every entry right after the copy. m_BackupSettings is only
        // allocated here, not filled, so BackupSettings must run before RestoreSettings or
        // SetFromBackup.
        ResetSettings();
    }

    //---------------------------------------------------------------
    // Initialize settings structure fields back to their initial default values.
    public void ResetSettings()
	{
		// Walks every one of the SETTINGS_COUNT entries, regardless of section tag or file flags.
		for(int i = 0; i < SETTINGS_COUNT; i++)
        { 
            m_Settings[i].SetDefaultValue();
        }
	}

    //---------------------------------------------------------------
    // Initialize settings structure fields back to their initial default values.
    public void ResetSettings(eSettingSection section)
    {
        // Filters on the section tag given in each table row, not on ID ranges. A section with no
        // tagged rows leaves every entry unchanged.
        for (int i = 0; i < SETTINGS_COUNT; i++)
        {
            if (m_Settings[i].m_Section == section)
            {
                m_Settings[i].SetDefaultValue();
            }
        }
    }

    //---------------------------------------------------------------
    // Set specific setting back to default value..
    public void SetDefault(int id)
    {
        // id is a raw index into m_Settings, normally the value of one of the private ID
        // constants. Anything outside 0 to 84 throws IndexOutOfRangeException.
        m_Settings[id].SetDefaultValue();
    }

    //---------------------------------------------------------------
    // Set specific setting back to the backed up value.
    public void SetFromBackup(int id)
    {
        // Switches on the current entry's declared type and copies only the matching typed value
        // from the backup slot. A type not among the five cases leaves the entry untouched. The
        // slot holds whatever the last BackupSettings call stored there.
        switch (m_Settings[id].m_Type)
        {
            case eSettingType.BOOL:
                m_Settings[id].SetbValue(m_BackupSettings[id].GetbValue());
                break;
            case eSettingType.FLOAT:
                m_Settings[id].SetfValue(m_BackupSettings[id].GetfValue());
                break;
            case eSettingType.INT:
                m_Settings[id].SetiValue(m_BackupSettings[id].GetiValue());
                break;
            case eSettingType.UINT:
                m_Settings[id].SetuValue(m_BackupSettings[id].GetuValue());
                break;
            case eSettingType.STRING:
                m_Settings[id].SetsValue(m_BackupSettings[id].GetsValue());
                break;
        }
    }
	
	//---------------------------------------------------------------
	// Save current settings to disk.
	public void SaveSettings(string settingsFileName)
	{
		// A StreamWriter opened on a path creates the file or overwrites an existing one. Each
		// save therefore replaces the whole file instead of updating single entries.
		using (StreamWriter w = new StreamWriter(settingsFileName)) 
		{
			// Entries are written in table order, not grouped by section tag.
			for (int i = 0; i < SETTINGS_COUNT; i++)
			{
				// An entry whose write flag is off produces no lines, so the file can hold fewer
				// than 85 pairs. On load, those entries keep their in-memory values.
				if( m_Settings[i].GetWriteFlag() )
				{
					// Every saved setting becomes exactly two lines, its display name and then its
					// value, which is the pairing ReadSettings depends on. For example, Frame Size
					// at its default writes Frame Size followed by 50.
					w.WriteLine(m_Settings[i].GetName());
					switch (m_Settings[i].m_Type)
					{
						case eSettingType.BOOL:
							// A bool is written as True or False, which Boolean.Parse reads back.
							w.WriteLine(m_Settings[i].GetbValue());
							break;
						case eSettingType.FLOAT:
							// A float is written with its default text conversion and read back
							// with float.Parse. Both calls use the current culture.
							w.WriteLine(m_Settings[i].GetfValue());
							break;
						case eSettingType.INT:
							w.WriteLine(m_Settings[i].GetiValue());
							break;
						case eSettingType.UINT:
							// A uint colour is written in decimal, so 0xFF000000 appears as
							// 4278190080.
							w.WriteLine(m_Settings[i].GetuValue());
							break;
						case eSettingType.STRING:
							// Each value has to occupy exactly one line for ReadSettings to stay
							// in step. A string containing a line break would shift every later
							// name/value pair.
							w.WriteLine(m_Settings[i].GetsValue());
							break;
					}
				}
			}
		}
	}

    //---------------------------------------------------------------
	// Returns true if "Version" is detectedin the Settings file.
	public bool isVersionAvailable(string settingsFileName)
	{
		// For a missing file, logs a message and returns false, so ReadSettings returns without
		// changing any setting.
		if (!File.Exists(settingsFileName))
		{
			Game.Log("Settings.LoadSettings " + settingsFileName.ToString() + " does not exist.");
			return false;
		}
		
		// Scans from the top, and the first line equal to Version ends the scan. The match is
		// exact, including case, with no trimming, and the line need not be the first one.
		using (StreamReader sr = new StreamReader(settingsFileName))
		{
			string line;
			bool bVersionAvailable = false;
			while ((line = sr.ReadLine()) != null)
			{
				if (line == "Version")
				{
					bVersionAvailable = true;
					break;
				}
			}
			// False means the file ended without such a line. ReadSettings treats that the same as
			// a missing file.
			return bVersionAvailable;
		}		
	}

    //---------------------------------------------------------------
	// Read settings from disk.
	public void ReadSettings(string settingsFileName)
    {
        // Loading opens the file twice: once in isVersionAvailable to look for the Version line,
        // and once below to apply the values.
        Game.Log("Settings.ReadSettings");
        
		// A file that does not exist, or has no Version line, is ignored. All in-memory settings
		// keep their current values.
		if (isVersionAvailable(settingsFileName) == false)
			return;
		
		using (StreamReader sr = new StreamReader(settingsFileName))
		{
			string line;
			// Each pass consumes one name line and, in every branch, exactly one value line. Names
			// and values therefore stay paired across unknown or skipped entries.
			while ((line = sr.ReadLine()) != null)
			{
				bool bFound = false;
				
				// Names are matched by a case-sensitive linear search against each row's display
				// name. Renaming an entry's display name makes values saved under the old name
				// unknown, so they fall to the not-found branch.
				for (int i = 0; i < SETTINGS_COUNT; i++)
				{
					if (m_Settings[i].GetName() == line)
					{
						bFound = true;
						// An entry whose read flag is off is not assigned from the file, but its
						// value line is still read and dropped to keep the name/value pairs.
						if (m_Settings[i].GetReadFlag() == true)
						{
							switch (m_Settings[i].m_Type)
							{
								case eSettingType.BOOL:
									// Boolean.Parse, float.Parse, Int32.Parse and UInt32.Parse
									// throw on text they cannot parse. They throw
									// ArgumentNullException when the file ends right after a name
									// line. The exception leaves this method, and assignments
									// already made to earlier entries stay.
									m_Settings[i].SetbValue(Boolean.Parse(sr.ReadLine()));
									break;
								case eSettingType.FLOAT:
									m_Settings[i].SetfValue(float.Parse(sr.ReadLine()));
									break;
								case eSettingType.INT:
									// Example: the pair Lines Size then 12 sets the Lines Size
									// entry to 12 through SetiValue.
									m_Settings[i].SetiValue(Int32.Parse(sr.ReadLine()));
									break;
								case eSettingType.UINT:
									m_Settings[i].SetuValue(UInt32.Parse(sr.ReadLine()));
									break;
								case eSettingType.STRING:
									// A string value is the raw line with no trimming. If the file
									// ends after the name, ReadLine returns null, and that null is
									// what gets passed on.
									m_Settings[i].SetsValue(sr.ReadLine());
									break;
							}
						}
						else
						{
							sr.ReadLine();
						}
						// Only the first row with a matching name is used, and the break skips the
						// rest of the table.
						break;
					}
				}
				// An unrecognised name still has its value line discarded. A file written with
				// extra or since-removed settings therefore loads the rest correctly.
				if (bFound == false)
				{
					sr.ReadLine();
				}
			}
		}
    }

    //---------------------------------------------------------------
    // Make a backup copy of all settings in MSettings.
    public void BackupSettings()
    {
        // Covers every entry, including those whose file flags are off, so the backup holds the
        // whole table.
        for (int i = 0; i < SETTINGS_COUNT; i++)
        {
            // Each backup slot gets a new JalvirioSetting built from the current entry, not the current
            // entry object itself.
            m_BackupSettings[i] = new JalvirioSetting(m_Settings[i]);
        }
    }

    //---------------------------------------------------------------
    // Restore MSettings from m_BackupSettings. 
    public void RestoreSettings()
    {
        // Each slot is replaced by an entry built from the backup, so m_Settings and
        // m_BackupSettings never hold the same instance. Relies on BackupSettings having filled
        // every slot beforehand.
        for (int i = 0; i < SETTINGS_COUNT; i++)
        { 
            m_Settings[i] = new JalvirioSetting(m_BackupSettings[i]);
        }
    }

	//---------------------------------------------------------------
	// PROGRAM SETTINGS ACCESSORS.
	
	//---------------------------------------------------------------
	public void		SetProgramGameMode(int mode) 
    { 
        // Values above 5 become 0, while 0 to 5 and any negative value pass through unchanged. So
        // 7 stores 0, 5 stores 5, and -1 stores -1.
        int legalMode = mode > 5 ? 0 : mode;
        m_Settings[PROGRAM_GAME_MODE].SetiValue(legalMode); 
    }

	//---------------------------------------------------------------
	public void		SetProgramColorScheme(int scheme) { m_Settings[PROGRAM_COLOR_SCHEME].SetiValue(scheme); }

	//---------------------------------------------------------------
	public void		SetProgramPickMode(int pickmode) { m_Settings[PROGRAM_PICK_MODE].SetiValue(pickmode); }

	//---------------------------------------------------------------
	public void		SetProgramZoomFactor(float zoomfactor) { m_Settings[PROGRAM_ZOOM_FACTOR].SetfValue(zoomfactor); }

	//---------------------------------------------------------------
	public void		SetProgramMaxZoom(float maxzoom) { m_Settings[PROGRAM_MAXZOOM].SetfValue(maxzoom); }

	//---------------------------------------------------------------
	public void		SetProgramMinZoom(float minzoom) { m_Settings[PROGRAM_MINZOOM].SetfValue(minzoom); }

	//---------------------------------------------------------------
	public void		SetProgramUserSeed(string userSeed)	{ m_Settings[PROGRAM_USERSEED].SetsValue(userSeed); }    

	//---------------------------------------------------------------
	public void		SetProgramFullScreen(bool fullscreen) { m_Settings[PROGRAM_FULLSCREEN].SetbValue(fullscreen); }	
	
	//---------------------------------------------------------------
	public void		SetProgramLanguage(int language) 
    { 
        // Stores the language as given, with no range check. GetProgramLanguage returns the same
        // int.
        m_Settings[PROGRAM_LANGUAGE].SetiValue(language);
	}
	
	//---------------------------------------------------------------
	public void		SetProgramFirstInstallDate(int date) { m_Settings[PROGRAM_FIRST_INSTALL_DATE].SetiValue(date); }	
	
	//---------------------------------------------------------------
	public int		GetProgramGameMode() { return m_Settings[PROGRAM_GAME_MODE].GetiValue(); }

	//---------------------------------------------------------------
	public int		GetProgramColorScheme() { return m_Settings[PROGRAM_COLOR_SCHEME].GetiValue(); }

	//---------------------------------------------------------------
	public int		GetProgramPickMode() { return m_Settings[PROGRAM_PICK_MODE].GetiValue(); }

	//---------------------------------------------------------------
	public float	GetProgramZoomFactor() { return m_Settings[PROGRAM_ZOOM_FACTOR].GetfValue(); }


	//---------------------------------------------------------------
	public float	GetProgramMaxZoom() { return m_Settings[PROGRAM_MAXZOOM].GetfValue(); }

	//---------------------------------------------------------------
	public float	GetProgramMinZoom() { return m_Settings[PROGRAM_MINZOOM].GetfValue(); }

	//---------------------------------------------------------------
	public string	GetProgramUserSeed() { return m_Settings[PROGRAM_USERSEED].GetsValue(); }

	//---------------------------------------------------------------
	public bool		GetProgramFullScreen() { return m_Settings[PROGRAM_FULLSCREEN].GetbValue(); }	

	//---------------------------------------------------------------
	public int		GetProgramLanguage() {return m_Settings[PROGRAM_LANGUAGE].GetiValue();}

	//---------------------------------------------------------------
	public int		GetProgramFirstInstallDate() { return m_Settings[PROGRAM_FIRST_INSTALL_DATE].GetiValue(); }	
	
	//---------------------------------------------------------------
	// PALETTE SETTINGS ACCESSORS.
	
    //---------------------------------------------------------------
	public void		SetPaletteCurrentPaletteName(string palettteName) { m_Settings[PALETTE_CURRENT_PALETTE_NAME].SetsValue(palettteName); }		
	
    //---------------------------------------------------------------
    public void     SetPaletteDisplayOrder(ePaletteDisplayOrder order) { m_Settings[PALETTE_DISPLAY_ORDER].SetiValue((int)order); }

    //---------------------------------------------------------------
	public void		SetPaletteDisplayOrderReverse(bool reverse) { m_Settings[PALETTE_DISPLAY_ORDER_REVERSE].SetbValue(reverse); }

    //---------------------------------------------------------------
	public void		SetPaletteRemoveUnusedColors(bool removeUnusedColors) { m_Settings[PALETTE_REMOVE_UNUSED_COLORS].SetbValue(removeUnusedColors); }	

    //---------------------------------------------------------------
	public void		SetPaletteHideColorWhenFinished(bool hide) { m_Settings[PALETTE_HIDE_COLOR_WHEN_FINISHED].SetbValue(hide); }
	
	//---------------------------------------------------------------
	public void		SetPaletteShowColorNames(bool showColorNames) { m_Settings[PALETTE_SHOW_COLOR_NAMES].SetbValue(showColorNames); }
	
    //---------------------------------------------------------------
	public void		SetPaletteAutoAdvance(bool autoAdvance) { m_Settings[PALETTE_AUTOADVANCE].SetbValue(autoAdvance); }	
	
    //---------------------------------------------------------------
	public string	GetPaletteCurrentPaletteName() { return m_Settings[PALETTE_CURRENT_PALETTE_NAME].GetsValue(); }	

	//---------------------------------------------------------------
    public ePaletteDisplayOrder GetPaletteDisplayOrder() {return (ePaletteDisplayOrder)m_Settings[PALETTE_DISPLAY_ORDER].GetiValue(); }
	
	//---------------------------------------------------------------
	public bool		GetPaletteDisplayOrderReverse() { return m_Settings[PALETTE_DISPLAY_ORDER_REVERSE].GetbValue(); }
	
    //---------------------------------------------------------------
	public bool		GetPaletteRemoveUnusedColors() { return m_Settings[PALETTE_REMOVE_UNUSED_COLORS].GetbValue(); }		
	
    //---------------------------------------------------------------
	public bool		GetPaletteHideColorWhenFinished() { return m_Settings[PALETTE_HIDE_COLOR_WHEN_FINISHED].GetbValue(); }
	
	//---------------------------------------------------------------
	public bool		GetPaletteShowColorNames() { return m_Settings[PALETTE_SHOW_COLOR_NAMES].GetbValue(); }

    //---------------------------------------------------------------
	public bool		GetPaletteAutoAdvance() { return m_Settings[PALETTE_AUTOADVANCE].GetbValue(); }

	
	//---------------------------------------------------------------
	// COLORS SETTINGS ACCESSORS.
	
    //---------------------------------------------------------------
	void		    SetColorsColorWheel(ePaletteColorWheel colorWheel) { m_Settings[COLORS_COLORWHEEL].SetiValue((int)colorWheel); }

    //---------------------------------------------------------------
	void		    SetColorsSteps(int steps) { m_Settings[COLORS_STEPS].SetiValue(steps); }

    //---------------------------------------------------------------
	void		    SetColorsReverse(bool reverse) { m_Settings[COLORS_REVERSE].SetbValue(reverse); }

    //---------------------------------------------------------------
	void		    SetColorsOffset(int offset) { m_Settings[COLORS_OFFSET].SetiValue(offset); }

    //---------------------------------------------------------------
	void		    SetColorsNumberImageColors(int numColors) { m_Settings[COLORS_NUMIMAGECOLORS].SetiValue(numColors); }

    //---------------------------------------------------------------
	void		    SetColorsFill(ePaletteColorFill fill) { m_Settings[COLORS_FILL].SetiValue((int)fill); }

    //---------------------------------------------------------------
	void		    SetColorsShowNumbers(bool showNumbers) { m_Settings[COLORS_SHOW_NUMBERS].SetbValue(showNumbers); }
	
    //---------------------------------------------------------------
	void		    SetColorsScaleColors(bool scaleColors) { m_Settings[COLORS_SCALE_COLORS].SetbValue(scaleColors); }	
	
    //---------------------------------------------------------------
	ePaletteColorWheel	GetColorsColorWheel() { return (ePaletteColorWheel)m_Settings[COLORS_COLORWHEEL].GetiValue(); }
	
    //---------------------------------------------------------------
	int		        GetColorsSteps() { return m_Settings[COLORS_STEPS].GetiValue(); }

    //---------------------------------------------------------------
	bool		    GetColorsReverse() { return m_Settings[COLORS_REVERSE].GetbValue(); }

    //---------------------------------------------------------------
	int		        GetColorsOffset() { return m_Settings[COLORS_OFFSET].GetiValue(); }

    //---------------------------------------------------------------
	int		        GetColorsNumberImageColors() { return m_Settings[COLORS_NUMIMAGECOLORS].GetiValue(); }

    //---------------------------------------------------------------
	ePaletteColorFill GetColorsFill() { return (ePaletteColorFill)m_Settings[COLORS_FILL].GetiValue(); }

    //---------------------------------------------------------------
	bool		    GetColorsShowNumbers() { return m_Settings[COLORS_SHOW_NUMBERS].GetbValue(); }
	
    //---------------------------------------------------------------
	bool		    GetColorsScaleColors() { return m_Settings[COLORS_SCALE_COLORS].GetbValue(); }	
	
	//---------------------------------------------------------------
	// PATTERN SETTINGS ACCESSORS.

    //---------------------------------------------------------------
	public void		SetPatternCurrentPatternCode(string patternCode) { m_Settings[PATTERN_CURRENT_PATTERN_CODE].SetsValue(patternCode); }
	
    //---------------------------------------------------------------
	public void		SetPatternSorting(ePatternSorting sorting) { m_Settings[PATTERN_SORTING].SetiValue((int)sorting); }

    //---------------------------------------------------------------
    public void     SetPatternSetSorting(ePatternSetSorting sorting) { m_Settings[PATTERN_SET_SORTING].SetiValue((int)sorting); } 
	
    //---------------------------------------------------------------
	public string	GetPatternCurrentPatternCode() { return m_Settings[PATTERN_CURRENT_PATTERN_CODE].GetsValue(); }

    //---------------------------------------------------------------
	public ePatternSorting GetPatternSorting() { return (ePatternSorting)m_Settings[PATTERN_SORTING].GetiValue(); }

    //---------------------------------------------------------------
    public ePatternSetSorting GetPatternSetSorting() { return (ePatternSetSorting)m_Settings[PATTERN_SET_SORTING].GetiValue(); }
	
	
	//---------------------------------------------------------------
	// NUMBERS SETTINGS ACCESSORS.
	
    //---------------------------------------------------------------
	public void		SetNumbersPaletteSystem(int system) { m_Settings[NUMBERS_PALETTE_SYSTEM].SetiValue(system); }

    //---------------------------------------------------------------
	public void		SetNumbersPatternSystem(int system) { m_Settings[NUMBERS_PATTERN_SYSTEM].SetiValue(system); }
	
    //---------------------------------------------------------------
	public void		SetNumbersSyncPalettePattern(bool bSync) { m_Settings[NUMBERS_SYNC_PALETTEPATTERN].SetbValue(bSync); }

    //---------------------------------------------------------------
	public void		SetNumbersSize(int isize) { m_Settings[NUMBERS_SIZE].SetiValue(isize); }

    //---------------------------------------------------------------
	public void		SetNumbersColor(uint color) {	m_Settings[NUMBERS_COLOR].SetuValue(color); }	
	
    //---------------------------------------------------------------
	public void		SetNumbersTransparency(int transparency) { m_Settings[NUMBERS_TRANSPARENCY].SetiValue(transparency); }	
	
    //---------------------------------------------------------------
	public void		SetNumbersHideAfterFilling(bool hideAfterFilling) { m_Settings[NUMBERS_HIDE_AFTER_FILLING].SetbValue(hideAfterFilling); }
	
    //---------------------------------------------------------------
	public int		GetNumbersPaletteSystem() { return m_Settings[NUMBERS_PALETTE_SYSTEM].GetiValue(); }

    //---------------------------------------------------------------
	public int		GetNumbersPatternSystem() { return m_Settings[NUMBERS_PATTERN_SYSTEM].GetiValue(); }

    //---------------------------------------------------------------
    public sNumberSystem GetNumbersPaletteSystemStruct() { return m_NumberSystems[GetNumbersPaletteSystem()]; }

    //---------------------------------------------------------------
	public sNumberSystem GetNumbersPatternSystemStruct() { return m_NumberSystems[GetNumbersPatternSystem()]; }
	
    //---------------------------------------------------------------
	public bool		GetNumbersSyncPalettePattern() { return m_Settings[NUMBERS_SYNC_PALETTEPATTERN].GetbValue(); }

    //---------------------------------------------------------------
	public int		GetNumbersSize() { return m_Settings[NUMBERS_SIZE].GetiValue(); }

    //---------------------------------------------------------------
	public uint	GetNumbersColor() { return m_Settings[NUMBERS_COLOR].GetuValue(); }

    //---------------------------------------------------------------
	public int		GetNumbersTransparency() { return m_Settings[NUMBERS_TRANSPARENCY].GetiValue(); }

    //---------------------------------------------------------------
	public bool		GetNumbersHideAfterFilling() { return m_Settings[NUMBERS_HIDE_AFTER_FILLING].GetbValue(); }
	
	
	//---------------------------------------------------------------
	// BACKGROUND SETTINGS ACCESSORS.

    //---------------------------------------------------------------
	public void		SetBackgroundColor(uint color) { m_Settings[BACKGROUND_COLOR].SetuValue(color); }
	
    //---------------------------------------------------------------
	public void		SetBackgroundMargin(int margin) { m_Settings[BACKGROUND_MARGIN].SetiValue(margin); }
	
    //---------------------------------------------------------------
	public uint	GetBackgroundColor() { return m_Settings[BACKGROUND_COLOR].GetuValue(); }
	
    //---------------------------------------------------------------
	public int		GetBackgroundMargin() { return m_Settings[BACKGROUND_MARGIN].GetiValue(); }
	
	
	//---------------------------------------------------------------
	// FRAME SETTINGS ACCESSORS.

    //---------------------------------------------------------------
	public void		SetFrameSize(int size) { m_Settings[FRAME_SIZE].SetiValue(size); }
	
    //---------------------------------------------------------------
	public void		SetFrameMaterial(int material) { m_Settings[FRAME_MATERIAL].SetiValue(material); }	

    //---------------------------------------------------------------
	public int		GetFrameSize() { return m_Settings[FRAME_SIZE].GetiValue(); }
	
    //---------------------------------------------------------------
	public int		GetFrameMaterial() { return m_Settings[FRAME_MATERIAL].GetiValue(); }	
	
	
	//---------------------------------------------------------------
	// LINES SETTINGS ACCESSORS.

    //---------------------------------------------------------------
	public void		SetLinesSize(int size) { m_Settings[LINES_SIZE].SetiValue(size); }
	
    //---------------------------------------------------------------
	public void		SetLinesColor(uint color) { m_Settings[LINES_COLOR].SetuValue(color); }
	
	//---------------------------------------------------------------
	public void		SetLinesTransparency(int transparency) { m_Settings[LINES_TRANSPARENCY].SetiValue(transparency); }
	
	//---------------------------------------------------------------
	public void		SetLinesStyle(int style) { m_Settings[LINES_STYLE].SetiValue(style); }
	
	//---------------------------------------------------------------
	public void		SetLinesMaterial(int material) { m_Settings[LINES_MATERIAL].SetiValue(material); }

    //---------------------------------------------------------------
	public void		SetLinesEdgeFade(int fade) { m_Settings[LINES_EDGE_FADE].SetiValue(fade); }
	
    //---------------------------------------------------------------
	public void		SetLinesScrollSpeed(int speed) { m_Settings[LINES_SCROLL_SPEED].SetiValue(speed); }
	
	//---------------------------------------------------------------
	public void		SetLinesHideAfterFilling(bool hideAfterFilling) { m_Settings[LINES_HIDE_AFTER_FILLING].SetbValue(hideAfterFilling); }
	
	//---------------------------------------------------------------
	public int		GetLinesSize() { return m_Settings[LINES_SIZE].GetiValue(); }

    //---------------------------------------------------------------
	public uint	GetLinesColor() { return m_Settings[LINES_COLOR].GetuValue(); }

    //---------------------------------------------------------------
	public int		GetLinesTransparency() { return m_Settings[LINES_TRANSPARENCY].GetiValue(); }
	
	//---------------------------------------------------------------
	public int		GetLinesStyle() { return m_Settings[LINES_STYLE].GetiValue(); }
	
	//---------------------------------------------------------------
	public int		GetLinesMaterial() { return m_Settings[LINES_MATERIAL].GetiValue(); }

    //---------------------------------------------------------------
	public int		GetLinesEdgeFade() { return m_Settings[LINES_EDGE_FADE].GetiValue(); }

    //---------------------------------------------------------------
	public int		GetLinesScrollSpeed() { return m_Settings[LINES_SCROLL_SPEED].GetiValue(); }

    //---------------------------------------------------------------
	public bool		GetLinesHideAfterFilling() { return m_Settings[LINES_HIDE_AFTER_FILLING].GetbValue(); }

	
	//---------------------------------------------------------------
	// MAT SETTINGS ACCESSORS.
	
	//---------------------------------------------------------------
	public void		SetMatSize(int size) { m_Settings[MAT_SIZE].SetiValue(size); }	
	
	//---------------------------------------------------------------
	public void		SetMatMaterial(int material) { m_Settings[MAT_MATERIAL].SetiValue(material); }

    //---------------------------------------------------------------
	public void		SetMatMagnitude(int magnitude) { m_Settings[MAT_MAGNITUDE].SetiValue(magnitude); }

	//---------------------------------------------------------------
	public void		SetMatColor(uint color) { m_Settings[MAT_COLOR].SetuValue(color); }
	
	//---------------------------------------------------------------
	public void		SetMatTransparency(int transparency) { m_Settings[MAT_TRANSPARENCY].SetiValue(transparency); }

    //---------------------------------------------------------------
	public void		SetMatScale(int scale) { m_Settings[MAT_SCALE].SetiValue(scale); }

    //---------------------------------------------------------------
	public int		GetMatSize() { return m_Settings[MAT_SIZE].GetiValue(); }

    //---------------------------------------------------------------
	public int		GetMatMaterial() { return m_Settings[MAT_MATERIAL].GetiValue(); }

    //---------------------------------------------------------------
	public int		GetMatMagnitude() { return m_Settings[MAT_MAGNITUDE].GetiValue(); }

    //---------------------------------------------------------------
	public uint		GetMatColor() { return m_Settings[MAT_COLOR].GetuValue(); }
	
	//---------------------------------------------------------------
	public int		GetMatTransparency() { return m_Settings[MAT_TRANSPARENCY].GetiValue(); }

    //---------------------------------------------------------------
	public int		GetMatScale() { return m_Settings[MAT_SCALE].GetiValue(); }

	
	//---------------------------------------------------------------
	// CANVAS SETTINGS ACCESSORS.

	//---------------------------------------------------------------
	public void		SetCanvasMaterial(int material) { m_Settings[CANVAS_MATERIAL].SetiValue(material); }

    //---------------------------------------------------------------
	public void		SetCanvasColor(uint color) { m_Settings[CANVAS_COLOR].SetuValue(color); }

    //---------------------------------------------------------------
	public void		SetCanvasMagnitude(int magnitude) { m_Settings[CANVAS_MAGNITUDE].SetiValue(magnitude); }

	//---------------------------------------------------------------
	public void		SetCanvasScale(int scale) { m_Settings[CANVAS_SCALE].SetiValue(scale); }

	//---------------------------------------------------------------
	public void		SetCanvasImageBlend(int blend) { m_Settings[CANVAS_IMAGEBLEND].SetiValue(blend); }

	//---------------------------------------------------------------
	public int		GetCanvasMaterial() { return m_Settings[CANVAS_MATERIAL].GetiValue(); }

    //---------------------------------------------------------------
	public uint		GetCanvasColor() { return m_Settings[CANVAS_COLOR].GetuValue(); }

    //---------------------------------------------------------------
	public int		GetCanvasMagnitude() { return m_Settings[CANVAS_MAGNITUDE].GetiValue(); }

    //---------------------------------------------------------------
	public int		GetCanvasScale() { return m_Settings[CANVAS_SCALE].GetiValue(); }

	//---------------------------------------------------------------
	public int		GetCanvasImageBlend() { return m_Settings[CANVAS_IMAGEBLEND].GetiValue(); }
	
	
	//---------------------------------------------------------------
	// PREFERENCES SETTINGS ACCESSORS.

	//---------------------------------------------------------------
	public void		SetPreferencesFillShape(int fillShape) { m_Settings[PREFERENCES_FILL_SHAPE].SetiValue(fillShape); }

    //---------------------------------------------------------------
	public void		SetPreferencesFillSpeed(int fillSpeed) { m_Settings[PREFERENCES_FILL_SPEED].SetiValue(fillSpeed); }

    //---------------------------------------------------------------
	public void		SetPreferencesBackgroundMusicOn(bool bBackgroundMusicOn) { m_Settings[PREFERENCES_BACKGROUND_MUSIC].SetbValue(bBackgroundMusicOn); }

    //---------------------------------------------------------------
	public void		SetPreferencesBackgroundMusicVolume(int backgroundMusicVolume) { m_Settings[PREFERENCES_BACKGROUND_MUSIC_VOLUME].SetiValue(backgroundMusicVolume); }

    //---------------------------------------------------------------
	public void		SetPreferencesSoundFxOn(bool bSoundFxOn) { m_Settings[PREFERENCES_SOUND_FX].SetbValue(bSoundFxOn); }

    //---------------------------------------------------------------
	public void		SetPreferencesSoundFxVolume(int soundFxVolume) { m_Settings[PREFERENCES_SOUND_FX_VOLUME].SetiValue(soundFxVolume); }

    //---------------------------------------------------------------
	public void		SetPreferencesHintStyle(int style) { m_Settings[PREFERENCES_HINT_STYLE].SetiValue(style); }

    //---------------------------------------------------------------
	public void		SetPreferencesHintPickTolerance(bool bPickTolerance) { m_Settings[PREFERENCES_HINT_PICK_TOLERANCE].SetbValue(bPickTolerance); }
	
	//---------------------------------------------------------------
	public void		SetPreferencesHintPickToleranceDistance(int distance) { m_Settings[PREFERENCES_HINT_PICK_TOLERANCE_DISTANCE].SetiValue(distance); }

    //---------------------------------------------------------------
	public void		SetPreferencesFillAllNumberedPieces(bool bFill) { m_Settings[PREFERENCES_FILL_ALL_NUMBERED_PIECES].SetiValue(bFill ? 1 : 0); }

    //---------------------------------------------------------------
	public void		SetPreferencesPickingTolerance(int pickingTolerance) { m_Settings[PREFERENCES_PICKING_TOLERANCE].SetiValue(pickingTolerance); }

    //---------------------------------------------------------------
	public void		SetPreferencesLightPath(int lightPath) { m_Settings[PREFERENCES_LIGHT_PATH].SetiValue(lightPath); }

    //---------------------------------------------------------------
	public void		SetPreferencesLightSpeed(int lightSpeed) { m_Settings[PREFERENCES_LIGHT_SPEED].SetiValue(lightSpeed); }

	//---------------------------------------------------------------
	public void		SetPreferencesShowMistakes(bool bShowMistakes) { m_Settings[PREFERENCES_SHOW_MISTAKES].SetbValue(bShowMistakes); }

	//---------------------------------------------------------------
	public void		SetPreferencesEnableFinish(bool bEnableFinish) { m_Settings[PREFERENCES_ENABLE_FINISH].SetbValue(bEnableFinish); }

	//---------------------------------------------------------------
	public void		SetPreferencesFinishOption(int finishOption) { m_Settings[PREFERENCES_FINISH_OPTION].SetiValue(finishOption); }

    //---------------------------------------------------------------
	public void		SetPreferencesControlPanelLocation(int location) { m_Settings[PREFERENCES_CONTROL_PANEL_LOCATION].SetiValue(location); }	
	
	//---------------------------------------------------------------
	public int		GetPreferencesFillShape() { return m_Settings[PREFERENCES_FILL_SHAPE].GetiValue(); }

    //---------------------------------------------------------------
	public int		GetPreferencesFillSpeed() { return m_Settings[PREFERENCES_FILL_SPEED].GetiValue(); }

    //---------------------------------------------------------------
	public bool		GetPreferencesBackgroundMusicOn() { return m_Settings[PREFERENCES_BACKGROUND_MUSIC].GetbValue(); }

    //---------------------------------------------------------------
	public int		GetPreferencesBackgroundMusicVolume() { return m_Settings[PREFERENCES_BACKGROUND_MUSIC_VOLUME].GetiValue(); }

    //---------------------------------------------------------------
	public bool		GetPreferencesSoundFxOn() { return m_Settings[PREFERENCES_SOUND_FX].GetbValue(); }

    //---------------------------------------------------------------
	public int		GetPreferencesSoundFxVolume() { return m_Settings[PREFERENCES_SOUND_FX_VOLUME].GetiValue(); }

    //---------------------------------------------------------------
	public int		GetPreferencesHintStyle() { return m_Settings[PREFERENCES_HINT_STYLE].GetiValue(); }

    //---------------------------------------------------------------
	public bool		GetPreferencesHintPickTolerance() { return m_Settings[PREFERENCES_HINT_PICK_TOLERANCE].GetbValue(); }

    //---------------------------------------------------------------
	public int		GetPreferencesHintPickToleranceDistance() { return m_Settings[PREFERENCES_HINT_PICK_TOLERANCE_DISTANCE].GetiValue(); }

    //---------------------------------------------------------------
	public bool		GetPreferencesFillAllNumberedPieces() { return m_Settings[PREFERENCES_FILL_ALL_NUMBERED_PIECES].GetiValue() != 0; }

    //---------------------------------------------------------------
	public int		GetPreferencesPickingTolerance() { return m_Settings[PREFERENCES_PICKING_TOLERANCE].GetiValue(); }

    //---------------------------------------------------------------
	public int		GetPreferencesLightPath() { return m_Settings[PREFERENCES_LIGHT_PATH].GetiValue(); }	
  
	//---------------------------------------------------------------
	public int		GetPreferencesLightSpeed() { return m_Settings[PREFERENCES_LIGHT_SPEED].GetiValue(); }
	
	//---------------------------------------------------------------
	public bool		GetPreferencesShowMistakes() { return m_Settings[PREFERENCES_SHOW_MISTAKES].GetbValue(); }

	//---------------------------------------------------------------
	public bool		GetPreferencesEnableFinish() { return m_Settings[PREFERENCES_ENABLE_FINISH].GetbValue(); }

	//---------------------------------------------------------------
	public int		GetPreferencesFinishOption() { return m_Settings[PREFERENCES_FINISH_OPTION].GetiValue(); }

    //---------------------------------------------------------------
	public int		GetPreferencesControlPanelLocation() { return m_Settings[PREFERENCES_CONTROL_PANEL_LOCATION].GetiValue(); }	
	
	
	//---------------------------------------------------------------
	// MATERIAL SETTINGS ACCESSORS.
	
	//---------------------------------------------------------------
	public void		SetMaterialsCurrentMaterialSlot(int currentMaterialSlot) { m_Settings[MATERIALS_CURRENT_MATERIAL_SLOT].SetiValue(currentMaterialSlot); }
	
	//---------------------------------------------------------------
	public void		SetMaterialsCategory(eMaterialCategories category) { m_Settings[MATERIALS_CATEGORY].SetiValue((int)category); }

    //---------------------------------------------------------------
	public void		SetMaterialsPreviewColor(uint color) { m_Settings[MATERIALS_PREVIEW_COLOR].SetuValue(color); }

    //---------------------------------------------------------------
	public void		SetMaterialsApplyToAll(bool bApplyToAll) { m_Settings[MATERIALS_APPLY_TO_ALL].SetbValue(bApplyToAll); }

	//---------------------------------------------------------------	
	public void		SetMaterialsHighlight(bool bHighlight) { m_Settings[MATERIALS_HIGHLIGHT].SetbValue(bHighlight); }

	//---------------------------------------------------------------	
	public void		SetMaterialsHighlightColor(int color) { m_Settings[MATERIALS_HIGHLIGHT_COLOR].SetuValue((uint)color); }
	

    //---------------------------------------------------------------
	public int		GetMaterialsCurrentMaterialSlot() { return m_Settings[MATERIALS_CURRENT_MATERIAL_SLOT].GetiValue(); }

    //---------------------------------------------------------------
	public eMaterialCategories GetMaterialsCategory() { return (eMaterialCategories)m_Settings[MATERIALS_CATEGORY].GetiValue(); }

    //---------------------------------------------------------------
	public uint		GetMaterialsPreviewColor() { return m_Settings[MATERIALS_PREVIEW_COLOR].GetuValue(); }

    //---------------------------------------------------------------
	public bool		GetMaterialsApplyToAll() { return m_Settings[MATERIALS_APPLY_TO_ALL].GetbValue(); }

	//---------------------------------------------------------------
	public bool		GetMaterialsHighlight() { return m_Settings[MATERIALS_HIGHLIGHT].GetbValue(); }

	//---------------------------------------------------------------
	public int		GetMaterialsHighlightColor() { return (int)m_Settings[MATERIALS_HIGHLIGHT_COLOR].GetuValue(); }

	//---------------------------------------------------------------
	// FILL SETTINGS ACCESSOR FUNCTIONS.
    
	//---------------------------------------------------------------
    private void	SetFillApplication(int fillApplication) { m_Settings[FILL_APPLICATION].SetiValue(fillApplication); }
	
	//---------------------------------------------------------------
	private void	SetFillChange(int fillChange) { m_Settings[FILL_CHANGE].SetiValue(fillChange); }
	
	//---------------------------------------------------------------
	private int 	GetFillApplication() { return m_Settings[FILL_APPLICATION].GetiValue(); }

	//---------------------------------------------------------------
	private int		GetFillChange() { return m_Settings[FILL_CHANGE].GetiValue(); }
}
