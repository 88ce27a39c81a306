/*
 * Holds one palette as a list of colour entries, each pairing a JalvirioColor with statistics for
 * the loaded pattern: piece counts, unfilled-piece counts and covered area. Callers address
 * entries by list index. SetDisplayOrder and RemoveUnusedColors reorder or remove entries, which
 * changes which index refers to which colour, while originalSortOrderPaletteID keeps each entry's
 * starting position. A current index, m_SwatchID, selects one entry for GetIDColor and SetIDColor,
 * and -1 means none is selected. Display ordering copies the entries into a scratch list, sorts it
 * with one of the Compare methods, optionally reverses it and writes it back over m_Colors.
 */
using System.Collections.Generic;
using UnityEngine;

//***********************************************************
// Palette
// Contains the colors used in a pattern
//***********************************************************

public class Palette
	{
		/// <summary>
		/// PaletteController.AddOriginalSwatchToEnd checks this limit before appending to the
		/// pattern palette.
		/// </summary>
		public const int MAX_PALETTE_SIZE = 1000;

		public string m_PaletteName; 
		public string m_PaletteDescription; 
		/// <summary>
		/// Set through SetPaletteCategory and copied by InitializeFromPalette.
		/// </summary>
		private ePaletteCategory m_PaletteCategory;

		/// <summary>
		/// Set by the name, description and category setters, by SetIDColor and by Reset;
		/// InitializeFromPalette copies it from the source.
		/// </summary>
		private bool m_bModified;
		/// <summary>
		/// Public, and PaletteController appends to it directly. InitializeFromPalette replaces it
		/// with a new list, so references held to the old list stop tracking this palette.
		/// </summary>
		public List<SColorStructure> m_Colors = new List<SColorStructure>();

		/// <summary>
		/// Rebuilt by DisplayOrderInit on every display-order call and only used while
		/// SetDisplayOrder runs.
		/// </summary>
		private List<SColorStructure> m_DisplayOrderColors; // temporary for sorting for display order

		/// <summary>
		/// A value type: reading m_Colors[i] yields a copy, so every setter below copies the entry,
		/// changes the copy and stores it back.
		/// </summary>
		public struct SColorStructure
		{
			public JalvirioColor color; // color swatch
			public float patternArea;
			/// <summary>
			/// NormalizePatternArea fills this with patternArea divided by the largest patternArea
			/// in the palette.
			/// </summary>
			public float normalizedPatternArea;
			public int numberPieces;
			public int numberUnfilledPieces;
			public int flag;		// subdivision area section
			/// <summary>
			/// The index the entry had when it was first added. Sorting moves entries but keeps
			/// this value, which lets ORIGINAL_DISPLAY_ORDER restore the starting order.
			/// </summary>
			public int originalSortOrderPaletteID;
			public string colorName;
			public int displayOrder;
		}
		
		/// <summary>
		/// The current entry index. It is -1 when SetID runs on an empty palette or when
		/// PaletteController finds nothing left unfilled.
		/// </summary>
		private int m_SwatchID;
		/// <summary>
		/// Built by CreatePaletteSwatch. InitializeFromPalette shares the same texture object with
		/// the source palette.
		/// </summary>
		public Texture2D m_PaletteSwatch;			// for palette icon

		//********************************************
		// Constructor
		//********************************************
		public Palette () 
		{
			m_bModified = false;
			m_SwatchID = 0;
			m_Colors = new List<SColorStructure>();
		}
		
///////////////////////////////////////////////////////////////////////////////////////////////////////////////

		//***************************************************
		// Global commands
		//***************************************************
		public int GetNumColors()
		{
			return m_Colors.Count;
		}
			
		/// <summary>
		/// Each entry gets a fresh JalvirioColor built from the source colour, so later changes to a
		/// colour object in this palette do not reach the source palette. The swatch texture and
		/// name strings are shared, not copied.
		/// </summary>
		public void InitializeFromPalette(Palette palette)
		{		
			m_bModified = palette.m_bModified;
			m_PaletteName = palette.m_PaletteName; 
			m_PaletteDescription = palette.m_PaletteDescription; 
			m_PaletteCategory = palette.m_PaletteCategory;
			
			m_SwatchID = palette.m_SwatchID;
			m_PaletteSwatch = palette.m_PaletteSwatch;

			// clone SColorStructure
			m_Colors = new List<SColorStructure>();
			for(int i=0; i<palette.m_Colors.Count; i++) 
				{
					SColorStructure colorStructure = new Palette.SColorStructure();
					
					colorStructure.color = new JalvirioColor(palette.m_Colors[i].color.m_Color);
					colorStructure.patternArea = palette.m_Colors[i].patternArea;
					colorStructure.normalizedPatternArea = palette.m_Colors[i].normalizedPatternArea;
					colorStructure.numberPieces = palette.m_Colors[i].numberPieces; 
					colorStructure.numberUnfilledPieces = palette.m_Colors[i].numberUnfilledPieces; 
					colorStructure.flag= palette.m_Colors[i].flag;
					colorStructure.originalSortOrderPaletteID = palette.m_Colors[i].originalSortOrderPaletteID;
					colorStructure.colorName = palette.m_Colors[i].colorName;
					colorStructure.displayOrder = palette.m_Colors[i].displayOrder;

					m_Colors.Add( colorStructure );
				}
		}
		
		/// <summary>
		/// Walks backwards so each RemoveAt only shifts entries already visited. Example: pieces
		/// [0, 0, 5] remove index 1, then index 0, leaving [5]; a forward walk would step past the
		/// second zero.
		/// </summary>
		public void RemoveUnusedColors()
		{
			for(int i=m_Colors.Count-1; i>=0; i--) 
			{
				if( m_Colors[i].numberPieces == 0 )
				    m_Colors.RemoveAt(i);
			}
		}
			
		/// <summary>
		/// Clears the entries and selects index 0 but keeps the name, description, category and
		/// swatch texture. The texture keeps showing the old colours until CreatePaletteSwatch runs
		/// again.
		/// </summary>
		public void  Reset()
		{
			m_bModified = true;
			m_SwatchID = 0;
			m_Colors.Clear();
		}
		
		//***************************************************
		// Meta commands
		//***************************************************
		public void SetPaletteName (string paletteName) 
		{
			m_PaletteName = paletteName;
			SetModified();
		}		

		public string GetPaletteName ()
		{
			return m_PaletteName;
		}

		public void SetPaletteDescription (string paletteDescription)
		{
			m_PaletteDescription = paletteDescription;
			SetModified();
		}

		public void SetPaletteCategory( ePaletteCategory category )
		{
			m_PaletteCategory = category;
			SetModified();
		}

		public ePaletteCategory GetPaletteCategory()
		{
			return m_PaletteCategory;
		}

		/// <summary>
		/// ID is the current list index; after sorting it can differ from the value returned.
		/// </summary>
		public int GetOriginalSortOrderPaletteID(int ID)
		{
			return m_Colors[ID].originalSortOrderPaletteID;	
		}

		private void SetModified ()
		{
			m_bModified = true;
		}
		
		//***************************************************
		// Swatch commands
		//***************************************************

		// accessors
		public JalvirioColor GetColor(int ID)
		{
				return m_Colors[ID].color;
		}

		public void SetNumberPieces (int ID, int numPieces)
		{
				// Copy out, change, write back. Assigning to a field of m_Colors[ID] directly does
				// not compile, because the list indexer returns a copy of the struct.
				SColorStructure colorStructure = m_Colors[ ID ];
				colorStructure.numberPieces = numPieces;	
				m_Colors[ ID ] = colorStructure;	
		}

		public int GetNumberPieces (int ID)
		{
			return m_Colors[ ID ].numberPieces;
		}
		
		public void SetNumberUnfilledPieces (int ID, int numUnfilledPieces)
		{
				SColorStructure colorStructure = m_Colors[ ID ];
				colorStructure.numberUnfilledPieces = numUnfilledPieces;	
				m_Colors[ ID ] = colorStructure;	
		}

		public int GetNumberUnfilledPieces (int ID)
		{
			// An empty palette yields 0 instead of indexing into the list. Any other index outside
			// the list still throws from the List indexer.
			if (m_Colors.Count == 0)
				return 0;
				return m_Colors[ID].numberUnfilledPieces;
		}
 
		public void DecrementNumberUnfilledPieces (int ID)
		{
			// No floor is applied, so repeated calls can take the count below zero.
			// PaletteController treats any count at or below 0 as nothing left to fill.
			SetNumberUnfilledPieces(ID, GetNumberUnfilledPieces(ID) - 1);
		}
		
		public void IncrementNumberUnfilledPieces (int ID)
		{
			int unfilled = GetNumberUnfilledPieces(ID) ;	
			SetNumberUnfilledPieces(ID, unfilled + 1);
		} 

		public void ClearNumberUnfilledPieces(int ID)
		{
			SetNumberUnfilledPieces(ID, 0);
		}

		/// <summary>
		/// Clamps only from above: an ID past the end becomes the last index, and on an empty
		/// palette that is -1. Negative IDs are stored unchanged.
		/// </summary>
		public void SetID (int id)
		{
			if ( id >= GetNumColors() )
				m_SwatchID =  GetNumColors() - 1;
			else
				m_SwatchID = id;
		}

		public int GetID ()
		{
			return m_SwatchID;
		}

		/// <summary>
		/// Steps to the next entry and wraps to 0 after the last one. A selection of -1 stays -1.
		/// Example: with 3 entries, ID 2 advances to 0.
		/// </summary>
		public void AdvanceID()
		{
			if (m_SwatchID == -1)
				return;

			if (m_Colors.Count == 0)
				return;

			m_SwatchID++;
			if (m_SwatchID >= m_Colors.Count)
				m_SwatchID = 0;
		}
		
		/// <summary>
		/// Requires m_SwatchID to be a valid index; -1 is not one.
		/// </summary>
		public JalvirioColor GetIDColor()
		{
			return m_Colors[ m_SwatchID ].color;
		}

		public void SetIDColor(JalvirioColor color)
		{		
			// Replaces the colour object of the current entry. Unlike the piece, area and
			// unfilled-count setters, this setter marks the palette modified.
			SColorStructure colorStructure = m_Colors[ m_SwatchID ];
			colorStructure.color = color;
			m_Colors[ m_SwatchID ] = colorStructure;			
			SetModified();
    }

///////////////////////////////////////////////////////////////////////////
    // pattern stats

		public void SetPatternArea(int ID, float area)
		{
			SColorStructure colorStructure = m_Colors[ ID ];
			colorStructure.patternArea = area;	
			m_Colors[ ID ] = colorStructure;
		}

		/// <summary>
		/// Scales every area so the largest becomes 1. Example: areas 2, 5 and 10 give 0.2, 0.5 and
		/// 1. If all areas are 0, every normalized area is 0.
		/// </summary>
		public void NormalizePatternArea()
		{
			float max = 0f;
			for(int i=0; i<m_Colors.Count; i++)
			if (m_Colors[i].patternArea > max)
					max = m_Colors[i].patternArea;

			for(int i=0; i<m_Colors.Count; i++)
				{
					SColorStructure colorStructure = m_Colors[ i ];
					colorStructure.normalizedPatternArea = max > 0f ? m_Colors[i].patternArea / max : 0f;	
					m_Colors[ i ] = colorStructure;
				}		
		}
		
		// build palette canvas
		public void CreatePaletteSwatch()
		{
			// A new 100 by 20 texture is created on every call and replaces the reference to the
			// previous one.
			m_PaletteSwatch = new Texture2D(100, 20);
			// The Count test keeps an empty palette from indexing into m_Colors; in that case
			// Apply runs with no pixels written.
			for (int x = 0; x < m_PaletteSwatch.width && m_Colors.Count > 0; x++)
				for (int y = 0; y < m_PaletteSwatch.height; y++)
					{
						// Maps each column to a colour, giving every colour a vertical band of
						// equal width; since x stays below width, colorID stays below Count.
						// Example: 10 colours give colorID = 10 * x / 100, so columns 0 to 9 show
						// colour 0 and columns 90 to 99 show colour 9. With more than 100 colours,
						// some are never drawn.
						int colorID = (int) ((float) m_Colors.Count * x / m_PaletteSwatch.width);
						m_PaletteSwatch.SetPixel(x, y, m_Colors[ colorID ].color.m_Color);
					}

			// Uploads the SetPixel writes to the GPU; until Apply runs, the texture does not show
			// them.
			m_PaletteSwatch.Apply();
		}		

///////////////////////////////////////////////////////
    // set display order
    public void SetDisplayOrder(ePaletteDisplayOrder displayOrder, bool reverse)
    {
            // Any value without a case here leaves m_Colors in its current order.
            switch (displayOrder)
            {
                case ePaletteDisplayOrder.ORIGINAL_DISPLAY_ORDER:
                    SetDisplayOrderOriginalOrder(reverse);
                break;
                case ePaletteDisplayOrder.NUM_PIECES_DISPLAY_ORDER:
                    SetDisplayOrderNumPieces(reverse);
                break;
                case ePaletteDisplayOrder.AREA_DISPLAY_ORDER:
                    SetDisplayOrderArea(reverse);
                break;                
                case ePaletteDisplayOrder.COLOR_NAME_DISPLAY_ORDER:
                    SetDisplayOrderColorName(reverse);
                break;                
                case ePaletteDisplayOrder.HUE_DISPLAY_ORDER:
                    SetDisplayOrderHue(reverse);
                break;                
                case ePaletteDisplayOrder.SATURATION_DISPLAY_ORDER:
                    SetDisplayOrderSaturation(reverse);
                break;                
                case ePaletteDisplayOrder.VALUE_DISPLAY_ORDER:
                    SetDisplayOrderValue(reverse);
                break;   
            }  
    }

    /// <summary>
    /// These comparers sort ascending, except CompareArea and CompareNumPieces, which negate the
    /// result to put the largest first.
    /// </summary>
    public int CompareOriginalOrder( SColorStructure x, SColorStructure y ) 
    {
        return( x.originalSortOrderPaletteID.CompareTo( y.originalSortOrderPaletteID ) );
    }
    
    public int CompareColorName( SColorStructure x, SColorStructure y ) 
    {
        // string.CompareTo is culture-sensitive and compares character by character, so "Color 10"
        // sorts before "Color 2".
        return( x.colorName.CompareTo( y.colorName ) );
    }

    public int CompareArea( SColorStructure x, SColorStructure y ) 
    {
        // Negation reverses the order. Example: areas 2 and 5 compare as positive, so 5 sorts
        // before 2.
        return(- (x.patternArea).CompareTo( y.patternArea ) );
    }

    public int CompareNumPieces( SColorStructure x, SColorStructure y ) 
    {
        return(- x.numberPieces.CompareTo( y.numberPieces ) );
    }

    public int CompareHue( SColorStructure x, SColorStructure y ) 
    {
        return( x.color.m_Hue.CompareTo( y.color.m_Hue ) );
    }
    
    public int CompareSaturation( SColorStructure x, SColorStructure y ) 
    {
        return( x.color.m_Saturation.CompareTo( y.color.m_Saturation ) );
    }

    public int CompareValue( SColorStructure x, SColorStructure y ) 
    {
        return( x.color.m_Value.CompareTo( y.color.m_Value ) );
    }  
    
    /// <summary>
    /// The entries are structs, so the scratch list holds its own copies of them; the JalvirioColor
    /// objects inside are still shared with m_Colors.
    /// </summary>
    private void DisplayOrderInit()
    {
        m_DisplayOrderColors = new List<SColorStructure>();
        for( int i = 0; i < GetNumColors(); i++ )
            m_DisplayOrderColors.Add( m_Colors[ i ] ); 
    }

  	private void SetDisplayOrderOriginalOrder( bool reverse )
	  {
        DisplayOrderInit();
        // List.Sort is not stable, so entries with equal keys can come out in any order relative
        // to each other.
        m_DisplayOrderColors.Sort( CompareOriginalOrder );
        DisplayOrderFinish( reverse );
  	}
  	
  	private void SetDisplayOrderColorName( bool reverse )
	  {
        DisplayOrderInit();
        m_DisplayOrderColors.Sort( CompareColorName );
        DisplayOrderFinish( reverse );
  	}

  	private void SetDisplayOrderArea( bool reverse )
	  {
        DisplayOrderInit();
        m_DisplayOrderColors.Sort( CompareArea );
        DisplayOrderFinish( reverse );
  	}

  	private void SetDisplayOrderNumPieces( bool reverse )
	  {
        DisplayOrderInit();
        m_DisplayOrderColors.Sort( CompareNumPieces );
        DisplayOrderFinish( reverse );
  	}

  	private void SetDisplayOrderHue( bool reverse )
	  {
        DisplayOrderInit();
        m_DisplayOrderColors.Sort( CompareHue );
        DisplayOrderFinish( reverse );
  	}

  	private void SetDisplayOrderSaturation( bool reverse )
	  {
        DisplayOrderInit();
        m_DisplayOrderColors.Sort( CompareSaturation );
        DisplayOrderFinish( reverse );
  	}

  	private void SetDisplayOrderValue( bool reverse )
	  {
        DisplayOrderInit();
        m_DisplayOrderColors.Sort( CompareValue );
        DisplayOrderFinish( reverse );
  	}

  	/// <summary>
  	/// Reverse flips the whole sorted list, so reverse area order puts the smallest first. The
  	/// copy-back then overwrites m_Colors index by index. The lengths match because the scratch
  	/// list was built from the same m_Colors.
  	/// </summary>
  	private void DisplayOrderFinish( bool reverse )
   	{
        if( reverse )
            m_DisplayOrderColors.Reverse();

        for( int i = 0; i < GetNumColors(); i++ )
            m_Colors[ i ] = m_DisplayOrderColors[ i ]; 
    }
}
