/*
 * Shows statistics and sharing status for the current pattern, drawn from PatternInventory,
 * ScoreKeeper and TimeKeeper, in every matching text, image and slider object. Start collects the
 * objects by name, writes the fixed labels and starts a timer that blanks the status line. Update
 * waits until the inventory has loaded and settings exist, then fetches the current pattern's info
 * and calls UpdateUI, which fills the dynamic fields once and then sets bUpdated. OnReset clears
 * the records and bUpdated so the next frame redraws everything. The share buttons store a
 * requested state in Game and switch to the paint scene; UpdateUI reads back a success or failure
 * state when this scene starts again.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using ICSharpCode.SharpZipLib.Zip;

public class InfoScene : JalvirioScene 
{
	/// <summary>
	/// Each list holds every scene object found with one name, and each value is written to all of
	/// them; an empty list just means that field is skipped.
	/// </summary>
	private List<GameObject> m_TitleText;
	private List<GameObject> m_PatternTitleTexts;
	private List<GameObject> m_TotalColorsTexts;
	private List<GameObject> m_TotalPiecesTexts;
	private List<GameObject> m_ThumbnailImages;
	private List<GameObject> m_DifficultyLevelImages;
	private List<GameObject> m_DifficultyLevelTexts;
	private List<GameObject> m_EasyTexts;
	private List<GameObject> m_ComplexTexts;
	private List<GameObject> m_LastPaintedTexts;
	private List<GameObject> m_PiecesPaintedTexts;
	private List<GameObject> m_CompletedTexts;
	private List<GameObject> m_Progresses;
	private List<GameObject> m_ScoredModeTexts;
	private List<GameObject> m_AverageScoreTexts;
	private List<GameObject> m_BestScoreTexts;
	private List<GameObject> m_NumberScoresTexts;
	private List<GameObject> m_TimedModeTexts;
	private List<GameObject> m_AverageTimeTexts;
	private List<GameObject> m_BestTimeTexts;
	private List<GameObject> m_NumberTimesTexts;
	private List<GameObject> m_ShareWithFriendsTexts;
	private List<GameObject> m_CreditsTexts;
	private List<GameObject> m_CreditsURLTexts;
	private List<GameObject> m_StatusTexts;

	private List<GameObject> m_OKTexts;
	private List<GameObject> m_ResetTexts;
	
	/// <summary>
	/// Current pattern's info, fetched by Update every frame once loading has finished, before
	/// UpdateUI reads it.
	/// </summary>
	private PatternInventory.PatternInfo m_PatternInfo;
	
	/// <summary>
	/// Set once UpdateUI has filled the fields. While it is true UpdateUI returns at once, so the
	/// values stay as drawn until OnReset or a fresh Start clears it.
	/// </summary>
	private bool bUpdated;

	/// <summary>
	/// Seconds after Start before ClearStatus blanks the status texts.
	/// </summary>
	static int STATUS_DISPLAY_SECONDS = 3;
	
	/// <summary>
	/// Finds the objects by name and writes the labels that do not depend on the pattern; the
	/// pattern-dependent ones wait for UpdateUI.
	/// </summary>
	public override void Start ()
	{
		Game.Log ("InfoScene Start");
		base.Start ();

		m_TitleText = FindGameObjectsWithName("TitleText");
		m_PatternTitleTexts = FindGameObjectsWithName("PatternTitleText");
		m_TotalColorsTexts = FindGameObjectsWithName("TotalColorsText");
		m_TotalPiecesTexts = FindGameObjectsWithName("TotalPiecesText");
		m_ThumbnailImages = FindGameObjectsWithName("ThumbnailImage");
		m_DifficultyLevelTexts = FindGameObjectsWithName("DifficultyLevelText");
		m_DifficultyLevelImages = FindGameObjectsWithName("DifficultyLevelImage");
		m_EasyTexts = FindGameObjectsWithName("EasyText");
		m_ComplexTexts = FindGameObjectsWithName("ComplexText");
		m_LastPaintedTexts = FindGameObjectsWithName("LastPaintedText");
		m_PiecesPaintedTexts = FindGameObjectsWithName("PiecesPaintedText");
		m_CompletedTexts = FindGameObjectsWithName("CompletedText");
		m_Progresses = FindGameObjectsWithName("Progress");

		m_ScoredModeTexts = FindGameObjectsWithName("ScoredModeText");
		m_AverageScoreTexts = FindGameObjectsWithName("AverageScoreText");
		m_BestScoreTexts = FindGameObjectsWithName("BestScoreText");
		m_NumberScoresTexts = FindGameObjectsWithName("NumberScoresText");
		m_TimedModeTexts = FindGameObjectsWithName("TimedModeText");
		m_AverageTimeTexts = FindGameObjectsWithName("AverageTimeText");
		m_BestTimeTexts = FindGameObjectsWithName("BestTimeText");
		m_NumberTimesTexts = FindGameObjectsWithName("NumberTimesText");
		
		m_ShareWithFriendsTexts = FindGameObjectsWithName("ShareWithFriendsText");
		m_CreditsTexts = FindGameObjectsWithName("CreditsText");
		m_CreditsURLTexts = FindGameObjectsWithName("CreditsURLText");
		m_StatusTexts = FindGameObjectsWithName("StatusText");
		
		m_OKTexts = FindGameObjectsWithName("OKText");
		m_ResetTexts = FindGameObjectsWithName("ResetText");
		

		foreach (GameObject textGO in m_TitleText)
		{
			textGO.GetComponent<Text>().text = m_LanguageController.GetString("INFO_TITLE");
		}

		foreach (GameObject textGO in m_DifficultyLevelTexts)
		{
			textGO.GetComponent<Text>().text = m_LanguageController.GetString("INFO_DIFFICULTYLEVEL")+":";
		}
		
		foreach (GameObject textGO in m_EasyTexts)				
		{
			textGO.GetComponent<Text>().text = m_LanguageController.GetString("INFO_EASY");
		}
		
		foreach (GameObject textGO in m_ComplexTexts)				
		{
			textGO.GetComponent<Text>().text = m_LanguageController.GetString("INFO_COMPLEX");
		}

		foreach (GameObject textGO in m_ScoredModeTexts)				
		{
			textGO.GetComponent<Text>().text = m_LanguageController.GetString("INFO_SCOREDMODE")+":";
		}

		foreach (GameObject textGO in m_TimedModeTexts)				
		{
			textGO.GetComponent<Text>().text = m_LanguageController.GetString("INFO_TIMEDMODE")+":";
		}

		foreach (GameObject textGO in m_ShareWithFriendsTexts)				
		{
			textGO.GetComponent<Text>().text = m_LanguageController.GetString("INFO_SHAREWITHFRIENDS")+":";
		}

		foreach (GameObject textGO in m_OKTexts)				
		{
			textGO.GetComponent<Text>().text = m_LanguageController.GetString("COMMON_OK");
		}

		foreach (GameObject textGO in m_ResetTexts)				
		{
			textGO.GetComponent<Text>().text = m_LanguageController.GetString("COMMON_RESET");
		}

		// The timer counts from scene start, not from when a status appears. After it fires the
		// share states are disabled, so UpdateUI can no longer write a status message.
		StartCoroutine(ClearStatus());
		
		// Lets the first Update that passes its guards fill the pattern fields.
		bUpdated = false;

	}


	/// <summary>
	/// Waits STATUS_DISPLAY_SECONDS, then blanks the status texts and puts the gallery, email and
	/// Twitter states back to disabled so UpdateUI does not show the same result again. The states are
	/// reset inside the loop, so with no status text objects they stay as they are.
	/// </summary>
	IEnumerator ClearStatus()
	{		
		yield return new WaitForSeconds(STATUS_DISPLAY_SECONDS); 
		
		foreach (GameObject go in m_StatusTexts)
		{
			go.GetComponent<Text>().text = string.Empty;
		
			Game.Instance.m_ScreenShotState = Game.eGalleryState.GALLERY_DISABLED;
			Game.Instance.m_EmailState = Game.eEmailState.EMAIL_DISABLED;
			Game.Instance.m_TwitterState = Game.eTwitterState.TWITTER_DISABLED;
		}
	}





	/// <summary>
	/// The guards keep UpdateUI from reading pattern info before the inventory has loaded or while
	/// settings are missing. Once they pass, the info is fetched every frame even though UpdateUI
	/// only uses it until bUpdated is set.
	/// </summary>
	public override void Update ()
	{
		base.Update ();

		if (!m_PatternInventory.m_FinishedLoading)
			return;
		if (m_Settings == null) return;
		
		m_PatternInventory.GetCurrentPatternInfo (out m_PatternInfo);
		
		base.Update ();
		UpdateUI ();
	}
	
	/// <summary>
	/// Clears the score, time and finish records, then saves the activity.
	/// </summary>
	public void OnReset()
	{
		Game.Log ("InfoScene.OnReset");
		
		m_AudioController.PlayAudio (AudioController.eAudioClips.ControlSelect);
		
		m_ScoreKeeper.ResetScores();
		m_TimeKeeper.ResetTimes();
		m_FinishKeeper.ResetFinishes();
		
		m_ActivityKeeper.SaveActivity();
		
		// Makes the next Update redraw every field, reading the averages and counts from the
		// keepers again.
		bUpdated = false;
		
		// Disabling the share states keeps that redraw from writing an old success or failure
		// message into the status texts.
		Game.Instance.m_ScreenShotState = Game.eGalleryState.GALLERY_DISABLED;
		Game.Instance.m_EmailState = Game.eEmailState.EMAIL_DISABLED;	
		Game.Instance.m_TwitterState = Game.eTwitterState.TWITTER_DISABLED;
	}

	/// <summary>
	/// Writes the pattern-dependent values into every found object in one pass guarded by bUpdated.
	/// Status texts are only written for a SUCCESSFULL or FAILED state; other states leave the
	/// current text. When more than one state is set, the later switch wins: Twitter over email
	/// over gallery.
	/// </summary>
	private void UpdateUI()
	{
		if (bUpdated)
			return;
		
		// The keepers hold the last loaded pattern's records until the current one's are read.
		m_ActivityKeeper.LoadActivity();
		
		// If saved to gallery updates status text fields
		switch (Game.Instance.m_ScreenShotState)
		{
			case Game.eGalleryState.GALLERY_SUCCESSFULL: 
	          foreach (GameObject go in m_StatusTexts)
		        go.GetComponent<Text>().text = m_LanguageController.GetString("INFO_SCREENSHOTGALLERYSUCCESS");
			        break;
			case Game.eGalleryState.GALLERY_FAILED:			
		      foreach (GameObject go in m_StatusTexts)
	  		     go.GetComponent<Text>().text = m_LanguageController.GetString("INFO_SCREENSHOTGALLERYFAIL");
			        break;
			default:
					break;
		}	
		
		// If email request updates status text fields
		switch (Game.Instance.m_EmailState)
		{
			case Game.eEmailState.EMAIL_SUCCESSFULL: 
				foreach (GameObject go in m_StatusTexts)
				   go.GetComponent<Text>().text = m_LanguageController.GetString("INFO_SCREENSHOTGALLERYSUCCESS");
				    break;
			case Game.eEmailState.EMAIL_FAILED:			
				foreach (GameObject go in m_StatusTexts)
			 	  go.GetComponent<Text>().text = m_LanguageController.GetString("INFO_SCREENSHOTGALLERYFAIL");
					break;
			default:
				break;
		}		

		// If twitter request updates status text fields
		switch (Game.Instance.m_TwitterState)
		{
			case Game.eTwitterState.TWITTER_SUCCESSFULL: 
				foreach (GameObject go in m_StatusTexts)
				 go.GetComponent<Text>().text = m_LanguageController.GetString("SOCIAL_TWITTERSUCCESS");
					break;
			case Game.eTwitterState.TWITTER_FAILED:			
				foreach (GameObject go in m_StatusTexts)
				  go.GetComponent<Text>().text = m_LanguageController.GetString("SOCIAL_TWITTERFAIL");
					break;
			default:
				break;
		}
		

		
		// Uses the title for the current language ID when the pattern has one, otherwise the title
		// stored under the first entry of m_LanguageIDs.
		foreach (GameObject go in m_PatternTitleTexts)
		{
			if ( m_PatternInfo.Alltitle.ContainsKey(m_LanguageController.GetLanguageID()))
				go.GetComponent<Text>().text = m_PatternInfo.Alltitle[m_LanguageController.GetLanguageID()].ToString();
			else
				go.GetComponent<Text>().text = m_PatternInfo.Alltitle[m_LanguageController.m_LanguageIDs[0]].ToString();
		}
				
		foreach (GameObject go in m_TotalColorsTexts)
			go.GetComponent<Text>().text = m_LanguageController.GetString ("INFO_TOTALCOLORS") + ": " + m_PatternInfo.numColors.ToString();
				
		foreach (GameObject go in m_TotalPiecesTexts)
			go.GetComponent<Text>().text = m_LanguageController.GetString ("INFO_TOTALPIECES") + ": " + m_PatternInfo.numPieces.ToString();

		// A new sprite is built over the whole thumbnail texture, with its pivot at the
		// bottom-left corner (0,0).
		foreach (GameObject go in m_ThumbnailImages)
			go.GetComponent<Image>().sprite = Sprite.Create(m_PatternInfo.thumbnailTexture, new Rect(0,0,m_PatternInfo.thumbnailTexture.width, m_PatternInfo.thumbnailTexture.height), new Vector2(0,0));
		
		// The difficulty sprite is loaded from Resources under Shared/, using the name
		// ChoosePatternScene.GetDifficultyName returns for the piece count.
		foreach (GameObject go in m_DifficultyLevelImages)
			go.GetComponent<Image>().sprite =  Resources.Load<Sprite>("Shared/" + ChoosePatternScene.GetDifficultyName(m_PatternInfo.numPieces));
			
		foreach (GameObject go in m_LastPaintedTexts)
		{
			// DateTime.MinValue counts as never painted, so the label ends after the colon with no
			// date.
			if (m_PatternInfo.lastTimePainted == DateTime.MinValue)
				go.GetComponent<Text>().text = m_LanguageController.GetString ("INFO_LASTPAINTED") + ": ";
			else
				go.GetComponent<Text>().text = m_LanguageController.GetString ("INFO_LASTPAINTED") + ": " + m_PatternInfo.lastTimePainted.ToShortDateString();
		}
						                   
		foreach (GameObject go in m_PiecesPaintedTexts)
			go.GetComponent<Text>().text = m_LanguageController.GetString ("INFO_PIECESPAINTED") + ": " + m_PatternInfo.piecesPainted.ToString();
				
		// Progress is a fraction. For 0.456, times 100 gives 45.6, the int cast truncates it to
		// 45, and the text shows 45%. The slider below gets the raw fraction.
		foreach (GameObject go in m_CompletedTexts)		
			go.GetComponent<Text>().text = m_LanguageController.GetString ("INFO_COMPLETED") + ": " + ((int)(m_PatternInfo.progress*100)).ToString() + "%";
				
		foreach (GameObject go in m_Progresses)
			go.GetComponent<Slider>().value = m_PatternInfo.progress;
		
		// Update Scored mode text fields
		foreach (GameObject go in m_AverageScoreTexts)		
		{
			// With no scored runs, the average and best lines show the no-tries text instead of
			// the keeper's numbers; the count line still shows 0.
			if (Game.Instance.m_ScoreKeeper.m_NumTimesScored == 0)
				go.GetComponent<Text>().text = m_LanguageController.GetString ("INFO_AVERAGESCORE") + ": " + m_LanguageController.GetString ("INFO_NOTRIES"); 
			else
				go.GetComponent<Text>().text = m_LanguageController.GetString ("INFO_AVERAGESCORE") + ": " + Game.Instance.m_ScoreKeeper.m_AverageScore.ToString();
		}
		
		foreach (GameObject go in m_BestScoreTexts)		
		{
			if (Game.Instance.m_ScoreKeeper.m_NumTimesScored == 0)
				go.GetComponent<Text>().text = m_LanguageController.GetString ("INFO_BESTSCORE") + ": " + m_LanguageController.GetString ("INFO_NOTRIES");
			else
				go.GetComponent<Text>().text = m_LanguageController.GetString ("INFO_BESTSCORE") + ": " + Game.Instance.m_ScoreKeeper.m_BestScore;						
		}		
		
		foreach (GameObject go in m_NumberScoresTexts)		
			go.GetComponent<Text>().text = m_LanguageController.GetString ("INFO_NUMBERTRIES") + ": " + Game.Instance.m_ScoreKeeper.m_NumTimesScored.ToString();
								                                        	
		// Update Timed mode text fields
		foreach (GameObject go in m_AverageTimeTexts)		
		{
			// Times are kept in seconds and turned into display text by
			// Clock.GetTimeFromSecondsString. With zero timed runs, the no-tries text is shown
			// instead.
			if (Game.Instance.m_TimeKeeper.m_NumTimesTimed == 0)
				go.GetComponent<Text>().text = m_LanguageController.GetString ("INFO_AVERAGETIME") + ": " + m_LanguageController.GetString ("INFO_NOTRIES");
			else
				go.GetComponent<Text>().text = m_LanguageController.GetString ("INFO_AVERAGETIME") + ": " + Clock.GetTimeFromSecondsString(Game.Instance.m_TimeKeeper.m_AverageTime);						
		}		

		foreach (GameObject go in m_BestTimeTexts)		
		{
			if (Game.Instance.m_TimeKeeper.m_NumTimesTimed == 0)
				go.GetComponent<Text>().text = m_LanguageController.GetString ("INFO_BESTTIME") + ": " + m_LanguageController.GetString ("INFO_NOTRIES");
			else
				go.GetComponent<Text>().text = m_LanguageController.GetString ("INFO_BESTTIME") + ": " + Clock.GetTimeFromSecondsString(Game.Instance.m_TimeKeeper.m_BestTime);						
		}		

		foreach (GameObject go in m_NumberTimesTexts)		
			go.GetComponent<Text>().text = m_LanguageController.GetString ("INFO_NUMBERTRIES") + ": " + Game.Instance.m_TimeKeeper.m_NumTimesTimed.ToString();
								                                        	
		
		// Update Credit text field and url text field
		foreach (GameObject go in m_CreditsTexts)		
			go.GetComponent<Text>().text = m_LanguageController.GetString ("INFO_CREDITS") + ": " + m_PatternInfo.credits;			
				
		foreach (GameObject go in m_CreditsURLTexts)		
			go.GetComponent<Text>().text = m_PatternInfo.url;						
		
		bUpdated = true;
	}
	
	/// <summary>
	/// Each share button stores a REQUESTED state in Game and loads the paint scene with false;
	/// this scene does no sharing itself.
	/// </summary>
	public void OnGalleryButton()
	{
		Game.Log ("InfoScene.OnGalleryButton");

		//Process via Paint Scene
		Game.Instance.m_ScreenShotState = Game.eGalleryState.GALLERY_REQUESTED;
		Game.Instance.LoadJalvirioScene(Game.eScenes.PAINT_SCENE, false);	
	}		
	
	public void OnEmailButton()
	{
		Game.Log ("InfoScene.OnEmailButton");
		
		//Process via Paint Scene
		Game.Instance.m_EmailState = Game.eEmailState.EMAIL_REQUESTED;
		Game.Instance.LoadJalvirioScene(Game.eScenes.PAINT_SCENE, false);
	}
	
	public void OnTwitterButton()
	{
		Game.Log ("InfoScene.OnTwitterButton");
		
		// Process via Paint Scene
		Game.Instance.m_TwitterState = Game.eTwitterState.TWITTER_REQUESTED;
		Game.Instance.LoadJalvirioScene(Game.eScenes.PAINT_SCENE, false);
	}
	
	public void OnFacebookButton()
	{
		Game.Log ("InfoScene.OnFacebookButton");
		
		//Process via Paint Scene
		Game.Instance.m_FacebookState = Game.eFacebookState.FACEBOOK_REQUESTED;
		Game.Instance.LoadJalvirioScene(Game.eScenes.PAINT_SCENE, false);
	}	
	
	
	/// <summary>
	/// Plays the back sound, saves the current pattern's status through Pattern.Instance, then
	/// returns to the previous scene.
	/// </summary>
	public void OnOk()
	{
		Game.Log ("InfoScene.OnOk");
		
		m_AudioController.PlayAudio(AudioController.eAudioClips.Back);

		Pattern.Instance.SaveStatus();

		Game.Instance.LoadJalvirioPreviousScene();
	}		
	
	/// <summary>
	/// Opens the pattern's credit URL after CreateValidURL has made sure it has a scheme.
	/// </summary>
	public void OnCreditURLButton()
	{
		Game.Log ("InfoScene.OnCreditURLButton : " + m_PatternInfo.url);
		
		m_AudioController.PlayAudio(AudioController.eAudioClips.ControlSelect);
		Application.OpenURL(CreateValidURL(m_PatternInfo.url)); 
		
		
		
	}
	
	private string CreateValidURL(string url)
	{
		//check if url contains http:// or https://
		if (!url.StartsWith("http://") && !url.StartsWith("https://"))
		{
			url = "http://"+url;
		}
	
		return url;
	}
    

}
