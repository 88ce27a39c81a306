/*
 * Fills a scene's on-screen texts with localized strings and handles its two buttons. On start,
 * the base class takes a snapshot of every object in the scene. Each name lookup then collects all
 * matches from that snapshot, so copies of a text under both the portrait and landscape canvases
 * get the same string. The right button plays a select sound and loads the second page. The URL
 * button plays the same sound and opens a fixed website through Unity's Application.OpenURL.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class JalvirioPlayPC1Scene : JalvirioScene
{
	List<GameObject> m_ThousandsTexts;
	List<GameObject> m_HistoricalTexts;
	List<GameObject> m_PerfectTexts;
	List<GameObject> m_FunSoundTexts;
	List<GameObject> m_CanvasTexturingTexts;
	List<GameObject> m_CustomizableTexts;
	List<GameObject> m_GetStartedTodayTexts;

	/// <summary>
	/// base.Start must run before the lookups below, because it fills the object snapshot they
	/// search; called later, the lookups would iterate a null array.
	/// </summary>
	public override void Start()
	{
		Game.Log("JalvirioPlayPC1Scene Start");

		//init parent class
		base.Start();

		//find all the UI gameobjects that need text
		m_ThousandsTexts = FindGameObjectsWithName("ThousandsText");
		m_HistoricalTexts = FindGameObjectsWithName("HistoricalText");
		m_PerfectTexts = FindGameObjectsWithName("PerfectText");
		m_FunSoundTexts = FindGameObjectsWithName("FunSoundText");
		m_CanvasTexturingTexts = FindGameObjectsWithName("CanvasTexturingText");
		m_CustomizableTexts = FindGameObjectsWithName("CustomizableText");
		m_GetStartedTodayTexts = FindGameObjectsWithName("GetStartedTodayText");

		//fill in the text fields with the proper text
		foreach (var gameObject in m_ThousandsTexts)
		{
			// Each matching object must carry a Text component, or GetComponent returns null and
			// the assignment throws. A name with no matches leaves its list empty, so the loop
			// does nothing.
			gameObject.GetComponent<Text>().text = m_LanguageController.GetString("SEGPLAYPC1_THOUSANDS");
		}

		foreach (var gameObject in m_HistoricalTexts)
		{
			gameObject.GetComponent<Text>().text = m_LanguageController.GetString("SEGPLAYPC1_HISTORICAL");
		}

		foreach (var gameObject in m_PerfectTexts)
		{
			gameObject.GetComponent<Text>().text = m_LanguageController.GetString("SEGPLAYPC1_PERFECT");
		}
		
		foreach (var gameObject in m_FunSoundTexts)
		{
			gameObject.GetComponent<Text>().text = m_LanguageController.GetString("SEGPLAYPC1_FUNSOUND");
		}
		
		foreach (var gameObject in m_CanvasTexturingTexts)
		{
			gameObject.GetComponent<Text>().text = m_LanguageController.GetString("SEGPLAYPC1_CANVASTEXTURING");
		}

		foreach (var gameObject in m_CustomizableTexts)
		{
			gameObject.GetComponent<Text>().text = m_LanguageController.GetString("SEGPLAYPC1_CUSTOMIZABLE");
		}

		foreach (var gameObject in m_GetStartedTodayTexts)
		{
			gameObject.GetComponent<Text>().text = m_LanguageController.GetString("SEGPLAYPC1_GETSTARTEDTODAY");
		}
	}

	/// <summary>
	/// Kept only to run the base update, which re-selects the portrait or landscape canvas every
	/// frame by comparing screen width and height.
	/// </summary>
	public override void Update()
	{
		//update parent class
		base.Update();
	}

	/// <summary>
	/// Passes false as the scene-load flag, while the sets scene passes true for its load.
	/// </summary>
	public void OnRightClick()
	{
		//play audio
		m_AudioController.PlayAudio(AudioController.eAudioClips.ControlSelect);

		//go to segplaypc2scene
		m_Game.LoadJalvirioScene(Game.eScenes.SEGPLAYPC2_SCENE, false);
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
