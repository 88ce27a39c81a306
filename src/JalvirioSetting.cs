/*
 * Holds one named setting: an id, a type tag, a section, one slot per value type (bool, int,
 * unsigned, float, string), a matching default for each, and read and write flags. The type tag
 * only steers SetDefaultValue, which copies the default of that one type into its slot. The typed
 * getters and setters read and write their slots directly and never check the tag. The flags are
 * stored and returned here but nothing in this class acts on them.
 */
using System;


public class JalvirioSetting
{
    const UInt32 MAX_SETTING_STR_LEN = 255;
    const UInt32 MAX_SETTING_NAME_LEN = 255;

    string m_Name;			// 결과파일 출력이름 
    public eSettingType m_Type;			// BOOL - int - UINT - FLOAT
    public eSettingSection m_Section;	// Normal and Debug

    // KEY WHICH IS HIDDEN AND USED IN PROGRAM
    eSettingID m_ID;

    // VALUES
    bool m_bValue;
    /// <summary>
    /// Current values. SetDefaultValue fills only the slot matching m_Type, so the others keep the
    /// C# defaults (false, 0, null) unless a setter writes them.
    /// </summary>
    int m_iValue;
    UInt32 m_uValue;
    float m_fValue;
    string m_sValue;

    bool m_bDefaultValue;
    int m_iDefaultValue;
    UInt32 m_uDefaultValue;
    float m_fDefaultValue;
    string m_sDefaultValue;

    // for ex: although a setting is basically read from user setting file
    // it is also edit via MFC Setting Dialog ---> Read flag is true
    //                  it is not need save when user press Run button ---> write flag is false
    bool m_bReadFlag;
    bool m_bWriteFlag;


    /// <summary>
    /// Leaves every field at its C# default: name and strings null, numbers zero, flags false.
    /// </summary>
    public JalvirioSetting()
    {

    }

    /// <summary>
    /// Stores the defaults but not the current values, so the getters return zero, false or null
    /// until SetDefaultValue or a setter runs.
    /// </summary>
    public JalvirioSetting(eSettingID id,
        string name,
        eSettingType type, eSettingSection section,
        bool bDefaultValue, int iDefaultValue, UInt32 uDefaultValue, float fDefaultValue, string sDefaultValue,
        bool bReadFlag, bool bWriteFlag)
    {
        m_ID = id;
        m_Name = name;
        m_Type = type;
        m_Section = section;

        m_bDefaultValue = bDefaultValue;
        m_iDefaultValue = iDefaultValue;
        m_uDefaultValue = uDefaultValue;
        m_fDefaultValue = fDefaultValue;
        m_sDefaultValue = sDefaultValue;
        m_bReadFlag = bReadFlag;
        m_bWriteFlag = bWriteFlag;
    }

    /// <summary>
    /// Copies the current values as well as the defaults and flags, so the copy keeps whatever
    /// state the source had reached.
    /// </summary>
    public JalvirioSetting(JalvirioSetting fromSetting)
    {
        m_ID = fromSetting.m_ID;
        m_Name = fromSetting.m_Name;
        m_Type = fromSetting.m_Type;
        m_Section = fromSetting.m_Section;

        m_bDefaultValue = fromSetting.m_bDefaultValue;
        m_iDefaultValue = fromSetting.m_iDefaultValue;
        m_uDefaultValue = fromSetting.m_uDefaultValue;
        m_fDefaultValue = fromSetting.m_fDefaultValue;
        m_sDefaultValue = fromSetting.m_sDefaultValue;
        m_bReadFlag = fromSetting.m_bReadFlag;
        m_bWriteFlag = fromSetting.m_bWriteFlag;

        m_bValue = fromSetting.m_bValue;
        m_iValue = fromSetting.m_iValue;
        m_uValue = fromSetting.m_uValue;
        m_fValue = fromSetting.m_fValue;
        m_sValue = fromSetting.m_sValue;
    }

    public void SetDefaultValue()
    {
        // A type with no case below leaves every value unchanged.
        switch (m_Type)
        {
            case eSettingType.BOOL:
                m_bValue = m_bDefaultValue;
                break;
            case eSettingType.FLOAT:
                m_fValue = m_fDefaultValue;
                break;
            case eSettingType.INT:
                m_iValue = m_iDefaultValue;
                break;
            case eSettingType.UINT:
                m_uValue = m_uDefaultValue;
                break;
            case eSettingType.STRING:
                m_sValue = m_sDefaultValue;
                break;
        }
    }

    /// <summary>
    /// Getters ignore m_Type; for example, GetiValue on a BOOL setting returns the int slot, zero
    /// unless SetiValue wrote it.
    /// </summary>
    public bool GetbValue()
    {
        return m_bValue;
    }
    public int GetiValue()
    {
        return m_iValue;
    }
    public UInt32 GetuValue()
    {
        return m_uValue;
    }
    public float GetfValue()
    {
        return m_fValue;
    }
    public string GetsValue()
    {
        return m_sValue;
    }



    public eSettingType GetValueType()
    {
        return m_Type;
    }

    public bool GetReadFlag()
    {
        return m_bReadFlag;
    }

    public bool GetWriteFlag()
    {
        return m_bWriteFlag;
    }


    public string GetName()
    {
        return m_Name;
    }


    /// <summary>
    /// Setters write their slot whatever m_Type is and apply no limit or check to the value.
    /// </summary>
    public void SetbValue(bool bValue)
    {
        m_bValue = bValue;
    }
    public void SetiValue(int iValue)
    {
        m_iValue = iValue;
    }
    public void SetuValue(UInt32 uValue)
    {
        m_uValue = uValue;
    }
    public void SetfValue(float fValue)
    {
        m_fValue = fValue;
    }
    public void SetsValue(String sValue)
    {
        m_sValue = sValue;
    }


    public eSettingSection GetSection()
    {
        return m_Section;
    }
}
