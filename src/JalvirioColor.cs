using UnityEngine;
using System; // Math.Min Math.Max

/// <summary>
/// An RGB colour with its HSV components and colour class, all recomputed whenever the colour is
/// set.
/// </summary>
public class JalvirioColor  {
	public Color 			m_Color;			// color as RGB
	public float 			m_Value;			// the maximum component of the color and one of three dimensions of HSV color values
	public float 			m_Chroma;			// the differeince between the maximum component and the minimum component of the color and one of three dimensions of HSV color values
	public float 			m_Saturation;		// one of the three dimensions of HSV color values
	public float			m_Hue;				// the hue angle is one of the three dimensions of HSV color values
	public ColorClassification	m_Classification; // Color Classification
	
	// ============ constructors

	public JalvirioColor() 
	{ 
		m_Color = Color.black;
		// no need to set the HSV vars since we compute this at any new color that we set
		ComputeHSV();
	}
	public JalvirioColor(Color color) 
	{ 
		m_Color = color;
		// no need to set the HSV vars since we compute this at any new color that we set
		ComputeHSV();
	}
	/// <summary>
	/// Reads bytes in BitConverter's platform order and puts byte 0 into blue. This matches
	/// GetUINT, so the two convert back and forth.
	/// </summary>
	public JalvirioColor(uint color) 
	{ 
		byte[] bytes = BitConverter.GetBytes(color);
		byte b = bytes[0];
		byte g = bytes[1];
		byte r = bytes[2];
		m_Color = new Color((r/255.0f), (g/255.0f), (b/255.0f));
		// no need to set the HSV vars since we compute this at any new color that we set
		ComputeHSV();
	}
	public JalvirioColor(float r, float g, float b) 
	{ 
		m_Color = new Color(r, g, b, 1.0f); 
		// no need to set the HSV vars since we compute this at any new color that we set
		ComputeHSV();
	}
	
	// returns an RGB color as a float range 0 to 1
	public float GetRed()
	{
		return m_Color.r;
	}
	
	public float GetGreen()
	{
		return m_Color.g;
	}
	
	public float GetBlue()
	{
		return m_Color.b;
	}

	public uint GetUINT()
	{
		byte[] bytes = new byte[4];
		// Adding 0.5 before the cast rounds to the nearest byte. For example, 0.5 becomes 128
		// rather than 127.
		bytes[0] = (byte)(m_Color.b * 255.0f + 0.5f);
		bytes[1] = (byte)(m_Color.g * 255.0f + 0.5f);
		bytes[2] = (byte)(m_Color.r * 255.0f + 0.5f);
		// Alpha is always written as fully opaque.
		bytes[3] = 255;
		return BitConverter.ToUInt32(bytes,0);
	}
	
	public float GreyScale()
	{
		// Weighted luminance. Pure white gives 1.0 and pure blue gives 0.11.
		return GetRed() * 0.3f + GetGreen() * 0.59f + GetBlue() * 0.11f;
	}
	
	// if the color is nearly black then prevent it from rendering exactly black
	public Color GetPaletteAppropriateColor()
	{
		// Colours whose grey value is below 0.05 get 0.05 added to each channel, so they never
		// render fully black. Alpha falls back to the Color constructor's default.
		if (GreyScale() < 0.05f)
		{
			return new Color(GetRed() + 0.05f, GetGreen() + 0.05f, GetBlue() + 0.05f);
		}
		else
		{
			return m_Color;
		}
	}
	
	// compare two colors in RGB space to see how similar they are
	public float GetDistance(JalvirioColor col)
	{
		// Squared Euclidean distance with no square root. It suits ranking colours by closeness,
		// but not use as a true distance.
		return (col.GetRed()-GetRed())*(col.GetRed()-GetRed()) +
			   (col.GetGreen()-GetGreen())*(col.GetGreen()-GetGreen()) +
			   (col.GetBlue()-GetBlue())*(col.GetBlue()-GetBlue());
	}
	
	/// <summary>
	/// Maps a hue from the artistic wheel onto the scientific one, then builds the colour. Only one
	/// +360 is applied here; SetHSVScientific wraps any remaining range.
	/// </summary>
	private void SetHSVArtistic(float h, float S, float V)
	{
		// all hues are expected to be in a range 0..360
		if (h < 0) 
			h += 360;
		
		h = ConvertHueToScientific(h);
		
		SetHSVScientific(h, S, V);
		
	}

