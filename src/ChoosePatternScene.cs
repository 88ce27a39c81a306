/*
 * Drives the pattern-picking screen, which shows six pattern slots from the inventory's current
 * set. Start collects the scene objects by name into per-slot lists, and Update waits until the
 * pattern inventory exists and has finished loading before calling UpdateUI. UpdateUI rebuilds the
 * whole table through UpdateTable whenever m_bTableFilled is false, then on every frame marks
 * which slot holds the pattern code stored in settings. The set arrows and
 * UpdateUIAfterRewardSuccess only clear m_bTableFilled, so the redraw happens on the next frame. A
 * slot click either shows a rewarded video for a still-locked starter reward set, or stores the
 * pattern and loads another scene.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ChoosePatternScene : JalvirioScene 
{
	public GameObject m_SetButtonPrefab;

	/// <summary>
	/// False until UpdateTable has filled the slots for the current set; clearing it makes the next
	/// UpdateUI call redraw every slot and label.
	/// </summary>
	bool m_bTableFilled;

	List<GameObject> m_UIBlockImages;
	List<GameObject> m_UILockImages;
	const int NUM_PATTERNS_PER_SCREEN = 6;
	/// <summary>
	/// Slot i's list holds every object named with i, such as all objects called "Selected3Image"
	/// for slot 3. Several objects may share one name, which is why each slot keeps a list.
	/// </summary>
	List<GameObject>[] m_SelectedImages = new List<GameObject> [NUM_PATTERNS_PER_SCREEN];
	List<GameObject>[] m_PatternNameText = new List<GameObject> [NUM_PATTERNS_PER_SCREEN];
	List<GameObject>[] m_DifficultyImages = new List<GameObject> [NUM_PATTERNS_PER_SCREEN];
	List<GameObject>[] m_ThumbnailImages = new List<GameObject> [NUM_PATTERNS_PER_SCREEN];
	List<GameObject>[] m_CheckmarkImages = new List<GameObject> [NUM_PATTERNS_PER_SCREEN];
	List<GameObject>[] m_LeaderboardImages = new List<GameObject> [NUM_PATTERNS_PER_SCREEN];
	List<GameObject>[] m_CompletedSliders = new List<GameObject> [NUM_PATTERNS_PER_SCREEN];
	List<GameObject> m_TitleTexts = new List<GameObject>();
	List<GameObject> m_SetTitleTexts = new List<GameObject>();
	List<GameObject> m_ChooseSetTexts = new List<GameObject>();
	List<GameObject> m_LeftSetButtons = new List<GameObject>();
	List<GameObject> m_RightSetButtons = new List<GameObject>();
	List<GameObject> m_ChooseSetButtons = new List<GameObject>();
	List<GameObject> m_GetMorePatternsTexts = new List<GameObject>();
	
	public override void Start()
	{
		Game.Log("ChoosePatternScene.Start");
		base.Start();
		for (int i = 0; i < NUM_PATTERNS_PER_SCREEN; ++i)
		{
			m_SelectedImages[i] = FindGameObjectsWithName("Selected" + i.ToString() + "Image");
			m_PatternNameText[i] = FindGameObjectsWithName("PatternName" + i.ToString() + "Text");
			m_DifficultyImages[i] = FindGameObjectsWithName("Difficulty" + i.ToString() + "Image");
			m_ThumbnailImages[i] = FindGameObjectsWithName("Thumbnail" + i.ToString() + "Image");
			m_CheckmarkImages[i] = FindGameObjectsWithName("Checkmark" + i.ToString() + "Image");
			m_LeaderboardImages[i] = FindGameObjectsWithName("Leaderboard" + i.ToString() + "Image");
			m_CompletedSliders[i] = FindGameObjectsWithName("Completed" + i.ToString() + "Slider");
		}
		m_TitleTexts = FindGameObjectsWithName("TitleText");
		m_SetTitleTexts = FindGameObjectsWithName("SetTitleText");
		m_ChooseSetTexts = FindGameObjectsWithName("ChooseSetText");
		m_LeftSetButtons = FindGameObjectsWithName("LeftSetButton");
		m_RightSetButtons = FindGameObjectsWithName("RightSetButton");
		m_ChooseSetButtons = FindGameObjectsWithName("ChooseSetButton");
		m_GetMorePatternsTexts = FindGameObjectsWithName("GetMorePatternsText");
		m_UIBlockImages = FindGameObjectsWithName("UIBlockImage");
		m_UILockImages = FindGameObjectsWithName("UILockImage");
		
		// Forces the first UpdateUI after loading has finished to fill the table.
		m_bTableFilled = false;
	}

	public override void Update()
	{
		base.Update();
		if(m_PatternInventory == null)
		{
			Game.Log("ChoosePatternScene.Update m_PatternInventory ==null");
			return;
		}
		if(!m_PatternInventory.m_FinishedLoading)
		{
			Game.Log("ChoosePatternScene.Update m_PatternInventory.m_FinishedLoading");
			return;
		}

		if(m_ChartboostController != null)
		{
			// Block images follow the controller's shouldBlockSceneUI flag on each frame; while
			// that controller is null they keep whatever state they had.
			foreach(GameObject o in m_UIBlockImages)
				o.SetActive(m_ChartboostController.shouldBlockSceneUI);
		}

		UpdateUI();
	}

	void UpdateUI()
	{
		if (!m_bActive)
		{
			return;
		}

		if (!m_bTableFilled)
		{
			Game.Log("ChoosePatternScene.UpdateUI() !m_bTableFilled");
			UpdateTable();
		}
		
		{
			PatternInventory.PatternInfo patternInfo;
			//update selected image
			for (int index = 0; index < NUM_PATTERNS_PER_SCREEN; ++index)
			{
				m_PatternInventory.GetCurrentPatternInfoFromIndex(index, out patternInfo);
				foreach(GameObject o in m_SelectedImages[index])
					o.SetActive(patternInfo.patternID == m_Game.m_Settings.GetPatternCurrentPatternCode());
			}
		}
	}
	

	public void UpdateTable()
	{
		Game.Log("ChoosePatternScene.UpdateTable");
		PatternInventory.PatternInfo patternInfo;
		string patternCode = m_Game.m_Settings.GetPatternCurrentPatternCode();
		m_PatternInventory.GetPatternInfoFromPatternID(patternCode, out patternInfo);

		foreach(GameObject o in m_TitleTexts)
		{
			o.GetComponent<Text>().text = m_LanguageController.GetString("CHOOSEPATTERN_TITLE");
		}
		// The set title and each pattern title are looked up by the current language id, and fall
		// back to the entry for the first id in m_LanguageIDs when there is no text in that
		// language.
		PatternInventory.SetInfo setInfo = m_PatternInventory.m_Sets[m_PatternInventory.m_CurrentSet];
		foreach(GameObject o in m_SetTitleTexts)
		{
			Debug.Log("CHANGE TITLE >>>>>>>>>>>>>>>>>>>>>>>>>>>>");
			if(setInfo.Alltitle.ContainsKey(m_LanguageController.GetLanguageID()))
			{
				o.GetComponent<Text>().text = setInfo.Alltitle[m_LanguageController.GetLanguageID()].ToString();
			}
			else
			{
				o.GetComponent<Text>().text = setInfo.Alltitle[m_LanguageController.m_LanguageIDs[0]].ToString();	
			}
		}
		foreach(GameObject o in m_ChooseSetTexts)
		{
			o.GetComponent<Text>().text = m_LanguageController.GetString("CHOOSEPATTERN_CHOOSESET");
		}
		foreach(GameObject o in m_GetMorePatternsTexts)
		{
			o.GetComponent<Text>().text = m_LanguageController.GetString("HOME_GETMOREPATTERNS");
		}

		for (int index = 0; index < NUM_PATTERNS_PER_SCREEN; ++index)
		{
			m_PatternInventory.GetCurrentPatternInfoFromIndex(index, out patternInfo);
			
			foreach(GameObject o in m_PatternNameText[index])
			{
				if(patternInfo.Alltitle.ContainsKey(m_LanguageController.GetLanguageID()))
				{
					o.GetComponent<Text>().text = patternInfo.Alltitle[m_LanguageController.GetLanguageID()].ToString();
				}
				else
				{
					o.GetComponent<Text>().text = patternInfo.Alltitle[m_LanguageController.m_LanguageIDs[0]].ToString();	
				}

			}
			// The sprite is loaded by the name from GetDifficultyName, so 150 pieces loads
			// SceneChoosePattern/Difficulty2.
			foreach(GameObject o in m_DifficultyImages[index])
				o.GetComponent<Image>().sprite = Resources.Load<Sprite>("SceneChoosePattern/" + GetDifficultyName(patternInfo.numPieces));
			// The sprite covers at most the lower-left 256 by 256 pixels of the thumbnail and has
			// a bottom-left pivot. A 512 by 300 texture gives a 256 by 256 rect, and a 200 by 120
			// one keeps its full size.
			foreach(GameObject o in m_ThumbnailImages[index])
				o.GetComponent<Image>().sprite = Sprite.Create(patternInfo.thumbnailTexture, new Rect(0,0,(patternInfo.thumbnailTexture.width >= 256)?256:patternInfo.thumbnailTexture.width,(patternInfo.thumbnailTexture.height >= 256)?256:patternInfo.thumbnailTexture.height), new Vector2(0,0));
			foreach(GameObject o in m_CheckmarkImages[index])
				o.SetActive(patternInfo.bPaintingFinished);
			foreach(GameObject o in m_LeaderboardImages[index])
				o.SetActive(patternInfo.bLeaderboardPattern);
			foreach(GameObject o in m_CompletedSliders[index])
			{
				Debug.Log(patternInfo.progress + "Progress");
				o.GetComponent<Slider>().value = patternInfo.progress;
			}
		}

		// patternInfo still holds the sixth slot's info from the loop, so this lock test uses that
		// pattern's setID. While the stored "Reward" count is under 6 the lock images show, and
		// the first Reward children of each are hidden, so a count of 2 hides children 0 and 1.
		if(patternInfo.setID == Game.Instance.StarterRewardSet && (PlayerPrefs.GetInt("Reward", 0)) < 6)
		{
			foreach(GameObject o in m_UILockImages)
			{
				o.SetActive(true);
				for(int i=0; i < PlayerPrefs.GetInt("Reward", 0); ++i)
				{
					o.transform.GetChild(i).gameObject.SetActive(false);
				}
			}
		}
		else
		{
			foreach(GameObject o in m_UILockImages)
				o.SetActive(false);
		}

		// The arrows need at least two sets to step between; the choose-set button needs at least
		// one.
		foreach(GameObject o in m_LeftSetButtons)
			o.GetComponent<Button>().interactable = (m_PatternInventory.m_Sets.Count > 1);
		foreach(GameObject o in m_RightSetButtons)
			o.GetComponent<Button>().interactable = (m_PatternInventory.m_Sets.Count > 1);
		foreach(GameObject o in m_ChooseSetButtons)
			o.GetComponent<Button>().interactable = (m_PatternInventory.m_Sets.Count > 0);

		m_bTableFilled = true;
	}

	public void OnPatternClick(int patternIndex)
	{
		PatternInventory.PatternInfo patternInfo;
		m_PatternInventory.GetCurrentPatternInfoFromIndex(patternIndex, out patternInfo);

		// Same lock test as in UpdateTable, but on the clicked slot's own setID. A locked click
		// leaves the stored pattern code unchanged.
		if(patternInfo.setID == Game.Instance.StarterRewardSet && (PlayerPrefs.GetInt("Reward", 0)) < 6)
		{
			m_AudioController.PlayAudio(AudioController.eAudioClips.MenuSelect);

			m_ChartboostController.ShowCacheRewardedVideo();
		}
		else
		{
			m_Game.m_Settings.SetPatternCurrentPatternCode(patternInfo.patternID);
			// The metric gets the difficulty level as text, for example "3" for 300 pieces.
			m_MetricsController.AddPatternSelectMetric(patternInfo.patternID, GetDifficultyLevel(patternInfo.numPieces).ToString());
			m_AudioController.PlayAudio(AudioController.eAudioClips.MenuSelect);
			
			//load next jalvirio scene
			m_Game.LoadJalvirioScene(Game.eScenes.MODE_SCENE, true);
		}
	}	

	public void OnLeftButtonClick()
	{
		Game.Log("ChoosePatternScene.OnLeftButtonClick");
		m_AudioController.PlayAudio(AudioController.eAudioClips.ControlSelect);
		m_PatternInventory.SetPreviousSet();
		// The flag is cleared after the inventory moves to the previous set, so the next frame
		// redraws the slots from the new set.
		m_bTableFilled = false;
	}
	
	public void OnRightButtonClick()
	{
		Game.Log("ChoosePatternScene.OnRightButtonClick");
		m_AudioController.PlayAudio(AudioController.eAudioClips.ControlSelect);
		m_PatternInventory.SetNextSet();
		// Same as the left arrow: the redraw picks up the set SetNextSet moved to.
		m_bTableFilled = false;
	}
	
	public void OnSelectSet()
	{
		Game.Log("ChoosePatternScene.OnSelectSet");
		m_AudioController.PlayAudio(AudioController.eAudioClips.MenuSelect);
		//load next jalvirio scene
		m_Game.LoadJalvirioScene(Game.eScenes.SETS_SCENE, true);
	}
	
	/// <summary>
	/// Picks one of six sprites by piece count using the same bounds as GetDifficultyName and
	/// GetDifficultyLevel: under 80, 140, 240, 500 and 1000, then 1000 and up. The three must
	/// change together to stay in step.
	/// </summary>
	public static Sprite GetDifficultySprite(int numPieces)
	{
		if (numPieces < 80)
		{
			return Resources.Load<Sprite>("SceneChoosePattern/Difficulty0");
		}
		else if (numPieces < 140)
		{
			return Resources.Load<Sprite>("SceneChoosePattern/Difficulty1");
		}
		else if (numPieces < 240)
		{	
			return Resources.Load<Sprite>("SceneChoosePattern/Difficulty2");
		}
		else if (numPieces < 500)
		{	
			return Resources.Load<Sprite>("SceneChoosePattern/Difficulty3");
		}
		else if (numPieces < 1000)
		{	
			return Resources.Load<Sprite>("SceneChoosePattern/Difficulty4");
		}
		else
		{	
			return Resources.Load<Sprite>("SceneChoosePattern/Difficulty5");
		}	
	}

	/// <summary>
	/// Returns the sprite name under SceneChoosePattern that UpdateTable loads. A count equal to a
	/// bound falls into the higher band, so 80 pieces gives Difficulty1.
	/// </summary>
	public static string GetDifficultyName(int numPieces)
	{
		if (numPieces < 80)
		{
			return "Difficulty0";
		}
		else if (numPieces < 140)
		{
			return "Difficulty1";
		}
		else if (numPieces < 240)
		{	
			return "Difficulty2";
		}
		else if (numPieces < 500)
		{	
			return "Difficulty3";
		}
		else if (numPieces < 1000)
		{	
			return "Difficulty4";
		}
		else
		{	
			return "Difficulty5";
		}	
	}

	/// <summary>
	/// Level number used in the selection metric, from 0 for under 80 pieces up to 5 for 1000 or
	/// more; 239 gives 2 and 240 gives 3.
	/// </summary>
	public static int GetDifficultyLevel(int numPieces)
	{
		if (numPieces < 80)
		{
			return 0;
		}
		else if (numPieces < 140)
		{
			return 1;
		}
		else if (numPieces < 240)
		{	
			return 2;
		}
		else if (numPieces < 500)
		{	
			return 3;
		}
		else if (numPieces < 1000)
		{	
			return 4;
		}
		else
		{	
			return 5;
		}	
	}
		
	public void OnInfo(int patternIndex)
	{
		PatternInventory.PatternInfo patternInfo;
		m_PatternInventory.GetCurrentPatternInfoFromIndex(patternIndex, out patternInfo);

		// The chosen pattern code is stored before m_Pattern.SaveStatus runs and the info scene
		// loads.
		m_Game.m_Settings.SetPatternCurrentPatternCode(patternInfo.patternID);
		
		m_Pattern.SaveStatus();
		m_AudioController.PlayAudio(AudioController.eAudioClips.MenuSelect);
		//load next jalvirio scene
		m_Game.LoadJalvirioScene(Game.eScenes.INFO_SCENE, true);
	}

	/// <summary>
	/// Only clears the fill flag, so the next frame redraws the slots and re-runs the lock test
	/// with the current Reward count.
	/// </summary>
	void UpdateUIAfterRewardSuccess()
	{
		m_bTableFilled = false;
	}

}
