/*
 * Runs the options screen. On start it gathers every scene object by name into lists, one list per
 * label or control, and fills the labels with translated strings. It also backs up the settings so
 * Reset can restore them. Widgets are not set in Start: the next Update sees m_bUIUpdated cleared,
 * pushes the current settings into every toggle and slider, then sets the flag. The value-changed
 * handlers write the user's choices into m_Settings and play no sound while the flag is false,
 * since setting a toggle's isOn or a slider's value from code raises its value-changed event when
 * the value differs. OK writes the settings and loads the previous scene; Reset restores the
 * backed-up entries and re-syncs the widgets at once.
 */
using UnityEngine;
using UnityEngine.UI; //Added to allow referencing of UI elements 
using System.Collections.Generic; //we will need a list of things later
using System.Text;
//
//=================================================================================================
//
public class OptionsScene : JalvirioScene {   

    //==============================Private Members====================================

    private List<GameObject> m_TitleTexts;
    /// <summary>
    /// Each list holds every object carrying that exact name, so a scene may have several copies of
    /// a label or control, and every loop below updates all copies together.
    /// </summary>
    private List<GameObject> m_LanguageTexts;
    private List<GameObject> m_EnglishTexts;
    private List<GameObject> m_SpanishTexts;
    private List<GameObject> m_GermanTexts;
    private List<GameObject> m_KoreanTexts;
    private List<GameObject> m_FrenchTexts;
    private List<GameObject> m_ResetTexts;
    private List<GameObject> m_OKTexts;
    private List<GameObject> m_EnglishToggles;
    private List<GameObject> m_SpanishToggles;
    private List<GameObject> m_GermanToggles;
    private List<GameObject> m_KoreanToggles;
    private List<GameObject> m_FrenchToggles;
    private List<GameObject> m_ShowMissesToggles;
    private List<GameObject> m_ShowMissesText;
    private List<GameObject> m_BackgroundMusicToggles;
    private List<GameObject> m_BackgroundMusicText;
    private List<GameObject> m_SoundEffectsToggles;
    private List<GameObject> m_SoundEffectsTexts;
    private List<GameObject> m_BackgroundMusicSliders;
    private List<GameObject> m_SoundEffectsSliders;
    private List<GameObject> m_ColorSchemeTexts;
    private List<GameObject> m_BlackOnWhiteToggles;
    private List<GameObject> m_WhiteOnBlackToggles;
    private List<GameObject> m_NumberSizeTexts;
    private List<GameObject> m_SmallNumberSizeToggles;
    private List<GameObject> m_MediumNumberSizeToggles;
    private List<GameObject> m_LargeNumberSizeToggles;
    private List<GameObject> m_LineSizeTexts;
    private List<GameObject> m_SmallLineSizeToggles;
    private List<GameObject> m_MediumLineSizeToggles;
    private List<GameObject> m_LargeLineSizeToggles;
    private bool m_bUIUpdated = false;//this is to deal with toggle events firing when we do not want them to
    //==============================Public Members=======================================

