/*
 * Shows the localized help page for the painting screen and links it to neighbouring help pages.
 * Start runs the base scene setup, then gathers every scene object carrying each expected name
 * into its own list. The first Update afterwards writes the matching language string into each
 * object's Text component and clears m_bUpdate, so later frames only run the base update. The two
 * click handlers play the select sound and load the previous or next help scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HelpPaintScene : JalvirioScene
{
	/// <summary>
	/// Each list holds all objects found under one name, because a label may appear more than once
	/// in the scene. Every object in these lists must have a Text component, or the text assignment
	/// in Update throws.
	/// </summary>
	private List<GameObject>	m_TitleTexts;
	private List<GameObject>	m_TopBannerToolsHelpTexts;
	private List<GameObject>	m_BottomBannerToolsTexts;
	private List<GameObject>	m_RemainingText;
	private List<GameObject>	m_ModeButtonHelpTexts;
	private List<GameObject>	m_InfoButtonHelpTexts;
	private List<GameObject>	m_HintButtonHelpTexts;
	private List<GameObject>	m_LeaderboardImageHelpTexts;
	private List<GameObject>	m_PaletteButtonHelpTexts;
	private List<GameObject>	m_ZoomOutButtonHelpTexts;
	private List<GameObject>	m_UndoButtonHelpTexts;
	private List<GameObject>	m_RemainingPiecesHelpTexts;
	private List<GameObject>	m_ProgressBarHelpTexts;
	private List<GameObject>	m_ClockHelpTexts;
	private List<GameObject>	m_NumberOfMissesHelpTexts;
	private List<GameObject>	m_ScoreHelpTexts;
	private List<GameObject>	m_ResetHelpTexts;
	private List<GameObject>	m_PauseHelpTexts;
	private List<GameObject>	m_CompleteHelpTexts;
	private List<GameObject>	m_PaletteDialogHelpTexts;
	private List<GameObject>	m_PaletteColorsHelpTexts;
	private List<GameObject>	m_PinPaletteButtonHelpTexts;
	private List<GameObject>	m_PaletteIconButtonHelpTexts;

	/// <summary>
	/// Gate for the one-time text fill. Update writes all labels while it is true and then sets it
	/// false, so the language strings are read once per Start rather than every frame.
	/// </summary>
	private bool				m_bUpdate = true;
	
	public override void Start()
	{
		base.Start();
		
		Game.Log("HelpPaintScene Start");

		// Lookups happen only here. Objects added to the scene later are not in these lists and
		// never receive text.
		m_TitleTexts = FindGameObjectsWithName("TitleText");
		m_TopBannerToolsHelpTexts = FindGameObjectsWithName("TopBannerToolsHelpText");
		m_BottomBannerToolsTexts = FindGameObjectsWithName("BottomBannerToolsHelpText");
		m_RemainingText = FindGameObjectsWithName("RemainingText");
		m_ModeButtonHelpTexts = FindGameObjectsWithName("ModeButtonHelpText");
		m_InfoButtonHelpTexts = FindGameObjectsWithName("InfoButtonHelpText");
		m_HintButtonHelpTexts = FindGameObjectsWithName("HintButtonHelpText");
		m_LeaderboardImageHelpTexts = FindGameObjectsWithName("LeaderboardImageHelpText");
		m_PaletteButtonHelpTexts = FindGameObjectsWithName("PaletteButtonHelpText");
		m_ZoomOutButtonHelpTexts = FindGameObjectsWithName("ZoomOutButtonHelpText");
		m_UndoButtonHelpTexts = FindGameObjectsWithName("UndoButtonHelpText");
		m_RemainingPiecesHelpTexts = FindGameObjectsWithName("RemainingPiecesHelpText");
		m_ProgressBarHelpTexts = FindGameObjectsWithName("ProgressBarHelpText");
		m_ClockHelpTexts = FindGameObjectsWithName("ClockHelpText");
		m_NumberOfMissesHelpTexts = FindGameObjectsWithName("NumberOfMissesHelpText");
		m_ScoreHelpTexts = FindGameObjectsWithName("ScoreHelpText");
		m_ResetHelpTexts = FindGameObjectsWithName("ResetHelpText");
		m_PauseHelpTexts = FindGameObjectsWithName("PauseHelpText");
		m_CompleteHelpTexts = FindGameObjectsWithName("CompletedHelpText");
		m_PaletteDialogHelpTexts = FindGameObjectsWithName("PaletteDialogHelpText");
		m_PaletteColorsHelpTexts = FindGameObjectsWithName("PaletteColorsHelpText");
		m_PinPaletteButtonHelpTexts = FindGameObjectsWithName("PinPaletteButtonHelpText");
		m_PaletteIconButtonHelpTexts = FindGameObjectsWithName("PaletteIconButtonHelpText");

		// Re-armed here so that each Start, and not only the field initializer, leads to one text
		// fill on the next Update.
		m_bUpdate = true;
	}

	public override void Update()
	{
		// The base update runs every frame, before the one-time fill below and regardless of
		// whether it runs.
		base.Update();
		
		if(m_bUpdate)
		{
			foreach(GameObject go in m_TitleTexts)
				go.GetComponent<Text>().text = m_LanguageController.GetString("HELP_PAINT_TITLE");
			foreach(GameObject go in m_TopBannerToolsHelpTexts)
				go.GetComponent<Text>().text = m_LanguageController.GetString("HELP_PAINT_TOPBANNERTOOLS");
			foreach(GameObject go in m_BottomBannerToolsTexts)
				go.GetComponent<Text>().text = m_LanguageController.GetString("HELP_PAINT_BOTTOMBANNERTOOLS");
			// The label is the localized word followed by a fixed literal, so this help page shows
			// the same sample figures whatever the player's actual game state.
			foreach(GameObject go in m_RemainingText)
				go.GetComponent<Text>().text = m_LanguageController.GetString("PAINT_REMAIN") + " 418(20)";
			foreach(GameObject go in m_ModeButtonHelpTexts)
				go.GetComponent<Text>().text = m_LanguageController.GetString("HELP_PAINT_MODEBUTTON");
			foreach(GameObject go in m_InfoButtonHelpTexts)
				go.GetComponent<Text>().text = m_LanguageController.GetString("HELP_PAINT_INFOBUTTON");
			foreach(GameObject go in m_LeaderboardImageHelpTexts)
				go.GetComponent<Text>().text = m_LanguageController.GetString("HELP_PAINT_LEADERBOARDIMAGE");
			foreach(GameObject go in m_HintButtonHelpTexts)
				go.GetComponent<Text>().text = m_LanguageController.GetString("HELP_PAINT_HINTBUTTON");
			foreach(GameObject go in m_PaletteButtonHelpTexts)
				go.GetComponent<Text>().text = m_LanguageController.GetString("HELP_PAINT_PALETTEBUTTON");
			foreach(GameObject go in m_ZoomOutButtonHelpTexts)
				go.GetComponent<Text>().text = m_LanguageController.GetString("HELP_PAINT_ZOOMOUTBUTTON");
			foreach(GameObject go in m_UndoButtonHelpTexts)
				go.GetComponent<Text>().text = m_LanguageController.GetString("HELP_PAINT_UNDOBUTTON");
			foreach(GameObject go in m_RemainingPiecesHelpTexts)
				go.GetComponent<Text>().text = m_LanguageController.GetString("HELP_PAINT_REMAININGPIECES");
			foreach(GameObject go in m_ProgressBarHelpTexts)
				go.GetComponent<Text>().text = m_LanguageController.GetString("HELP_PAINT_PROGRESSBAR");
			foreach(GameObject go in m_ClockHelpTexts)
				go.GetComponent<Text>().text = m_LanguageController.GetString("HELP_PAINT_CLOCK");
			foreach(GameObject go in m_NumberOfMissesHelpTexts)
				go.GetComponent<Text>().text = m_LanguageController.GetString("HELP_PAINT_NUMBEROFMISSES");
			foreach(GameObject go in m_ScoreHelpTexts)
				go.GetComponent<Text>().text = m_LanguageController.GetString("HELP_PAINT_SCORE");
			foreach(GameObject go in m_ResetHelpTexts)
				go.GetComponent<Text>().text = m_LanguageController.GetString("HELP_PAINT_RESET");
			foreach(GameObject go in m_PauseHelpTexts)
				go.GetComponent<Text>().text = m_LanguageController.GetString("HELP_PAINT_PAUSE");
			foreach(GameObject go in m_CompleteHelpTexts)
				go.GetComponent<Text>().text = m_LanguageController.GetString("HELP_PAINT_COMPLETE");
			foreach(GameObject go in m_PaletteDialogHelpTexts)
				go.GetComponent<Text>().text = m_LanguageController.GetString("HELP_PAINT_PALETTEDIALOG");
			foreach(GameObject go in m_PaletteColorsHelpTexts)
				go.GetComponent<Text>().text = m_LanguageController.GetString("HELP_PAINT_PALETTECOLORS");
			foreach(GameObject go in m_PinPaletteButtonHelpTexts)
				go.GetComponent<Text>().text = m_LanguageController.GetString("HELP_PAINT_PINPALETTE");
			foreach(GameObject go in m_PaletteIconButtonHelpTexts)
				go.GetComponent<Text>().text = m_LanguageController.GetString("HELP_PAINT_PALETTEICON");

			// Cleared only after every list has been written. If a GetComponent or string lookup
			// throws partway through, the flag stays true and the whole fill is attempted again on
			// the next frame.
			m_bUpdate = false;
		}
	}

	/// <summary>
	/// Steps back to the mode help page, starting the sound before the scene load is requested. The
	/// second argument is false here, as in every help-page handler in this document, while the
	/// home screen's navigation buttons pass true.
	/// </summary>
	public void OnLeftClick()
	{
		m_AudioController.PlayAudio(AudioController.eAudioClips.ControlSelect);
		m_Game.LoadJalvirioScene(Game.eScenes.HELP_MODE_SCENE, false);
	}
	
	/// <summary>
	/// Moves forward to the options help page, which is also the target of the store help page's
	/// left button.
	/// </summary>
	public void OnRightClick()
	{
		m_AudioController.PlayAudio(AudioController.eAudioClips.ControlSelect);
		m_Game.LoadJalvirioScene(Game.eScenes.HELP_OPTIONS_SCENE, false);
	}
}
