/*
 * Turns an integer id into a row of glyph rectangles cut from a horizontal texture strip, in the
 * number system chosen in the game settings. GenerateGlyphs reads the system, builds a fresh
 * m_Glyphs list, and adds glyph indices through AddGlyphDigit, which converts each index into a
 * texture-space x offset and width. It also records the strip's texture aspect and then totals the
 * row size in ComputeGlyphArea. The getters only read those results, so they reflect the most
 * recent GenerateGlyphs call.
 */
using UnityEngine;
using System.Collections.Generic;

public class Numbers  
{
	public enum eNumberDisplay
	{
		Palette_Number_Display,
		Pattern_Number_Display,
	}
	
	/// <summary>
	/// One glyph's rectangle in normalized texture coordinates. x is the left edge and dx the
	/// width, both in 0..1 across the strip. y is always 0 and dy always 1, so each glyph covers
	/// the full strip height.
	/// </summary>
	public struct NumberGlyph
	{
		public float x;
		public float y;
		public float dx;
		public float dy;
	}

	/// <summary>
	/// Null until GenerateGlyphs first runs. Each call replaces the list rather than clearing it,
	/// so a list obtained earlier from GetGlyphList keeps its old contents.
	/// </summary>
	public List<NumberGlyph> m_Glyphs;

	private float	m_GlyphsWidth;
	private float	m_GlyphsHeight;
	/// <summary>
	/// Set by each number-system branch of GenerateGlyphs. A branch that exits early leaves the
	/// previous call's value in place.
	/// </summary>
	private float	m_GlyphsTextureAspect = 1.0f;


	// **************
	// public methods
	
	public Numbers()
    {
    }

	public float GetGlyphsWidth()
	{
		return m_GlyphsWidth;
	}

	public float GetGlyphsHeight()
	{
		return m_GlyphsHeight;
	}

	public float GetGlyphsTextureAspect()
	{
		return m_GlyphsTextureAspect;
	}
	
	/// <summary>
	/// Combines the summed glyph size with the strip's texture aspect. Example: a single NORMAL
	/// glyph 7 has dx 0.7729492 - 0.6748047 = 0.0981445 and height 1, so the aspect is 0.15063477 /
	/// 0.0981445, about 1.535.
	/// </summary>
	public float GetGlyphsAspect()
	{
		return (m_GlyphsHeight * m_GlyphsTextureAspect)/m_GlyphsWidth;
	}

	public int GetNumGlyphs()
	{
		return m_Glyphs.Count;
	}

	public NumberGlyph GetGlyph(int id)
	{
		return m_Glyphs[id]; 
	}
	
	public List<NumberGlyph> GetGlyphList()
	{
		return m_Glyphs; 
	}

