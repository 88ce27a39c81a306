// Stand-in for the Unity engine's platform services (UnityEngine): Application, Time, Screen, Input, Cursor,
// SystemInfo, PlayerPrefs (a file under persistentDataPath), Resources (files under Resources/), WWW (local
// paths and file:// URLs only), Handheld (the full-screen movie is only announced) and Debug.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXPlayer = 1, WindowsPlayer = 2, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
	public enum SystemLanguage { English = 10, French = 14, German = 15, Korean = 23, Spanish = 34, Unknown = 42 }
	public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public static class Application
	{
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static string persistentDataPath { get { Directory.CreateDirectory(Engine.DataPath); return Engine.DataPath; } }
		public static string streamingAssetsPath { get { return Path.Combine(Engine.RootPath, "StreamingAssets"); } }
		public static void LoadLevel(int index) { Engine.LoadLevel(index); }
		public static void LoadLevel(string name) { Engine.LoadLevel(name); }
		public static void OpenURL(string url) { Engine.Print("open: " + url); }
		public static void Quit() { Engine.Print("quit"); Engine.QuitRequested = true; }
	}

	public static class Time
	{
		public static float deltaTime = 1f / 30f;
		public static float time;
		public static float timeScale = 1;
		public static int frameCount;
	}

	public static class Screen
	{
		public static int width = 1024;
		public static int height = 768;
	}

	public static class Cursor
	{
		public static bool visible = true;
	}

	public static class SystemInfo
	{
		/// <summary>A stable identifier of this machine and user, as a phone's is of the phone.</summary>
		public static string deviceUniqueIdentifier
		{
			get
			{
				byte[] hash = System.Security.Cryptography.SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
				return Convert.ToHexString(hash).ToLowerInvariant();
			}
		}
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>Input as the host sets it for each frame (mouse buttons, position, scroll wheel, touches).</summary>
	public static class Input
	{
		static bool[] s_Buttons = new bool[3], s_Previous = new bool[3], s_Now = new bool[3];
		public static Vector3 mousePosition;
		public static float scrollWheel;
		public static Touch[] touches = new Touch[0];
		public static int touchCount { get { return touches.Length; } }

		/// <summary>The host's call: the state of a mouse button from the next frame on.</summary>
		public static void SetMouseButton(int button, bool pressed) { s_Buttons[button] = pressed; }

		internal static void Clear()
		{
			s_Buttons = new bool[3]; s_Previous = new bool[3]; s_Now = new bool[3];
			scrollWheel = 0; touches = new Touch[0];
		}

		internal static void BeginFrame()
		{
			s_Previous = s_Now;
			s_Now = (bool[])s_Buttons.Clone();
		}

		public static bool GetMouseButton(int button) { return s_Now[button]; }
		public static bool GetMouseButtonDown(int button) { return s_Now[button] && !s_Previous[button]; }
		public static bool GetMouseButtonUp(int button) { return !s_Now[button] && s_Previous[button]; }
		public static float GetAxisRaw(string axis) { return axis == "Mouse ScrollWheel" ? scrollWheel : 0; }
		public static void ResetInputAxes() { scrollWheel = 0; }
	}

	/// <summary>Saved in a file of "key=type:value" lines under persistentDataPath, written at each change.</summary>
	public static class PlayerPrefs
	{
		internal static Dictionary<string, string> s_Values;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (s_Values == null)
				{
					s_Values = new Dictionary<string, string>();
					if (File.Exists(FilePath))
					{
						foreach (string line in File.ReadAllLines(FilePath))
						{
							int eq = line.IndexOf('=');
							if (eq > 0) s_Values[line.Substring(0, eq)] = line.Substring(eq + 1);
						}
					}
				}
				return s_Values;
			}
		}

		static void Set(string key, string value)
		{
			Values[key] = value;
			File.WriteAllLines(FilePath, Values.Select(p => p.Key + "=" + p.Value));
		}

		public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out string v) ? int.Parse(v) : defaultValue; }
		public static void SetInt(string key, int value) { Set(key, value.ToString()); }
		public static void Save() { }
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	/// <summary>
	/// Reads Resources/&lt;path&gt;.&lt;ext&gt;. Art the project has no file for comes back as a blank placeholder texture
	/// or sprite, audio as an empty clip.
	/// </summary>
	public static class Resources
	{
		static string Find(string path)
		{
			string full = Path.Combine(Engine.RootPath, "Resources", path);
			string dir = Path.GetDirectoryName(full);
			if (!Directory.Exists(dir)) return null;
			return Directory.GetFiles(dir, Path.GetFileName(full) + ".*").FirstOrDefault();
		}

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		public static Object Load(string path, Type type)
		{
			string file = Find(path);
			string name = Path.GetFileName(path);
			if (type == typeof(TextAsset) || (type == typeof(Object) && file != null && file.EndsWith(".txt")))
			{
				if (file == null) return null;
				return new TextAsset { name = name, text = File.ReadAllText(file) };
			}
			if (type == typeof(AudioClip)) return new AudioClip { name = name };
			Texture2D texture = new Texture2D(4, 4) { name = name };
			if (file != null) texture.LoadImage(File.ReadAllBytes(file));
			if (type == typeof(Sprite)) return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
			return texture;
		}
	}

	/// <summary>Reads a local path or a file:// URL at once; any other address answers with an error.</summary>
	public class WWW
	{
		public byte[] bytes { get; private set; }
		public string error { get; private set; }
		public bool isDone { get { return true; } }

		public WWW(string url)
		{
			string path = url.StartsWith("file://") ? url.Substring(7) : url;
			if (url.Contains("://") && !url.StartsWith("file://")) error = "no network: " + url;
			else if (!File.Exists(path)) error = "file not found: " + path;
			else bytes = File.ReadAllBytes(path);
		}

		public void LoadImageIntoTexture(Texture2D t) { if (bytes != null) t.LoadImage(bytes); }
	}

	public static class Handheld
	{
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode mode)
		{
			Engine.Print("movie: " + path);
			return true;
		}
	}

	public static class Debug
	{
		public static bool Verbose;
		public static void Log(object message) { if (Verbose) Engine.Print("log: " + message); }
		public static void LogWarning(object message) { if (Verbose) Engine.Print("warning: " + message); }
		public static void LogError(object message) { Engine.Print("error: " + message); }
	}
}
