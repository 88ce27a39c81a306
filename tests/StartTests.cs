/*
 * Start-up tests: a fresh host plays the intro, reaches home and writes settings.txt on quit.
 * Settings saved by one host are read back by a new host opened on the same data folder.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void StartPlaysTheIntroAndReachesHome()
	{
		using (GameHost host = new GameHost())
		{
			host.WaitFor<HomeScene>();
			Assert.Equal("HomeScene", host.SceneName);
			Assert.Contains("movie: IntroVideo.mp4", host.Output.ToString());
			Assert.True(Game.Instance.m_bInitialized);
			host.Quit();
			Assert.True(File.Exists(Path.Combine(host.DataPath, "settings.txt")));
		}
	}

	[Fact]
	public void WrittenSettingsAreReadBackByANewStart()
	{
		string data;
		using (GameHost host = new GameHost())
		{
			host.WaitFor<HomeScene>();
			Game.Instance.m_Settings.SetProgramLanguage(3);
			Game.Instance.m_Settings.SetProgramGameMode(4);
			Game.Instance.WriteSettings();
			data = host.DataPath;
		}
		// Passing the first host's DataPath reuses its folder, so this start reads what
		// WriteSettings wrote.
		using (GameHost host = new GameHost(data))
		{
			host.WaitFor<HomeScene>();
			Assert.Equal(3, Game.Instance.m_Settings.GetProgramLanguage());
			Assert.Equal(4, Game.Instance.m_Settings.GetProgramGameMode());
		}
	}
}
