using System;
using System.IO;
using System.Linq;
using Prime31;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the start program does (scene table, scene 0, frames) in a data folder of its own,
/// and clicks handlers as the start program's "click" does.
/// </summary>
public sealed class GameHost : IDisposable
{
	public readonly string DataPath;
	public readonly StringWriter Output = new StringWriter();

	public GameHost(string dataPath = null)
	{
		DataPath = dataPath ?? Path.Combine(Path.GetTempPath(), "pbn-test-" + Guid.NewGuid().ToString("N"));
		Engine.Reset();
		Engine.Out = Output;
		Engine.DataPath = DataPath;
		Scenes.Register();
		Engine.StartScene(0);
	}

	/// <summary>Runs frames until the named scene is loaded and has started, or fails after the given seconds.</summary>
	public T WaitFor<T>(float seconds = 10) where T : MonoBehaviour
	{
		for (float t = 0; t < seconds; t += Time.deltaTime)
		{
			T found = Scene<T>();
			if (found != null && found.enabled && Engine.LoadedLevel >= 0) { Engine.Run(0.2f); return found; }
			Engine.Step();
		}
		throw new Exception("scene " + typeof(T).Name + " not reached; output:\n" + Output);
	}

	/// <summary>Runs frames until home is reached and the pattern inventory has finished loading.</summary>
	public HomeScene WaitForHome()
	{
		HomeScene home = WaitFor<HomeScene>();
		for (int frame = 0; frame < 1000 && !Game.Instance.m_PatternInventory.m_FinishedLoading; frame++) Engine.Step();
		Assert.True(Game.Instance.m_PatternInventory.m_FinishedLoading);
		return home;
	}

	/// <summary>Makes the download server offer one set on sale, SP3M, made from a free set's files.</summary>
	public void Serve()
	{
		string from = Path.Combine(Engine.RootPath, "StreamingAssets", "Patterns", "SPMM");
		string dir = Path.Combine(DataPath, "server", "SP3M");
		Directory.CreateDirectory(dir);
		foreach (string file in Directory.GetFiles(from))
			File.Copy(file, Path.Combine(dir, Path.GetFileName(file).Replace("SPMM", "SP3M")), true);
		File.WriteAllText(Path.Combine(dir, "SP3M.inf"), "Title\nTest Set\nReleaseDate\n2026-01-02\nAvgNumPieces\n150\nContainsLeaderboardPattern\nTrue\nDescription_EN\nSix shapes.\n");
	}

	/// <summary>Opens the store from home, as its button does, and lets it list the sets.</summary>
	public StoreScene OpenStore()
	{
		WaitForHome().OnGetMorePatternsButton();
		StoreScene scene = WaitFor<StoreScene>();
		Engine.Run(1);
		return scene;
	}

	/// <summary>Buys the served set from the store with the billing stand-in's test answer "paid", as a buyer
	/// would (this is what opens modes 1-5), and returns home.</summary>
	public void BuyASet()
	{
		Serve();
		StoreScene scene = OpenStore();
		GoogleIAB.TestAnswerPaid(true);
		try
		{
			scene.SetListSelected(0);
			Engine.Run(1);
		}
		finally
		{
			GoogleIAB.TestAnswerPaid(false);
		}
		scene.GetComponent<NavigationPanel>().OnHomeClick();
		WaitForHome();
	}

	public T Scene<T>() where T : MonoBehaviour
	{
		return Engine.Objects.Where(g => g && g.activeInHierarchy).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c);
	}

	public string SceneName { get { return Engine.SceneNames[Engine.LoadedLevel]; } }

	/// <summary>Ends the run as quitting does (OnDestroy writes the settings).</summary>
	public void Quit()
	{
		Application.Quit();
		Engine.Step();
	}

	public void Dispose()
	{
		Engine.Reset();
		Engine.Out = Console.Out;
	}
}
