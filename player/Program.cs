// The start program: plays the host's part for the game in src/. It sets the data folder, loads scene 0 and
// runs frames, reading one command a line from standard input (see README.md).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		int data = Array.IndexOf(args, "--data");
		if (data >= 0 && data + 1 < args.Length) Engine.DataPath = Path.GetFullPath(args[data + 1]);
		int server = Array.IndexOf(args, "--server");
		if (server >= 0 && server + 1 < args.Length) DownloadServer.FolderPath = Path.GetFullPath(args[server + 1]);
		// Register has to come first: it sets the scene names and the builder that StartScene uses
		// to make scene 0.
		Scenes.Register();
		Engine.StartScene(0);
		Engine.Step();
		string line;
		// The loop ends at the end of input, or as soon as the game asks to quit.
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			// Words split on spaces and tabs; blank lines and lines starting with # are skipped.
			string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#")) continue;
			try
			{
				Run(words);
			}
			catch (Exception e)
			{
				// Reflection wraps a handler's exception in TargetInvocationException, so the
				// inner message is printed. Missing words or bad numbers land here too, and
				// reading goes on.
				Engine.Print("error: " + (e is TargetInvocationException ? e.InnerException : e).Message);
			}
		}
		// At the end of input the game is asked to quit, and the final step lets it act on that.
		if (!Engine.QuitRequested) Application.Quit();
		Engine.Step();
		return 0;
	}

	/// <summary>
	/// Invariant culture, so "0.5" parses the same in any locale.
	/// </summary>
	static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

	static void Run(string[] words)
	{
		switch (words[0])
		{
			case "click":
				Click(words[1], words.Length > 2 ? words[2] : null);
				Engine.Step();
				break;
			case "tap":
				// The tap count is parsed as a float and truncated, so "2.7" gives 2.
				Host.Tap(Number(words[1]), Number(words[2]), words.Length > 3 ? (int)Number(words[3]) : 1);
				break;
			case "drag":
				Host.Drag(Number(words[1]), Number(words[2]), Number(words[3]), Number(words[4]));
				break;
			case "scroll":
				Host.Scroll(Number(words[1]));
				break;
			case "wait":
				Engine.Run(Number(words[1]));
				break;
			case "pause":
				Engine.Pause(true);
				Engine.Step();
				Engine.Pause(false);
				Engine.Step();
				break;
			case "quit":
				Application.Quit();
				Engine.Step();
				break;
			default:
				Engine.Print("error: unknown command " + words[0]);
				break;
		}
	}

	/// <summary>Calls a public handler on the current scene's components, as its button would. A shown
	/// lock image "Locked&lt;arg&gt;Image" lies over the buttons that pass arg and takes their tap.</summary>
	public static void Click(string handler, string arg)
	{
		// With arg "1", a shown object named "Locked1Image" refuses the call.
		if (arg != null && Engine.Objects.Any(g => g && g.activeInHierarchy && g.name == "Locked" + arg + "Image"))
		{
			Engine.Print("locked: " + handler + " " + arg);
			return;
		}
		// "PaintScene.OnFoo" gives component "PaintScene" and method "OnFoo". With no dot,
		// LastIndexOf gives -1, so the method is the whole word and any component type matches.
		string component = handler.Contains('.') ? handler.Substring(0, handler.LastIndexOf('.')) : null;
		string method = handler.Substring(handler.LastIndexOf('.') + 1);
		// Objects under a root named "Game" sort last, and OrderBy keeps the order otherwise. A
		// method is matched by name and by parameter count, 1 with an arg and 0 without.
		var targets = Engine.Objects.Where(g => g && g.activeInHierarchy)
			.OrderBy(g => g.transform.root.gameObject.name == "Game" ? 1 : 0)
			.SelectMany(g => g.GetComponents<MonoBehaviour>())
			.Where(c => component == null || c.GetType().Name == component)
			.Select(c => (c, m: c.GetType().GetMethods().FirstOrDefault(m => m.Name == method && m.GetParameters().Length == (arg == null ? 0 : 1))))
			.Where(t => t.m != null).ToList();
		if (targets.Count == 0)
		{
			Engine.Print("error: no handler " + handler);
			return;
		}
		// Only the first match is called.
		var (target, info) = targets[0];
		object[] values = null;
		if (arg != null)
		{
			Type type = info.GetParameters()[0].ParameterType;
			// Strings pass as they are, enums are parsed by name, and other types are converted
			// with invariant culture.
			values = new[] { type == typeof(string) ? arg : type.IsEnum ? Enum.Parse(type, arg) : Convert.ChangeType(arg, type, CultureInfo.InvariantCulture) };
		}
		info.Invoke(target, values);
	}
}
