/*
 * Lets the player pick a game mode for the current pattern, or restart the pattern. Start collects
 * the mode objects by name, one list per mode index. Update first handles a pending yes/no answer
 * and then, once, shows the lock, selection, label and leaderboard states. OnMode records the
 * choice, saves settings and opens the paint scene. OnReset asks for confirmation, and after a yes
 * Update runs DoReset, which clears the pattern's saved files before calling OnMode.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using ICSharpCode.SharpZipLib.Zip;

public class ModeScene : JalvirioScene
{
	private List<GameObject> m_TitleTexts = new List<GameObject>();
	private List<GameObject> m_GetMorePatternsTexts;
	
	/// <summary>
	/// Indexed by mode number; each entry holds the objects named with that number, such as
	/// Locked2Image for mode 2.
	/// </summary>
	private List<GameObject>[] m_LockedImages = new List<GameObject>[Game.NUM_GAME_MODES];
	private List<GameObject>[] m_SelectedImages = new List<GameObject>[Game.NUM_GAME_MODES];
	private List<GameObject>[] m_ModeNameTexts = new List<GameObject>[Game.NUM_GAME_MODES];
	private List<GameObject> m_AllModesAvailableTexts = new List<GameObject>();
	private List<GameObject> m_LeaderboardImages = new List<GameObject>();

	private bool m_bSetup;
	
	/// <summary>
	/// Mode passed to OnReset, kept until the confirmation answer reaches DoReset.
	/// </summary>
	private int mode;
	
	public eYesNoQuestions m_YesNoQuestion;
	private YesNoDialog m_YesNoDialogComponent;
	
	public enum eYesNoQuestions
	{
		RESTART_YESNO,
		FASTFORWARD_YESNO,
	};
	
	public override void Start () 
	{
		Game.Log("ModeSceneScript Start");
		
		m_bSetup = false;
		
		base.Start ();

		m_TitleTexts = FindGameObjectsWithName("TitleText");
		m_AllModesAvailableTexts = FindGameObjectsWithName("AllModesAvailableText");
		m_LeaderboardImages = FindGameObjectsWithName("LeaderboardImage");
		m_GetMorePatternsTexts = FindGameObjectsWithName("GetMorePatternsText");
		
		m_YesNoDialogComponent = GetComponent<YesNoDialog>();
		m_YesNoDialogComponent.m_ParentScene = this;
		
		for (int i=0; i < Game.NUM_GAME_MODES; i++)
		{		
			m_LockedImages[i] = FindGameObjectsWithName("Locked"+i.ToString()+"Image");
			m_SelectedImages[i] = FindGameObjectsWithName("Selected"+i.ToString()+"Image");
			m_ModeNameTexts[i] = FindGameObjectsWithName("ModeName"+i.ToString()+"Text");
		}
		
	}

	/// <summary>
	/// Unity runs OnEnable before Start, so the dialog is bound to this scene before Update first
	/// reads it.
	/// </summary>
	public void OnEnable()
	{
		m_YesNoDialogComponent = GetComponent<YesNoDialog>();
		m_YesNoDialogComponent.m_ParentScene = this;
	}
	
	public override void Update ()
	{
		base.Update ();		
		int programMode = m_Settings.GetProgramGameMode();
		
		// While the dialog is open and unanswered the frame stops here, so first-time setup waits.
		// A completed dialog is closed before its answer is acted on, and only RESTART_YESNO has
		// an action.
		if (m_YesNoDialogComponent.m_bOpen)
		{
			if (m_YesNoDialogComponent.m_bSelectionComplete)
			{
				m_YesNoDialogComponent.CloseDialog();	
				if (m_YesNoDialogComponent.m_bYesSelected)
				{
					switch(m_YesNoQuestion)
					{
						case eYesNoQuestions.RESTART_YESNO:
							DoReset();
						break;
					}							
				}			
			}
			else
				return;
			
		}
		
		if (m_bSetup)
			return;
		
		// Mode 0 is never shown as locked. Modes 1 and up show their lock unless the program is in
		// UnlockedState.
		foreach (GameObject go in m_LockedImages[0])
			go.SetActive(false);
		for (int i=1; i < Game.NUM_GAME_MODES; i++)
			foreach (GameObject go in m_LockedImages[i])
				go.SetActive(m_Game.m_ProgramLockedState != Game.ProgramLockedState.UnlockedState);
		
		for (int i=0; i < Game.NUM_GAME_MODES; i++)
			foreach (GameObject go in m_SelectedImages[i])
				go.SetActive(programMode == i);
				

		
		foreach (GameObject go in m_TitleTexts)
			go.GetComponent<Text>().text = m_LanguageController.GetString("MODE_TITLE");	
		foreach (GameObject go in m_AllModesAvailableTexts)
		{
			go.GetComponent<Text>().text = m_LanguageController.GetString("MODE_ALLMODESAVAILABLE");	
			go.SetActive(m_Game.m_ProgramLockedState != Game.ProgramLockedState.UnlockedState);
		}
		
		foreach (GameObject go in m_GetMorePatternsTexts)
			go.GetComponent<Text>().text = m_LanguageController.GetString("HOME_GETMOREPATTERNS");
				
		// Only indices 0 to 5 get a name; a higher mode index leaves its texts unchanged.
		for (int i=0; i < Game.NUM_GAME_MODES; i++)
		{			
			foreach (GameObject go in m_ModeNameTexts[i])
				switch (i)
				{
					case 0: go.GetComponent<Text>().text = m_LanguageController.GetString("MODE_NORMAL"); break;
					case 1: go.GetComponent<Text>().text = m_LanguageController.GetString("MODE_SCORED"); break;
					case 2: go.GetComponent<Text>().text = m_LanguageController.GetString("MODE_HINT"); break;
					case 3: go.GetComponent<Text>().text = m_LanguageController.GetString("MODE_CREATIVE"); break;
					case 4: go.GetComponent<Text>().text = m_LanguageController.GetString("MODE_INSTANT"); break;
					case 5: go.GetComponent<Text>().text = m_LanguageController.GetString("MODE_TIMED"); break;
				}		
		}
		
		PatternInventory.PatternInfo patternInfo;
		m_PatternInventory.GetCurrentPatternInfo(out patternInfo);		
		foreach (GameObject go in m_LeaderboardImages)		
			go.SetActive(patternInfo.bLeaderboardPattern);		
		

		m_bSetup = true;
		
	}	
	
	
	
	/// <summary>
	/// The parameter hides the mode field here.
	/// </summary>
	public void OnMode(int mode)
	{
		Game.Log ("ModeSceneScript.OnMode  mode=" + mode);
		
		switch (mode)
		{
			case 0: m_MetricsController.AddModeSelectMetric("Normal"); break;
			case 1: m_MetricsController.AddModeSelectMetric("Scored"); break;
			case 2: m_MetricsController.AddModeSelectMetric("Hint"); break;
			case 3: m_MetricsController.AddModeSelectMetric("Creative"); break;
			case 4: m_MetricsController.AddModeSelectMetric("Instant"); break;
			case 5: m_MetricsController.AddModeSelectMetric("Timed"); break;
		}
		
		m_Game.m_Settings.SetProgramGameMode(mode);
		m_Game.WriteSettings();
		m_AudioController.PlayAudio(AudioController.eAudioClips.MenuSelect);		
		m_Game.LoadJalvirioScene(Game.eScenes.PAINT_SCENE, true);
	}


	/// <summary>
	/// Stores the mode for DoReset and opens the restart confirmation; nothing is reset until
	/// Update sees a yes.
	/// </summary>
	public void OnReset(int mode)
	{
		this.mode = mode;
		m_YesNoQuestion = eYesNoQuestions.RESTART_YESNO;
		m_YesNoDialogComponent.OpenDialog();
		m_YesNoDialogComponent.SetTitle(m_LanguageController.GetString ("PAINT_OKTORESTART"));
		m_YesNoDialogComponent.SetYesText(m_LanguageController.GetString ("COMMON_YES"));
		m_YesNoDialogComponent.SetNoText(m_LanguageController.GetString ("COMMON_NO"));
	}

	/// <summary>
	/// Starts the chosen pattern again (its saved status goes, and the loaded copy restarts when it
	/// is that pattern), saves settings and switches mode.
	/// </summary>
	public void DoReset()
	{	
		m_AudioController.PlayAudio(AudioController.eAudioClips.Restart);
		m_Pattern.SaveStatus();
		PatternInventory.PatternInfo patternInfo;
		m_PatternInventory.GetCurrentPatternInfo(out patternInfo);
		// Only the pattern held in m_Pattern is restarted in memory; the deletions below apply to
		// whichever pattern is current.
		if (m_Pattern.m_PatternID == patternInfo.patternID)
			m_Pattern.Restart(true);
		// File.Delete does not throw for a missing file, so a pattern with no saved status or
		// mistakes still resets.
		System.IO.File.Delete(patternInfo.staPath);
		System.IO.File.Delete(patternInfo.mistakePath);
		m_Game.WriteSettings();
		OnMode(mode);
	}	
	
}