	/// <summary>
	/// The system index is cast from an int in settings; palette and pattern displays read separate
	/// settings. The list must exist before the switch because AddGlyphDigit appends to it. Glyphs
	/// are added left to right in the order they are emitted. ComputeGlyphArea runs last so width
	/// and height match the finished list.
	/// </summary>
	public void GenerateGlyphs(eNumberDisplay numberDisplay, int id)
    {
		Settings settings = Game.Instance.m_Settings;		
		
		eNumberSystem system;
		if (numberDisplay == eNumberDisplay.Palette_Number_Display)
		{
			system =(eNumberSystem)settings.GetNumbersPaletteSystem();
		}
		else
		{
			system =(eNumberSystem)settings.GetNumbersPatternSystem();
		}
			
		m_Glyphs = new List<NumberGlyph>();
	
		switch (system)
		{
			// Glyph 11 follows the hundreds place and glyph 10 follows the tens place, and a place
			// digit of 1 is written as the follower alone. Example 215: hundreds 2 emits 2 and 11,
			// tens 1 emits 10, units 5 emits 5. For 105 the zero tens digit emits glyph 0. A zero
			// units digit emits nothing.
			case eNumberSystem.CHINESE_NUMBER_SYSTEM:
			{
				// This exit skips the texture aspect and ComputeGlyphArea, so both keep the values
				// from the previous call, and m_Glyphs stays empty.
				if (id >= 1000)
					return;	

				if (id >= 100)
				{
					int digit = id/100;
					if (digit == 1)
					{
						AddGlyphDigit(system,11);
					}
					else
					{
						AddGlyphDigit(system,digit);
						AddGlyphDigit(system,11);
					}
						
				}
				if (id >= 10)
				{
					int digit = id%100/10;
					if (digit == 0)
					{
						AddGlyphDigit(system,0);
					}
					else if (digit == 1)
					{
						AddGlyphDigit(system,10);
					}
					else
					{
						AddGlyphDigit(system,digit);
						AddGlyphDigit(system,10);
					}
				}
				
				int d = id%10;
				if (d != 0)
				{
					AddGlyphDigit(system,d);
				}
				
				m_GlyphsTextureAspect = 81.05469f/1000.0f;
				break;
			}
			
			// Each place has its own band of indices: units d map to d-1, tens to d+8, hundreds to
			// d+17, and thousands reuse d-1 after a leading glyph 30. Zero digits are skipped
			// except in the highest place, and glyph 27 always closes the number. Example 245:
			// glyphs 19, 12, 4, 27.
			case eNumberSystem.GREEK_NUMBER_SYSTEM:
			{
				if (id >= 1000)
				{
					AddGlyphDigit(system,30);
					int digit = id/1000;
					if (digit != 0)
					{
						AddGlyphDigit(system,digit-1);
					}
						
					digit = (id%1000)/100;
					if (digit != 0)
					{
						AddGlyphDigit(system,digit+17);
					}
					
					digit = (id%100)/10;
					if (digit != 0)
					{
						AddGlyphDigit(system,digit+8);
					}
					
					digit = (id%10);
					if (digit != 0)
					{
						AddGlyphDigit(system,digit-1);
					}
					
					AddGlyphDigit(system,27);
				}
				else if (id >= 100)
				{
					int digit = id/100;
					AddGlyphDigit(system,digit+17);
						
					digit = (id%100)/10;
					if (digit != 0)
					{
						AddGlyphDigit(system,digit+8);
					}
					
					digit = (id%10);
					if (digit != 0)
					{
						AddGlyphDigit(system,digit-1);
					}
					
					AddGlyphDigit(system,27);
				}
				else if (id >= 10)
				{
					int digit = (id%100)/10;
					AddGlyphDigit(system,digit+8);
						
					digit = (id%10);
					if (digit != 0)
					{
						AddGlyphDigit(system,digit-1);
					}
					
					AddGlyphDigit(system,27);
				}
				else
				{
					int digit = (id%10);
					AddGlyphDigit(system,digit-1);
					AddGlyphDigit(system,27);
				}

				m_GlyphsTextureAspect = 73.24219f/1000.0f;
				break;
			}
			
			// One glyph per decimal digit, most significant first, and the glyph index equals the
			// digit. Zeros are kept, so 305 gives 3, 0, 5. The THAI and INDIAN branches follow the
			// same pattern with their own strips.
			case eNumberSystem.NORMAL_NUMBER_SYSTEM:
			{
				if (id >= 1000)
				{
					int digit = id/1000;
					AddGlyphDigit(system,digit);
					digit = (id%1000)/100;
					AddGlyphDigit(system,digit);
					digit = (id%100)/10;
					AddGlyphDigit(system,digit);
					digit = (id%10);
					AddGlyphDigit(system,digit);
				}
				else if (id >= 100)
				{
					int digit = id/100;
					AddGlyphDigit(system,digit);
					digit = (id%100)/10;
					AddGlyphDigit(system,digit);
					digit = (id%10);
					AddGlyphDigit(system,digit);
				}
				else if (id >= 10)
				{
					int digit = (id%100)/10;
					AddGlyphDigit(system,digit);
					digit = (id%10);
					AddGlyphDigit(system,digit);
				}
				else
				{
					int digit = (id%10);
					AddGlyphDigit(system,digit);
				}
				
				m_GlyphsTextureAspect = 150.63477f/1000.0f;
				break;
			}
					
			// The hundreds, tens and units places each use a pair of glyphs, written as repeats or
			// an ordered pair: units use 0 and 1 (and 2 for 9), tens use 2 and 3 (and 4 for 9),
			// hundreds use 4 and 5 (and 6 for 9). Example 49: tens 4 gives 2, 3 and units 9 gives
			// 0, 2. Only an id of exactly 1000 emits glyph 6 alone.
			case eNumberSystem.ROMAN_NUMBER_SYSTEM:
			{
				// Only the id 1000 case keeps this value. Every other id overwrites it further
				// down.
				m_GlyphsTextureAspect = 184.95297f/1000.0f;
				if (id == 1000)
				{
					AddGlyphDigit(system,6);
				}
				else
				{
					// (id/100)%10 keeps only the hundreds place, so the thousands place never adds
					// glyphs on this path.
					int digit = (id/100)%10;
					if (digit != 0)
					{
						switch(digit)
						{
							case 1:
							{
								AddGlyphDigit(system,4);
								break;
							}
							case 2:
							{
								AddGlyphDigit(system,4);
								AddGlyphDigit(system,4);
								break;
							}
							
							case 3:
							{
								AddGlyphDigit(system,4);
								AddGlyphDigit(system,4);
								AddGlyphDigit(system,4);
								break;
							}
							
							case 4:
							{
								AddGlyphDigit(system,4);
								AddGlyphDigit(system,5);
								break;
							}
							
							case 5:
							{
								AddGlyphDigit(system,5);
								break;
							}
							
							case 6:
							{
								AddGlyphDigit(system,5);
								AddGlyphDigit(system,4);
								break;
							}
							
							case 7:
							{
								AddGlyphDigit(system,5);
								AddGlyphDigit(system,4);
								AddGlyphDigit(system,4);
								break;
							}
							
							case 8:
							{
								AddGlyphDigit(system,5);
								AddGlyphDigit(system,4);
								AddGlyphDigit(system,4);
								AddGlyphDigit(system,4);
								break;
							}
							
							case 9:
							{
								AddGlyphDigit(system,4);
								AddGlyphDigit(system,6);
								break;
							}
						}
					}
					
					digit = (id/10)%10;
					if (digit != 0)
					{
						switch(digit)
						{
							case 1:
							{
								AddGlyphDigit(system,2);
								break;
							}
							
							case 2:
							{
								AddGlyphDigit(system,2);
								AddGlyphDigit(system,2);
								break;
							}
							
							case 3:
							{
								AddGlyphDigit(system,2);
								AddGlyphDigit(system,2);
								AddGlyphDigit(system,2);
								break;
							}
							
							case 4:
							{
								AddGlyphDigit(system,2);
								AddGlyphDigit(system,3);
								break;
							}
							
							case 5:
							{
								AddGlyphDigit(system,3);
								break;
							}
							
							case 6:
							{
								AddGlyphDigit(system,3);
								AddGlyphDigit(system,2);
								break;
							}
							
							case 7:
							{
								AddGlyphDigit(system,3);
								AddGlyphDigit(system,2);
								AddGlyphDigit(system,2);
								break;
							}
							
							case 8:
							{
								AddGlyphDigit(system,3);
								AddGlyphDigit(system,2);
								AddGlyphDigit(system,2);
								AddGlyphDigit(system,2);
								break;
							}
							
							case 9:
							{
								AddGlyphDigit(system,2);
								AddGlyphDigit(system,4);
								break;
							}
						}
					}
					
					digit = (id%10);
					if (digit != 0)
					{
						switch(digit)
						{
							case 1:
							{
								AddGlyphDigit(system,0);
								break;
							}
							
							case 2:
							{
								AddGlyphDigit(system,0);
								AddGlyphDigit(system,0);
								break;
							}
							
							case 3:
							{
								AddGlyphDigit(system,0);
								AddGlyphDigit(system,0);
								AddGlyphDigit(system,0);
								break;
							}
							
							case 4:
							{
								AddGlyphDigit(system,0);
								AddGlyphDigit(system,1);
								break;
							}
							
							case 5:
							{
								AddGlyphDigit(system,1);
								break;
							}
							
							case 6:
							{
								AddGlyphDigit(system,1);
								AddGlyphDigit(system,0);
								break;
							}
							
							case 7:
							{
								AddGlyphDigit(system,1);
								AddGlyphDigit(system,0);
								AddGlyphDigit(system,0);
								break;
							}
							
							case 8:
							{
								AddGlyphDigit(system,1);
								AddGlyphDigit(system,0);
								AddGlyphDigit(system,0);
								AddGlyphDigit(system,0);
								break;
							}
							
							case 9:
							{
								AddGlyphDigit(system,0);
								AddGlyphDigit(system,2);
								break;
							}
						}
					}
					m_GlyphsTextureAspect = 185.0586f/1000.0f;
				}
					
				break;
			}
			
			// Places are emitted from units upward, the reverse of the other systems. Units d map
			// to d-1, tens to d+8, and hundreds 1 to 4 to d+17, while larger hundreds emit two or
			// three glyphs from higher indices. Example 123: glyphs 2, 10, 18. The ids 15 and 16
			// bypass this and use fixed pairs: 5, 8 and 6, 8.
			case eNumberSystem.HEBREW_NUMBER_SYSTEM:
			{
				if (id == 15)
				{
					AddGlyphDigit(system,5);
					AddGlyphDigit(system,8);
				}
				else if (id == 16)
				{
					AddGlyphDigit(system,6);
					AddGlyphDigit(system,8);
				}
				else
				{
					int digit = id%10;
					if (digit != 0)
					{
						AddGlyphDigit(system,digit-1);
					}
					
					digit = ((id/10)%10);
					if (digit != 0)
					{
						AddGlyphDigit(system,digit+8);
					}
						
					digit = ((id/100)%10);
					if (digit != 0)
					{
						if (digit == 1 || digit == 2 || digit == 3 || digit == 4)
						{
							AddGlyphDigit(system,digit+17);
						}
						else if (digit == 5)
						{
							AddGlyphDigit(system,digit+18);
							AddGlyphDigit(system,digit+21);
						}
						else if (digit == 6)
						{
							AddGlyphDigit(system,digit+19);
							AddGlyphDigit(system,digit+21);
						}
						else if (digit == 7)
						{
							AddGlyphDigit(system,digit+20);
							AddGlyphDigit(system,digit+21);
						}
						else if (digit == 8)
						{
							AddGlyphDigit(system,digit+21);
							AddGlyphDigit(system,digit+21);
						}
						else if (digit == 9)
						{
							AddGlyphDigit(system,digit+17);
							AddGlyphDigit(system,digit+21);
							AddGlyphDigit(system,digit+21);
						}
					}

				}

				m_GlyphsTextureAspect = 86.66992f/1000.0f;
				break;
			}
			
			case eNumberSystem.THAI_NUMBER_SYSTEM:
			{
				if (id >= 1000)
				{
					int digit = id/1000;
					AddGlyphDigit(system,digit);
					digit = (id%1000)/100;
					AddGlyphDigit(system,digit);
					digit = (id%100)/10;
					AddGlyphDigit(system,digit);
					digit = (id%10);
					AddGlyphDigit(system,digit);
				}
				else if (id >= 100)
				{
					int digit = id/100;
					AddGlyphDigit(system,digit);
					digit = (id%100)/10;
					AddGlyphDigit(system,digit);
					digit = (id%10);
					AddGlyphDigit(system,digit);
				}
				else if (id >= 10)
				{
					int digit = (id%100)/10;
					AddGlyphDigit(system,digit);
					digit = (id%10);
					AddGlyphDigit(system,digit);
				}
				else
				{
					int digit = (id%10);
					AddGlyphDigit(system,digit);
				}
				
				m_GlyphsTextureAspect = 120.36133f/1000.0f;
				break;
			}
			
			case eNumberSystem.INDIAN_NUMBER_SYSTEM:
			{
				if (id >= 1000)
				{
					int digit = id/1000;
					AddGlyphDigit(system,digit);
					digit = (id%1000)/100;
					AddGlyphDigit(system,digit);
					digit = (id%100)/10;
					AddGlyphDigit(system,digit);
					digit = (id%10);
					AddGlyphDigit(system,digit);
				}
				else if (id >= 100)
				{
					int digit = id/100;
					AddGlyphDigit(system,digit);
					digit = (id%100)/10;
					AddGlyphDigit(system,digit);
					digit = (id%10);
					AddGlyphDigit(system,digit);
				}
				else if (id >= 10)
				{
					int digit = (id%100)/10;
					AddGlyphDigit(system,digit);
					digit = (id%10);
					AddGlyphDigit(system,digit);
				}
				else
				{
					int digit = (id%10);
					AddGlyphDigit(system,digit);
				}
				
				m_GlyphsTextureAspect = 150.8789f/1000.0f;
				break;
			}
			
			// Markers follow each place: 11 after thousands, 10 after hundreds and 9 after tens. A
			// digit glyph (d-1) precedes a hundreds or tens marker only when the digit exceeds 1,
			// while the thousands digit is always written. Example 1210: glyphs 0, 11, 1, 10, 9.
			case eNumberSystem.KOREAN_NUMBER_SYSTEM:
			{
				if (id >= 1000)
				{
					int digit = id/1000;
					AddGlyphDigit(system,digit-1);
					AddGlyphDigit(system,11);

					digit = (id%1000)/100;
					if (digit > 0)
					{
						if (digit > 1)
						{
							AddGlyphDigit(system,digit-1);
						}
							
						AddGlyphDigit(system,10);
					}
					
					digit = (id%100)/10;
					if (digit > 0)
					{
						if (digit > 1)
						{
							AddGlyphDigit(system,digit-1);
						}
						
						AddGlyphDigit(system,9);
					}
					
					digit = (id%10);
					if (digit > 0)
					{
						AddGlyphDigit(system,digit-1);
					}
				}
				else if (id >= 100)
				{
					int digit = id/100;
					if (digit > 1)
					{
						AddGlyphDigit(system,digit-1);
					}
					
					AddGlyphDigit(system,10);

					digit = (id%100)/10;
					if (digit > 0)
					{
						if (digit > 1)
						{
							AddGlyphDigit(system,digit-1);
						}
						
						AddGlyphDigit(system,9);
					}
					
					digit = (id%10);
					if (digit > 0)
					{
						AddGlyphDigit(system,digit-1);
					}
				}
				else if (id >= 10)
				{
					int digit = (id%100)/10;
					if (digit > 1)
					{
						AddGlyphDigit(system,digit-1);
					}
						
					AddGlyphDigit(system,9);
					
					digit = (id%10);
					if (digit > 0)
					{
						AddGlyphDigit(system,digit-1);
					}
				}
				else
				{
					int digit = (id%10);
					AddGlyphDigit(system,digit-1);
				}
				
				m_GlyphsTextureAspect = 104.98047f/1000.0f;
				break;
			}
			
			// Glyph 0 always leads, then each decimal digit d maps to glyph d+1, most significant
			// first. Example 42: glyphs 0, 5, 3.
			case eNumberSystem.BRAILLE_NUMBER_SYSTEM:
			{
				AddGlyphDigit(system,0);

				if (id >= 1000)
				{
					int digit = id/1000;
					if (digit > 0)
					{
						AddGlyphDigit(system,digit+1);
					}
						
					digit = (id%1000)/100;
					AddGlyphDigit(system,digit+1);

					digit = (id%100)/10;
					AddGlyphDigit(system,digit+1);
					
					digit = (id%10);
					AddGlyphDigit(system,digit+1);
				}
				else if (id >= 100)
				{
					int digit = id/100;
					AddGlyphDigit(system,digit+1);

					digit = (id%100)/10;
					AddGlyphDigit(system,digit+1);
					
					digit = (id%10);
					AddGlyphDigit(system,digit+1);
				}
				else if (id >= 10)
				{
					int digit = (id%100)/10;
					AddGlyphDigit(system,digit+1);
					
					digit = (id%10);
					AddGlyphDigit(system,digit+1);
				}
				else
				{
					int digit = (id%10);
					AddGlyphDigit(system,digit+1);
				}
				
				m_GlyphsTextureAspect = 127.68555f/1000.0f;
				break;
			}
		}
		
		ComputeGlyphArea();
    }
	
