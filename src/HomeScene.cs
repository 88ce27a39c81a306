/*
 * Runs the main menu. It labels the menu buttons in the current language, shows the chosen
 * language's flag and name, and routes each button to a scene, an interstitial request, an
 * external page or the leaderboard and achievement views. Start collects the named objects, loads
 * five flag sprites from Resources and sets the language button immediately through checkLanguage.
 * Each Update copies the controller's shouldBlockSceneUI flag onto the blocking images, then calls
 * UpdateUI, which waits until the scene is active and the game is initialized before writing the
 * button labels a single time.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HomeScene : JalvirioScene
{
	private List<GameObject>	m_NewPatternTexts;
	private List<GameObject>	m_ContinuePatternTexts;
	private List<GameObject>	m_HowToPlayTexts;
	private List<GameObject>	m_GetMorePatternsTexts;
	private List<GameObject>	m_JalvirioPlayPCTexts;
	private List<GameObject>	m_VisitUsTexts;
	private List<GameObject>	m_LanguageTexts;
	private List<GameObject>    m_RateThisAppTexts;
	private List<GameObject>    m_CopyrightTexts;
	/// <summary>
	/// Objects named LanguageButton; checkLanguage swaps the sprite on their Image component.
	/// </summary>
	private List<GameObject>	m_languageImage;
	private List<GameObject>	m_languageText;
	private List<GameObject>    m_UIBlockImages;

	/// <summary>
	/// Flag sprites loaded once in Start. Resources.Load yields null for a missing path, and that
	/// null would then be assigned to the button's Image.
	/// </summary>
	private Sprite				m_languageEnglish;
	private Sprite				m_languageSpanish;
	private Sprite				m_languageGerman;
	private Sprite				m_languageKorean;
	private Sprite				m_languageFrench;

	/// <summary>
	/// Set once UpdateUI has written the labels. Start resets it, so each fresh start writes them
	/// again.
	/// </summary>
	private bool				m_bUpdated;
	
	public override void Start()
	{
		base.Start();
		
		Game.Log("HomeScene:Start");

		// Reset before the lookups so that the frames after Start keep retrying the label fill
		// until its prerequisites are met.
		m_bUpdated = false;
		m_NewPatternTexts = FindGameObjectsWithName("NewPatternText");
		m_ContinuePatternTexts = FindGameObjectsWithName("ContinuePatternText");
		m_HowToPlayTexts = FindGameObjectsWithName("HowToPlayText");
		m_GetMorePatternsTexts = FindGameObjectsWithName("GetMorePatternsText");
		m_JalvirioPlayPCTexts = FindGameObjectsWithName("JalvirioPlayPCText");
		m_VisitUsTexts = FindGameObjectsWithName("VisitUsText");
		m_LanguageTexts = FindGameObjectsWithName("LanguageTexts");
		m_RateThisAppTexts = FindGameObjectsWithName("RateThisAppText");
		m_CopyrightTexts = FindGameObjectsWithName("CopyrightText");
		m_languageImage = FindGameObjectsWithName("LanguageButton");
		m_languageText = FindGameObjectsWithName("LanguageText");
		m_UIBlockImages = FindGameObjectsWithName("UIBlockImage");

		m_languageEnglish = Resources.Load<Sprite>("Shared/languageEnglish");
		m_languageSpanish = Resources.Load<Sprite>("Shared/languageSpanish");
		m_languageGerman = Resources.Load<Sprite>("Shared/languageGerman");
		m_languageKorean = Resources.Load<Sprite>("Shared/languageKorean");
		m_languageFrench = Resources.Load<Sprite>("Shared/languageFrench");

		// The language button is set at once in Start, without the activity and initialization
		// checks that UpdateUI waits for. This means m_Settings must already be non-null at this
		// point.
		checkLanguage ();
	}

	public override void Update()
	{
		base.Update();
		
		// When either reference is null the loop is skipped, and the blocking images keep whatever
		// active state they had.
		if(Game.Instance != null && Game.Instance.m_ChartboostController != null)
		{
			// Applied every frame, so the images follow the flag as soon as it changes.
			foreach(GameObject go in m_UIBlockImages)
				go.SetActive(Game.Instance.m_ChartboostController.shouldBlockSceneUI);
		}


		// Called every frame; once the labels are written, UpdateUI returns early.
		UpdateUI();
	}

	private void UpdateUI()
	{
		// Three gates, checked in order. An inactive scene, missing settings or an uninitialized
		// game each return without setting m_bUpdated, so the fill is tried again next frame. Once
		// the labels are written, the last gate stops any repeat.
		if(m_bActive == false)
			return;

		if(m_Settings == null || Game.Instance.m_bInitialized == false)
			return;

		if(m_bUpdated == true)
			return;
		
		foreach(GameObject go in m_NewPatternTexts)
			go.GetComponent<Text>().text = m_LanguageController.GetString("HOME_STARTNEWPATTERN");
		foreach(GameObject go in m_ContinuePatternTexts)
			go.GetComponent<Text>().text = m_LanguageController.GetString("HOME_CONTINUEPREVIOUSPATTERN");
		foreach(GameObject go in m_HowToPlayTexts)
			go.GetComponent<Text>().text = m_LanguageController.GetString("HOME_HOWTOPLAY");
		foreach(GameObject go in m_GetMorePatternsTexts)
			go.GetComponent<Text>().text = m_LanguageController.GetString("HOME_GETMOREPATTERNS");
		foreach(GameObject go in m_JalvirioPlayPCTexts)
			go.GetComponent<Text>().text = m_LanguageController.GetString("HOME_SEGPLAYPC");
		foreach(GameObject go in m_VisitUsTexts)
			go.GetComponent<Text>().text = m_LanguageController.GetString("HOME_VISITUS") + ":";
		// Every LanguageTexts object gets the LANGUAGE_LANGUAGE_EN string whatever the selected
		// language. The selected language's own name is written to other objects by checkLanguage.
		foreach(GameObject go in m_LanguageTexts)
			go.GetComponent<Text>().text = m_LanguageController.GetString("LANGUAGE_LANGUAGE_EN");
		foreach(GameObject go in m_RateThisAppTexts)
			go.GetComponent<Text>().text = m_LanguageController.GetString("HOME_RATETHISAPP");
		foreach(GameObject go in m_CopyrightTexts)
			go.GetComponent<Text>().text = m_LanguageController.GetString("HOME_COPYRIGHT");
		
		m_bUpdated = true;
	}
	
	/// <summary>
	/// Compares the stored program language with each supported enum value and sets both the flag
	/// sprite and the name label. The English match and any unmatched value show the English flag
	/// with the literal English, while the other languages use their localized OPTIONS_ names. Only
	/// the language button changes here; the other menu labels are left to UpdateUI.
	/// </summary>
	public void checkLanguage()
	{
		//Default to English
		if(m_Settings.GetProgramLanguage() == (int)LanguageController.eLanguages.ENGLISH_LANGUAGE) {
			foreach (GameObject go in m_languageImage) {
				go.GetComponent<Image>().sprite = m_languageEnglish;
			}
			foreach(GameObject go in m_languageText)
				go.GetComponent<Text>().text = "English";
		} else if(m_Settings.GetProgramLanguage() == (int)LanguageController.eLanguages.SPANISH_LANGUAGE) {
			foreach (GameObject go in m_languageImage) {
				go.GetComponent<Image>().sprite = m_languageSpanish;
			}
			foreach(GameObject go in m_languageText)
				go.GetComponent<Text>().text = m_LanguageController.GetString("OPTIONS_SPANISH");
		} else if(m_Settings.GetProgramLanguage() == (int)LanguageController.eLanguages.FRENCH_LANGUAGE) {
			foreach (GameObject go in m_languageImage) {
				go.GetComponent<Image>().sprite = m_languageFrench;
			}
			foreach(GameObject go in m_languageText)
				go.GetComponent<Text>().text = m_LanguageController.GetString("OPTIONS_FRENCH");
		} else if(m_Settings.GetProgramLanguage() == (int)LanguageController.eLanguages.GERMAN_LANGUAGE) {
			foreach (GameObject go in m_languageImage) {
				go.GetComponent<Image>().sprite = m_languageGerman;
			}
			foreach(GameObject go in m_languageText)
				go.GetComponent<Text>().text = m_LanguageController.GetString("OPTIONS_GERMAN");
		} else if(m_Settings.GetProgramLanguage() == (int)LanguageController.eLanguages.KOREAN_LANGUAGE) {
			foreach (GameObject go in m_languageImage) {
				go.GetComponent<Image>().sprite = m_languageKorean;
			}
			foreach(GameObject go in m_languageText)
				go.GetComponent<Text>().text = m_LanguageController.GetString("OPTIONS_KOREAN");
		} else {
			foreach (GameObject go in m_languageImage) {
				go.GetComponent<Image>().sprite = m_languageEnglish;
			}
			foreach(GameObject ob in m_languageText)
				ob.GetComponent<Text>().text = "English";
		}
	}

	/// <summary>
	/// Does not load the scene itself. The target scene is passed to ShowInterstital on the
	/// controller, as the continue button also does.
	/// </summary>
	public void OnChoosePatternButton()
	{
		Game.Log("HomeScene:OnChoosePatternButton");
		m_AudioController.PlayAudio(AudioController.eAudioClips.MenuSelect);
		m_ChartboostController.ShowInterstital(Game.eScenes.CHOOSE_PATTERN_SCENE);
	}
	
	public void OnContinuePatternButton()
	{
		Game.Log("HomeScene:OnContinuePatternButton");
		m_AudioController.PlayAudio(AudioController.eAudioClips.MenuSelect);
		m_ChartboostController.ShowInterstital(Game.eScenes.PAINT_SCENE);
	}
	
	public void OnHowToPlayButton()
	{
		Game.Log("HomeScene:OnHowToPlayButton");
		m_AudioController.PlayAudio(AudioController.eAudioClips.MenuSelect);
		// Passes true as the second argument, like the other scene loads on this menu, while the
		// help pages' buttons pass false.
		m_Game.LoadJalvirioScene(Game.eScenes.HELP_HOME_SCENE, true);
	}

	public void OnGetMorePatternsButton()
	{
		Game.Log("HomeScene:OnGetMorePatternsButton");
		m_AudioController.PlayAudio(AudioController.eAudioClips.MenuSelect);
		m_Game.LoadJalvirioScene(Game.eScenes.STORE_SCENE, true);
	}

	public void	OnUpsellButton()
	{
		Game.Log("HomeScene:OnUpsellButton");
		m_AudioController.PlayAudio(AudioController.eAudioClips.MenuSelect);
		m_Game.LoadJalvirioScene(Game.eScenes.SEGPLAYPC1_SCENE, true);
	}

	/// <summary>
	/// Each external-page button plays the menu sound and then opens a fixed page with
	/// Application.OpenURL, leaving the current scene unchanged.
	/// </summary>
	public void OnPinterestButton()
	{
		Game.Log("HomeScene:OnPinterestButton");
		m_AudioController.PlayAudio(AudioController.eAudioClips.MenuSelect);
		Application.OpenURL("http://www.pinterest.com/brushworks/");
	}
	
	public void OnTwitterButton()
	{
		Game.Log("HomeScene:OnTwitterButto");
		m_AudioController.PlayAudio(AudioController.eAudioClips.MenuSelect);
		Application.OpenURL("http://twitter.com/Brushworks");
	}
	
	public void OnWordPressButton()
	{
		Game.Log("HomeScene:OnWordPressButton");
		m_AudioController.PlayAudio(AudioController.eAudioClips.MenuSelect);
		Application.OpenURL("http://blog.brushworks.example");
	}
	
	public void OnFlickrButton()
	{
		Game.Log("HomeScene:OnFlickrButton");
		m_AudioController.PlayAudio(AudioController.eAudioClips.MenuSelect);
		Application.OpenURL("https://www.flickr.com/photos/brushworks");
	}
	
	public void OnYouTubeButton()
	{
		Game.Log("HomeScene:OnYouTubeButton");
		m_AudioController.PlayAudio(AudioController.eAudioClips.MenuSelect);
		Application.OpenURL("http://www.youtube.com/user/brushworks");
	}
	
	public void OnFacebookButton()
	{
		Game.Log("HomeScene:OnFacebookButton");
		m_AudioController.PlayAudio(AudioController.eAudioClips.MenuSelect);
		Application.OpenURL("https://www.facebook.com/Brushworks");
	}
	
    /// <summary>
    /// Opens the same page as OnFacebookButton.
    /// </summary>
    public void OnFacebookLikeButton()
    {
        Game.Log("HomeScene:OnFacebookLikeButton");
        m_AudioController.PlayAudio(AudioController.eAudioClips.MenuSelect);
		Application.OpenURL("https://www.facebook.com/Brushworks");
    }

	public void OnRentadexURLButton()
	{
		Game.Log("HomeScene:OnRentadexURLButton");
		m_AudioController.PlayAudio(AudioController.eAudioClips.MenuSelect);
		Application.OpenURL("http://www.brushworks.example");
	}
	
    /// <summary>
    /// Unlike the other buttons, plays no sound before opening the app-store page.
    /// </summary>
    public void OnRateThisAppButton()
    {
        Game.Log("HomeScene:OnRateThisAppButton");

        Application.OpenURL("market://details?id=com.brushworks.segplaymobile");
    }

	public void OnLanguageSelectionButton()
	{
		Game.Log("HomeScene:OnLanguageSelectionButton");
		m_AudioController.PlayAudio(AudioController.eAudioClips.MenuSelect);
		m_Game.LoadJalvirioScene(Game.eScenes.OPTIONS_SCENE, true);
	}
	
	/// <summary>
	/// The leaderboard and achievement buttons hand off to m_GPGSController on the game object
	/// instead of changing scene.
	/// </summary>
	public void OnLeaderboardButton()
	{
		Game.Log("HomeScene:OnLeaderboardButton");
		m_AudioController.PlayAudio(AudioController.eAudioClips.MenuSelect);
		m_Game.m_GPGSController.ShowLeaderboards();
	}
	
	public void OnAchievementsButton()
	{
		Game.Log("HomeScene:OnAchievementsButton");
		m_AudioController.PlayAudio(AudioController.eAudioClips.MenuSelect);
		m_Game.m_GPGSController.ShowAchievements();
	}
}
