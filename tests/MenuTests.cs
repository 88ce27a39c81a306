/*
 * Drives the menu screens through GameHost: each test starts a game in a fresh or reused data
 * folder, fires scene handlers by name with Click, and checks the loaded scene name, the host's
 * output log or the values in settings.txt. Click lets half a second of frames run, so a scene
 * change started by a handler has finished before the next assertion. Tests that check persistence
 * dispose the first host before starting a second one on the same folder, so the second start
 * reads what the first wrote, as a restart would. Setting relies on settings.txt holding each name
 * on one line and its value on the next.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The menu screens, each through its scene script as the start program loads it, then the rules they rest on.
/// </summary>
public class MenuTests
{
	/// <summary>Calls a handler on the current scene as the start program's "click" does ("[Component.]Method").</summary>
	static void Click(string handler, object arg = null)
	{
		// The invariant culture turns 20f into "20" rather than a comma-decimal form, so handler
		// arguments parse the same on any machine; a null argument is passed on as null.
		Program.Click(handler, arg == null ? null : Convert.ToString(arg, CultureInfo.InvariantCulture));
		// Without these frames a scene load started by the handler would still be pending, and
		// SceneName would report the old scene.
		Engine.Run(0.5f);
	}

	/// <summary>The company-site handler of Home and the promo pages (On...URLButton).</summary>
	static readonly string SiteButton = typeof(HomeScene).GetMethods().First(m => m.Name.StartsWith("On") && m.Name.EndsWith("URLButton")).Name;

	/// <summary>
	/// Passing the data folder of a disposed host restarts the game over the settings and pattern
	/// files that host left behind.
	/// </summary>
	static GameHost StartAtHome(string data = null)
	{
		GameHost host = new GameHost(data);
		host.WaitForHome();
		return host;
	}

	static string Setting(GameHost host, string name)
	{
		// The value is the line right after the first line that equals the name.
		string[] lines = File.ReadAllLines(Path.Combine(host.DataPath, "settings.txt"));
		return lines[Array.IndexOf(lines, name) + 1];
	}

	[Fact]
	public void HomeButtonsOpenTheirScenesAndAddresses()
	{
		using (GameHost host = StartAtHome())
		{
			// Each pair is a home handler and the scene it must open; Back after each one returns
			// to home, so every button in turn is clicked from the home screen.
			foreach (var (button, scene) in new[] { ("OnChoosePatternButton", "ChoosePatternScene"), ("OnHowToPlayButton", "HelpHomeScene"),
				("OnGetMorePatternsButton", "StoreScene"), ("OnUpsellButton", "JalvirioPlayPC1Scene"), ("OnLanguageSelectionButton", "OptionsScene"),
				("OnContinuePatternButton", "PaintScene") })
			{
				Click(button);
				Assert.Equal(scene, host.SceneName);
				Click("NavigationPanel.OnBackClick");
				Assert.Equal("HomeScene", host.SceneName);
			}
			// These buttons stay on the home screen and each writes one "open: " line to the
			// output, which the count below relies on.
			foreach (string button in new[] { "OnPinterestButton", "OnTwitterButton", "OnWordPressButton", "OnFlickrButton", "OnYouTubeButton",
				"OnFacebookButton", "OnFacebookLikeButton", SiteButton, "OnRateThisAppButton" })
				Click(button);
			string output = host.Output.ToString();
			// Nine buttons were clicked, so exactly nine open lines are expected; a button that
			// opened nothing or opened twice changes the count.
			Assert.Equal(9, output.Split('\n').Count(l => l.StartsWith("open: ")));
			Assert.Contains("open: market://details?id=", output);
			Assert.Contains("audio: play SP4_MenuSelect", output);
			AudioSource music = Game.Instance.m_AudioController.m_BackgroundAudioPlayer;
			// Background music is expected to be playing and looping the menu track after all this
			// navigation.
			Assert.True(music.isPlaying && music.loop && music.clip.name == "SP4_Background0");
		}
	}

	[Fact]
	public void ModesOneToFiveOpenAfterAPurchaseTheModeIsSavedAndResetStartsThePatternAgain()
	{
		using (GameHost host = StartAtHome())
		{
			// Before any set is bought, mode 3 and reset 3 only log a "locked" line and leave the
			// player on ModeScene.
			Click("OnChoosePatternButton");
			Click("OnPatternClick", 1);
			Click("OnMode", 3);
			Click("OnReset", 3);
			Assert.Equal("ModeScene", host.SceneName);
			Assert.Contains("locked: OnMode 3\nlocked: OnReset 3\n", host.Output.ToString());
			// the dialog's title can be set before it is first opened
			host.Scene<YesNoDialog>().SetTitle("PAINT_OKTORESTART");
			// Mode 0 is open without a purchase and goes straight to painting.
			Click("OnMode", 0);
			Assert.Equal("PaintScene", host.SceneName);

			Click("NavigationPanel.OnHomeClick");
			// Buying from home unlocks modes 1 to 5, so the same clicks on mode 3 now reach
			// PaintScene.
			host.BuyASet();
			Click("OnChoosePatternButton");
			Click("OnPatternClick", 1);
			Click("OnMode", 3);
			Assert.Equal("PaintScene", host.SceneName);
			// The chosen mode is already in settings.txt at this point, so choosing a mode writes
			// the settings file.
			Assert.Equal("3", Setting(host, "Game Mode"));
			Engine.Run(1);
			// Complete followed by Yes fills every piece, which the zero remaining pieces confirm
			// before returning to the mode screen.
			Click("PaintScene.OnComplete");
			Click("YesNoDialog.OnYes");
			Assert.Equal(0, Pattern.Instance.m_PiecesRemaining);
			Click("PaintScene.OnMode");

			// Reset on an unlocked mode first asks through the yes/no dialog, so the scene stays
			// ModeScene until Yes is clicked.
			Click("OnReset", 0);
			Assert.Equal("ModeScene", host.SceneName);
			Click("YesNoDialog.OnYes");
			Assert.Equal("PaintScene", host.SceneName);
			Assert.Equal("0", Setting(host, "Game Mode"));
			// After Yes, the pattern starts again in mode 0 with every piece left to paint.
			Assert.Equal(Pattern.Instance.m_NumPieces, Pattern.Instance.m_PiecesRemaining);
		}
	}

	[Fact]
	public void OptionsChangeTheSettingsAndOkWritesThem()
	{
		using (GameHost host = StartAtHome())
		{
			AudioController audio = Game.Instance.m_AudioController;
			Click("OnLanguageSelectionButton");
			Click("OnBackgroundMusic", false);
			Assert.False(audio.m_BackgroundAudioPlayer.isPlaying);
			Click("OnBackgroundMusic", true);
			Assert.True(audio.m_BackgroundAudioPlayer.isPlaying);
			// The slider value is a percentage: 20 gives a player volume of 0.2, and 30 gives 0.3.
			Click("OnBackgroundMusicVolume", 20f);
			Assert.Equal(0.2f, audio.m_BackgroundAudioPlayer.volume, 3);
			Click("OnSoundFxVolume", 30f);
			Assert.Equal(0.3f, audio.m_SoundFxAudioPlayer.volume, 3);
			Click("OnSoundFx", false);
			Click("OnShowMisses", false);
			// These size choices are expected to be stored as 80 for the large number size and 4
			// for the small line size.
			Click("OnLargeNumberSize", true);
			Click("OnSmallLineSize", true);
			Click("OnWhiteLinesOnBlackBackground");
			Click("OnFrench");
			// The new settings reach settings.txt only through OK, which also returns to home.
			Click("OnOkButton");

			Assert.Equal("HomeScene", host.SceneName);
			Assert.Equal("20", Setting(host, "Preferences Background Music Volume"));
			Assert.Equal("30", Setting(host, "Preferences Sound FX Volume"));
			Assert.Equal("False", Setting(host, "Preferences Sound FX"));
			Assert.Equal("False", Setting(host, "Preferences Show Mistakes"));
			Assert.Equal("80", Setting(host, "Numbers Size"));
			Assert.Equal("4", Setting(host, "Lines Size"));
			// The canvas colour is stored as its unsigned integer value written in decimal.
			Assert.Equal(Game.BLACK_SEGCOLOR.GetUINT().ToString(), Setting(host, "Canvas Color"));
			// French is stored as language 2; in the language test, language 1 is Spanish.
			Assert.Equal("2", Setting(host, "Language"));
		}
	}

	[Fact]
	public void SpanishIsUsedAfterOkAndAfterARestart()
	{
		string data;
		using (GameHost host = StartAtHome())
		{
			Click("OnLanguageSelectionButton");
			Click("OnSpanish");
			Click("OnOkButton");
			// The new language takes effect as soon as OK is clicked, without a restart.
			Assert.Equal("Cómo jugar", Game.Instance.m_LanguageController.GetString("HOME_HOWTOPLAY"));
			data = host.DataPath;
		}
		// The second start reads the language back from the settings file the first run wrote.
		using (GameHost host = StartAtHome(data))
			Assert.Equal("Opciones", Game.Instance.m_LanguageController.GetString("OPTIONS_TITLE"));
	}

	[Fact]
	public void InfoShowsTheCurrentPatternsRecordsAndResetClearsThem()
	{
		string data, pattern;
		using (GameHost host = StartAtHome())
		{
			// an earlier run timed and finished the pattern in slot 1 once
			PatternInventory.PatternInfo info;
			// These calls stand in for an earlier session: slot 1's pattern is made current, 75
			// seconds are recorded as a finished time, and the activity is saved to disk.
			Game.Instance.m_PatternInventory.GetCurrentPatternInfoFromIndex(1, out info);
			pattern = info.patternID;
			Game.Instance.m_Settings.SetPatternCurrentPatternCode(pattern);
			Game.Instance.m_TimeKeeper.FinalizeTime(75);
			Game.Instance.m_ActivityKeeper.SaveActivity();
			data = host.DataPath;
		}
		using (GameHost host = StartAtHome(data))
		{
			// the screen's labels, which the scene table leaves out
			Action<int> build = Engine.BuildScene;
			// The wrapper keeps the original scene build and adds the three text labels after each
			// build, so GameObject.Find can reach them on the info screen.
			Engine.BuildScene = i => { build(i); foreach (string name in new[] { "PatternTitleText", "BestTimeText", "NumberTimesText" }) new GameObject(name).AddComponent<Text>(); };
			Click("OnChoosePatternButton");
			Click("OnInfo", 1);
			Assert.Equal("InfoScene", host.SceneName);
			Func<string, string> label = name => GameObject.Find(name).GetComponent<Text>().text;
			// The 75 seconds recorded by the first run are shown as 1:15.
			Assert.Equal("Best time: 1:15", label("BestTimeText"));
			Assert.NotEqual("", label("PatternTitleText"));

			Click("OnCreditURLButton");
			// The output is trimmed and checked at its end, so the credit address must be the last
			// line written.
			Assert.EndsWith("open: http://www.example.com", host.Output.ToString().Trim());
			Click("OnReset");
			// Reset on the info screen sets the try count shown to 0 at once.
			Assert.Equal("Tries: 0", label("NumberTimesText"));
			Click("OnOk");
			Assert.Equal("ChoosePatternScene", host.SceneName);
		}
		// A third start reloads the pattern's activity from disk, so zero timed tries proves that
		// the reset was saved and not only shown.
		using (GameHost host = StartAtHome(data))
		{
			PatternInventory.PatternInfo info;
			Game.Instance.m_PatternInventory.GetPatternInfoFromPatternID(pattern, out info);
			Game.Instance.m_ActivityKeeper.LoadActivityForPattern(info);
			Assert.Equal(0, Game.Instance.m_TimeKeeper.m_NumTimesTimed);
		}
	}

	[Fact]
	public void HelpPagesGoRoundTheRingWithoutGrowingTheHistory()
	{
		using (GameHost host = StartAtHome())
		{
			string[] ring = { "HelpHomeScene", "HelpChoosePatternScene", "HelpModeScene", "HelpPaintScene", "HelpOptionsScene", "HelpStoreScene" };
			Click("OnHowToPlayButton");
			// The history depth is taken once the first help page is open, to prove that paging
			// through help adds nothing to it.
			int history = Game.Instance.m_PreviousScenes.Count;
			// Six steps to the right wrap around the six-page ring; i % 6 makes the sixth step
			// land back on HelpHomeScene.
			for (int i = 1; i <= 6; i++)
			{
				Click("OnRightClick");
				Assert.Equal(ring[i % 6], host.SceneName);
			}
			// Stepping left from HelpHomeScene visits the pages in reverse, from index 5 down to
			// 0.
			for (int i = 5; i >= 0; i--)
			{
				Click("OnLeftClick");
				Assert.Equal(ring[i], host.SceneName);
			}
			Assert.Equal(history, Game.Instance.m_PreviousScenes.Count);
			// Help opened from the options screen opens the options help page, not the first page
			// of the ring.
			Click("NavigationPanel.OnBackClick");
			Click("OnLanguageSelectionButton");
			Click("NavigationPanel.OnHelpClick");
			Assert.Equal("HelpOptionsScene", host.SceneName);
		}
	}

	[Fact]
	public void PromoPagesMoveBetweenEachOtherAndOpenTheSite()
	{
		using (GameHost host = StartAtHome())
		{
			Click("OnUpsellButton");
			Click("OnRightClick");
			// The right arrow leads from the first promo page to the second.
			Assert.Equal("JalvirioPlayPC2Scene", host.SceneName);
			Click(SiteButton);
			Assert.Contains("open: http://", host.Output.ToString());
			Click("OnLeftClick");
			Assert.Equal("JalvirioPlayPC1Scene", host.SceneName);
		}
	}

	[Fact]
	public void NavigationSavesThePatternAndOpensEachScene()
	{
		using (GameHost host = StartAtHome())
		{
			// Opening the pattern and then leaving to the mode screen makes it the current pattern
			// whose status file the navigation below writes.
			Click("OnContinuePatternButton");
			Engine.Run(1);
			Click("PaintScene.OnMode");
			PatternInventory.PatternInfo info;
			Game.Instance.m_PatternInventory.GetCurrentPatternInfo(out info);
			// The status file is deleted so that the assertion after the loop can show that one of
			// these navigation clicks writes it again.
			File.Delete(info.staPath);
			foreach (var (button, scene) in new[] { ("OnOptionsClick", "OptionsScene"), ("OnSetsClick", "SetsScene"),
				("OnChoosePatternSelectClick", "ChoosePatternScene"), ("OnStoreClick", "StoreScene"), ("OnHomeClick", "HomeScene") })
			{
				Click("NavigationPanel." + button);
				Assert.Equal(scene, host.SceneName);
			}
			Assert.True(File.Exists(info.staPath));
			// Back after Home returns to the scene visited before it, the store.
			Click("NavigationPanel.OnBackClick");
			Assert.Equal("StoreScene", host.SceneName);
		}
	}

	[Fact]
	public void BackGoesToThePreviousSceneOrHome()
	{
		using (GameHost host = StartAtHome())
		{
			Game game = Game.Instance;
			// With an empty history, going back ends on the home scene.
			game.m_PreviousScenes.Clear();
			game.LoadJalvirioPreviousScene();
			Engine.Run(0.2f);
			Assert.Equal(Game.eScenes.HOME_SCENE, game.m_CurrentScene);

			// With options in the history, going back from home still leaves home loaded and one
			// entry in the history.
			game.m_PreviousScenes.Push(Game.eScenes.OPTIONS_SCENE);
			game.LoadJalvirioPreviousScene();
			Engine.Run(0.2f);
			Assert.Equal("HomeScene", host.SceneName);
			Assert.Single(game.m_PreviousScenes);

			// A store entry pushed on top is popped and loaded, and the options entry beneath it
			// stays in the history.
			game.m_PreviousScenes.Push(Game.eScenes.STORE_SCENE);
			game.LoadJalvirioPreviousScene();
			Engine.Run(0.2f);
			Assert.Equal("StoreScene", host.SceneName);
			Assert.Equal(Game.eScenes.STORE_SCENE, game.m_CurrentScene);
			Assert.Equal(new[] { Game.eScenes.OPTIONS_SCENE }, game.m_PreviousScenes);
		}
	}

	[Fact]
	public void EachSceneHasItsHelpPage()
	{
		using (GameHost host = StartAtHome())
		{
			// Each scene is paired with the help page it must open; the info scene and the help
			// pages themselves fall back to the home help page.
			foreach (var (scene, help) in new[] { (Game.eScenes.HOME_SCENE, Game.eScenes.HELP_HOME_SCENE),
				(Game.eScenes.CHOOSE_PATTERN_SCENE, Game.eScenes.HELP_CHOOSE_PATTERN_SCENE), (Game.eScenes.MODE_SCENE, Game.eScenes.HELP_MODE_SCENE),
				(Game.eScenes.PAINT_SCENE, Game.eScenes.HELP_PAINT_SCENE), (Game.eScenes.OPTIONS_SCENE, Game.eScenes.HELP_OPTIONS_SCENE),
				(Game.eScenes.STORE_SCENE, Game.eScenes.HELP_STORE_SCENE), (Game.eScenes.INFO_SCENE, Game.eScenes.HELP_HOME_SCENE),
				(Game.eScenes.HELP_MODE_SCENE, Game.eScenes.HELP_HOME_SCENE) })
			{
				Game.Instance.m_CurrentScene = scene;
				Game.Instance.LoadJalvirioHelpScene();
				Assert.Equal(help, Game.Instance.m_CurrentScene);
				// The scene that was current is pushed to the history, so Back from help returns
				// to it.
				Assert.Equal(scene, Game.Instance.m_PreviousScenes.Peek());
			}
		}
	}

	/// <summary>Past a name no setting has, and past one whose setting is not read (Materials Highlight);
	/// each setting keeps the value of its own type.</summary>
	[Fact]
	public void SettingsAreReadBackPastAnUnknownOrUnreadSetting()
	{
		string data;
		using (GameHost host = StartAtHome())
		{
			// These values have different types, an int volume, an int mode and a bool, so each is
			// checked after it is read back.
			Game.Instance.m_Settings.SetPreferencesSoundFxVolume(35);
			Game.Instance.m_Settings.SetProgramGameMode(5);
			Game.Instance.m_Settings.SetPreferencesFillAllNumberedPieces(true);
			Game.Instance.WriteSettings();
			data = host.DataPath;
		}
		string file = Path.Combine(data, "settings.txt");
		// An unknown name with its value, and Materials Highlight set to True, are put ahead of
		// Game Mode; the reader must skip each name's value line to still read Game Mode and
		// everything after it.
		File.WriteAllText(file, File.ReadAllText(file).Replace("Game Mode", "No Such Setting\n7\nMaterials Highlight\nTrue\nGame Mode"));
		using (GameHost host = StartAtHome(data))
		{
			Assert.Equal(5, Game.Instance.m_Settings.GetProgramGameMode());
			Assert.Equal(35, Game.Instance.m_Settings.GetPreferencesSoundFxVolume());
			// A volume of 35 read at start-up is applied to the effects player as 0.35.
			Assert.Equal(0.35f, Game.Instance.m_AudioController.m_SoundFxAudioPlayer.volume, 3);
			Assert.True(Game.Instance.m_Settings.GetPreferencesFillAllNumberedPieces());
			// The True written into the file is not taken up, so the highlight stays off and its
			// colour keeps its default.
			Assert.False(Game.Instance.m_Settings.GetMaterialsHighlight());
			Assert.Equal(unchecked((int)0xFFFFFF00), Game.Instance.m_Settings.GetMaterialsHighlightColor());
		}
	}

	[Fact]
	public void SettingsAreWrittenWhenTheGameGoesToTheBackground()
	{
		using (GameHost host = StartAtHome())
		{
			Click("OnContinuePatternButton");
			Engine.Run(2);
			// The hint style changes in memory; the file still holds 0 until the settings are
			// written.
			Click("PaintScene.OnHintStyle");
			Assert.Equal("0", Setting(host, "Preferences Hint Style"));
			// Going to the background writes the settings, so the new style, 1, is now in the
			// file.
			Engine.Pause(true);
			Assert.Equal("1", Setting(host, "Preferences Hint Style"));
			Engine.Pause(false);
		}
	}

	[Fact]
	public void OptionsResetRestoresTheValuesTheScreenOpenedWith()
	{
		using (GameHost host = StartAtHome())
		{
			Settings settings = Game.Instance.m_Settings;
			AudioController audio = Game.Instance.m_AudioController;
			// The language is set before the screen opens, so the language to restore is 3, not
			// the one the game started with.
			settings.SetProgramLanguage(3);
			int lines = settings.GetLinesSize();
			uint canvas = settings.GetCanvasColor();
			Click("OnLanguageSelectionButton");
			Click("OnKorean");
			Click("OnBackgroundMusic", false);
			Click("OnSoundFxVolume", 10f);
			// The line-size button is chosen to differ from the current size, so Reset has a
			// change to take back; the canvas choice below works the same way.
			Click(lines == 8 ? "OnLargeLineSize" : "OnMediumLineSize", true);
			Click(canvas == Game.WHITE_SEGCOLOR.GetUINT() ? "OnWhiteLinesOnBlackBackground" : "OnBlackLinesOnWhiteBackground");
			Click("OnResetButton");

			Assert.Equal(3, settings.GetProgramLanguage());
			Assert.True(settings.GetPreferencesBackgroundMusicOn());
			Assert.True(audio.m_BackgroundAudioPlayer.isPlaying);
			// The effects volume the screen opened with, 50, comes back and is applied to the
			// player as 0.5.
			Assert.Equal(50, settings.GetPreferencesSoundFxVolume());
			Assert.Equal(0.5f, audio.m_SoundFxAudioPlayer.volume, 3);
			Assert.Equal(lines, settings.GetLinesSize());
			Assert.Equal(canvas, settings.GetCanvasColor());
		}
	}
}
