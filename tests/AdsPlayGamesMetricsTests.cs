using ChartboostSDK;
using UnityEngine;
using Xunit;

/// <summary>
/// The ad controller, the Play Games controller and the metrics as the menus and the paint scene use
/// them, through the stand-ins of their services.
/// </summary>
public class AdsPlayGamesMetricsTests
{
	/// <summary>Opens the paint scene on a pattern in a game mode and waits for the pattern to load.</summary>
	public static PaintScene OpenPaint(GameHost host, string patternID, Game.GameMode mode)
	{
		host.WaitForHome();
		if (mode != Game.GameMode.Normal) host.BuyASet();
		Game.Instance.m_Settings.SetPatternCurrentPatternCode(patternID);
		Game.Instance.m_Settings.SetProgramGameMode((int)mode);
		Game.Instance.LoadJalvirioScene(Game.eScenes.PAINT_SCENE, true);
		Engine.Step();
		PaintScene paint = host.WaitFor<PaintScene>();
		for (int i = 0; i < 300 && !paint.IsPatternLoadFinished(); i++) Engine.Step();
		Assert.True(paint.IsPatternLoadFinished());
		return paint;
	}

	static string AchievementId(GPGSController.Achievements achievement)
	{
		return Game.Instance.m_GPGSController.m_AchievementIds[(int)achievement];
	}

	[Fact]
	public void ChoosingAPatternShowsAnInterstitialThenOpensTheChooser()
	{
		using (GameHost host = new GameHost())
		{
			host.WaitForHome().OnChoosePatternButton();
			Assert.Contains("chartboost: showInterstitial", host.Output.ToString());
			host.WaitFor<ChoosePatternScene>();
			Assert.False(Game.Instance.m_ChartboostController.shouldBlockSceneUI);
		}
	}

	[Fact]
	public void TheRewardSetUnlocksAtTheSixthWatchedVideo()
	{
		using (GameHost host = new GameHost())
		{
			host.WaitForHome().OnChoosePatternButton();
			ChoosePatternScene choose = host.WaitFor<ChoosePatternScene>();
			PatternInventory inventory = Game.Instance.m_PatternInventory;
			while (inventory.m_Sets[inventory.m_CurrentSet].setID != Game.Instance.StarterRewardSet) choose.OnRightButtonClick();
			Engine.Run(0.2f);

			string code = Game.Instance.m_Settings.GetPatternCurrentPatternCode();
			Chartboost.TestNoRewardedVideo(true);
			try
			{
				choose.OnPatternClick(0);
				Engine.Run(0.2f);
			}
			finally
			{
				Chartboost.TestNoRewardedVideo(false);
			}
			Assert.Equal(0, PlayerPrefs.GetInt("Reward", 0));
			Assert.Contains("no video, closed", host.Output.ToString());
			for (int videos = 1; videos <= 6; videos++)
			{
				Assert.Equal("ChoosePatternScene", host.SceneName);
				Program.Click("OnPatternClick", "0");
				Engine.Run(0.2f);
				Assert.Equal(videos, PlayerPrefs.GetInt("Reward", 0));
			}
			Assert.Equal(code, Game.Instance.m_Settings.GetPatternCurrentPatternCode());
			choose.OnPatternClick(0);
			host.WaitFor<ModeScene>();
			Assert.Empty(Engine.Errors);
		}
	}

	[Fact]
	public void NothingIsUnlockedOrScoredBeforeSignInThenBoth()
	{
		using (GameHost host = new GameHost())
		{
			GPGSController gpgs = Game.Instance.m_GPGSController;
			gpgs.AchievementMade(GPGSController.Achievements.eTellTheWorld);
			gpgs.LeaderboardSubmitScore("LB_TEST", 42);
			Assert.DoesNotContain("gpgs: unlockAchievement", host.Output.ToString());
			Assert.DoesNotContain("gpgs: submitScore", host.Output.ToString());

			HomeScene home = host.WaitForHome();
			Assert.Contains("gpgs: authenticate", host.Output.ToString());
			gpgs.AchievementMade(GPGSController.Achievements.eTellTheWorld);
			gpgs.LeaderboardSubmitScore("LB_TEST", 42);
			Assert.Contains("gpgs: unlockAchievement " + AchievementId(GPGSController.Achievements.eTellTheWorld), host.Output.ToString());
			Assert.Contains("gpgs: submitScore LB_TEST 42", host.Output.ToString());

			home.OnAchievementsButton();
			home.OnLeaderboardButton();
			Assert.Contains("gpgs: showAchievements", host.Output.ToString());
			Assert.Contains("gpgs: showLeaderboards", host.Output.ToString());
		}
	}

	[Theory]
	[InlineData(4, GPGSController.Achievements.eFinishLevel0)]
	[InlineData(100, GPGSController.Achievements.eFinishLevel1)]
	[InlineData(200, GPGSController.Achievements.eFinishLevel2)]
	[InlineData(300, GPGSController.Achievements.eFinishLevel3)]
	[InlineData(600, GPGSController.Achievements.eFinishLevel3)]
	[InlineData(1200, GPGSController.Achievements.eFinishLevel3)]
	public void FinishingAPatternUnlocksTheFinishAchievementOfItsLevel(int pieces, GPGSController.Achievements expected)
	{
		using (GameHost host = new GameHost())
		{
			host.WaitForHome();
			PatternInventory inventory = Game.Instance.m_PatternInventory;
			int index = inventory.m_Patterns.FindIndex(p => p.patternID == "SPMM001");
			PatternInventory.PatternInfo info = inventory.m_Patterns[index];
			info.numPieces = pieces;
			inventory.m_Patterns[index] = info;

			OpenPaint(host, "SPMM001", Game.GameMode.Normal).DoPatternJustFinished();
			Engine.Run(0.2f);
			Assert.Contains("gpgs: unlockAchievement " + AchievementId(expected), host.Output.ToString());
			Assert.DoesNotContain("gpgs: unlockAchievement " + AchievementId(GPGSController.Achievements.eFinishSet), host.Output.ToString());
			Assert.Empty(Engine.Errors);
		}
	}

	[Fact]
	public void FinishingALeaderboardPatternInTimedModeSubmitsTheTime()
	{
		using (GameHost host = new GameHost())
		{
			OpenPaint(host, "SP2M006", Game.GameMode.Timed).DoPatternJustFinished();
			Engine.Run(0.2f);
			Assert.Contains("gpgs: submitScore LB_SP2M006 ", host.Output.ToString());
			Assert.Contains("gpgs: unlockAchievement " + AchievementId(GPGSController.Achievements.eBeatTheClock), host.Output.ToString());
		}
	}

	[Fact]
	public void MetricsLogTheLaunchThePatternAndTheMode()
	{
		using (GameHost host = new GameHost())
		{
			host.WaitForHome().OnChoosePatternButton();
			ChoosePatternScene choose = host.WaitFor<ChoosePatternScene>();
			PatternInventory.PatternInfo pattern;
			Game.Instance.m_PatternInventory.GetCurrentPatternInfoFromIndex(0, out pattern);
			choose.OnPatternClick(0);
			host.WaitFor<ModeScene>().OnMode((int)Game.GameMode.Normal);
			string output = host.Output.ToString();
			Assert.Contains("flurry: logEvent Launch_v4", output);
			Assert.Contains("flurry: logEvent PatternSelect_v4 patternID=" + pattern.patternID + " difficulty=" + ChoosePatternScene.GetDifficultyLevel(pattern.numPieces), output);
			Assert.Contains("flurry: logEvent ModeSelection_v4 mode=", output);
		}
	}
}