    //=================================Constructor=====================================
    public OptionsScene() {}

//=====================================OVERRIDES=======================================
    public override void Start() 
	{
        Game.Log("Options Scene Start");
		base.Start();

        // All lists must be filled here, before AllTextSet and the first UpdateUI loop over them.
        m_TitleTexts = FindGameObjectsWithName("TitleText");
        m_LanguageTexts = FindGameObjectsWithName("LanguageText");
        m_EnglishTexts = FindGameObjectsWithName("EnglishText");
        m_SpanishTexts = FindGameObjectsWithName("SpanishText");
        m_GermanTexts = FindGameObjectsWithName("GermanText");
        m_KoreanTexts = FindGameObjectsWithName("KoreanText");
        m_FrenchTexts = FindGameObjectsWithName("FrenchText");
        m_EnglishToggles = FindGameObjectsWithName("EnglishToggle");
        m_SpanishToggles = FindGameObjectsWithName("SpanishToggle");
        m_GermanToggles = FindGameObjectsWithName("GermanToggle");
        m_KoreanToggles = FindGameObjectsWithName("KoreanToggle");
        m_FrenchToggles = FindGameObjectsWithName("FrenchToggle");
        m_ResetTexts = FindGameObjectsWithName("ResetText");
        m_OKTexts = FindGameObjectsWithName("OKText");
        m_ShowMissesToggles = FindGameObjectsWithName("ShowMissesToggle");
        m_ShowMissesText = FindGameObjectsWithName("ShowMissesText");
        m_BackgroundMusicToggles = FindGameObjectsWithName("BackgroundMusicToggle");
        m_BackgroundMusicText = FindGameObjectsWithName("BackgroundMusicText");
        m_SoundEffectsToggles = FindGameObjectsWithName("SoundEffectsToggle");
        m_SoundEffectsTexts = FindGameObjectsWithName("SoundEffectsText");
        m_BackgroundMusicSliders = FindGameObjectsWithName("BackgroundMusicSlider");
        m_SoundEffectsSliders = FindGameObjectsWithName("SoundEffectsSlider");
        m_ColorSchemeTexts = FindGameObjectsWithName("ColorSchemeText");
        m_BlackOnWhiteToggles = FindGameObjectsWithName("BlackOnWhiteToggle");
        m_WhiteOnBlackToggles = FindGameObjectsWithName("WhiteOnBlackToggle");
        m_NumberSizeTexts = FindGameObjectsWithName("NumberSizeText");
        m_SmallNumberSizeToggles = FindGameObjectsWithName("SmallNumberSizeToggle");
        m_MediumNumberSizeToggles = FindGameObjectsWithName("MediumNumberSizeToggle");
        m_LargeNumberSizeToggles = FindGameObjectsWithName("LargeNumberSizeToggle");
        m_LineSizeTexts = FindGameObjectsWithName("LineSizeText");
        m_SmallLineSizeToggles = FindGameObjectsWithName("SmallLineSizeToggle");
        m_MediumLineSizeToggles = FindGameObjectsWithName("MediumLineSizeToggle");
        m_LargeLineSizeToggles = FindGameObjectsWithName("LargeLineSizeToggle");
        

	    AllTextSet();//set all text based on translation
	    m_Settings.BackupSettings();//backup the settings in case the user wants to reset
        // Cleared so the next Update runs UpdateUI once and loads the settings into the widgets,
        // and so handlers fired during that pass stay silent.
        m_bUIUpdated = false;
	}

    public override void Update()
    {
        base.Update();

        // UpdateUI sets the flag true at its end, so later frames skip the sync until SetUpdate or
        // Reset clears it again.
        if (!m_bUIUpdated) {
            UpdateUI();
        }

    }

    /// <summary>
    /// Only clears the flag, so the widgets catch up on the next Update rather than at once.
    /// </summary>
    public void SetUpdate() {
        m_bUIUpdated = false;
    }

