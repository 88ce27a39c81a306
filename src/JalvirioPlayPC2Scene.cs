/*
 * Fills the second page's localized texts by finding four named groups of Text objects in the base
 * class's object snapshot and assigning each group a language string. The left button plays a
 * select sound and returns to the first page. The URL button plays that sound and opens the same
 * website as the first page.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class JalvirioPlayPC2Scene : JalvirioScene
{
	List<GameObject> m_FunTexts;
	List<GameObject> m_SomethingTexts;
	List<GameObject> m_FromSimpleTexts;
	List<GameObject> m_GetStartedTodayTexts;

	/// <summary>
	/// The base call comes first so the object snapshot exists before the name lookups search it.
	/// </summary>
	public override void Start()
	{
		Game.Log("JalvirioPlayPC2Scene Start");
		
		//init parent class
		base.Start();
		
		//find all the UI gameobjects that need text
		m_FunTexts = FindGameObjectsWithName("FunText");
		m_SomethingTexts = FindGameObjectsWithName("SomethingText");
		m_FromSimpleTexts = FindGameObjectsWithName("FromSimpleText");
		m_GetStartedTodayTexts = FindGameObjectsWithName("GetStartedTodayText");

		//fill in the text fields with the proper text
		foreach (var gameObject in m_FunTexts)
		{
			gameObject.GetComponent<Text>().text = m_LanguageController.GetString("SEGPLAYPC2_FUN");
		}

		foreach (var gameObject in m_SomethingTexts)
		{
			gameObject.GetComponent<Text>().text = m_LanguageController.GetString("SEGPLAYPC2_SOMETHING");
		}

		foreach (var gameObject in m_FromSimpleTexts)
		{
			gameObject.GetComponent<Text>().text = m_LanguageController.GetString("SEGPLAYPC2_FROMSIMPLE");
		}
		
		foreach (var gameObject in m_GetStartedTodayTexts)
		{
			gameObject.GetComponent<Text>().text = m_LanguageController.GetString("SEGPLAYPC2_GETSTARTEDTODAY");
		}
	}

	/// <summary>
	/// Only forwards to the base, which keeps the active canvas matching the screen orientation
	/// each frame.
	/// </summary>
	public override void Update()
	{
		base.Update();
	}
	
	public void OnLeftClick()
	{		
		//play audio
		m_AudioController.PlayAudio(AudioController.eAudioClips.ControlSelect);
		
		//go back to segplaypc1scene
		m_Game.LoadJalvirioScene(Game.eScenes.SEGPLAYPC1_SCENE, false);
	}
	
	public void OnRightClick()
	{
	}
	
	public void OnRentadexURLButton()
	{
		Game.Log("Rentadex URL Selected");
		
		//play sfx
		m_AudioController.PlayAudio(AudioController.eAudioClips.ControlSelect);
		
		//open website
		Application.OpenURL("http://www.rentadex.com");
	}
}
