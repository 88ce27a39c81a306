/*
 * Shows the localized help page for the store screen, using the same two stages as the paint help
 * page. Start collects the objects under each expected name, and the first Update afterwards fills
 * their Text components from the language controller, then stops. Some labels take the store
 * screen's own keys (STORE_ and COMMON_ prefixes), and the rest take the HELP_STORE_ explanations.
 * The click handlers step back to the options help page or on to the home help page.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HelpStoreScene : JalvirioScene
{
	private List<GameObject>	m_TitleTexts;
	private List<GameObject>	m_TopBannerHelpTexts;
	private List<GameObject>	m_SortText;
	private List<GameObject>	m_SetNameText;
	private List<GameObject>    m_NewText;
	private List<GameObject>    m_RestoreAllButtonText;
	private List<GameObject>    m_RestoreAllButtonHelpTexts;
	private List<GameObject>    m_RetryButtonText;
	private List<GameObject>    m_RetryButtonHelpTexts;
	private List<GameObject>    m_DoneButtonText;
	private List<GameObject>    m_DoneButtonHelpTexts;
	private List<GameObject>    m_SetNewText;
	private List<GameObject>    m_SetTopHelpTexts;
	private List<GameObject>    m_SetBottomHelpTexts;
	private List<GameObject>    m_SetButtonText;
	private List<GameObject>    m_SetText;
	private List<GameObject>    m_SetNumberPiecesText;

	/// <summary>
	/// True until the first Update after Start has written every label. After that, Update only
	/// runs the base update.
	/// </summary>
	private bool				m_bUpdate = true;
	
	public override void Start()
	{
		base.Start();
		
		Game.Log("HelpPaintScene Start");

		m_TitleTexts = FindGameObjectsWithName("TitleText");
		m_TopBannerHelpTexts = FindGameObjectsWithName("TopBannerHelpText");
		m_SortText = FindGameObjectsWithName("SortText");
		m_SetNameText = FindGameObjectsWithName("SetNameText");
		m_NewText = FindGameObjectsWithName("NewText");
		m_RestoreAllButtonText = FindGameObjectsWithName("RestoreAllButtonText");
		m_RestoreAllButtonHelpTexts = FindGameObjectsWithName("RestoreAllButtonHelpText");
		m_RetryButtonText = FindGameObjectsWithName("RetryButtonText");
		m_RetryButtonHelpTexts = FindGameObjectsWithName("RetryButtonHelpText");
		m_DoneButtonText = FindGameObjectsWithName("DoneButtonText");
		m_DoneButtonHelpTexts = FindGameObjectsWithName("DoneButtonHelpText");
		m_SetNewText = FindGameObjectsWithName("SetNewText");
		m_SetTopHelpTexts = FindGameObjectsWithName("SetTopHelpText");
		m_SetBottomHelpTexts = FindGameObjectsWithName("SetBottomHelpText");
		m_SetButtonText = FindGameObjectsWithName("SetButtonText");
		m_SetText = FindGameObjectsWithName("SetText");
		m_SetNumberPiecesText = FindGameObjectsWithName("SetNumberPiecesText");

		m_bUpdate = true;
	}

	public override void Update()
	{
		base.Update();
		
		if(m_bUpdate)
		{
			foreach(GameObject go in m_TitleTexts)
				go.GetComponent<Text>().text = m_LanguageController.GetString("HELP_STORE_TITLE");
			foreach(GameObject go in m_TopBannerHelpTexts)
				go.GetComponent<Text>().text = m_LanguageController.GetString("HELP_STORE_TOPBANNER");
			foreach(GameObject go in m_SortText)
				go.GetComponent<Text>().text = m_LanguageController.GetString("STORE_SORT");
			// The set-name label is filled from the HELP_STORE_SETNEWTEXT key rather than from a
			// STORE_ key.
			foreach(GameObject go in m_SetNameText)
				go.GetComponent<Text>().text = m_LanguageController.GetString("HELP_STORE_SETNEWTEXT");
			// m_NewText and m_SetNewText both receive the STORE_NEW string.
			foreach(GameObject go in m_NewText)
				go.GetComponent<Text>().text = m_LanguageController.GetString("STORE_NEW");

			foreach(GameObject go in m_RestoreAllButtonText)
				go.GetComponent<Text>().text = m_LanguageController.GetString("STORE_RESTORE_ALL");
			foreach(GameObject go in m_RestoreAllButtonHelpTexts)
				go.GetComponent<Text>().text = m_LanguageController.GetString("HELP_STORE_RESTOREALL");
			foreach(GameObject go in m_RetryButtonText)
				go.GetComponent<Text>().text = m_LanguageController.GetString("STORE_RETRY");
			foreach(GameObject go in m_RetryButtonHelpTexts)
				go.GetComponent<Text>().text = m_LanguageController.GetString("HELP_STORE_RETRY");
			foreach(GameObject go in m_DoneButtonText)
				go.GetComponent<Text>().text = m_LanguageController.GetString("COMMON_DONE");
			foreach(GameObject go in m_DoneButtonHelpTexts)
				go.GetComponent<Text>().text = m_LanguageController.GetString("HELP_STORE_DONE");
			foreach(GameObject go in m_SetNewText)
				go.GetComponent<Text>().text = m_LanguageController.GetString("STORE_NEW");
			foreach(GameObject go in m_SetTopHelpTexts)
				go.GetComponent<Text>().text = m_LanguageController.GetString("HELP_STORE_SETTOP");
			foreach(GameObject go in m_SetBottomHelpTexts)
				go.GetComponent<Text>().text = m_LanguageController.GetString("HELP_STORE_SETBOTTOM");
			foreach(GameObject go in m_SetButtonText)
				go.GetComponent<Text>().text = m_LanguageController.GetString("STORE_PURCHASE");
			foreach(GameObject go in m_SetText)
				go.GetComponent<Text>().text = m_LanguageController.GetString("HELP_STORE_SETTEXT");
			// The piece count is a fixed literal placed before the localized word, so it never
			// reflects any real set.
			foreach(GameObject go in m_SetNumberPiecesText)
				go.GetComponent<Text>().text = "71 " + m_LanguageController.GetString("STORE_PIECES");

			// Cleared last, so an exception in any loop above leaves it true and the whole fill is
			// attempted again next frame.
			m_bUpdate = false;
		}
	}

	/// <summary>
	/// Returns to the options help page, the same target the paint help page's right button uses.
	/// </summary>
	public void OnLeftClick()
	{
		m_AudioController.PlayAudio(AudioController.eAudioClips.ControlSelect);
		m_Game.LoadJalvirioScene(Game.eScenes.HELP_OPTIONS_SCENE, false);
	}
	
	/// <summary>
	/// Advances to the home help page, the same scene the home screen's how-to-play button opens.
	/// </summary>
	public void OnRightClick()
	{
		m_AudioController.PlayAudio(AudioController.eAudioClips.ControlSelect);
		m_Game.LoadJalvirioScene(Game.eScenes.HELP_HOME_SCENE, false);
	}
}