    /// <summary>
    /// Copies the current settings into every widget. For the language, size and colour groups it
    /// only switches on the matching toggles and never switches the others off. An unknown language
    /// or size value hits default and leaves that group as it was.
    /// </summary>
    private void UpdateUI() {

        //set language flags
        switch ((LanguageController.eLanguages)m_Settings.GetProgramLanguage())
        {
            case LanguageController.eLanguages.ENGLISH_LANGUAGE:
            foreach (GameObject currObject in m_EnglishToggles)
            {
                currObject.GetComponent<Toggle>().isOn = true;
            }
				break;
            case LanguageController.eLanguages.SPANISH_LANGUAGE:
                foreach (GameObject currObject in m_SpanishToggles)
                {
                    currObject.GetComponent<Toggle>().isOn = true;
                }
                break;
            case LanguageController.eLanguages.GERMAN_LANGUAGE:
                foreach (GameObject currObject in m_GermanToggles)
                {
                    currObject.GetComponent<Toggle>().isOn = true;
                }
                break;
            case LanguageController.eLanguages.FRENCH_LANGUAGE:
                foreach (GameObject currObject in m_FrenchToggles)
                {
                    currObject.GetComponent<Toggle>().isOn = true;
                }
                break;
            case LanguageController.eLanguages.KOREAN_LANGUAGE:
			foreach (GameObject currObject in m_KoreanToggles)
			{
				currObject.GetComponent<Toggle>().isOn = true;
			}
				break;
            default:
                break;
        }
		//set number size flags
		switch (m_Settings.GetNumbersSize())
		{
			case Settings.NUMBERS_SMALL_NUMBER_SETTING:
				foreach (GameObject currObject in m_SmallNumberSizeToggles)
				{
					currObject.GetComponent<Toggle>().isOn = true;
				}
				break;
			case Settings.NUMBERS_MEDIUM_NUMBER_SETTING:
				foreach (GameObject currObject in m_MediumNumberSizeToggles)
				{
					currObject.GetComponent<Toggle>().isOn = true;
				}
				break;
			case Settings.NUMBERS_LARGE_NUMBER_SETTING:
				foreach (GameObject currObject in m_LargeNumberSizeToggles)
				{
					currObject.GetComponent<Toggle>().isOn = true;
				}
				break;
			default:
				break;
		}

		switch (m_Settings.GetLinesSize())
		{
			case Settings.LINES_SMALL_SIZE_SETTING:
				foreach (GameObject currObject in m_SmallLineSizeToggles)
				{
					currObject.GetComponent<Toggle>().isOn = true;
				}
				break;
			case Settings.LINES_MEDIUM_SIZE_SETTING:
				foreach (GameObject currObject in m_MediumLineSizeToggles)
				{
					currObject.GetComponent<Toggle>().isOn = true;
				}
				break;
			case Settings.LINES_LARGE_SIZE_SETTING:
				foreach (GameObject currObject in m_LargeLineSizeToggles)
				{
					currObject.GetComponent<Toggle>().isOn = true;
				}
				break;
			default:
				break;
		}

        //set toggle for canvas color
        if (m_Settings.GetCanvasColor() == Game.WHITE_SEGCOLOR.GetUINT())
        {
            // Only an exact match with the white value selects the black-on-white toggles; any
            // other canvas value, not just black, selects white-on-black.
            foreach (GameObject currObject in m_BlackOnWhiteToggles)
            {
                currObject.GetComponent<Toggle>().isOn = true;
            }
        }
        else//black
        {
            foreach (GameObject currObject in m_WhiteOnBlackToggles)
            {
                currObject.GetComponent<Toggle>().isOn = true;
            }
        }

        // Unlike the groups above, these write the stored value in both directions, switching the
        // on/off toggles on or off and setting each slider's value.
        UpdateValueOfShowMissesToggle();
        UpdateValueOfBackgroundMusicToggle();
        UpdateValueOfSoundEffectsToggle();
        UpdateSliderChangeValueForBackground();
        UpdateSliderChangeValueForSoundEffects();

        // Set last, so every handler fired by the assignments above still sees false and plays
        // nothing.
        m_bUIUpdated = true;
    }

	//==============================Button Events===============================

    public void OnResetButton()
    {
        Game.Log("OnResetButton");
        
        // Not gated by the flag, so this sound plays on every Reset press.
        m_AudioController.PlayAudio(AudioController.eAudioClips.ControlSelect);
	    // These restore only the options this screen edits, from the copy taken in Start, so
	    // editing this list changes what Reset undoes.
	    m_Settings.SetFromBackup((int)eSettingID.PROGRAM_LANGUAGE);
        m_Settings.SetFromBackup((int)eSettingID.PREFERENCES_SHOW_MISTAKES);
        m_Settings.SetFromBackup((int)eSettingID.PREFERENCES_BACKGROUND_MUSIC);
        m_Settings.SetFromBackup((int)eSettingID.PREFERENCES_BACKGROUND_MUSIC_VOLUME);
        m_Settings.SetFromBackup((int)eSettingID.PREFERENCES_SOUND_FX);
        m_Settings.SetFromBackup((int)eSettingID.PREFERENCES_SOUND_FX_VOLUME);
        m_Settings.SetFromBackup((int)eSettingID.NUMBERS_SIZE);
        m_Settings.SetFromBackup((int)eSettingID.CANVAS_COLOR);
        // Line and number colours are restored along with the canvas colour, because the colour
        // handlers write all three together.
        m_Settings.SetFromBackup((int)eSettingID.LINES_COLOR);
        m_Settings.SetFromBackup((int)eSettingID.NUMBERS_COLOR);
        m_Settings.SetFromBackup((int)eSettingID.LINES_SIZE);

        // Needed because, during the UpdateUI call below, the music handlers see the flag false
        // and skip their own music update. Sound-effect volume has no call here; OnSoundFxVolume
        // applies it whatever the flag, if the slider's event reaches it.
        m_AudioController.UpdateBackgroundMusic();//set background music based on settings
        m_AudioController.UpdateBackgroundMusicVolume();
        // Called directly rather than via SetUpdate so the widgets match the restored values in
        // the same frame. The flag is cleared as SetUpdate does, so the widgets' handlers stay silent.
        m_bUIUpdated = false;
        UpdateUI();

    }

