/*
 * Fills the game-mode help screen with localized text. Start collects the objects under each
 * expected name, nine title or help labels plus six mode-name labels, and raises m_bUpdate. The
 * first Update writes every list's string from the language controller and clears the flag. The
 * two click handlers play the select sound and move to the adjacent help scenes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

	/// <summary>
	/// Calls base.Start and base.Update before its own work. It uses m_LanguageController,
	/// m_AudioController and m_Game, which this class does not declare.
	/// </summary>
	public class HelpModeScene : JalvirioScene {
	
	// Text Fields
	private List<GameObject> m_TitleTexts;
	private List<GameObject> m_LockedHelpTexts;
	private List<GameObject> m_CurrentHelpTexts;
	private List<GameObject> m_NormalHelpTexts;
	private List<GameObject> m_ScoredHelpTexts;
	private List<GameObject> m_HintHelpTexts;
	private List<GameObject> m_CreativeHelpTexts;
	private List<GameObject> m_InstantHelpTexts;
	private List<GameObject> m_TimedHelpTexts;
	
	/// <summary>
	/// The digit in each ModeName field decides which mode string it receives in Update: 0 normal,
	/// 1 scored, 2 hint, 3 creative, 4 instant and 5 timed. Renaming the scene objects changes
	/// which label shows which mode.
	/// </summary>
	private List<GameObject> m_ModeName0Text;
	private List<GameObject> m_ModeName1Text;
	private List<GameObject> m_ModeName2Text;
	private List<GameObject> m_ModeName3Text;
	private List<GameObject> m_ModeName4Text;
	private List<GameObject> m_ModeName5Text;
	
	// lock gui update to first call
	private bool m_bUpdate = true;
	
	/// <summary>
	/// Only gathers references and writes no text, so the labels keep whatever the scene holds
	/// until the first Update.
	/// </summary>
	public override void Start() {	
		base.Start();
		Game.Log("HelpModeScene Start");
		
		// Find references to the GameObject 
		m_TitleTexts = FindGameObjectsWithName("TitleText");
		m_LockedHelpTexts = FindGameObjectsWithName("LockedHelpText");
		m_CurrentHelpTexts = FindGameObjectsWithName("CurrentHelpText");
		m_NormalHelpTexts = FindGameObjectsWithName("NormalHelpText");
		m_ScoredHelpTexts = FindGameObjectsWithName("ScoredHelpText");
		m_HintHelpTexts = FindGameObjectsWithName("HintHelpText");
		m_CreativeHelpTexts = FindGameObjectsWithName("CreativeHelpText");
		m_InstantHelpTexts = FindGameObjectsWithName("InstantHelpText");
		m_TimedHelpTexts = FindGameObjectsWithName("TimedHelpText");
		
		m_ModeName0Text = FindGameObjectsWithName("ModeName0Text");
		m_ModeName1Text = FindGameObjectsWithName("ModeName1Text");
		m_ModeName2Text = FindGameObjectsWithName("ModeName2Text");
		m_ModeName3Text = FindGameObjectsWithName("ModeName3Text");
		m_ModeName4Text = FindGameObjectsWithName("ModeName4Text");
		m_ModeName5Text = FindGameObjectsWithName("ModeName5Text");
		
		// float up the ui on first cycle
		m_bUpdate = true;
	}
		
	/// <summary>
	/// Runs the label block once after each Start. If any found object lacks a Text component, the
	/// write throws before m_bUpdate is cleared, so the whole block is retried on the next frame.
	/// </summary>
	public override void Update() {
		
		base.Update();
		if (m_bUpdate) {
			foreach(GameObject titleText in m_TitleTexts) {
				titleText.GetComponent<Text>().text = m_LanguageController.GetString("HELP_MODE_TITLE");
			}

			foreach(GameObject lockedHelpText in m_LockedHelpTexts) {
				lockedHelpText.GetComponent<Text>().text = m_LanguageController.GetString("HELP_MODE_LOCKED");
			}

			foreach(GameObject currentHelpText in m_CurrentHelpTexts) {
				currentHelpText.GetComponent<Text>().text = m_LanguageController.GetString("HELP_MODE_CURRENT");
			}

			foreach(GameObject normalHelpText in m_NormalHelpTexts) {
				normalHelpText.GetComponent<Text>().text = m_LanguageController.GetString("HELP_MODE_NORMAL");
			}

			foreach(GameObject scoredHelpText in m_ScoredHelpTexts) {
				scoredHelpText.GetComponent<Text>().text = m_LanguageController.GetString("HELP_MODE_SCORED");
			}

			foreach(GameObject hintHelpText in m_HintHelpTexts) {
				hintHelpText.GetComponent<Text>().text = m_LanguageController.GetString("HELP_MODE_HINT");
			}

			foreach(GameObject creativeHelpText in m_CreativeHelpTexts) {
				creativeHelpText.GetComponent<Text>().text = m_LanguageController.GetString("HELP_MODE_CREATIVE");
			}

			foreach(GameObject instantHelpText in m_InstantHelpTexts) {
				instantHelpText.GetComponent<Text>().text = m_LanguageController.GetString("HELP_MODE_INSTANT");
			}

			foreach(GameObject timedHelpText in m_TimedHelpTexts) {
				timedHelpText.GetComponent<Text>().text = m_LanguageController.GetString("HELP_MODE_TIMED");
			}
			
			// Mode names use MODE_ keys, while the descriptions above use HELP_MODE_ keys.
			foreach(GameObject modeName0Text in m_ModeName0Text) {
				modeName0Text.GetComponent<Text>().text = m_LanguageController.GetString("MODE_NORMAL");
			}

			foreach(GameObject modeName1Text in m_ModeName1Text) {
				modeName1Text.GetComponent<Text>().text = m_LanguageController.GetString("MODE_SCORED");
			}

			foreach(GameObject modeName2Text in m_ModeName2Text) {
				modeName2Text.GetComponent<Text>().text = m_LanguageController.GetString("MODE_HINT");
			}

			foreach(GameObject modeName3Text in m_ModeName3Text) {
				modeName3Text.GetComponent<Text>().text = m_LanguageController.GetString("MODE_CREATIVE");
			}

			foreach(GameObject modeName4Text in m_ModeName4Text) {
				modeName4Text.GetComponent<Text>().text = m_LanguageController.GetString("MODE_INSTANT");
			}

			foreach(GameObject modeName5Text in m_ModeName5Text) {
				modeName5Text.GetComponent<Text>().text = m_LanguageController.GetString("MODE_TIMED");
			}

			m_bUpdate = false;
		}	
	}
	

	
	/// <summary>
	/// The left button returns to the choose-pattern help page, the same page HelpHomeScene's right
	/// button opens.
	/// </summary>
	public void OnLeftClick() {
		m_AudioController.PlayAudio(AudioController.eAudioClips.ControlSelect);
		m_Game.LoadJalvirioScene(Game.eScenes.HELP_CHOOSE_PATTERN_SCENE, false);
	}
	
	/// <summary>
	/// The right button goes on to the paint help page, which HelpOptionsScene's left button also
	/// opens.
	/// </summary>
	public void OnRightClick() {
		m_AudioController.PlayAudio(AudioController.eAudioClips.ControlSelect);
		m_Game.LoadJalvirioScene(Game.eScenes.HELP_PAINT_SCENE, false);
	}
}
