/*
 * Plays the intro movie full screen, then loads HomeScene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class IntroVideo : JalvirioScene 
{	
	public GameObject landscapeBG;
	public GameObject portraitBG;

	public override void Update ()
	{
		base.Update ();
	}
	
	
	
	/// <summary>
	/// Start is a coroutine so it can wait 0.2 s first; input cancels the movie.
	/// </summary>
	IEnumerator Start()
	{
		base.Start ();
		
		yield return new WaitForSeconds(0.2f);
		Handheld.PlayFullScreenMovie("IntroVideo.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput); 
		
		Application.LoadLevel("HomeScene");
	}
	

}