	/// <summary>
	/// Fetches each label's string by key from the language controller and writes it to every copy.
	/// It runs at Start and again after each language change, so the labels are re-fetched then.
	/// </summary>
	void AllTextSet() 
	{
	    foreach (GameObject currObject in m_TitleTexts)
	    {
	        currObject.GetComponent<Text>().text = m_LanguageController.GetString("OPTIONS_TITLE");
	    }
	    foreach (GameObject currObject in m_LanguageTexts) 
	    {
            currObject.GetComponent<Text>().text = m_LanguageController.GetString("OPTIONS_LANGUAGE");
	    }
	    foreach (GameObject currObject in m_EnglishTexts)
	    {
            currObject.GetComponent<Text>().text = m_LanguageController.GetString("OPTIONS_ENGLISH");
	    }
	    foreach (GameObject currObject in m_SpanishTexts)
	    {
            currObject.GetComponent<Text>().text = m_LanguageController.GetString("OPTIONS_SPANISH");
	    }
	    foreach (GameObject currObject in m_GermanTexts)
	    {
            currObject.GetComponent<Text>().text = m_LanguageController.GetString("OPTIONS_GERMAN");
	    }
        foreach (GameObject currObject in m_KoreanTexts)
        {
            currObject.GetComponent<Text>().text = m_LanguageController.GetString("OPTIONS_KOREAN");
        }
	    foreach (GameObject currObject in m_FrenchTexts)
	    {
            currObject.GetComponent<Text>().text = m_LanguageController.GetString("OPTIONS_FRENCH");
	    }

	    foreach (GameObject currObject in m_ResetTexts)
	    {
            currObject.GetComponent<Text>().text = m_LanguageController.GetString("COMMON_RESET");
	    }

	    foreach (GameObject currObject in m_OKTexts)
	    {
            currObject.GetComponent<Text>().text = m_LanguageController.GetString("COMMON_OK");
	    }
        foreach (GameObject currObject in m_ShowMissesText)
        {
            currObject.GetComponent<Text>().text = m_LanguageController.GetString("OPTIONS_SHOWMISSES");
        }
        foreach (GameObject currObject in m_BackgroundMusicText)
        {
            currObject.GetComponent<Text>().text = m_LanguageController.GetString("OPTIONS_BACKGROUNDMUSIC");
        }
        foreach (GameObject currObject in m_SoundEffectsTexts)
        {
            currObject.GetComponent<Text>().text = m_LanguageController.GetString("OPTIONS_SOUNDEFFECTS");
        }
        foreach (GameObject currObject in m_ColorSchemeTexts)
        {
            currObject.GetComponent<Text>().text = m_LanguageController.GetString("OPTIONS_COLORSCHEME");
        }
        foreach (GameObject currObject in m_NumberSizeTexts)
        {
            currObject.GetComponent<Text>().text = m_LanguageController.GetString("OPTIONS_NUMBERSIZE");
        }
        foreach (GameObject currObject in m_LineSizeTexts)
        {
            currObject.GetComponent<Text>().text = m_LanguageController.GetString("OPTIONS_LINESIZE");
        }
		
    }

