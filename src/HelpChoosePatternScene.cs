/*
 * Fills the help overlay for the pattern-picking screen with localized strings and links to the
 * neighbouring help pages. Start gathers the text objects by name and sets m_bUpdate. The first
 * Update then writes each string key into every matching Text component and clears the flag, so
 * later frames do no text work. OnLeftClick and OnRightClick play the control sound and load the
 * home help scene and the mode help scene.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class HelpChoosePatternScene : JalvirioScene {

		
	List<GameObject> m_TitleTexts;
	List<GameObject> m_SetTitleText;
	List<GameObject> m_ChooseSetText;
	List<GameObject> m_TitleHelpTexts;
	List<GameObject> m_LeaderboardHelpTexts;
	List<GameObject> m_DifficultyIconHelpTexts;
	List<GameObject> m_LeftHelpTexts;
	List<GameObject> m_RightHelpTexts;
	List<GameObject> m_BottomHelpTexts;
	List<GameObject> m_DifficultyHelpTexts;
	List<GameObject> m_ChooseSetHelpTexts;

	/// <summary>
	/// Stays true until the first Update has written the texts; setting it true again would rewrite
	/// them all on the next frame.
	/// </summary>
	bool m_bUpdate = true;
	public override void Start()
	{
		base.Start();
		Game.Log("HelpChoosePatternScene Start");
		m_TitleTexts = FindGameObjectsWithName("TitleText");
		m_SetTitleText = FindGameObjectsWithName("SetTitleText");
		m_ChooseSetText = FindGameObjectsWithName("ChooseSetText");
		m_TitleHelpTexts = FindGameObjectsWithName("TitleHelpText");
		m_LeaderboardHelpTexts = FindGameObjectsWithName("LeaderboardHelpText");
		m_DifficultyIconHelpTexts = FindGameObjectsWithName("DifficultyIconHelpText");
		m_LeftHelpTexts = FindGameObjectsWithName("LeftHelpText");
		m_RightHelpTexts = FindGameObjectsWithName("RightHelpText");
		m_BottomHelpTexts = FindGameObjectsWithName("BottomHelpText");
		m_DifficultyHelpTexts = FindGameObjectsWithName("DifficultyHelpText");
		m_ChooseSetHelpTexts = FindGameObjectsWithName("ChooseSetHelpText");
		m_bUpdate = true;

	}
	public override void Update()
	{
		base.Update();
		// Each group may hold several objects that share a name, and every one of them gets the
		// same string.
		if(m_bUpdate)
		{
			foreach(GameObject o in m_TitleTexts)
			{
				o.GetComponent<Text>().text = m_LanguageController.GetString("HELP_CHOOSEPATTERN_TITLE");
			}
			foreach(GameObject o in m_SetTitleText)
			{
				o.GetComponent<Text>().text = m_LanguageController.GetString("CHOOSEPATEERN_SETTITLE");
			}
			foreach(GameObject o in m_ChooseSetText)
			{
				o.GetComponent<Text>().text = m_LanguageController.GetString("CHOOSEPATTERN_CHOOSESET");
			}
			foreach(GameObject o in m_TitleHelpTexts)
			{
				o.GetComponent<Text>().text = m_LanguageController.GetString("HELP_CHOOSEPATTERN_TITLEHELP");
			}
			foreach(GameObject o in m_LeaderboardHelpTexts)
			{
				o.GetComponent<Text>().text = m_LanguageController.GetString("HELP_CHOOSEPATTERN_LEADERBOARD");
			}
			foreach(GameObject o in m_DifficultyIconHelpTexts)
			{
				o.GetComponent<Text>().text = m_LanguageController.GetString("HELP_CHOOSEPATTERN_DIFFICULTYICON");
			}
			foreach(GameObject o in m_LeftHelpTexts)
			{
				o.GetComponent<Text>().text = m_LanguageController.GetString("HELP_CHOOSEPATTERN_LEFT");
			}
			foreach(GameObject o in m_RightHelpTexts)
			{
				o.GetComponent<Text>().text = m_LanguageController.GetString("HELP_CHOOSEPATTERN_RIGHT");
			}
			foreach(GameObject o in m_BottomHelpTexts)
			{
				o.GetComponent<Text>().text = m_LanguageController.GetString("HELP_CHOOSEPATTERN_BOTTOM");
			}
			foreach(GameObject o in m_DifficultyHelpTexts)
			{
				o.GetComponent<Text>().text = m_LanguageController.GetString("HELP_CHOOSEPATTERN_DIFFICULTY");
			}
			foreach(GameObject o in m_ChooseSetHelpTexts)
			{
				o.GetComponent<Text>().text = m_LanguageController.GetString("HELP_CHOOSEPATTERN_CHOOSESET");
			}
			
			m_bUpdate = false;
		}
	}
	public void OnLeftClick()
	{
		m_AudioController.PlayAudio(AudioController.eAudioClips.ControlSelect);
		// Both navigation handlers pass false as the second argument, where the pattern-picking
		// screen passes true.
		m_Game.LoadJalvirioScene(Game.eScenes.HELP_HOME_SCENE, false);
	}
	public void OnRightClick()
	{
		m_AudioController.PlayAudio(AudioController.eAudioClips.ControlSelect);
		m_Game.LoadJalvirioScene(Game.eScenes.HELP_MODE_SCENE, false);
	}
}