	/// <summary>
	/// Each table lists ascending left-edge positions from 0.0 to a final 1.0, so glyph i spans
	/// entries i to i+1 and digit + 1 must also be a valid index. Example: NORMAL glyph 1 has x
	/// 0.1081543 and dx 0.1850586 - 0.1081543 = 0.0769043. The tables are rebuilt on every call. A
	/// system with no matching case adds nothing.
	/// </summary>
	private void AddGlyphDigit(eNumberSystem numberSystem, int digit)
    {
    	NumberGlyph glyph;
    	
    	float[] normalNumbers = {0.0f, 108.1543f/1000.0f, 185.0586f/1000.0f, 294.18945f/1000.0f, 386.4746f/1000.0f, 483.88672f/1000.0f, 578.8574f/1000.0f, 674.8047f/1000.0f, 772.9492f/1000.0f, 867.1875f/1000.0f, 963.3789f/1000.0f, 1.0f};
    	float[] romanNumbers = {0.0f, 54.6875f/1000.0f, 212.89062f/1000.0f, 368.16406f/1000.0f, 490.23438f/1000.0f, 648.4375f/1000.0f, 811.52344f/1000.0f, 1.0f};
    	float[] hebrewNumbers = {0.0f, 54.443359f/1000.0f, 100.097656f/1000.0f, 130.12695f/1000.0f, 174.07227f/1000.0f,
								 225.83008f/1000.0f, 253.66211f/1000.0f, 287.10938f/1000.0f, 339.84375f/1000.0f,
								 395.01953f/1000.0f, 423.33984f/1000.0f, 466.55273f/1000.0f, 508.78906f/1000.0f,
								 561.52344f/1000.0f, 590.8203f/1000.0f, 645.9961f/1000.0f, 687.0117f/1000.0f,
								 728.02734f/1000.0f, 757.8125f/1000.0f, 828.6133f/1000.0f, 873.0469f/1000.0f,
								 931.6406f/1000.0f, 1.0f};
    	float[] chineseNumbers = {0.0f, 76.66016f/1000.0f, 152.58789f/1000.0f, 230.22461f/1000.0f, 308.10547f/1000.0f,
								  380.61523f/1000.0f, 458.74023f/1000.0f, 537.5977f/1000.0f, 611.8164f/1000.0f, 
								  690.91797f/1000.0f, 770.75195f/1000.0f, 842.28516f/1000.0f, 924.3164f/1000.0f, 1.0f}; 
    	float[] greekNumbers = {0.0f, 34.91211f/1000.0f, 69.0918f/1000.0f, 107.177734f/1000.0f, 138.67188f/1000.0f,
								161.13281f/1000.0f, 191.40625f/1000.0f, 218.26172f/1000.0f, 250.97656f/1000.0f, 
								278.8086f/1000.0f, 295.41016f/1000.0f, 322.02148f/1000.0f, 355.7129f/1000.0f, 
								387.93945f/1000.0f, 414.79492f/1000.0f, 442.62695f/1000.0f, 475.09766f/1000.0f, 
								512.20703f/1000.0f, 540.7715f/1000.0f, 572.50977f/1000.0f, 604.7363f/1000.0f, 
								635.49805f/1000.0f, 666.74805f/1000.0f, 702.14844f/1000.0f, 735.83984f/1000.0f, 
								776.12305f/1000.0f, 824.21875f/1000.0f, 867.6758f/1000.0f, 884.27734f/1000.0f, 
								913.81836f/1000.0f, 975.09766f/1000.0f, 1.0f};
    	float[] thaiNumbers = {0.0f, 83.00781f/1000.0f, 182.61719f/1000.0f, 282.22656f/1000.0f, 375.97656f/1000.0f, 
							  475.58594f/1000.0f, 573.24219f/1000.0f, 666.01562f/1000.0f, 786.132812f/1000.0f, 886.71875f/1000.0f, 1.0f};
    	float[] indianNumbers = {0.0f, 85.9375f/1000.0f, 182.61719f/1000.0f, 290.03906f/1000.0f, 375.97656f/1000.0f, 

								 491.21094f/1000.0f, 594.72656f/1000.0f, 689.4531f/1000.0f, 790.03906f/1000.0f, 893.5547f/1000.0f, 1.0f};
    	float[] koreanNumbers = {0.0f, 78.125f/1000.0f, 161.6211f/1000.0f, 243.16406f/1000.0f, 328.36914f/1000.0f,
								 414.30664f/1000.0f, 500.7324f/1000.0f, 581.78711f/1000.0f, 663.81836f/1000.0f,
								 750.24414f/1000.0f, 836.66992f/1000.0f, 915.7715f/1000.0f, 1.0f};
    	
    	float[] brailleNumbers = {0.0f, 85.9375f/1000.0f, 178.71094f/1000.0f, 271.48438f/1000.0f, 364.2578f/1000.0f, 
    						457.03125f/1000.0f, 549.8047f/1000.0f, 642.5781f/1000.0f, 735.35156f/1000.0f, 828.125f/1000.0f, 
    						920.89844f/1000.0f, 1.0f};

		switch(numberSystem)
		{
			case eNumberSystem.ROMAN_NUMBER_SYSTEM:
			{
				glyph.x = romanNumbers[digit];
				glyph.y = 0.0f;
				glyph.dx = romanNumbers[digit+1] - romanNumbers[digit];
				glyph.dy = 1.0f;
				m_Glyphs.Add(glyph);
				break;
			}
			
			case eNumberSystem.HEBREW_NUMBER_SYSTEM:
			{
				glyph.x = hebrewNumbers[digit];
				glyph.y = 0.0f;
				glyph.dx = hebrewNumbers[digit+1] - hebrewNumbers[digit];
				glyph.dy = 1.0f;
				m_Glyphs.Add(glyph);
				break;
			}
			
			case eNumberSystem.CHINESE_NUMBER_SYSTEM:
			{
				glyph.x = chineseNumbers[digit];
				glyph.y = 0.0f;
				glyph.dx = chineseNumbers[digit+1] - chineseNumbers[digit];
				glyph.dy = 1.0f;
				m_Glyphs.Add(glyph);
				break;
			}
			
			case eNumberSystem.GREEK_NUMBER_SYSTEM:
			{
				glyph.x = greekNumbers[digit];
				glyph.y = 0.0f;
				glyph.dx = greekNumbers[digit+1] - greekNumbers[digit];
				glyph.dy = 1.0f;
				m_Glyphs.Add(glyph);
				break;
			}
			
			case eNumberSystem.NORMAL_NUMBER_SYSTEM:
			{
				glyph.x = normalNumbers[digit];
				glyph.y = 0.0f;
				glyph.dx = normalNumbers[digit+1] - normalNumbers[digit];
				glyph.dy = 1.0f;
				m_Glyphs.Add(glyph);
				break;
			}
			
			case eNumberSystem.THAI_NUMBER_SYSTEM:
			{
				glyph.x = thaiNumbers[digit];
				glyph.y = 0.0f;
				glyph.dx = thaiNumbers[digit+1] - thaiNumbers[digit];
				glyph.dy = 1.0f;
				m_Glyphs.Add(glyph);
				break;
			}
			
			case eNumberSystem.INDIAN_NUMBER_SYSTEM:
			{
				glyph.x = indianNumbers[digit];
				glyph.y = 0.0f;
				glyph.dx = indianNumbers[digit+1] - indianNumbers[digit];
				glyph.dy = 1.0f;
				m_Glyphs.Add(glyph);
				break;
			}
			
			case eNumberSystem.KOREAN_NUMBER_SYSTEM:
			{
				glyph.x = koreanNumbers[digit];
				glyph.y = 0.0f;
				glyph.dx = koreanNumbers[digit+1] - koreanNumbers[digit];
				glyph.dy = 1.0f;
				m_Glyphs.Add(glyph);
				break;
			}
			
			case eNumberSystem.BRAILLE_NUMBER_SYSTEM:
			{
				glyph.x = brailleNumbers[digit];
				glyph.y = 0.0f;
				glyph.dx = brailleNumbers[digit+1] - brailleNumbers[digit];
				glyph.dy = 1.0f;
				m_Glyphs.Add(glyph);
				break;
			}
		}
    }
	
	/// <summary>
	/// Width is the sum of all glyph widths, since the glyphs sit side by side. Height is read from
	/// the first glyph, which relies on every glyph having the same dy of 1.
	/// </summary>
	private void ComputeGlyphArea()
	{
		m_GlyphsWidth = 0.0f;
		
		m_GlyphsHeight = m_Glyphs[0].dy;
		for( int i = 0; i < m_Glyphs.Count; i++ )
		{
			m_GlyphsWidth += m_Glyphs[i].dx;
		}
	}
}