    /// <summary>
    /// Writes the stored value to every copy in both directions, so all copies match the setting.
    /// </summary>
    void UpdateValueOfShowMissesToggle()
    {
        foreach (GameObject currObject in m_ShowMissesToggles)
	    {
            currObject.GetComponent<Toggle>().isOn = m_Settings.GetPreferencesShowMistakes();
	    }
    }
    void UpdateValueOfBackgroundMusicToggle()
    {
        foreach (GameObject currObject in m_BackgroundMusicToggles)
        {
            currObject.GetComponent<Toggle>().isOn = m_Settings.GetPreferencesBackgroundMusicOn();
        }
    }
    void UpdateValueOfSoundEffectsToggle()
    {
        foreach (GameObject currObject in m_SoundEffectsToggles)
        {
            currObject.GetComponent<Toggle>().isOn = m_Settings.GetPreferencesSoundFxOn();
        }
    }
    /// <summary>
    /// The sliders receive the stored integer volume, so a fractional drag position is replaced by
    /// a whole number.
    /// </summary>
    void UpdateSliderChangeValueForBackground()
    {
        foreach (GameObject currObject in m_BackgroundMusicSliders)
        {
            currObject.GetComponent<Slider>().value = m_Settings.GetPreferencesBackgroundMusicVolume();
        }
    }
    void UpdateSliderChangeValueForSoundEffects()
    {
        foreach (GameObject currObject in m_SoundEffectsSliders)
        {
            currObject.GetComponent<Slider>().value = m_Settings.GetPreferencesSoundFxVolume();
        }
    }


    public void OnOkButton()
    {
        Game.Log("Ok Selected");
        // Plays Back only once the sync has run; the settings are written and the scene is left
        // either way.
        if (m_bUIUpdated) {
            m_AudioController.PlayAudio(AudioController.eAudioClips.Back);
        }
        // Writes whatever m_Settings holds now. The backup from Start is not used here, so leaving
        // with OK keeps every change made on this screen.
        m_Game.WriteSettings();
        m_Game.LoadJalvirioPreviousScene();
    }
    /// <summary>
    /// Takes no on/off argument, so every call sets English. When m_Settings is null the language
    /// and labels are left untouched. AllTextSet follows the change so the labels are fetched
    /// again.
    /// </summary>
    public void OnEnglish()
    {
	    if (m_bUIUpdated) {
		    m_AudioController.PlayAudio(AudioController.eAudioClips.ControlSelect);
	    }
        if (m_Settings != null)
        {
            m_Settings.SetProgramLanguage((int)LanguageController.eLanguages.ENGLISH_LANGUAGE);
            AllTextSet();
        }
    }

    /// <summary>
    /// Same pattern as OnEnglish, setting German.
    /// </summary>
    public void OnGerman()
    {
	    if (m_bUIUpdated) {
		    m_AudioController.PlayAudio(AudioController.eAudioClips.ControlSelect);
	    }
        if (m_Settings != null)
        {
            m_Settings.SetProgramLanguage((int)LanguageController.eLanguages.GERMAN_LANGUAGE);
            AllTextSet();
        }
    }
    /// <summary>
    /// Same pattern as OnEnglish, setting Korean.
    /// </summary>
    public void OnKorean()
	{
		if (m_bUIUpdated)
		{
			m_AudioController.PlayAudio(AudioController.eAudioClips.ControlSelect);
		}
        if (m_Settings != null)
        {
            m_Settings.SetProgramLanguage((int)LanguageController.eLanguages.KOREAN_LANGUAGE);
            AllTextSet();
        }
	}
    /// <summary>
    /// Same pattern as OnEnglish, setting French.
    /// </summary>
    public void OnFrench()
    {
	    if (m_bUIUpdated) {
		    m_AudioController.PlayAudio(AudioController.eAudioClips.ControlSelect);
	    }
        if (m_Settings != null)
        {
            m_Settings.SetProgramLanguage((int)LanguageController.eLanguages.FRENCH_LANGUAGE);
            AllTextSet();
        }
    }

    /// <summary>
    /// Same pattern as OnEnglish, setting Spanish.
    /// </summary>
    public void OnSpanish()
    {
	    if (m_bUIUpdated) {
		    m_AudioController.PlayAudio(AudioController.eAudioClips.ControlSelect);
	    }
        if (m_Settings != null)
        {
            m_Settings.SetProgramLanguage((int)LanguageController.eLanguages.SPANISH_LANGUAGE);
            AllTextSet();
        }
    }

