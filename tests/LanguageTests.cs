/*
 * Writes a settings file choosing language 1 into a fresh data folder, starts the game over it,
 * and checks that strings come from the Spanish table while a key no table has comes back as a
 * marker.
 */
using System;
using System.IO;
using Xunit;

public class LanguageTests
{
	[Fact]
	public void WithLanguageOneStringsComeFromTheSpanishTableAndAnUnknownKeyIsMarked()
	{
		string data = Path.Combine(Path.GetTempPath(), "pbn-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(data);
		File.WriteAllLines(Path.Combine(data, "settings.txt"), new[] { "Version", "v4.0.14", "Language", "1" });
		using (GameHost host = new GameHost(data))
		{
			host.WaitFor<HomeScene>();
			Assert.Equal("Elegir patrón", Game.Instance.m_LanguageController.GetString("CHOOSEPATTERN_TITLE"));
			Assert.Equal("**unknown**", Game.Instance.m_LanguageController.GetString("NO_TABLE_HAS_THIS"));
		}
	}
}