	public void SetHSVScientific(float h, float S, float V)
	{
		float hue = h;
		
		// adjust hue to 0 to 360 degrees
		while (hue < 0)
		{
			hue += 360;
		}
		while (hue >= 360)
		{
			hue -= 360;
		}

		float r;
		float g;
		float b;
		
		// if value is 0 then RGB must be 0
		if (V <= 0)
		{
			r = 0;
			b = 0;
			g = 0;
		}
		// if saturation is 0 then RGB are all the same as value
		else if (S <= 0)
		{
			r = V;
			b = V;
			g = V;
		}
		else
		{
			// This function assumes Hue is a 0 to 360 degree color wheel
			// Scientifically Red is 0 degree, Green is at 120 degrees and Blue is at 240 degrees
			// There are six phases, dividing the color wheel into sixths
			float HuePhaseFraction = hue / 60;
			// Floor sends hue/60 to phases 0-5 once hue has been wrapped. Cases -1 and 6 catch
			// float edge results at either end of the wheel.
			int HuePhase = (int) Math.Floor(HuePhaseFraction);
			// HuePhaseRemainder is our dynamic value to go from one hue to the next
			float HuePhaseRemainder = HuePhaseFraction - HuePhase;
			// p, q and t are the fixed low, falling and rising channel values for the phase. For
			// example, with V=1, S=1 and hue 30, the remainder is 0.5, so t=0.5 and the colour is
			// (1, 0.5, 0).
			float p = V * (1f - S);
			float q = V * (1f - S * HuePhaseRemainder);
			float t = V * (1f - S * (1 - HuePhaseRemainder));
			
			// we don't change the colors, we just rotate which color applies for this phase
			switch (HuePhase)
			{
			// Color is red to yellow, red max, green dynamically increases
			case 0: // 0 - 60
				r = V;
				g = t;
				b = p;
				break;
			// Color is yellow to green, green max, red dynamically decreases
			case 1: // 60 - 120
				r = q;
				g = V;
				b = p;
				break;
			// Color is green to cyan, green max, blue dynamically increase
			case 2: // 120 - 180
				r = p;
				g = V;
				b = t;
				break;
			// Color is cyan to blue, blue max,, green dynamically decreases
			case 3: // 180 - 240
				r = p;
				g = q;
				b = V;
				break;
			// Color is blue to magenta, blue max, red dynamically increases
			case 4: // 240 -300
				r = t;
				g = p;
				b = V;
				break;
			// Color is magenta to red, red max, blue dynamically decreases
			case 5: // 300 - 360
				r = V;
				g = p;
				b = q;
				break;
				
			// special cases
			case -1:
				r = V;
				g = p;
				b = q;
				break;
			case 6:
				r = V;
				g = t;
				b = p;
				break;
			default:
				r = V;
				g = V;
				b = V;
				break;
			}
		}
		
		m_Color = new Color(r, g, b, 1.0f);
		ComputeHSV();
	}
	
	/// <summary>
	/// Piecewise remap of the hue. For example, 60 becomes 30, 150 becomes 90, 210 becomes 180, and
	/// 300 stays 300. The pieces meet at 120→60, 180→120 and 240→240, so the curve has no jumps.
	/// </summary>
	float ConvertHueToScientific(float hue)
	{
		// Artistic 0 to 120 degrees squished to 0 to 60
		if (hue <= 120)
		{
			return hue * 60f / 120f;
		}
		// Artistic 120 to 180 degrees shifted to 60 to 120
		else if (hue < 180)
		{
			return 60 + (hue - 120);
		}
		// Artistic 180 to 240 degrees expanded to 120 to 240
		else if (hue < 240)
		{
			return 120 + (hue - 180) * 120f / 60f;
		}
		else //  hue >= 240 unchanged
		{
			return hue;
		}
	}
	
    /// <summary>
    /// Fills in value, chroma, saturation, hue and class from m_Color. For example, (1, 0.5, 0)
    /// gives value 1, chroma 1, saturation 1 and hue 30.
    /// </summary>
    private void ComputeHSV()
    {
        float R = m_Color.r;
        float G = m_Color.g;
        float B = m_Color.b;

        float min = Math.Min(Math.Min(R, G), B);
        float max = Math.Max(Math.Max(R, G), B);
        m_Value = max;                              // value also known as V or lightness
        m_Chroma = max - min;                               // chroma also known as purity
        // saturation defined such that it is consistent with Hue, Value, and Chroma
        if (max != 0.0f)
        {
            m_Saturation = (m_Chroma) / max;
        }
        else
        {
            m_Saturation = 0.0f;
            m_Hue = 0.0f;
            // A black colour returns early as gray with hue 0, so saturation is never divided by
            // zero.
            m_Classification = ColorClassification.GRAY_CLASSIFICATION;
            return;
        }

        // Now compute hue.  First, compute hue in range -1.0 to 5.0.
        if (m_Chroma == 0.0f)  // Color is gray
        {
            m_Hue = 0.0f;
        }
        else if (R == max) // between yellow and magenta
        {
            m_Hue = (G - B) / m_Chroma;
        }
        else if (G == max) // between cyan and yellow
        {
            m_Hue = 2.0f + (B - R) / m_Chroma;
        }
        else // between magenta and cyan
        {
            m_Hue = 4.0f + (R - G) / m_Chroma;
        }

        // scale the -1 to 5 hue to 0 to 360 where 0 and 360 both represent red
        m_Hue *= 60.0f;

        // sanity check, make sure hue is in range [0..360)
        if (m_Hue < 0)
        {
            // Only the red-max case can be negative, at no less than -60, so a single +360 brings
            // it back into range.
            m_Hue += 360.0f;
        }

        // Now compute the color classification now based on the values of Hue, Chroma, and Saturation
        if (m_Chroma < 0.05)
        {
            m_Classification = ColorClassification.GRAY_CLASSIFICATION;
        }
        else if (m_Saturation > 0.9 && m_Value > 0.9)
        {
            m_Classification = ColorClassification.PURE_CLASSIFICATION;
        }
        else if (m_Value > 0.9)
        {
            m_Classification = ColorClassification.TINT_CLASSIFICATION;
        }
        else if (m_Saturation > 0.9)
        {
            m_Classification = ColorClassification.SHADE_CLASSIFICATION;
        }
        else
        {
            m_Classification = ColorClassification.TONE_CLASSIFICATION;
        }
    }
}
