/*
 * Builds the settings record for one adjustable material property, such as its label, control type
 * and integer range, from a fixed table keyed by eStandardProperty. Copy gives the caller an
 * independent record to edit.
 */
using UnityEngine;
using UnityEngine.UI;

public class JalvirioMaterialProperty 
{
	public enum eControl
	{
		Slider,
		Combo
	};
	
	public enum eStandardProperty
	{
		Rotation,
		Transparency,
		Colorize,
		Scale,
		Size,
		Density,
	};
	
	public string m_UIName;
	public eControl m_Control;
	public int m_DefaultValue;
	public int m_MinValue;
	public int m_MaxValue;
	public int m_Value;

	/// <summary>
	/// Every listed property gets a Slider with range 0 to 100, and m_Value starts at that
	/// property's default. Scale defaults to 50, Size and Density to 75, and the rest to 0. An enum
	/// value outside the six cases matches nothing, so the fields keep their C# defaults: a null
	/// name and zeros.
	/// </summary>
	public JalvirioMaterialProperty(eStandardProperty prop)
	{
		switch(prop)
		{
			case eStandardProperty.Rotation:
				m_UIName = "Rotation";
				m_Control = JalvirioMaterialProperty.eControl.Slider;
				m_DefaultValue = 0;
				m_MinValue = 0;
				m_MaxValue = 100;
				m_Value = m_DefaultValue;
				break;
			
			case eStandardProperty.Transparency:
				m_UIName = "Transparency";
				m_Control = JalvirioMaterialProperty.eControl.Slider;
				m_DefaultValue = 0;
				m_MinValue = 0;
				m_MaxValue = 100;
				m_Value = m_DefaultValue;
				break;
			
			case eStandardProperty.Colorize:
				m_UIName = "Colorize";
				m_Control = JalvirioMaterialProperty.eControl.Slider;
				m_DefaultValue = 0;
				m_MinValue = 0;
				m_MaxValue = 100;
				m_Value = m_DefaultValue;
				break;
			
			case eStandardProperty.Scale:
				m_UIName = "Scale";
				m_Control = JalvirioMaterialProperty.eControl.Slider;
				m_DefaultValue = 50;
				m_MinValue = 0;
				m_MaxValue = 100;
				m_Value = m_DefaultValue;
				break;
			
			case eStandardProperty.Size:
				m_UIName = "Size";
				m_Control = JalvirioMaterialProperty.eControl.Slider;
				m_DefaultValue = 75;
				m_MinValue = 0;
				m_MaxValue = 100;
				m_Value = m_DefaultValue;
				break;
			
			case eStandardProperty.Density:
				m_UIName = "Density";
				m_Control = JalvirioMaterialProperty.eControl.Slider;
				m_DefaultValue = 75;
				m_MinValue = 0;
				m_MaxValue = 100;
				m_Value = m_DefaultValue;
				break;
		}
	}

	/// <summary>
	/// MemberwiseClone makes a shallow copy. Every field is an int, an enum or an immutable string,
	/// so changing m_Value on the copy leaves the original unchanged.
	/// </summary>
	public JalvirioMaterialProperty Copy()
	{
		return (JalvirioMaterialProperty)MemberwiseClone();
	}
}
