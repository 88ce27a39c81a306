/*
 * Lets the user drag a UI panel around a canvas by a handle. The dragged object is this
 * component's parent, not the object itself. OnPointerDown brings the panel to the front and
 * records where the pointer sits inside it. Each OnDrag then places the panel so that this spot
 * stays under the pointer, which is kept within the canvas. m_Dragging is true from pointer down
 * until pointer up or drag end.
 */
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;

public class DragPanel : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler, IEndDragHandler {
	private Vector2 pointerOffset;
	private RectTransform canvasRectTransform;
	private RectTransform panelRectTransform;
	
	public bool m_Dragging;

	/// <summary>
	/// Both transforms stay null when no Canvas is found, and OnDrag then does nothing.
	/// </summary>
	private void Awake () {
		Canvas canvas = GetComponentInParent<Canvas>();
		if(canvas != null) {
			canvasRectTransform = canvas.transform as RectTransform;
			panelRectTransform = transform.parent as RectTransform;
		}

		m_Dragging = false;
	}
	
	public void OnPointerDown(PointerEventData data) {
		panelRectTransform.SetAsLastSibling();
		// The offset is in the panel's local space. Subtracting it in OnDrag keeps the grabbed
		// point under the pointer instead of snapping the panel's pivot to it.
		RectTransformUtility.ScreenPointToLocalPointInRectangle(panelRectTransform, data.position, data.pressEventCamera, out pointerOffset);
		
		m_Dragging = true;
	}

	public void OnPointerUp(PointerEventData data) {
		m_Dragging = false;
	}

	public void OnEndDrag (PointerEventData data)
	{
		m_Dragging = false;
	}

	public void OnDrag (PointerEventData data)
	{
		if (panelRectTransform == null) {
			return;
		}

		Vector2 clampedPosition = ClampToWindow(data);

		Vector2 localPointerPosition;
		if (RectTransformUtility.ScreenPointToLocalPointInRectangle(canvasRectTransform, clampedPosition, data.pressEventCamera, out localPointerPosition)) {
			panelRectTransform.localPosition = localPointerPosition - pointerOffset;
		}
		
		m_Dragging = true;
	}

	/// <summary>
	/// World corners 0 and 2 are the bottom-left and top-right corners. For example, with corners x
	/// 0..800, a pointer at x 850 clamps to 800.
	/// </summary>
	Vector2 ClampToWindow(PointerEventData data)
	{
		Vector2 rawPointerPosition = data.position;

		Vector3 [] canvasCorners = new Vector3 [4];
		canvasRectTransform.GetWorldCorners(canvasCorners);
		
		float clampedX = Mathf.Clamp(rawPointerPosition.x, canvasCorners[0].x, canvasCorners[2].x);
		float clampedY = Mathf.Clamp(rawPointerPosition.y, canvasCorners[0].y, canvasCorners[2].y);
		
		return new Vector2(clampedX, clampedY);
	}
}
