// Stand-in for the Unity engine (UnityEngine): objects, game objects, components, transforms and the
// MonoBehaviour messages. Not the engine: a plain host that keeps the behaviour the game's scripts rely on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool m_Destroyed;
		public string name { get; set; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_Destroyed; }
		public static bool operator ==(Object a, Object b) { return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object o) { return o is Object u ? this == u : o == null && IsNull(this); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static void Destroy(Object o) { Engine.Destroy(o); }
		public static void DestroyImmediate(Object o) { Engine.DestroyNow(o); }
		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = o as GameObject ?? (o as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.m_Keep = true;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Engine.Objects.ToList())
			{
				if (!go || !go.activeInHierarchy) continue;
				if (type == typeof(GameObject)) found.Add(go);
				else found.AddRange(go.m_Components.Where(c => c && type.IsInstanceOfType(c)));
			}
			Array array = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) array.SetValue(found[i], i);
			return (Object[])array;
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectsOfType(typeof(T)).FirstOrDefault(); }

		public static Object Instantiate(Object original) { return Engine.Clone(original); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original); }

		public override string ToString() { return name; }
		internal object MemberwiseCopy() { return MemberwiseClone(); }
	}

	public sealed class GameObject : Object
	{
		internal List<Component> m_Components = new List<Component>();
		internal bool m_ActiveSelf = true;
		internal bool m_Keep;
		public Transform transform { get; internal set; }
		/// <summary>
		/// Any string may be set as a tag in this stub, whereas Unity throws when the tag is not
		/// defined in the project's tag list.
		/// </summary>
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.Objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy { get { return m_ActiveSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (value == m_ActiveSelf) return;
			List<GameObject> affected = transform.SelfAndDescendants().Select(t => t.gameObject).ToList();
			Dictionary<GameObject, bool> before = affected.ToDictionary(g => g, g => g.activeInHierarchy);
			m_ActiveSelf = value;
			foreach (GameObject go in affected)
			{
				if (before[go] == go.activeInHierarchy) continue;
				foreach (Component c in go.m_Components.ToList())
				{
					if (!(c is Behaviour b)) continue;
					if (go.activeInHierarchy) { Engine.Awaken(b); if (b.enabled) Engine.Send(b, "OnEnable"); }
					else if (b.enabled && b.m_Awake) Engine.Send(b, "OnDisable");
				}
			}
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			c.name = name;
			m_Components.Add(c);
			if (c is Transform t)
			{
				if (transform != null)
				{
					// a RectTransform takes the place of the plain Transform, as in Unity
					m_Components.Remove(transform);
					t.localPosition = transform.localPosition;
					t.SetParent(transform.parent, false);
					foreach (Transform child in transform.m_Children.ToList()) child.SetParent(t, false);
					transform.SetParent(null, false);
				}
				transform = t;
			}
			if (c is Behaviour b && activeInHierarchy) { Engine.Awaken(b); Engine.Send(b, "OnEnable"); }
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) { return m_Components.FirstOrDefault(c => c && type.IsInstanceOfType(c)); }
		public T[] GetComponents<T>() { return m_Components.Where(c => c && c is T).Cast<T>().ToArray(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return transform.SelfAndDescendants().Where(t => includeInactive || t.gameObject.activeInHierarchy)
				.SelectMany(t => t.gameObject.GetComponents<T>()).ToArray();
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		/// <summary>Calls the named method (any visibility, no arguments) on every script of this object.</summary>
		public void SendMessage(string methodName)
		{
			foreach (Component c in m_Components.ToList()) if (c is MonoBehaviour) Engine.Send(c, methodName);
		}

		public static GameObject Find(string name)
		{
			// Only the exact name of an active object matches in this stub; Unity's
			// GameObject.Find also accepts a path such as Parent/Child.
			return Engine.Objects.FirstOrDefault(g => g && g.name == name && g.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				T c = t.gameObject.GetComponent<T>();
				// This stub also searches inactive ancestors, whereas Unity's GetComponentInParent
				// without arguments skips inactive game objects.
				if (c != null && (!(c is Object o) || o)) return c;
			}
			return default(T);
		}
	}

	public class Behaviour : Component
	{
		internal bool m_Awake;
		bool m_Enabled = true;
		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				if (gameObject.activeInHierarchy) Engine.Send(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_Started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = Engine.FindMessage(GetType(), methodName);
			return Engine.StartCoroutine(this, (IEnumerator)m.Invoke(this, null));
		}
	}

	public class ScriptableObject : Object
	{
		public static ScriptableObject CreateInstance(string className)
		{
			// A name that matches no type makes First throw InvalidOperationException in this
			// stub, whereas Unity logs an error and returns null.
			Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).First(t => t != null);
			return CreateInstance(type);
		}
		public static ScriptableObject CreateInstance(Type type) { return (ScriptableObject)Activator.CreateInstance(type, true); }
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform m_Parent;
		internal List<Transform> m_Children = new List<Transform>();
		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get { return m_Parent; } set { SetParent(value); } }
		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 world = position;
			m_Parent?.m_Children.Remove(this);
			m_Parent = p;
			p?.m_Children.Add(this);
			// Only the world position is kept when worldPositionStays is true; Unity also keeps
			// the world rotation and scale.
			if (worldPositionStays) position = world;
		}
		public Transform root { get { return m_Parent == null ? this : m_Parent.root; } }
		public int childCount { get { return m_Children.Count; } }
		public Transform GetChild(int i) { return m_Children[i]; }
		public void SetAsLastSibling() { if (m_Parent != null) { m_Parent.m_Children.Remove(this); m_Parent.m_Children.Add(this); } }
		public IEnumerator GetEnumerator() { return m_Children.ToList().GetEnumerator(); }
		internal IEnumerable<Transform> SelfAndDescendants()
		{
			yield return this;
			foreach (Transform c in m_Children.ToList())
				foreach (Transform d in c.SelfAndDescendants()) yield return d;
		}

		public Matrix4x4 localToWorldMatrix
		{
			get
			{
				Matrix4x4 local = Matrix4x4.TRS(localPosition, localRotation, localScale);
				return m_Parent == null ? local : m_Parent.localToWorldMatrix * local;
			}
		}
		public Vector3 position
		{
			get { return m_Parent == null ? localPosition : m_Parent.TransformPoint(localPosition); }
			set { localPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return m_Parent == null ? localRotation : m_Parent.rotation * localRotation; }
			set { localRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}
		public Vector3 TransformPoint(Vector3 p) { return localToWorldMatrix.MultiplyPoint3x4(p); }
		public Vector3 InverseTransformPoint(Vector3 p) { return localToWorldMatrix.inverse.MultiplyPoint3x4(p); }
		/// <summary>Turns +z towards the target; the game's camera looks straight down +z, so this is its only use.</summary>
		public void LookAt(Vector3 target)
		{
			Vector3 d = (target - position).normalized;
			if (d == Vector3.zero) return;
			Vector3 axis = Vector3.Cross(Vector3.forward, d);
			float angle = Mathf.Atan2(axis.magnitude, Vector3.Dot(Vector3.forward, d)) * Mathf.Rad2Deg;
			rotation = axis.magnitude < 1e-6f ? (angle > 90 ? Quaternion.AngleAxis(180, Vector3.up) : Quaternion.identity) : Quaternion.AngleAxis(angle, axis);
		}
	}

	public class Coroutine
	{
		internal IEnumerator m_Routine;
		internal MonoBehaviour m_Owner;
		internal object m_Waiting;
		internal float m_WakeTime;
		internal int m_ResumeFrame;
		internal bool m_Done;
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	/// <summary>
	/// The required type is ignored in this stub, so AddComponent never adds it, whereas Unity adds
	/// the required component along with the script.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}
