// Stand-in for the Unity engine's UI (UnityEngine, UnityEngine.UI, UnityEngine.EventSystems,
// UnityEngine.Events): rect transforms in screen pixels, and widgets that hold their values. Nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
		public Vector2 pivot = new Vector2(0.5f, 0.5f);
		public Rect rect { get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); } }

		/// <summary>Bottom left, top left, top right, bottom right.</summary>
		public void GetWorldCorners(Vector3[] corners)
		{
			Rect r = rect;
			corners[0] = TransformPoint(new Vector3(r.xMin, r.yMin, 0));
			corners[1] = TransformPoint(new Vector3(r.xMin, r.yMax, 0));
			corners[2] = TransformPoint(new Vector3(r.xMax, r.yMax, 0));
			corners[3] = TransformPoint(new Vector3(r.xMax, r.yMin, 0));
		}
	}

	public static class RectTransformUtility
	{
		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			localPoint = rect.InverseTransformPoint(screenPoint);
			return true;
		}
	}

	public class Canvas : Behaviour { }
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T>(T arg);

	public class UnityEvent
	{
		List<UnityAction> m_Listeners = new List<UnityAction>();
		public void AddListener(UnityAction a) { m_Listeners.Add(a); }
		public void RemoveAllListeners() { m_Listeners.Clear(); }
		public void Invoke() { foreach (UnityAction a in m_Listeners.ToArray()) a(); }
	}

	public class UnityEvent<T>
	{
		List<UnityAction<T>> m_Listeners = new List<UnityAction<T>>();
		public void AddListener(UnityAction<T> a) { m_Listeners.Add(a); }
		public void Invoke(T arg) { foreach (UnityAction<T> a in m_Listeners.ToArray()) a(arg); }
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : Behaviour
	{
		static EventSystem s_Current = new EventSystem();
		public static EventSystem current { get { return s_Current; } }
		public bool IsPointerOverGameObject() { return false; }
	}

	public class PointerEventData
	{
		public Vector2 position;
		public Camera pressEventCamera;
	}

	public interface IPointerDownHandler { void OnPointerDown(PointerEventData data); }
	public interface IPointerUpHandler { void OnPointerUp(PointerEventData data); }
	public interface IDragHandler { void OnDrag(PointerEventData data); }
	public interface IEndDragHandler { void OnEndDrag(PointerEventData data); }
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Selectable : Behaviour
	{
		public bool interactable = true;
		public Image image { get { return GetComponent<Image>(); } }
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEngine.Events.UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class Toggle : Selectable
	{
		public bool isOn;
	}

	public class Slider : Selectable
	{
		public class SliderEvent : UnityEngine.Events.UnityEvent<float> { }
		public SliderEvent onValueChanged = new SliderEvent();
		public float minValue = 0, maxValue = 1;
		float m_Value;
		/// <summary>Setting a new value tells the listeners, as a drag does.</summary>
		public float value
		{
			get { return m_Value; }
			set
			{
				float v = Mathf.Clamp(value, minValue, maxValue);
				if (v == m_Value) return;
				m_Value = v;
				onValueChanged.Invoke(v);
			}
		}
	}

	public class Scrollbar : Selectable
	{
		public float value;
	}
}