    public void OnShowMisses(bool showMisses)
    {
        Game.Log("OnShowMisses=" + showMisses.ToString());
        if (m_bUIUpdated) {
            m_AudioController.PlayAudio(AudioController.eAudioClips.ControlSelect);
        }
        if (m_Settings != null)
        {
            m_Settings.SetPreferencesShowMistakes(showMisses);
            // Re-pushes the value to all copies. The copy that fired already holds it, and any
            // other copy that differs changes and, if wired here, calls this once more with the
            // same value, so the chain stops after one round.
            UpdateValueOfShowMissesToggle();
        }
    }
    public void OnBackgroundMusic(bool enableBackgroundMusic)
    {
        Game.Log("OnBackgroundMusic=" + enableBackgroundMusic.ToString());
        if (m_bUIUpdated) {
            m_AudioController.PlayAudio(AudioController.eAudioClips.ControlSelect);
        }
        if (m_Settings != null)
        {
            m_Settings.SetPreferencesBackgroundMusicOn(enableBackgroundMusic);
            // Starting or stopping the music is skipped while the flag is false, when the toggle
            // is only being set to mirror the stored value.
            if (m_bUIUpdated) {
                m_AudioController.UpdateBackgroundMusic();
            }
            UpdateValueOfBackgroundMusicToggle();
        }
    } 
    public void OnBackgroundMusicVolume(float volume)
    {
        Game.Log("OnBackgroundMusicVolume=" + volume.ToString());
        if (m_Settings != null)
        {
            // The slider's float is truncated when stored, e.g. 37.8 becomes 37. The slider is
            // then set back to 37, which can raise the event once more with 37 and store the same
            // value, so it settles there.
            m_Settings.SetPreferencesBackgroundMusicVolume((int)volume);
            if (m_bUIUpdated) {
                m_AudioController.UpdateBackgroundMusicVolume();
            }
            UpdateSliderChangeValueForBackground();
        }
    } 
    public void OnSoundFx(bool enableSoundFx)
    {
        Game.Log("OnSoundFx=" + enableSoundFx.ToString());
        if (m_bUIUpdated) {
            m_AudioController.PlayAudio(AudioController.eAudioClips.ControlSelect);
        }
        if (m_Settings != null)
        {
            m_Settings.SetPreferencesSoundFxOn(enableSoundFx);
            if (m_bUIUpdated) {
                m_AudioController.PlayAudio(AudioController.eAudioClips.ControlSelect);
            }
            UpdateValueOfSoundEffectsToggle();
        }
    }    
    public void OnSoundFxVolume(float volume)
    {
        Game.Log("OnSoundFxVolume=" + volume.ToString());
        if (m_Settings != null)
        {
            // Truncated to an integer the same way as the background volume, e.g. 62.4 is stored
            // as 62.
            m_Settings.SetPreferencesSoundFxVolume((int)volume);

            // Applied whether or not the flag is set, unlike the background volume, so the sync
            // pass also applies the stored sound-effect volume.
            m_AudioController.UpdateSoundFxVolume();
            UpdateSliderChangeValueForSoundEffects();
        }
    }

    /// <summary>
    /// The volume handler plays nothing itself; this plays the select clip once per drag, and only
    /// after the sync.
    /// </summary>
    public void OnSoundFxEndDrag() {
        if (m_bUIUpdated) {
            m_AudioController.PlayAudio(AudioController.eAudioClips.ControlSelect);
        }
    }

    public void OnSmallNumberSize(bool value)
    {
        Game.Log("OnSmallNumberSize..value=" + value.ToString());
        if (m_bUIUpdated) {
            m_AudioController.PlayAudio(AudioController.eAudioClips.ControlSelect);
        }
        // Only a toggle turning on stores a size; one turning off reports false and is ignored.
        // E.g. going from small to large, small reports false and nothing is stored, then large
        // reports true and the large setting is stored.
        if (value && m_Settings != null)
        {
            m_Settings.SetNumbersSize(Settings.NUMBERS_SMALL_NUMBER_SETTING);
        }
    }

