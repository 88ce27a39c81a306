/*
 * Owns the list of palettes plus one working palette that the game reads from. Initialize fills
 * m_Palettes with six palettes and creates the working palette, so it must run before any
 * working-palette call. Index 0 holds the pattern's own colours, and indexes 1 to 5 are generated
 * built-ins. While a pattern is read, palette 0 is rebuilt by calling ResetOriginalPalette, then
 * AddOriginalSwatchToEnd for each colour, then DoneReadingOriginalColors. PrepareWorkingPalette
 * then copies a chosen palette into the working palette, syncs it with the pattern, sorts it,
 * optionally drops unused colours, selects a colour that still has unfilled pieces and notifies
 * the callback.
 */
using System.Collections.Generic;
using UnityEngine;

//***********************************************************
// PaletteController.cs
// Wrapper class for managing Palettes
//***********************************************************
public class PaletteController 
	{

		// Define the palettes
		public List<Palette> m_Palettes = new List<Palette>();


		// Working palettes have limited functionality
		private Palette m_WorkingPalette;



		/// <summary>
		/// Optional listener. PrepareWorkingPalette notifies it only when it has been set.
		/// </summary>
		private PaletteCallback m_Callback;

		public PaletteController () 
		{
					
		}

		public void SetCallback (PaletteCallback callback)
		{
			m_Callback = callback;
		}


// Misc
		public bool IsInitialized ()
		{
			// True once Initialize has added its palettes; nothing in this class removes palettes.
			return m_Palettes.Count > 0;
		}

		/// <summary>
		/// Each call appends another six palettes. On a repeat call, FindPaletteIDFromName still
		/// returns the first match, so the duplicates are never selected by name.
		/// </summary>
		public void Initialize ()
		{			
			Palette.SColorStructure color;
			
			//////////////////////////
			// Palette 0 = the original
			Palette palette = new Palette();
			palette.SetPaletteName( "Pattern" );
			palette.SetPaletteDescription( "This palette contains colors optimized for the loaded pattern" );
			palette.SetPaletteCategory(ePaletteCategory.PATTERN);

			// Ten placeholder entries made with JalvirioColor's parameterless constructor.
			// ResetOriginalPalette clears them when the real pattern colours are read.
			int PATTERN_PALETTE_SIZE = 10;
			for( int i = 0; i < PATTERN_PALETTE_SIZE; i++ )
			{
				color = new Palette.SColorStructure();
				color.color = new JalvirioColor();			
				color.originalSortOrderPaletteID = i;
				color.colorName = "Color " + ( i + 1 );
				palette.m_Colors.Add( color );
			}
			
			palette.CreatePaletteSwatch();
			m_Palettes.Add( palette );		

			// Sizes the generated palettes. Grey gets exactly this many entries. Warm, Cool and
			// Pastel get twice its half, which is one fewer when it is odd. Sepia always has 32.
			int PREDEFINED_PALETTE_SIZE = Game.Instance.NumberPreDefinedPaletteColors();
			
			//////////////////////////
			// Palette 1 = Greyscale
			palette = new Palette();
			palette.SetPaletteName( "Grey" );
			palette.SetPaletteDescription( "This palette contains grey scale colors" );
			palette.SetPaletteCategory(ePaletteCategory.BUILT_IN);
			
			for( int i = 0; i < PREDEFINED_PALETTE_SIZE; i++ )
			{
				color = new Palette.SColorStructure();			
				// Setting all three arguments to i/N gives values from 0 up to (N-1)/N, so the top
				// value 1 is never reached. Example: N = 32 gives 0, 1/32, ..., 31/32.
				color.color = new JalvirioColor( (float) i / (float) PREDEFINED_PALETTE_SIZE, (float) i / (float) PREDEFINED_PALETTE_SIZE, (float) i / (float) PREDEFINED_PALETTE_SIZE );
				
				color.originalSortOrderPaletteID = i;
				color.colorName = "Color " + ( i + 1 );
				palette.m_Colors.Add( color );
			}

			palette.CreatePaletteSwatch();
			m_Palettes.Add( palette );		

			//////////////////////////
			// Palette 2 =Warm 
			palette = new Palette();
			palette.SetPaletteName( "Warm" );
			palette.SetPaletteDescription( "This palette contains warm Colors" );
			palette.SetPaletteCategory(ePaletteCategory.BUILT_IN);

			for( int i = 0; i < PREDEFINED_PALETTE_SIZE/2; i++ )
			{
				color = new Palette.SColorStructure();
				
				color.color = new JalvirioColor();
				// Each pass adds an entry with saturation 1 and then one with saturation 0.8 at
				// the same hue. The hue steps by 180/16 = 11.25 per pass. Example: i = 2 gives hue
				// 22.5 for both entries.
				color.color.SetHSVScientific( (float) i * 180.0f / 16f, 1f, 1f );
				// IDs are taken from the current Count because each pass adds two entries, so the
				// names run Color 1, Color 2, ... without gaps.
				color.originalSortOrderPaletteID = palette.m_Colors.Count;
				color.colorName = "Color " + ( color.originalSortOrderPaletteID + 1 );
				palette.m_Colors.Add( color );

				// Add stored a copy of the struct, so reusing the variable and giving it a new
				// colour object leaves the stored entry unchanged.
				color.color = new JalvirioColor();
				color.color.SetHSVScientific( (float) i * 180f / 16f, 0.8f, 1f );
				color.originalSortOrderPaletteID = palette.m_Colors.Count;
				color.colorName = "Color " + ( color.originalSortOrderPaletteID + 1 );
				palette.m_Colors.Add( color );
			}

			palette.CreatePaletteSwatch();
			m_Palettes.Add( palette );		
			
			//////////////////////////
			// Palette 3 = Cool
			palette = new Palette();
			palette.SetPaletteName( "Cool" );
			palette.SetPaletteDescription( "This palette contains cool colors" );
			palette.SetPaletteCategory(ePaletteCategory.BUILT_IN);

			for( int i = 0; i < PREDEFINED_PALETTE_SIZE/2; i++ )
			{
				color = new Palette.SColorStructure();
				
				color.color = new JalvirioColor();
				// Same scheme as Warm, with every hue shifted by 180, so i = 0 starts at 180.
				color.color.SetHSVScientific( (float) i * 180f / 16f + 180.0f, 1.0f, 1f );
				color.originalSortOrderPaletteID = palette.m_Colors.Count;
				color.colorName = "Color " + ( color.originalSortOrderPaletteID + 1 );
				palette.m_Colors.Add( color );

				color = new Palette.SColorStructure();
				color.color = new JalvirioColor();
				color.color.SetHSVScientific( (float) i * 180f / 16f + 180.0f, 0.8f, 1.0f );
				color.originalSortOrderPaletteID = palette.m_Colors.Count;
				color.colorName = "Color " + ( color.originalSortOrderPaletteID + 1 );
				palette.m_Colors.Add( color );
			}

			palette.CreatePaletteSwatch();
			m_Palettes.Add( palette );		

			//////////////////////////
			// Palette 4 = Pastel
			palette = new Palette();
			palette.SetPaletteName( "Pastel" );
			palette.SetPaletteDescription( "This palette contains pastel colors" );
			palette.SetPaletteCategory(ePaletteCategory.BUILT_IN);

			for( int i = 0; i < PREDEFINED_PALETTE_SIZE/2; i++ )
			{
				color = new Palette.SColorStructure();
				
				color.color = new JalvirioColor();
				// Hues step by 360/16 = 22.5, twice as far as in Warm and Cool, with saturations
				// 0.7 and 0.5.
				color.color.SetHSVScientific( (float) i * 360f / 16f, 0.7f, 1.0f );
				color.originalSortOrderPaletteID = palette.m_Colors.Count;
				color.colorName = "Color " + ( color.originalSortOrderPaletteID + 1 );
				palette.m_Colors.Add( color );

				color.color = new JalvirioColor();
				color.color.SetHSVScientific( (float) i * 360f / 16f, 0.5f, 1.0f );
				color.originalSortOrderPaletteID = palette.m_Colors.Count;
				color.colorName = "Color " + ( color.originalSortOrderPaletteID + 1 );
				palette.m_Colors.Add( color );
			}

			palette.CreatePaletteSwatch();
			m_Palettes.Add( palette );		

			//////////////////////////
			// Palette 5 = Sepia
			palette = new Palette();
			palette.SetPaletteName( "Sepia" );
			palette.SetPaletteDescription( "This palette contains sepia colors" );
			palette.SetPaletteCategory(ePaletteCategory.BUILT_IN);

			// Each channel is written as a 0-255 integer divided by 255, giving a fraction from 0
			// to 1.
			AddSepiaColor( 0, palette, 236f/255f, 226f/255f, 215f/255f );
			AddSepiaColor( 1, palette, 233f/255f, 222f/255f, 210f/255f );
			AddSepiaColor( 2, palette, 230f/255f, 217f/255f, 203f/255f );
			AddSepiaColor( 3, palette, 226f/255f, 212f/255f, 196f/255f );
			AddSepiaColor( 4, palette, 223f/255f, 206f/255f, 188f/255f );
			AddSepiaColor( 5, palette, 219f/255f, 200f/255f, 180f/255f );
			AddSepiaColor( 6, palette, 214f/255f, 194f/255f, 171f/255f );
			AddSepiaColor( 7, palette, 210f/255f, 186f/255f, 161f/255f );
			AddSepiaColor( 8, palette, 205f/255f, 179f/255f, 151f/255f );
			AddSepiaColor( 9, palette, 200f/255f, 171f/255f, 141f/255f );
			AddSepiaColor( 10, palette, 195f/255f, 163f/255f, 130f/255f );
			AddSepiaColor( 11, palette, 189f/255f, 155f/255f, 119f/255f );
			AddSepiaColor( 12, palette, 184f/255f, 147f/255f, 108f/255f );
			AddSepiaColor( 13, palette, 179f/255f, 139f/255f, 96f/255f );
			AddSepiaColor( 14, palette, 172f/255f, 130f/255f, 84f/255f );
			AddSepiaColor( 15, palette, 161f/255f, 121f/255f, 78f/255f );
			AddSepiaColor( 16, palette, 149f/255f, 112f/255f, 73f/255f );
			AddSepiaColor( 17, palette, 137f/255f, 103f/255f, 66f/255f );
			AddSepiaColor( 18, palette, 126f/255f, 95f/255f, 61f/255f );
			AddSepiaColor( 19, palette, 114f/255f, 86f/255f, 56f/255f );
			AddSepiaColor( 20, palette, 102f/255f, 77f/255f, 50f/255f );
			AddSepiaColor( 21, palette, 91f/255f, 69f/255f, 45f/255f );
			AddSepiaColor( 22, palette, 80f/255f, 60f/255f, 39f/255f );
			AddSepiaColor( 23, palette, 70f/255f, 53f/255f, 34f/255f );
			AddSepiaColor( 24, palette, 59f/255f, 45f/255f, 29f/255f );
			AddSepiaColor( 25, palette, 50f/255f, 37f/255f, 24f/255f );
			AddSepiaColor( 26, palette, 41f/255f, 31f/255f, 20f/255f );
			AddSepiaColor( 27, palette, 31f/255f, 24f/255f, 16f/255f );
			AddSepiaColor( 28, palette, 24f/255f, 18f/255f, 12f/255f );
			AddSepiaColor( 29, palette, 16f/255f, 13f/255f, 9f/255f );
			AddSepiaColor( 30, palette, 9f/255f, 7f/255f, 5f/255f );
			AddSepiaColor( 31, palette, 4f/255f, 3f/255f, 2f/255f );

			palette.CreatePaletteSwatch();
			m_Palettes.Add( palette );		

			// The working palette starts empty; PrepareWorkingPalette fills it.
			m_WorkingPalette = new Palette();
		}

		/// <summary>
		/// i sets both originalSortOrderPaletteID and the 1-based name, so calls must pass
		/// consecutive indexes in the order the entries are added.
		/// </summary>
		private void AddSepiaColor( int i, Palette palette, float r, float g, float b )
		{
			Palette.SColorStructure color;
			color = new Palette.SColorStructure();			
			color.color = new JalvirioColor( r, g, b );
			
			color.originalSortOrderPaletteID = i;
			color.colorName = "Color " + ( i + 1 );
			palette.m_Colors.Add( color );
		}

		//*****************************************************
		// Initial palette stuff
		// This is grow incrementally during the EG file parsing
		//*****************************************************
		public void  ResetOriginalPalette()
		{
			// Empties palette 0 and selects index 0 before AddOriginalSwatchToEnd appends the
			// pattern's colours. The name, description and category are kept.
			m_Palettes[ 0 ].Reset();
		}

		public bool AddOriginalSwatchToEnd(JalvirioColor color)
		{
			// Passes the wrapped Color on to the other overload, which builds a new JalvirioColor,
			// so the caller's object is not stored.
			return AddOriginalSwatchToEnd(color.m_Color);
		}

		public bool AddOriginalSwatchToEnd(Color color)
		{
			// Once palette 0 holds MAX_PALETTE_SIZE entries, the colour is not added and false is
			// returned.
			if( m_Palettes[ 0 ].m_Colors.Count == Palette.MAX_PALETTE_SIZE )
					return( false );
						
			Palette.SColorStructure 	newColor = new Palette.SColorStructure();
			newColor.color = new JalvirioColor(color);
			// The index the entry will have once added. Example: with two entries present, the
			// third gets ID 2 and the name "Color 3".
			newColor.originalSortOrderPaletteID = m_Palettes[ 0 ].m_Colors.Count;
			newColor.patternArea = 0.0f;
			newColor.numberPieces = 0;
			newColor.numberUnfilledPieces = 0;
			newColor.colorName = "Color " + ( m_Palettes[ 0 ].m_Colors.Count + 1 );
			m_Palettes[ 0 ].m_Colors.Add( newColor );

			return true;
		}

		//**********************************************
		// Final pallete wrap up
		//**********************************************
		public void  DoneReadingOriginalColors()
		{
			// Until this runs after the last AddOriginalSwatchToEnd, palette 0's swatch still
			// shows the placeholder or earlier colours.
			m_Palettes[ 0 ].CreatePaletteSwatch();
		}			

		private int GetWorkingPaletteSize ()
		{
			return m_WorkingPalette.m_Colors.Count;
		}
		
		
		public int GetWorkingID()
		{
			return m_WorkingPalette.GetID();
		}

		public void SetWorkingID (int id)
		{			
				m_WorkingPalette.SetID(id);
		}		

		private void AdvanceWorkingID ()
		{
			m_WorkingPalette.AdvanceID();
		}

		public JalvirioColor GetWorkingPaletteColor()
		{
				return m_WorkingPalette.GetIDColor();	
		}

		public JalvirioColor GetWorkingPaletteColor(int id)
		{		
				return m_WorkingPalette.GetColor(id);	
		}

		public int GetWorkingPaletteNumberUnfilledPieces( int id )
		{		
				return m_WorkingPalette.GetNumberUnfilledPieces(id);	
		}

		public void DecrementWorkingPaletteNumberUnfilledPieces ( int id)
		{
				m_WorkingPalette.DecrementNumberUnfilledPieces(id);	
		}
		
		public void IncrementWorkingPaletteNumberUnfilledPieces ( int id)
		{
				m_WorkingPalette.IncrementNumberUnfilledPieces(id);	
		}

		public JalvirioColor GetPaletteColor (int paletteType)
		{
			// Returns entry 0 of the palette at index paletteType.
			return GetPaletteColorFromPalette (0, paletteType);	
		}

		public JalvirioColor GetPaletteColor (int id, int paletteType)
		{
			return GetPaletteColorFromPalette (id, paletteType);	
		}

		private JalvirioColor GetPaletteColorFromPalette (int id, int pal)
		{
			// Reads m_Palettes directly, so id follows that palette's own order, not the working
			// palette's display order.
			return m_Palettes[ pal ].m_Colors[id].color;	
		}

		public Color GetPaletteTextColor(int id)
		{
				// Chooses a text colour to contrast with the swatch: a greyscale below 0.5 gives
				// white, otherwise black. Here id indexes the working palette in its display
				// order.
				float grey = m_WorkingPalette.m_Colors[ id ].color.GreyScale();	
					return grey < 0.5f ? Color.white : Color.black;
		}

		public Color GetPaletteAppropriateColor(int id)
		{
				return m_WorkingPalette.m_Colors[ id ].color.GetPaletteAppropriateColor();	
		}
	
		public Palette GetOriginalPalette()
		{ 
				return m_Palettes[ 0 ];	
		}

		public int GetNumColors()
		{
			return m_WorkingPalette.GetNumColors();
		}

		public int FindPaletteIDFromName( string paletteName )
		{ 
				for( int i = 0; i < m_Palettes.Count; i++ )
					if (m_Palettes[i].m_PaletteName == paletteName)
						return i; 
						
				// An unknown name falls back to index 0, the pattern palette, instead of failing.
				return 0;
		}

		public Texture2D GetWorkingPalettePaletteSwatch()
		{ 
			return m_WorkingPalette.m_PaletteSwatch;	
		}

		public string GetWorkingPalettePaletteName()
		{ 
			return m_WorkingPalette.m_PaletteName;	
		}
		
		public void ClearWorkingPaletteNumberUnfilledPieces ()
		{
					// Sets the unfilled count of every working entry to 0.
					for(int i=0; i<m_WorkingPalette.GetNumColors(); i++) 
							m_WorkingPalette.SetNumberUnfilledPieces( i, 0);
		}
	

		public void ClearWorkingPalette()
		{
			// Empties the working palette but keeps its name and swatch texture.
			m_WorkingPalette.Reset();
		}

		// At start of game, called once a pattern is loaded or starting short
		public void PrepareWorkingPalette( Pattern pattern, string paletteName, ePaletteDisplayOrder displayOrder, bool bDisplayOrderReverse, bool bRemoveUnusedColors )
		{
						Game.Log( "Palette.PrepareWorkingPalette..bRemoveUnusedColors=" + bRemoveUnusedColors );

            // The copy that follows also brings over the source palette's selected index, which is
            // where the unfilled check below begins.
            int iPaletteID = FindPaletteIDFromName( paletteName );
            
						// doing working mode that isn't necessarily separate from the original
						m_WorkingPalette.InitializeFromPalette(m_Palettes[ iPaletteID] );

            // set the pattern colors to the active palette colors
            if( pattern )
                pattern.SyncWithPalette( m_WorkingPalette, GetOriginalPalette() );

            // do any sorting by reordering m_Colors                            
            m_WorkingPalette.SetDisplayOrder( displayOrder, bDisplayOrderReverse );
            
            // Sorting has already reordered m_Colors at this point, so the removal and the second
            // sync work on the display order. Both are skipped when there is no pattern.
            if( pattern )
            {
            	// Drops entries whose numberPieces is 0 at this point. Later entries shift down,
            	// and the sync that follows sees the shortened list.
            	if (bRemoveUnusedColors)
                	m_WorkingPalette.RemoveUnusedColors();
                	
                pattern.SyncWithPalette( m_WorkingPalette, GetOriginalPalette() );
            	}

// Keep going until find unfilled
              if ( GetWorkingPaletteSize() <= GetWorkingID() || m_WorkingPalette.GetNumberUnfilledPieces( GetWorkingID() ) <= 0)
                {
                	// Reached when the current selection is past the end or its colour has no
                	// unfilled pieces. The size test runs first, so an index past the end is never
                	// read. Clearing to -1 first means the selection stays -1 if no entry has
                	// unfilled pieces.
                	SetWorkingID(-1);
                	
                  // Picks the first entry in display order that still has unfilled pieces.
                  // Example: counts [0, 3, 2] select index 1.
                  for(int i=0; i<m_WorkingPalette.GetNumColors(); i++) 
                  		if (m_WorkingPalette.GetNumberUnfilledPieces(i) > 0)
                  			{
                  				SetWorkingID(i);
	                  			break;
                  			}
                 }

            // The callback fires only after the working palette's contents, order and selection
            // are final.
            if( m_Callback != null )
                m_Callback.OnPaletteChange();
		}

	} // end PaletteController.cs
