/*
 * Base for dialogs made of scene objects that share one name, shown or hidden together. The
 * objects, and the objects named "UIBlockImage", are looked up once through the parent scene, on
 * the first call to open, update or SetTitle, so m_DialogGOName must be set before then. Opening
 * turns the block images on, brings everything to the front and centres the dialogs. Closing
 * reverses this and moves the dialogs to local x 1000. While the dialog is open, Update keeps
 * m_DialogRect equal to the dialog's world-space bounds.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class JalvirioDialog : JalvirioPanel
{
	private List<GameObject> m_UIBlockImages;

	public bool m_BlockUI;
	private List<GameObject> m_Dialogs;
	public string m_DialogGOName;
	public bool m_bOpen;
	public Rect m_DialogRect;
	public JalvirioScene m_ParentScene;
	
	private bool m_bGameObjectsSet = false;

	public override void Start()
	{
		base.Start();
		m_bOpen = false;
	}

	/// <summary>
	/// The flag is private to this class, so a subclass with its own lookup keeps a separate flag.
	/// </summary>
	private void SetGameObjects()
	{
		if (m_bGameObjectsSet == false)
		{
			m_UIBlockImages = m_ParentScene.FindGameObjectsWithName("UIBlockImage");
			m_Dialogs = m_ParentScene.FindGameObjectsWithName(m_DialogGOName);
			m_bGameObjectsSet = true;
		}
	}

	public virtual void OpenDialog()
	{
		Game.Log("JalvirioDialog.OpenDialog");
		
		SetGameObjects();
		
		if (m_BlockUI)
		{
			foreach(GameObject imageGO in m_UIBlockImages)
			{
				imageGO.SetActive(true);
				imageGO.GetComponent<RectTransform>().SetAsLastSibling();
			}
		}

		foreach(GameObject dialogGO in m_Dialogs)
		{
			dialogGO.GetComponent<RectTransform>().SetAsLastSibling();
			dialogGO.transform.localPosition = new Vector3(0f, 0f, 0f);
		}
		m_bOpen = true; 
	}
	
	public virtual void CloseDialog()
	{
		Game.Log("JalvirioDialog.CloseDialog");
		
		// A second close while already closed returns here, so input is not reset again and the
		// paint scene's delay is not triggered again.
		if (m_bOpen == false)
			return;
		
		if (m_BlockUI)
		{
			foreach(GameObject imageGO in m_UIBlockImages)
			{
				imageGO.SetActive(false);
				imageGO.GetComponent<RectTransform>().SetAsLastSibling();
			}
		}

		foreach(GameObject dialogGO in m_Dialogs)
		{
			dialogGO.GetComponent<RectTransform>().SetAsLastSibling();
			dialogGO.transform.localPosition = new Vector3(1000f, 0f, 0f);
		}
		//don't forget to reset the input axes so we don't trigger any button japping after the dialog closes
		Input.ResetInputAxes();
		// Clearing the rect here means code reading it sees a zero rect at once, without waiting
		// for Update.
		m_DialogRect.Set(0f, 0f, 0f, 0f);
		m_bOpen = false;
		
		if (Game.Instance.m_CurrentScene == Game.eScenes.PAINT_SCENE)
		{
			Game.Instance.m_PaintScene.DelayInputProcessing();
		}
	}
	
	public void SetTitle(string text)
	{
		SetGameObjects();
		
		foreach (GameObject dialogGO in m_Dialogs)
		{
			// Iterating a Transform visits only its direct children, so a TitleText nested deeper
			// is not updated.
			foreach(Transform tf in dialogGO.transform)
			{
				if (tf.gameObject.name == "TitleText")
				{
					tf.gameObject.GetComponent<Text>().text = text;
				}
			}
		}
	}

	public override void Update()
	{
		if (m_bOpen == false)
			return;
		
		SetGameObjects();
		
		base.Update();

		// If no dialog is active the rect stays zero. If several are active, the last one in the
		// list sets it.
		m_DialogRect.Set(0f, 0f, 0f, 0f);
		foreach(GameObject dialogGO in m_Dialogs)
		{
			if (dialogGO.activeInHierarchy)
			{
				Vector3[] corners = new Vector3[4];
				dialogGO.GetComponent<RectTransform>().GetWorldCorners(corners);
				m_DialogRect.Set(corners[0].x, corners[0].y, corners[2].x - corners[0].x, corners[2].y - corners[0].y);
			}
		}
	}
}
