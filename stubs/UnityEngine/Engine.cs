// Stand-in for the Unity engine's player loop. Not part of Unity's API: the start program and the tests
// use it to start a scene, step frames and set input. It sends the MonoBehaviour messages (Awake, OnEnable,
// Start, Update, LateUpdate, OnGUI, OnDisable, OnDestroy, OnApplicationPause, OnApplicationQuit), runs
// coroutines and loads levels at the end of a frame, keeping the objects marked DontDestroyOnLoad.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static List<GameObject> Objects = new List<GameObject>();
		/// <summary>The scene names by build index, and what makes each scene's objects.</summary>
		public static string[] SceneNames = new string[0];
		public static Action<int> BuildScene = i => { };
		/// <summary>Where everything the engine prints goes.</summary>
		public static TextWriter Out = Console.Out;
		/// <summary>The project folder that holds Resources/ and StreamingAssets/.</summary>
		public static string RootPath = FindRoot();
		public static string DataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".paint-by-numbers");
		public static bool QuitRequested;
		/// <summary>The exceptions the game's scripts have thrown so far.</summary>
		public static List<Exception> Errors = new List<Exception>();
		public static int LoadedLevel = -1;

		static List<Coroutine> s_Coroutines = new List<Coroutine>();
		static List<Object> s_ToDestroy = new List<Object>();
		static int s_PendingLevel = -1;
		static Dictionary<(Type, string), MethodInfo> s_Messages = new Dictionary<(Type, string), MethodInfo>();

		static string FindRoot()
		{
			for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
			{
				if (File.Exists(Path.Combine(d.FullName, "stubs", "Stubs.csproj"))) return d.FullName;
			}
			return AppContext.BaseDirectory;
		}

		public static void Print(string line) { Out.WriteLine(line); Out.Flush(); }

		/// <summary>Ends everything as quitting does, then starts afresh with no objects.</summary>
		public static void Reset()
		{
			Shutdown();
			Objects.Clear();
			s_Coroutines.Clear();
			s_ToDestroy.Clear();
			s_PendingLevel = -1;
			LoadedLevel = -1;
			QuitRequested = false;
			Errors.Clear();
			Time.time = 0;
			Time.frameCount = 0;
			Input.Clear();
			PlayerPrefs.s_Values = null;
		}

		/// <summary>Sends OnApplicationQuit, then destroys every object (OnDisable, OnDestroy).</summary>
		public static void Shutdown()
		{
			foreach (MonoBehaviour b in Behaviours()) Send(b, "OnApplicationQuit");
			// the scene's objects go first, then those kept by DontDestroyOnLoad
			foreach (GameObject go in Objects.OrderBy(g => g.m_Keep).ToList()) DestroyNow(go);
			Objects.Clear();
		}

		/// <summary>Sends OnApplicationPause, as the phone does when it sends the game to the background (true)
		/// and brings it back (false).</summary>
		public static void Pause(bool paused)
		{
			foreach (MonoBehaviour b in Behaviours()) Send(b, "OnApplicationPause", paused);
		}

		public static void LoadLevel(int index) { s_PendingLevel = index; }
		/// <summary>
		/// A name missing from SceneNames gives index -1, which leaves nothing pending, so the call
		/// silently loads nothing, while Unity logs an error for a level not in the build.
		/// </summary>
		public static void LoadLevel(string name) { LoadLevel(Array.IndexOf(SceneNames, name)); }

		/// <summary>Loads a level at once: the first scene of a start.</summary>
		public static void StartScene(int index)
		{
			s_PendingLevel = index;
			DoPendingLoad();
		}

		static void DoPendingLoad()
		{
			if (s_PendingLevel < 0) return;
			int index = s_PendingLevel;
			s_PendingLevel = -1;
			foreach (GameObject go in Objects.ToList())
			{
				if (go && go.transform.parent == null && !go.m_Keep) DestroyNow(go);
			}
			LoadedLevel = index;
			Print("scene: " + SceneNames[index]);
			BuildScene(index);
		}

		static IEnumerable<MonoBehaviour> Behaviours()
		{
			return Objects.ToList().Where(g => g && g.activeInHierarchy)
				.SelectMany(g => g.m_Components.ToList()).OfType<MonoBehaviour>();
		}

		/// <summary>Runs one frame.</summary>
		public static void Step()
		{
			Time.frameCount++;
			// Game time here always moves by the fixed Time.deltaTime and ignores Time.timeScale,
			// so a timeScale of 0 does not stop Time.time or WaitForSeconds, unlike Unity, where
			// both follow the scaled time.
			Time.time += Time.deltaTime;
			Input.BeginFrame();
			foreach (MonoBehaviour b in Behaviours())
			{
				if (b && b.enabled && b.m_Awake && !b.m_Started && b.gameObject.activeInHierarchy)
				{
					b.m_Started = true;
					object result = Send(b, "Start");
					if (result is IEnumerator routine) StartCoroutine(b, routine);
				}
			}
			foreach (MonoBehaviour b in Behaviours()) if (b && b.enabled && b.m_Started && b.gameObject.activeInHierarchy) Send(b, "Update");
			RunCoroutines(false);
			foreach (MonoBehaviour b in Behaviours()) if (b && b.enabled && b.m_Started && b.gameObject.activeInHierarchy) Send(b, "LateUpdate");
			foreach (MonoBehaviour b in Behaviours()) if (b && b.enabled && b.m_Started && b.gameObject.activeInHierarchy) Send(b, "OnGUI");
			RunCoroutines(true);
			foreach (Object o in s_ToDestroy.ToList()) DestroyNow(o);
			s_ToDestroy.Clear();
			DoPendingLoad();
			if (QuitRequested)
			{
				Shutdown();
			}
		}

		/// <summary>Runs frames for the given seconds of game time, or until the game quits.</summary>
		public static void Run(float seconds)
		{
			int frames = Math.Max(1, (int)Math.Round(seconds / Time.deltaTime));
			for (int i = 0; i < frames && !QuitRequested; i++) Step();
		}

		internal static MethodInfo FindMessage(Type type, string name, int arguments = 0)
		{
			if (s_Messages.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == arguments);
			}
			s_Messages[(type, name)] = found;
			return found;
		}

		internal static object Send(Object target, string message, params object[] arguments)
		{
			MethodInfo m = FindMessage(target.GetType(), message, arguments.Length);
			if (m == null) return null;
			try
			{
				return m.Invoke(target, arguments);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException);
				return null;
			}
		}

		/// <summary>As in Unity, a script's exception is logged and the frame goes on.</summary>
		static void Report(Exception e)
		{
			Errors.Add(e);
			Print("exception: " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim());
		}

		internal static void Awaken(Behaviour b)
		{
			if (b.m_Awake) return;
			b.m_Awake = true;
			Send(b, "Awake");
		}

		internal static void Destroy(Object o)
		{
			if (o) s_ToDestroy.Add(o);
		}

		internal static void DestroyNow(Object o)
		{
			if (!o) return;
			if (o is GameObject go)
			{
				foreach (Transform t in go.transform.SelfAndDescendants().Reverse().ToList())
				{
					foreach (Component c in t.gameObject.m_Components.ToList()) DestroyComponent(c);
					t.gameObject.m_Destroyed = true;
					Objects.Remove(t.gameObject);
				}
				go.transform.SetParent(null, false);
			}
			else if (o is Component c)
			{
				DestroyComponent(c);
				c.gameObject.m_Components.Remove(c);
			}
			else o.m_Destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (!c) return;
			if (c is Behaviour b && b.m_Awake)
			{
				if (b.enabled && b.gameObject.activeInHierarchy) Send(b, "OnDisable");
				Send(b, "OnDestroy");
			}
			c.m_Destroyed = true;
			s_Coroutines.RemoveAll(r => r.m_Owner == c);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { m_Routine = routine, m_Owner = owner };
			s_Coroutines.Add(co);
			Advance(co);
			return co;
		}

		static void Advance(Coroutine co)
		{
			if (co.m_Done) return;
			bool more;
			try
			{
				more = co.m_Routine.MoveNext();
			}
			catch (Exception e)
			{
				Report(e);
				more = false;
			}
			if (!more)
			{
				co.m_Done = true;
				s_Coroutines.Remove(co);
				return;
			}
			object y = co.m_Routine.Current;
			if (y is IEnumerator nested) y = StartCoroutine(co.m_Owner, nested);
			co.m_Waiting = y;
			co.m_WakeTime = y is WaitForSeconds w ? Time.time + w.m_Seconds : 0;
			co.m_ResumeFrame = Time.frameCount + 1;
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in s_Coroutines.ToList())
			{
				if (co.m_Done || !co.m_Owner) continue;
				object w = co.m_Waiting;
				bool ready;
				if (w is WaitForEndOfFrame) ready = endOfFrame;
				else if (endOfFrame) ready = false;
				else if (w is WaitForSeconds) ready = Time.time >= co.m_WakeTime - 1e-4f;
				else if (w is Coroutine inner) ready = inner.m_Done;
				else if (w is WWW www) ready = www.isDone;
				else ready = Time.frameCount >= co.m_ResumeFrame;
				if (ready) Advance(co);
			}
		}

		internal static Object Clone(Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(source, null, map);
			foreach (Object o in map.Values)
			{
				if (!(o is Component c)) continue;
				for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (f.GetValue(c) is Object value && map.TryGetValue(value, out Object mapped)) f.SetValue(c, mapped);
					}
				}
			}
			copy.SetActive(source.m_ActiveSelf);
			return original is GameObject ? copy : map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name);
			go.m_ActiveSelf = parent != null && source.m_ActiveSelf;
			go.tag = source.tag;
			go.m_Components.Clear();
			map[source] = go;
			foreach (Component c in source.m_Components)
			{
				// This is a shallow copy of every field, private and unserialized ones included,
				// so lists and arrays stay shared with the original. Unity copies only serialized
				// fields and gives the copy its own collections. Below, only fields that hold an
				// Object directly are pointed at the copy, and references inside lists are left
				// alone, whereas Unity remaps those too.
				Component cc = (Component)c.MemberwiseCopy();
				cc.gameObject = go;
				if (cc is Transform t)
				{
					t.m_Children = new List<Transform>();
					t.m_Parent = null;
					go.transform = t;
				}
				if (cc is Behaviour b) b.m_Awake = false;
				if (cc is MonoBehaviour mb) mb.m_Started = false;
				go.m_Components.Add(cc);
				map[c] = cc;
			}
			go.transform.SetParent(parent, false);
			foreach (Transform child in source.transform.m_Children) CloneTree(child.gameObject, go.transform, map);
			return go;
		}
	}
}
