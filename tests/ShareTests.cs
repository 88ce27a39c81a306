/*
 * Drives sharing through the real scene flow and checks what each share leaves behind. OpenInfo
 * walks from home to the pattern list and into the info screen for pattern 0. A share button there
 * sends the game to the paint scene, and BackToInfo steps frames until the info scene is back.
 * Results are read from the game's share state fields and from the host's output log, where calls
 * to the outside services are written. Failures are arranged before the button is pressed: a file
 * where the gallery folder should be, or a post the service is primed to reject.
 */
using System.IO;
using Prime31;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Sharing from the info screen: a request set there is done by a controller of the paint scene,
/// which returns to the info screen with the result.
/// </summary>
public class ShareTests
{
	/// <summary>
	/// Each WaitFor runs frames until its scene is current, so the home button, OnInfo and the
	/// returned InfoScene are reached in that order.
	/// </summary>
	static InfoScene OpenInfo(GameHost host)
	{
		host.WaitForHome().OnChoosePatternButton();
		host.WaitFor<ChoosePatternScene>().OnInfo(0);
		return host.WaitFor<InfoScene>();
	}

	/// <summary>Runs frames until the paint scene has come and gone and the info scene is back.</summary>
	static void BackToInfo(GameHost host, float seconds = 5)
	{
		host.WaitFor<PaintScene>();
		// t adds up Time.deltaTime, so seconds is game time, not a frame count; the gallery
		// failure test passes 12 to give its timeout room before the info scene must be back.
		for (float t = 0; t < seconds && host.SceneName != "InfoScene"; t += Time.deltaTime) Engine.Step();
		host.WaitFor<InfoScene>();
	}

	[Fact]
	public void GallerySavesThePictureAndComesBackSuccessful()
	{
		using (GameHost host = new GameHost())
		{
			OpenInfo(host).OnGalleryButton();
			BackToInfo(host);
			Assert.Equal(Game.eGalleryState.GALLERY_SUCCESSFULL, Game.Instance.m_ScreenShotState);
			Assert.Single(Directory.GetFiles(Path.Combine(host.DataPath, "gallery"), "*.png", SearchOption.AllDirectories));
		}
	}

	[Fact]
	public void GalleryTimesOutWhenThePictureCannotBeSaved()
	{
		using (GameHost host = new GameHost())
		{
			Directory.CreateDirectory(host.DataPath);
			// A plain file named gallery takes the folder's path, so the picture cannot be saved
			// there.
			File.WriteAllText(Path.Combine(host.DataPath, "gallery"), "not a folder");
			OpenInfo(host).OnGalleryButton();
			BackToInfo(host, 12);
			Assert.Equal(Game.eGalleryState.GALLERY_FAILED, Game.Instance.m_ScreenShotState);
		}
	}

	[Fact]
	public void EmailAttachesThePictureAndAsksForTheAchievement()
	{
		using (GameHost host = new GameHost())
		{
			OpenInfo(host).OnEmailButton();
			host.WaitFor<PaintScene>();
			// Email does not go back to the info screen here; one second of frames lets the
			// picture be written and the mail call logged.
			Engine.Run(1);
			string picture = Path.Combine(host.DataPath, "JalvirioPlayMobile.png");
			Assert.True(File.Exists(picture));
			Assert.Contains("attachment=" + picture, host.Output.ToString());
			Assert.Equal(Game.eEmailState.EMAIL_SUCCESSFULL, Game.Instance.m_EmailState);
			Assert.Contains("gpgs: unlockAchievement " + Game.Instance.m_GPGSController.m_AchievementIds[(int)GPGSController.Achievements.eTellTheWorld], host.Output.ToString());
		}
	}

	[Fact]
	public void TwitterPostsAndComesBackSuccessful()
	{
		using (GameHost host = new GameHost())
		{
			OpenInfo(host).OnTwitterButton();
			BackToInfo(host);
			Assert.Equal(Game.eTwitterState.TWITTER_SUCCESSFULL, Game.Instance.m_TwitterState);
			Assert.Contains("twitter: postStatusUpdate", host.Output.ToString());
			// The status posted must hold no link with a space after its slashes.
			Assert.DoesNotContain("http:// ", host.Output.ToString());
			Text status = GameObject.Find("StatusText").GetComponent<Text>();
			Assert.Equal(Game.Instance.m_LanguageController.GetString("SOCIAL_TWITTERSUCCESS"), status.text);
			// the result shows once: the status time puts the state back
			Engine.Run(3);
			Assert.Equal("", status.text);
			Assert.Equal(Game.eTwitterState.TWITTER_DISABLED, Game.Instance.m_TwitterState);
		}
	}

	[Fact]
	public void ATwitterPostTheServiceRejectsComesBackFailed()
	{
		using (GameHost host = new GameHost())
		{
			// Primes the client to reject the next post; it must be set before the button so that
			// the paint scene's post is the one refused.
			TwitterAndroid.TestRejectNextPost("Status is a duplicate.");
			OpenInfo(host).OnTwitterButton();
			BackToInfo(host);
			Assert.Equal(Game.eTwitterState.TWITTER_FAILED, Game.Instance.m_TwitterState);
		}
	}

	[Fact]
	public void FacebookSharesAndComesBackSuccessful()
	{
		using (GameHost host = new GameHost())
		{
			OpenInfo(host).OnFacebookButton();
			BackToInfo(host);
			Assert.Equal(Game.eFacebookState.FACEBOOK_SUCCESSFULL, Game.Instance.m_FacebookState);
			Assert.Contains("facebook: showFacebookShareDialog link=", host.Output.ToString());
		}
	}

	[Fact]
	public void TheReviewPromptComesFiveSecondsAfterAFinish()
	{
		using (GameHost host = new GameHost())
		{
			// A finish in Normal mode starts the delay; the check at 4.5 s and the one after one
			// more second bracket the five seconds.
			AdsPlayGamesMetricsTests.OpenPaint(host, "SPMM001", Game.GameMode.Normal).DoPatternJustFinished();
			Engine.Run(4.5f);
			Assert.DoesNotContain("etcetera: askForReview", host.Output.ToString());
			Engine.Run(1);
			Assert.Contains("etcetera: askForReview", host.Output.ToString());
		}
	}
}
