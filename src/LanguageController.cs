/*
 * Holds one string table per supported language and looks up UI text in the table for the language
 * index stored in settings. The constructor loads every table at once from text resources named
 * after the two-letter IDs, and each line of the form key = value adds a lowercased key. Lookups
 * lowercase the key as well, so keys match regardless of case. A missing key, or a language whose
 * file is missing, yields a placeholder string rather than an exception.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;
using System.Text.RegularExpressions;

public class LanguageController
{
    public enum eLanguages
    {
        ENGLISH_LANGUAGE = 0,
        SPANISH_LANGUAGE = 1,
        FRENCH_LANGUAGE = 2,
        GERMAN_LANGUAGE = 3,
        KOREAN_LANGUAGE = 4,
        NUM_LANGUAGES = 5
    };
    
    /// <summary>
    /// Indexed by the same number as eLanguages and the settings language, so its order must follow
    /// the enum; index 3, for example, gives "DE" and the resource Languages/Language_DE.
    /// </summary>
    public List<string> m_LanguageIDs = new List<string> 
    { 
        "EN",       // English
        "ES",       // Spanish
        "FR",       // French
        "DE",       // German
        "KO"        // Korean  
    };
    
    /// <summary>
    /// One dictionary per language, allocated even when its file is missing, so a lookup never
    /// meets a null table.
    /// </summary>
    public IDictionary<string, string>[] m_Dictionaries;
    
    
    public LanguageController()
    {
        // Loading happens here, so constructing a LanguageController reads all five resources up
        // front.
        ReadLanguageFiles();
    }
    
    public string GetLanguageID()
    {
        // A settings language outside 0 to 4 makes the List indexer throw
        // ArgumentOutOfRangeException; GetString indexes its array with the same value.
        return m_LanguageIDs[Game.Instance.m_Settings.GetProgramLanguage()];
    }
    
    public int GetLanguageIndex()
    {
        return Game.Instance.m_Settings.GetProgramLanguage();
    }

    public string GetString(string key)
    {
        // Keys were lowercased when loaded, so "Title" and "TITLE" both find the entry stored as
        // "title".
        string lowerKey = key.ToLower();
        IDictionary<string, string> dict 
            = m_Dictionaries[Game.Instance.m_Settings.GetProgramLanguage()];
        if (dict.ContainsKey(lowerKey))
            return dict[lowerKey];
        Game.Log(string.Format("Couldn't find key '{0}' in dictionary.", key));
        return "**unknown**";
    }
    
    public static eLanguages getSysLanguage()
    {
        eLanguages syslanguage = eLanguages.ENGLISH_LANGUAGE;

        // Matches on the name of the SystemLanguage value, and every unlisted language falls back
        // to English. The result is only returned, never written to settings.
        switch(Application.systemLanguage.ToString())
        {
            case "English":
                syslanguage = eLanguages.ENGLISH_LANGUAGE;
            break;                  
            case "Spanish":
                syslanguage = eLanguages.SPANISH_LANGUAGE;
            break;          
            case "German":
                syslanguage = eLanguages.GERMAN_LANGUAGE;
            break;          
            case "French":
                syslanguage = eLanguages.FRENCH_LANGUAGE;
            break;          
            case "Korean":
                syslanguage = eLanguages.KOREAN_LANGUAGE;
            break;          
            default:
                syslanguage = eLanguages.ENGLISH_LANGUAGE;
            break;
        }
        return syslanguage;
    }
    
    private void ReadLanguageFiles()
    {
        m_Dictionaries = new IDictionary<string, string>[(int)eLanguages.NUM_LANGUAGES];
        
        for(int i = 0; i < (int)eLanguages.NUM_LANGUAGES; i++)
        {
            m_Dictionaries[i] = new Dictionary<string, string>();
            string assetName = "Languages/Language_" + m_LanguageIDs[i];
            TextAsset text = (TextAsset)Resources.Load(assetName, typeof(TextAsset));
    
            if(text == null)
            {
                Game.Log("Missing language file:" + assetName);
            }
            else
            {
                LoadLanguage(m_Dictionaries[i], text);
            }
        }
    }
    
    private static void LoadLanguage(IDictionary<string, string> dict, TextAsset asset)
    {
        dict.Clear();
        // Counts only non-blank lines, so the line number in a format warning skips blank lines
        // and can be lower than the line's real position.
        int i = 1;
        String line;

        using (StringReader reader = new StringReader(asset.text))
        {
            while ((line = reader.ReadLine()) != null)
            {
            
                if (line.Trim().Length == 0)
                {
                    continue;
                }
                else
                {
                    // The text after the first '=' becomes the value, further '=' signs included.
                    String[] parts = line.Trim().Split(new char[] { '=' }, 2);
                    
                    // A line with no '=' gives one part and is only reported. For example,
                    // "greeting = Hello = there" stores key "greeting" with value "Hello = there".
                    if (parts.Length > 1)
                    {
                        string key = parts[0].Trim();
                        string value = parts[1].Trim();

                        // Replace escaped chracters (i.e. characters that we couldn't enter directly 
                        // because they're reserved by UTF-8.)
                        value = Regex.Unescape(value);
                        if ((key != null) && (value != null))
                        {
                            string keyStrip = key.ToLower();
                            // A repeated key only logs a warning; the later line overwrites the
                            // earlier value.
                            if (dict.ContainsKey(keyStrip))
                            {
                                Game.LogWarning(string.Format(
                                    "Duplicate key '{1}' in language file '{0}' detected.", asset.name, key));
                            }
                            dict[keyStrip] = value;
                        }
                    }
                    else
                    {
                        Game.LogWarning(string.Format(
                            "Format error in language file '{0}' on line {1}. Each line must be of format: key value", asset.name, i));
                    }
                    i++;
                }
            }
        }
    }
}
