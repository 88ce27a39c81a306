/*
 * Fills the home-page help screen with localized text and shows the current language's flag and
 * name. Start gathers every scene object under each expected name into its own list, loads five
 * language sprites from Resources and sets the language button at once. Update writes the text of
 * every other list from the language controller on its first frame only, guarded by m_bUpdate.
 * OnLeftClick and OnRightClick play the select sound and load the neighbouring help scenes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

	/// <summary>
	/// Builds on JalvirioScene and calls base.Start and base.Update before its own work. It uses
	/// m_LanguageController, m_Settings, m_AudioController and m_Game, none of which this class
	/// declares.
	/// </summary>
	public class HelpHomeScene : JalvirioScene {
	
	// Text Fields
	private List<GameObject> m_TitleTexts;
	/// <summary>
	/// Each list holds every object found under one name, so a label that appears more than once in
	/// the scene gets the same string in each copy. An empty list leaves that label untouched.
	/// </summary>
	private List<GameObject> m_WelcomeHelpTexts;
	private List<GameObject> m_NewPatternTexts;
	private List<GameObject> m_StartHelpTexts;
	private List<GameObject> m_ContinuePatternTexts;
	private List<GameObject> m_ContinueHelpTexts;
	private List<GameObject> m_FindOutMoreHelpTexts;
	private List<GameObject> m_HowToPlayTexts;
	private List<GameObject> m_GetMorePatternsTexts;
	private List<GameObject> m_JalvirioPlayPCTexts;
	private List<GameObject> m_SocialHelpTexts;
	private List<GameObject> m_LeaderboardHelpTexts;
	private List<GameObject> m_LanguageHelpTexts;
	private List<GameObject> m_URLHelpTexts;
	private List<GameObject> m_RateThisAppTexts;
	private List<GameObject> m_RateThisAppHelpTexts;
	private List<GameObject> m_MainNavigationHelpTexts;
	private List<GameObject> m_OnEveryPageHelpTexts;
	private List<GameObject> m_BackHelpTexts;
	private List<GameObject> m_HomeHelpTexts;
	private List<GameObject> m_ChooseSetHelpTexts;
	private List<GameObject> m_SelectPatternHelpTexts;
	private List<GameObject> m_OptionsHelpTexts;
	private List<GameObject> m_HelpScreensHelpTexts;

	/// <summary>
	/// LanguageSelectionToDisplay sets an Image sprite on each LanguageButton object and a Text
	/// string on each LanguageText object, so every object found under those names must carry that
	/// component.
	/// </summary>
	private List<GameObject> m_languageImage;
	private List<GameObject> m_languageText;
	
	private Sprite[] m_languageSelection;
	/// <summary>
	/// One sprite per handled language, loaded in Start. The English sprite also serves as the
	/// fallback in LanguageSelectionToDisplay.
	/// </summary>
	private Sprite m_languageEnglish;
	private Sprite m_languageSpanish;
	private Sprite m_languageGerman;
	private Sprite m_languageKorean;
	private Sprite m_languageFrench;

	// lock gui update to first call
	private bool m_bUpdate = true;
	
	/// <summary>
	/// Order matters here: base.Start runs first, then the lookups, then the sprite loads.
	/// LanguageSelectionToDisplay runs last because it reads the sprite fields and the two language
	/// lists just set; called any earlier it would iterate null lists or assign null sprites.
	/// </summary>
	public override void Start() {
		base.Start();
		Game.Log("HelpHomeScene Start");
		
		// Find references to the GameObject 
		m_TitleTexts = FindGameObjectsWithName("TitleText");
		m_WelcomeHelpTexts = FindGameObjectsWithName("WelcomeHelpText");
		m_NewPatternTexts = FindGameObjectsWithName("NewPatternText");
		m_StartHelpTexts = FindGameObjectsWithName("StartHelpText");
		m_ContinuePatternTexts = FindGameObjectsWithName("ContinuePatternText");
		m_ContinueHelpTexts = FindGameObjectsWithName("ContinueHelpText");
		m_FindOutMoreHelpTexts = FindGameObjectsWithName("FindOutMoreHelpText");
		m_HowToPlayTexts = FindGameObjectsWithName("HowToPlayText");
		m_GetMorePatternsTexts = FindGameObjectsWithName("GetMorePatternsText");
		m_JalvirioPlayPCTexts = FindGameObjectsWithName("JalvirioPlayPCText");
		m_SocialHelpTexts = FindGameObjectsWithName("SocialHelpText");
		m_LeaderboardHelpTexts = FindGameObjectsWithName("LeaderboardHelpText");
		m_LanguageHelpTexts = FindGameObjectsWithName("LanguageHelpText");
		m_URLHelpTexts = FindGameObjectsWithName("URLHelpText");
		m_RateThisAppTexts = FindGameObjectsWithName("RateThisAppText");
		m_RateThisAppHelpTexts = FindGameObjectsWithName("RateThisAppHelpText");
		// The object name and the string key must match the scene and the string table exactly as
		// written; changing only one side leaves the list empty or looks up a different key.
		m_MainNavigationHelpTexts = FindGameObjectsWithName("MainNaviagationHelpText");
		m_OnEveryPageHelpTexts = FindGameObjectsWithName("OnEveryPageHelpText");
		m_BackHelpTexts = FindGameObjectsWithName("BackHelpText");
		m_HomeHelpTexts = FindGameObjectsWithName("HomeHelpText");
		m_ChooseSetHelpTexts = FindGameObjectsWithName("ChooseSetHelpText");
		m_SelectPatternHelpTexts = FindGameObjectsWithName("SelectPatternHelpText");
		m_OptionsHelpTexts = FindGameObjectsWithName("OptionsHelpText");
		m_HelpScreensHelpTexts = FindGameObjectsWithName("HelpScreensHelpText");

		// Unlike the other labels, the language button is filled in Start by
		// LanguageSelectionToDisplay rather than in Update.
		m_languageImage = FindGameObjectsWithName("LanguageButton");
		m_languageText = FindGameObjectsWithName("LanguageText");

		// Get Images
		m_languageEnglish = Resources.Load<Sprite>("Shared/languageEnglish");
		// Resources.Load returns null when no sprite exists at the path, and an Image given a null
		// sprite shows no picture.
		m_languageSpanish = Resources.Load<Sprite>("Shared/languageSpanish");
		m_languageGerman = Resources.Load<Sprite>("Shared/languageGerman");
		m_languageKorean = Resources.Load<Sprite>("Shared/languageKorean");
		m_languageFrench = Resources.Load<Sprite>("Shared/languageFrench");
		
		// float up the ui on first cycle
		m_bUpdate = true;
		
		LanguageSelectionToDisplay ();
	}
	
	/// <summary>
	/// Runs every frame but does work only while m_bUpdate is true. Start sets the flag, and the
	/// first Update writes every label and then clears it, so later frames skip the block. A
	/// language change made while this scene stays open is not shown until Start runs again or the
	/// flag is set back to true.
	/// </summary>
	public override void Update() {
		
		base.Update();
		if (m_bUpdate) {
			// GetComponent<Text>() returns null for an object without a Text component, and
			// setting .text on it throws. That stops the remaining labels for this frame and
			// leaves m_bUpdate true, so the next frame retries from the top.
			foreach(GameObject titleText in m_TitleTexts) {
				titleText.GetComponent<Text>().text = m_LanguageController.GetString("HELP_HOME_TITLE");
			}

			foreach(GameObject welcomeHelpText in m_WelcomeHelpTexts) {
				welcomeHelpText.GetComponent<Text>().text = m_LanguageController.GetString("HELP_HOME_WELCOME");
			}

			foreach(GameObject newPatternText in m_NewPatternTexts) {
				// Button captions use HOME_ keys, while their explanations use HELP_HOME_ keys.
				newPatternText.GetComponent<Text>().text = m_LanguageController.GetString("HOME_STARTNEWPATTERN");
			}

			foreach(GameObject startHelpText in m_StartHelpTexts) {
				startHelpText.GetComponent<Text>().text = m_LanguageController.GetString("HELP_HOME_START");
			}

			foreach(GameObject continuePatternText in m_ContinuePatternTexts) {
				continuePatternText.GetComponent<Text>().text = m_LanguageController.GetString("HOME_CONTINUEPREVIOUSPATTERN");
			}

			foreach(GameObject continueHelpText in m_ContinueHelpTexts) {
				continueHelpText.GetComponent<Text>().text = m_LanguageController.GetString("HELP_HOME_CONTINUE");
			}

			foreach(GameObject findOutMoreHelpText in m_FindOutMoreHelpTexts) {
				findOutMoreHelpText.GetComponent<Text>().text = m_LanguageController.GetString("HELP_HOME_FINDOUTMORE");
			}

			foreach(GameObject howToPlayText in m_HowToPlayTexts) {
				howToPlayText.GetComponent<Text>().text = m_LanguageController.GetString("HOME_HOWTOPLAY");
			}

			foreach(GameObject getMorePatternsText in m_GetMorePatternsTexts) {
				getMorePatternsText.GetComponent<Text>().text = m_LanguageController.GetString("HOME_GETMOREPATTERNS");
			}

			foreach(GameObject jalvirioPlayPCText in m_JalvirioPlayPCTexts) {
				jalvirioPlayPCText.GetComponent<Text>().text = m_LanguageController.GetString("HOME_SEGPLAYPC");
			}

			foreach(GameObject socialHelpText in m_SocialHelpTexts) {
				socialHelpText.GetComponent<Text>().text = m_LanguageController.GetString("HELP_HOME_SOCIAL");
			}

			foreach(GameObject leaderboardHelpText in m_LeaderboardHelpTexts) {
				leaderboardHelpText.GetComponent<Text>().text = m_LanguageController.GetString("HELP_HOME_LEADERBOARD");
			}

			foreach(GameObject languageHelpText in m_LanguageHelpTexts) {
				languageHelpText.GetComponent<Text>().text = m_LanguageController.GetString("HELP_HOME_LANGUAGE");
			}

			foreach(GameObject URLHelpText in m_URLHelpTexts) {
				URLHelpText.GetComponent<Text>().text = m_LanguageController.GetString("HELP_HOME_URL");
			}

			foreach(GameObject rateThisAppText in m_RateThisAppTexts) {
				rateThisAppText.GetComponent<Text>().text = m_LanguageController.GetString("HOME_RATETHISAPP");
			}

			foreach(GameObject rateThisAppHelpText in m_RateThisAppHelpTexts) {
				rateThisAppHelpText.GetComponent<Text>().text = m_LanguageController.GetString("HELP_HOME_RATETHISAPP");
			}

			foreach(GameObject mainNavigationHelpText in m_MainNavigationHelpTexts) {
				mainNavigationHelpText.GetComponent<Text>().text = m_LanguageController.GetString("HELP_HOME_MAINNAVIAGATION");
			}

			foreach(GameObject onEveryPageHelpText in m_OnEveryPageHelpTexts) {
				onEveryPageHelpText.GetComponent<Text>().text = m_LanguageController.GetString("HELP_HOME_ONEVERYPAGE");
			}

			foreach(GameObject backHelpText in m_BackHelpTexts) {
				backHelpText.GetComponent<Text>().text = m_LanguageController.GetString("HELP_HOME_BACK");
			}

			foreach(GameObject homeHelpText in m_HomeHelpTexts) {
				homeHelpText.GetComponent<Text>().text = m_LanguageController.GetString("HELP_HOME_HOME");
			}

			foreach(GameObject chooseSetHelpText in m_ChooseSetHelpTexts) {
				chooseSetHelpText.GetComponent<Text>().text = m_LanguageController.GetString("HELP_HOME_CHOOSESET");
			}

			foreach(GameObject selectPatternHelpText in m_SelectPatternHelpTexts) {
				selectPatternHelpText.GetComponent<Text>().text = m_LanguageController.GetString("HELP_HOME_SELECTPATTERN");
			}

			foreach(GameObject optionsHelpText in m_OptionsHelpTexts) {
				optionsHelpText.GetComponent<Text>().text = m_LanguageController.GetString("HELP_HOME_OPTIONS");
			}

			foreach(GameObject helpScreensHelpText in m_HelpScreensHelpTexts) {
				helpScreensHelpText.GetComponent<Text>().text = m_LanguageController.GetString("HELP_HOME_HELPSCREENS");
			}

			// Cleared only after every list is written, so the block runs in full once per Start.
			m_bUpdate = false;
		}	
	}
	

	
	/// <summary>
	/// The left button leads to the store help page, which HelpOptionsScene's right button also
	/// opens.
	/// </summary>
	public void OnLeftClick() {
		m_AudioController.PlayAudio(AudioController.eAudioClips.ControlSelect);
		m_Game.LoadJalvirioScene(Game.eScenes.HELP_STORE_SCENE, false);
	}
	
	/// <summary>
	/// The right button leads to the choose-pattern help page, which HelpModeScene's left button
	/// also opens.
	/// </summary>
	public void OnRightClick() {
		m_AudioController.PlayAudio(AudioController.eAudioClips.ControlSelect);
		m_Game.LoadJalvirioScene(Game.eScenes.HELP_CHOOSE_PATTERN_SCENE, false);
	}
	
	/// <summary>
	/// Compares the stored language, an int, with each eLanguages value cast to int, and applies
	/// the matching sprite and name. For example, a setting equal to (int)GERMAN_LANGUAGE gives
	/// every LanguageButton the German sprite and every LanguageText the OPTIONS_GERMAN string.
	/// GetProgramLanguage is called again for each branch tested.
	/// </summary>
	public void LanguageSelectionToDisplay() {
		if(m_Settings.GetProgramLanguage() == (int)LanguageController.eLanguages.ENGLISH_LANGUAGE) {
			foreach(GameObject languageImage in m_languageImage) {
				languageImage.GetComponent<Image>().sprite =  m_languageEnglish;
			}
			foreach(GameObject languageTextObject in m_languageText) {
				// English is written as a literal, while the other four languages look up their
				// names through the language controller, so this label does not follow the string
				// tables.
				languageTextObject.GetComponent<Text>().text = "English";
			}
		}
		else if(m_Settings.GetProgramLanguage() == (int)LanguageController.eLanguages.SPANISH_LANGUAGE) {
			foreach(GameObject languageImage in m_languageImage) {
				languageImage.GetComponent<Image>().sprite =  m_languageSpanish;
			}
			foreach(GameObject languageTextObject in m_languageText) {
				languageTextObject.GetComponent<Text>().text = m_LanguageController.GetString("OPTIONS_SPANISH");
			}
		}
		else if(m_Settings.GetProgramLanguage() == (int)LanguageController.eLanguages.FRENCH_LANGUAGE) {
			foreach(GameObject languageImage in m_languageImage) {
				languageImage.GetComponent<Image>().sprite =  m_languageFrench;
			}
			foreach(GameObject languageTextObject in m_languageText) {
				languageTextObject.GetComponent<Text>().text = m_LanguageController.GetString("OPTIONS_FRENCH");
			}
		}
		else if(m_Settings.GetProgramLanguage() == (int)LanguageController.eLanguages.GERMAN_LANGUAGE) {
			foreach(GameObject languageImage in m_languageImage) {
				languageImage.GetComponent<Image>().sprite =  m_languageGerman;
			}
			foreach(GameObject languageTextObject in m_languageText) {
				languageTextObject.GetComponent<Text>().text = m_LanguageController.GetString("OPTIONS_GERMAN");
			}
		}
		else if(m_Settings.GetProgramLanguage() == (int)LanguageController.eLanguages.KOREAN_LANGUAGE) {
			foreach(GameObject languageImage in m_languageImage) {
				languageImage.GetComponent<Image>().sprite =  m_languageKorean;
			}
			foreach(GameObject languageTextObject in m_languageText) {
				languageTextObject.GetComponent<Text>().text = m_LanguageController.GetString("OPTIONS_KOREAN");
			}
		}
		else {
			foreach(GameObject languageImage in m_languageImage) {
				languageImage.GetComponent<Image>().sprite =  m_languageEnglish;
			}
			foreach(GameObject languageTextObject in m_languageText) {
				languageTextObject.GetComponent<Text>().text = "English";
			}
		}
	}
}
