using System;
using System.IO;
using System.Linq;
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
