using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Lists the pattern sets once the inventory has loaded, and opens the chosen set.
/// </summary>
public class SetsScene : JalvirioScene
{
	private List<GameObject> m_SetsContentPanels;
	private List<GameObject> m_TitleText;
	/// <summary>
	/// Shown only when there are three or more sets.
	/// </summary>
	private List<GameObject> m_Scrollbar; //to enable when there are 3 or more sets
	private List<GameObject> m_EasyText;
	private List<GameObject> m_ComplexText;
	private List<GameObject> m_GetMorePatternsTexts;

	public GameObject m_SetListPrefabButton;

	private bool m_bTableFilled;

	#region UnityFunctions
	
	public override void Start()
	{
		Game.Log("SetsScene.Start");

		//init parent class
		base.Start();

		//find all the UI gameobjects that need
		m_SetsContentPanels = FindGameObjectsWithName("SetsContentPanel");
		m_TitleText = FindGameObjectsWithName("TitleText");		
		m_Scrollbar = FindGameObjectsWithName("Scrollbar");
		m_EasyText = FindGameObjectsWithName("EasyText");
		m_ComplexText = FindGameObjectsWithName("ComplexText");
		m_GetMorePatternsTexts = FindGameObjectsWithName("GetMorePatternsText");

		//fill in the text fields with the proper text
		foreach (var gameObject in m_TitleText)
		{
			gameObject.GetComponent<Text>().text = m_LanguageController.GetString("SETSCENE_TITLE");
		}
		
		//fill in the text fields with the proper text
		foreach (var gameObject in m_EasyText)
		{
			gameObject.GetComponent<Text>().text = m_LanguageController.GetString("INFO_EASY");
		}

		//fill in the text fields with the proper text
		foreach (var gameObject in m_ComplexText)
		{
			gameObject.GetComponent<Text>().text = m_LanguageController.GetString("INFO_COMPLEX");
		}
			
		//fill in the text fields with the proper text
		foreach (var gameObject in m_GetMorePatternsTexts)
		{
			gameObject.GetComponent<Text>().text = m_LanguageController.GetString("HOME_GETMOREPATTERNS");
		}
		
		// Cleared here so Update builds the list once, on the first frame after loading finishes.
		m_bTableFilled = false;
	}

	public override void Update()
	{
		//update parent class
		base.Update();
		
		// Until the inventory exists and has finished loading, Update only logs and waits for a
		// later frame.
		if (m_PatternInventory == null)
		{
			Game.Log("SetsScene.Update m_PatternInventory ==null");
			return;
		}
		
		if (!m_PatternInventory.m_FinishedLoading)
		{
			Game.Log("SetsScene.Update m_PatternInventory.m_FinishedLoading");
			return;
		}
		
		if (!m_bTableFilled)
		{
			Game.Log("SetsScene.UpdateUI() !m_bTableFilled");
			UpdateTable();	
		}
	}
	#endregion

	#region SetsScene
	/// <summary>
	/// Rebuilds every content panel from scratch, one per layout canvas, with one button per set.
	/// </summary>
	public void UpdateTable()
	{
		Game.Log("SetsScene.UpdateTable");

		//load the background images
		Sprite selectedSprite = Resources.Load<Sprite>("Shared/selected");
		Sprite borderSprite = Resources.Load<Sprite>("Shared/border");
		
		//update each set panel
		foreach (var setsContentPanel in m_SetsContentPanels)
		{					
			//destroy all the children set lists
			foreach (Transform child in setsContentPanel.transform) 
			{
				// Old buttons are destroyed before the rebuild so that calling this again does not
				// add duplicates.
				Destroy(child.gameObject);
			}
			
			// Counts in step with i, so each button's callback receives that set's inventory
			// index.
			int index = 0;
			
			for (int i = 0; i < m_PatternInventory.m_Sets.Count; ++i)
			{
				Game.Log("SetsScene.UpdateTable set s=" + i);
								
				//create the set and set its parent
				GameObject set = (GameObject)GameObject.Instantiate(m_SetListPrefabButton);
				SetListButton setButton = set.GetComponent<SetListButton>();
					
				//set the name
				if (m_PatternInventory.m_Sets[i].Alltitle.ContainsKey(m_LanguageController.GetLanguageID()))
				{
					setButton.setName.text = m_PatternInventory.m_Sets[i].Alltitle[m_LanguageController.GetLanguageID()].ToString();											
				}
				else
				{
					setButton.setName.text = m_PatternInventory.m_Sets[i].Alltitle[m_LanguageController.m_LanguageIDs[0]].ToString();		
				}
			
				// The parent is set after the button is created, which is why its scale is reset
				// on the next line.
				set.transform.SetParent(setsContentPanel.transform);
				
				//bug where the scaling is set to 0 when instanced
				set.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
				
				//set the thumbnail to the set's large texture
				if (m_PatternInventory.m_Sets[i].largeTexture != null)
				{					
					// Makes a sprite from the whole texture, pivoted at its bottom-left corner; a
					// set without a texture keeps the prefab's thumbnail.
					setButton.setThumbnail.sprite = Sprite.Create(m_PatternInventory.m_Sets[i].largeTexture, 
                                                new Rect(0, 0, m_PatternInventory.m_Sets[i].largeTexture.width, m_PatternInventory.m_Sets[i].largeTexture.height), 
                                                new Vector2(0, 0));
				}
				else
				{
					Game.Log("SetsScene.UpdateTable set s has null large texture");
				}
				
				//turn on the leaderboard stars if needed
				setButton.setLeaderboard.enabled = m_PatternInventory.m_Sets[i].containsLeaderboardPattern;
				
				//get the appropriate difficulty texture and display it
				setButton.setDifficulty.sprite = Resources.Load<Sprite>("Shared/" + ChoosePatternScene.GetDifficultyName(m_PatternInventory.m_Sets[i].averageNumPieces));
				
				//set the background texture
				setButton.setBorder.sprite = (m_PatternInventory.m_CurrentSet == i) ? selectedSprite : borderSprite;
				
				//add the method for the callback to the button contained in the set			
				int val = index;				
				// Clears the listeners first, so one click calls SetListSelected only once.
				setButton.setButton.onClick.RemoveAllListeners();
  				setButton.setButton.onClick.AddListener(() => SetListSelected(val));			

				++index;
			}
			
			//enable the scrollbars if there are 3 or more sets
			if (m_PatternInventory.m_Sets.Count >= 3)
			{
				foreach (var scrollbar in m_Scrollbar)
				{
					scrollbar.SetActive(true);
				}
			}
			else
			{
				foreach (var scrollbar in m_Scrollbar)
				{
					scrollbar.SetActive(false);
				}
			}
			
			// Set inside the panel loop, so an empty panel list leaves it false and the rebuild is
			// tried again every frame.
			m_bTableFilled = true;
		}
	}
	
	/// <summary>
	/// Stores the chosen index before loading, so the next scene reads the selected set.
	/// </summary>
	public void SetListSelected(int val)
	{
		Game.Log("SetListSelected val=" + val);
		
		//set the current set
		m_PatternInventory.m_CurrentSet = val;
		
		//play sfx
		m_AudioController.PlayAudio(AudioController.eAudioClips.MenuSelect);
	
		//load the choose pattern scene
		m_Game.LoadJalvirioScene(Game.eScenes.CHOOSE_PATTERN_SCENE, true);		
	}
	#endregion
}
