/*
 * Fills the options help screen with localized labels and explanations. Start gathers the objects
 * under fourteen names into lists and sets m_bUpdate. The first Update writes each list's text
 * from the language controller and clears the flag, so the strings are set once per Start. The
 * click handlers play the select sound and load the paint or store help scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

	/// <summary>
	/// Calls base.Start and base.Update first, and uses m_LanguageController, m_AudioController and
	/// m_Game, which this class does not declare.
	/// </summary>
	public class HelpOptionsScene : JalvirioScene {
	
	// Text Fields
	private List<GameObject> m_TitleTexts;
	/// <summary>
	/// Filled by the exact name LangaugeLabel. A scene object spelled any other way is not found,
	/// and this list stays empty.
	/// </summary>
	private List<GameObject> m_LangaugeLabel;
	private List<GameObject> m_LanguageHelpTexts;
	private List<GameObject> m_ShowMissesText;
	private List<GameObject> m_ShowMissingHelpTexts;
	private List<GameObject> m_BackgroundMusicText;
	/// <summary>
	/// A single audio help text serves both the background-music and sound-effects labels.
	/// </summary>
	private List<GameObject> m_AudioHelpTexts;
	private List<GameObject> m_SoundEffectsText;
	private List<GameObject> m_ColorSchemeHelpTexts;
	private List<GameObject> m_NumberSizeHelpTexts;
	private List<GameObject> m_OkText;
	private List<GameObject> m_ResetText;
	private List<GameObject> m_ResetHelpTexts;
	private List<GameObject> m_OkHelpTexts;
	
	// lock gui update to first call
	private bool m_bUpdate = true;
	
	public override void Start() {
		base.Start();
		Game.Log("HelpOptionsScene Start");
		
		// Find references to the GameObject 
		m_TitleTexts = FindGameObjectsWithName("TitleText");
		m_LangaugeLabel = FindGameObjectsWithName("LangaugeLabel");
		m_LanguageHelpTexts = FindGameObjectsWithName("LanguageHelpText");
		m_ShowMissesText = FindGameObjectsWithName("ShowMissesText");
		m_ShowMissingHelpTexts = FindGameObjectsWithName("ShowMissingHelpText");
		m_BackgroundMusicText = FindGameObjectsWithName("BackgroundMusicText");
		m_AudioHelpTexts = FindGameObjectsWithName("AudioHelpText");
		m_SoundEffectsText = FindGameObjectsWithName("SoundEffectsText");
		m_ColorSchemeHelpTexts = FindGameObjectsWithName("ColorSchemeHelpText");
		m_NumberSizeHelpTexts = FindGameObjectsWithName("NumberSizeHelpText");
		m_OkText = FindGameObjectsWithName("OkText");
		m_ResetText = FindGameObjectsWithName("ResetText");
		m_ResetHelpTexts = FindGameObjectsWithName("ResetHelpText");
		m_OkHelpTexts = FindGameObjectsWithName("OkHelpText");
		
		// float up the ui on first cycle
		m_bUpdate = true;
	}
	
	/// <summary>
	/// Runs the label block once after each Start. If any found object lacks a Text component, the
	/// write throws before m_bUpdate is cleared, and the next frame retries the whole block.
	/// </summary>
	public override void Update() {
		
		base.Update();
		if (m_bUpdate) {
			foreach(GameObject titleText in m_TitleTexts) {
				titleText.GetComponent<Text>().text = m_LanguageController.GetString("HELP_OPTIONS_TITLE");
			}

			// Always filled from the OPTIONS_ENGLISH key whatever language is set, so the label
			// shows whatever the controller returns for that key.
			foreach(GameObject langaugeLabel in m_LangaugeLabel) {
				langaugeLabel.GetComponent<Text>().text = m_LanguageController.GetString("OPTIONS_ENGLISH");
			}

			foreach(GameObject languageHelpText in m_LanguageHelpTexts) {
				languageHelpText.GetComponent<Text>().text = m_LanguageController.GetString("HELP_OPTIONS_LANGUAGE");
			}

			foreach(GameObject showMissesText in m_ShowMissesText) {
				showMissesText.GetComponent<Text>().text = m_LanguageController.GetString("OPTIONS_SHOWMISSES");
			}

			foreach(GameObject showMissingHelpText in m_ShowMissingHelpTexts) {
				showMissingHelpText.GetComponent<Text>().text = m_LanguageController.GetString("HELP_OPTIONS_SHOWMISSING");
			}

			foreach(GameObject backgroundMusicText in m_BackgroundMusicText) {
				backgroundMusicText.GetComponent<Text>().text = m_LanguageController.GetString("OPTIONS_BACKGROUNDMUSIC");
			}

			foreach(GameObject audioHelpText in m_AudioHelpTexts) {
				audioHelpText.GetComponent<Text>().text = m_LanguageController.GetString("HELP_OPTIONS_AUDIO");
			}

			foreach(GameObject soundEffectsText in m_SoundEffectsText) {
				soundEffectsText.GetComponent<Text>().text = m_LanguageController.GetString("OPTIONS_SOUNDEFFECTS");
			}

			foreach(GameObject colorSchemeHelpText in m_ColorSchemeHelpTexts) {
				colorSchemeHelpText.GetComponent<Text>().text =  m_LanguageController.GetString("HELP_OPTIONS_COLORSCHEME");
			}

			foreach(GameObject numberSizeHelpText in m_NumberSizeHelpTexts) {
				numberSizeHelpText.GetComponent<Text>().text = m_LanguageController.GetString("HELP_OPTIONS_NUMBERSIZE");
			}

			// OK and Reset captions use COMMON_ keys, while their explanations use HELP_OPTIONS_
			// keys.
			foreach(GameObject okText in m_OkText) {
				okText.GetComponent<Text>().text = m_LanguageController.GetString("COMMON_OK");
			}

			foreach(GameObject resetText in m_ResetText) {
				resetText.GetComponent<Text>().text = m_LanguageController.GetString("COMMON_RESET");
			}

			foreach(GameObject resetHelpText in m_ResetHelpTexts) {
				resetHelpText.GetComponent<Text>().text = m_LanguageController.GetString("HELP_OPTIONS_RESET");
			}

			foreach(GameObject okHelpText in m_OkHelpTexts) {
				okHelpText.GetComponent<Text>().text = m_LanguageController.GetString("HELP_OPTIONS_OK");
			}

			// Cleared only after every list is written, so the block runs in full once per Start.
			m_bUpdate = false;
		}	
	}
	
	/// <summary>
	/// The left button returns to the paint help page, the page HelpModeScene's right button opens.
	/// </summary>
	public void OnLeftClick() {
		m_AudioController.PlayAudio(AudioController.eAudioClips.ControlSelect);
		m_Game.LoadJalvirioScene(Game.eScenes.HELP_PAINT_SCENE, false);
	}
	
	/// <summary>
	/// The right button leads to the store help page, which HelpHomeScene's left button also opens.
	/// </summary>
	public void OnRightClick() {
		m_AudioController.PlayAudio(AudioController.eAudioClips.ControlSelect);
		m_Game.LoadJalvirioScene(Game.eScenes.HELP_STORE_SCENE, false);
	}
}
