using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class LoadingProgressDialog : JalvirioDialog {

	private List<GameObject> m_ProgressSliders;

	private int m_Percent;

	private bool m_bGameObjectsSet;
	public Clock m_Clock;

	// Use this for initialization
	public override void Start () 
	{
        m_Clock = Clock.Instance;
		m_DialogGOName = "ProgressDialog";

		base.Start();

		m_BlockUI = true;
		m_Clock.Reset();
	}

	public override void OpenDialog( )
	{
		base.OpenDialog();

		SetProgress(0);
	}

	public override void CloseDialog ()
	{
		base.CloseDialog();
	}

	public void SetProgress(int percent)
	{
		m_Percent = percent;
	}

	void SetGameObjects()
	{
		if(!m_bGameObjectsSet)
		{
			m_ProgressSliders = m_ParentScene.FindGameObjectsWithName("ProgressSlider");
		}
		
		m_bGameObjectsSet = true;
	}


	public override void Update () 
	{
		if(!m_bOpen)
		{
			return;
		}

		SetGameObjects();

		foreach(GameObject progressSlider in m_ProgressSliders)
		{
			progressSlider.GetComponent<Slider>().value = m_Percent * .01f;
		}
	}
}