    /// <summary>
    /// Same rule as OnSmallNumberSize: only a true value stores the medium size.
    /// </summary>
    public void OnMediumNumberSize(bool value)
	{
        Game.Log("OnMediumLineSize..value=" + value.ToString());
		if (m_bUIUpdated)
		{
			m_AudioController.PlayAudio(AudioController.eAudioClips.ControlSelect);
		}
        if (value && m_Settings != null)
        {
            m_Settings.SetNumbersSize(Settings.NUMBERS_MEDIUM_NUMBER_SETTING);
        }
	}

    /// <summary>
    /// Same rule as OnSmallNumberSize: only a true value stores the large size.
    /// </summary>
    public void OnLargeNumberSize(bool value)
	{
        Game.Log("OnLargeLineSize..value=" + value.ToString());
		if (m_bUIUpdated)
		{
			m_AudioController.PlayAudio(AudioController.eAudioClips.ControlSelect);
		}

        if (value && m_Settings != null)
        {
            m_Settings.SetNumbersSize(Settings.NUMBERS_LARGE_NUMBER_SETTING);
        }
	}

    /// <summary>
    /// Line size follows the same rule as number size: a false value from a toggle turning off
    /// stores nothing.
    /// </summary>
    public void OnSmallLineSize(bool value)
    {
        Game.Log("OnSmallLineSize..value=" + value.ToString());
        if (m_bUIUpdated) {
            m_AudioController.PlayAudio(AudioController.eAudioClips.ControlSelect);
        }
        if (value && m_Settings != null)
        {
            m_Settings.SetLinesSize(Settings.LINES_SMALL_SIZE_SETTING);
        }

    }

    /// <summary>
    /// Only a true value stores the medium line size.
    /// </summary>
    public void OnMediumLineSize(bool value)
    {
        Game.Log("OnMediumNumberSize..value=" + value.ToString());
        if (m_bUIUpdated) {
            m_AudioController.PlayAudio(AudioController.eAudioClips.ControlSelect);
        }
        if (value && m_Settings != null)
        {
			m_Settings.SetLinesSize(Settings.LINES_MEDIUM_SIZE_SETTING);
        }
    }

    /// <summary>
    /// Only a true value stores the large line size.
    /// </summary>
    public void OnLargeLineSize(bool value)
    {
        Game.Log("OnLargeNumberSize..value=" + value.ToString());
        if (m_bUIUpdated) {
            m_AudioController.PlayAudio(AudioController.eAudioClips.ControlSelect);
        }
        if (value && m_Settings != null)
        {
            m_Settings.SetLinesSize(Settings.LINES_LARGE_SIZE_SETTING);
        }
    }

    /// <summary>
    /// Takes no on/off argument, so each call writes all three colours: a white canvas with black
    /// lines and numbers. UpdateUI reads only the canvas colour to choose which toggle to switch
    /// on.
    /// </summary>
    public void OnBlackLinesOnWhiteBackground()
    {
        Game.Log("OnBlackLinesOnWhiteBackground");
        if (m_bUIUpdated) {
            m_AudioController.PlayAudio(AudioController.eAudioClips.ControlSelect);
        }
        if (m_Settings != null)
        {
            m_Settings.SetCanvasColor(Game.WHITE_SEGCOLOR.GetUINT());
            m_Settings.SetLinesColor(Game.BLACK_SEGCOLOR.GetUINT());
            m_Settings.SetNumbersColor(Game.BLACK_SEGCOLOR.GetUINT());
        }
    }

    /// <summary>
    /// Mirror of the handler above: a black canvas with white lines and numbers, all written on
    /// every call.
    /// </summary>
    public void OnWhiteLinesOnBlackBackground()
    {
        Game.Log("OnWhiteLinesOnBlackBackground");
        if (m_bUIUpdated) {
            m_AudioController.PlayAudio(AudioController.eAudioClips.ControlSelect);
        }
        if (m_Settings != null)
        {
            m_Settings.SetCanvasColor(Game.BLACK_SEGCOLOR.GetUINT());
            m_Settings.SetLinesColor(Game.WHITE_SEGCOLOR.GetUINT());
            m_Settings.SetNumbersColor(Game.WHITE_SEGCOLOR.GetUINT());
        }
    }  
    
}
