using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Base for every screen; it chooses the portrait or landscape canvas and finds objects by name in
/// a snapshot taken at start.
/// </summary>
public class JalvirioScene : JalvirioPanel
{
	public GameObject m_PortaitGO;
	public GameObject m_LandscapeGO;

	/// <summary>
	/// Snapshot from Start; objects created afterwards are never found by the name lookups.
	/// </summary>
	public GameObject[] m_GameObjects;

	public override void Start()
	{
		Game.Log("JalvirioScene.Start");
		
		//init parent class
		base.Start();
		
		//create list of current scene game objects
		m_GameObjects = FindObjectsOfType(typeof(GameObject)) as GameObject[];

		//set the cursor according to the tablet
		Cursor.visible = !(Game.Instance.m_InputMethod == Game.InputMethod.TOUCH_INPUT_METHOD);
	
		//find the portrait and landscape canvas
		m_PortaitGO = FindGameObjectWithName("CanvasPortrait");
		m_LandscapeGO = FindGameObjectWithName("CanvasLandscape");

		// A missing canvas is skipped, so screens with only one layout still work.
		if (m_PortaitGO != null)
		{
			// A square screen counts as landscape, because the landscape test uses >= and this one
			// uses strict <.
			m_PortaitGO.SetActive(Screen.width < Screen.height);	
		}

		if (m_LandscapeGO != null)
		{
			m_LandscapeGO.SetActive(Screen.width >= Screen.height);		
		}
	}
	
	/// <summary>
	/// The layout is checked again every frame, so rotating or resizing the window swaps canvases
	/// right away.
	/// </summary>
	public override void Update()
	{
		//update parent class
		base.Update();
		
		//enable portrait or landscape canvas based on screen
		if (m_PortaitGO != null)
		{
			m_PortaitGO.SetActive(Screen.width < Screen.height);	
		}

		if (m_LandscapeGO != null)
		{
			m_LandscapeGO.SetActive(Screen.width >= Screen.height);			
		}	
	}
	
	/// <summary>
	/// Returns the first match in snapshot order, or null when nothing has that name.
	/// </summary>
	public GameObject FindGameObjectWithName(string name)
	{
		//search for it and return when found
		foreach(var gameObject in m_GameObjects)
		{
			if (gameObject && gameObject.name == name)
			{
				return gameObject;
			}
		}
		
		return null;
	}
	
	public List<GameObject> FindGameObjectsWithName(string name)
	{		
		//search for it and save any found
		List<GameObject> gameObjects = new List<GameObject>();		
		
		foreach(var gameObject in m_GameObjects)
		{
			// Skips entries destroyed since the snapshot, as the other lookups do.
			if (gameObject && gameObject.name == name)
			{
				gameObjects.Add(gameObject);
			}
		}
		
		return gameObjects;
	}
	
	/// <summary>
	/// Finds only objects that are active right now, so matches under the hidden orientation canvas
	/// are left out.
	/// </summary>
	public List<GameObject> FindActiveGameObjectsWithName(string name)
	{
		//search for it and save any found
		List<GameObject> gameObjects = new List<GameObject>();
		
		foreach(var gameObject in m_GameObjects)
		{
			if (gameObject && gameObject.name == name)
			{
				if (gameObject.activeInHierarchy)
				{
					gameObjects.Add(gameObject);
				}
			}
		}
		
		return gameObjects;
	}
	
	/// <summary>
	/// With no match this does nothing; every object sharing the name is switched together.
	/// </summary>
	public void EnableGameObject(string gameObject, bool enable)
	{
		//find all the gameObjects
		List<GameObject> gameObjects = FindGameObjectsWithName(gameObject);

		for(int i = 0; i < gameObjects.Count; ++i)
		{
			//enable/disbable it
			gameObjects[i].SetActive(enable);
		}		
	}
	
	public void SetGameObjectText(string gameObject, string text)
	{
		//find all the text gameObjects
		List<GameObject> gameObjects = FindGameObjectsWithName(gameObject);
		
		//set the text
		for(int i = 0; i < gameObjects.Count; ++i)
		{
			//set the text
			gameObjects[i].GetComponent<Text>().text = text;
		}
	}
	
	public void SetGameObjectImage(string gameObject, Sprite sprite)
	{
		//find all the image gameObjects
		List<GameObject> gameObjects = FindGameObjectsWithName(gameObject);
		
		//set the image
		for(int i = 0; i < gameObjects.Count; ++i)
		{
			//set the sprite
			gameObjects[i].GetComponent<Image>().sprite = sprite;
		}
	}

	public void SetGameObjectProgress(string gameObject, float value)
	{
		//find all the slider gameObjects
		List<GameObject> gameObjects = FindGameObjectsWithName(gameObject);
		
		//set the progress
		for(int i = 0; i < gameObjects.Count; ++i)
		{
			//set the value
			gameObjects[i].GetComponent<Slider>().value = value;
		}
	}
}
