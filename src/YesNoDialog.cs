/*
 * Yes/no confirmation built on JalvirioDialog, with its UI block turned on. OpenDialog clears
 * m_bSelectionComplete. OnYes and OnNo set both result flags, which stay set until the next open.
 * The button labels are set by writing to the Text of every direct child of the buttons named
 * YesButton and NoButton.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public class YesNoDialog : JalvirioDialog
{
	private List<GameObject> m_YesNoDialogs;
	public bool m_bYesSelected;
	public bool m_bSelectionComplete;
	
	/// <summary>
	/// This flag is separate from the base class's private flag of the same name, and guards only
	/// this class's own lookup.
	/// </summary>
	private bool m_bGameObjectsSet;

	public override void Start()
	{
		// JalvirioDialog finds its dialog objects by this name on first open or update, so it must be
		// set before either.
		m_DialogGOName = "YesNoDialog";
		base.Start();
		// This is set after base.Start, so it overrides any value given in the inspector.
		m_BlockUI = true;
		// The list is filled here and by SetGameObjects, so SetYesText and SetNoText work only
		// after Start has run.
		m_YesNoDialogs = m_ParentScene.FindGameObjectsWithName("YesNoDialog");
	}

	public override void Update()
	{
		base.Update ();
		SetGameObjects();
		UpdateUI();
	}
	
	private void SetGameObjects()
	{
		if (m_bGameObjectsSet == false)
		{
			m_YesNoDialogs = m_ParentScene.FindGameObjectsWithName("YesNoDialog");
			m_bGameObjectsSet = true;
		}
	}

	public override void OpenDialog()
	{
		base.OpenDialog();
		m_AudioController.PlayAudio(AudioController.eAudioClips.MenuSelect);
		// The flag is cleared after base.OpenDialog, so the previous answer's flags are not read
		// as a new selection.
		m_bSelectionComplete = false;
	}
	
	public void SetYesText(string text)
	{
		foreach (GameObject dialogGO in m_YesNoDialogs)
		{
			foreach(Transform tf in dialogGO.transform)
			{
				if(tf.gameObject.name == "YesButton")
				{
					foreach(Transform tfChild in tf.gameObject.transform)
					{
						// Every direct child of the button must have a Text component; the text is
						// written to each one.
						tfChild.gameObject.GetComponent<Text>().text = text;
					}
				}
			}
		}
	}
	
	public void SetNoText(string text)
	{
		foreach (GameObject dialogGO in m_YesNoDialogs)
		{
			foreach(Transform tf in dialogGO.transform)
			{
				if(tf.gameObject.name == "NoButton")
				{
					foreach(Transform tfChild in tf.gameObject.transform)
					{
						tfChild.gameObject.GetComponent<Text>().text = text;
					}
				}
			}
		}
	}
	
	public override void CloseDialog()
	{
		base.CloseDialog();
	}

	public void OnYes()
	{
		m_bYesSelected = true;
		m_bSelectionComplete = true;
	}
	
	public void OnNo()
	{
		m_bYesSelected = false;
		m_bSelectionComplete = true;
	}
	
	private void UpdateUI()
	{
		if (m_bOpen == false)
			return;
		
		if (m_Settings == null)
			return;

	}
	
}
