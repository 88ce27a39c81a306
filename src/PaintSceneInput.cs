/*
 * Turns mouse and touch input into camera moves and paint actions. Each frame, Update goes on only
 * if HandleInput finds the pattern ready and input allowed. It then applies wheel zoom, a
 * two-finger pinch, a right-button camera reset, click counting and drag detection in that order,
 * and a pinch or a resolved click ends the frame early. Clicks are counted inside a short window
 * and then resolved by HandleMultiClick against the piece under the press point. A detected drag
 * starts the DragPattern coroutine, which pans while a button is held and then glides to a stop.
 * After a pinch or a drag, m_WaitForInputToClear swallows the release of any button still held.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;
// intended to be used within PaintScene

public class PaintSceneInput : MonoBehaviour
{
	/// <summary>
	/// Squared pixel distance; a press that moves more than about 14.1 pixels becomes a drag.
	/// </summary>
	private const int DRAG_TOLERACE_SQ = 200;
	private const float PINCH_TOLERANCE = 5.0f;
	private const float PINCH_SPEED = 2.0f;
	private const float MULTI_CLICK_TIME = 0.3f;
	private const float DRAG_DELAY_TIME = 1.0f;
	/// <summary>
	/// World units per second squared at scale factor 1; DragPattern divides it by the scale
	/// factor.
	/// </summary>
	private const float DRAG_DECELERATION = -50000.0f;
	private const float NUM_DRAG_VELOCITIES = 5f;

	private JalvirioCamera m_Camera;

	/// <summary>
	/// Members are cast by value to ePickClicks in HandleMultiClick, so their order (single 0,
	/// double 1, triple 2) matters.
	/// </summary>
	private ClickState m_ClickState;
	private enum ClickState{SINGLE_CLICK, DOUBLE_CLICK, TRIPLE_CLICK, NO_CLICK};

	private PinchState m_PinchState;
	private enum PinchState{START_PINCH, NO_PINCH};

	private float m_ClickStartTime;

	private bool m_bButtonDown;
	private float m_ButtonDownStartTime;

	private bool m_Dragging;
	/// <summary>
	/// Screen position of the press; clicks are resolved at this point, not where the button was
	/// let go.
	/// </summary>
	public Vector2 m_ButtonDownPosition;

	private float m_PinchDistance;
	private float m_PinchOrthoSize;
	private Vector2 m_LastSwipePosition;

	private bool m_Gliding;

	public bool m_WaitForInputToClear;
	void Start ()
	{
		Game.Instance.m_PaintSceneInput = this;
		m_Camera = (JalvirioCamera) GameObject.Find("Main Camera").GetComponent(typeof(JalvirioCamera));
		Input.ResetInputAxes();

		m_ClickState = ClickState.NO_CLICK;
		m_ClickStartTime = 0.0f;
		m_PinchState = PinchState.NO_PINCH;
	}

	void OnEnable()
	{
	}

	void OnDisable()
	{
	}

	bool HandleInput()
	{
		if( m_WaitForInputToClear )
		{
			if( Input.GetMouseButtonUp( 0 ) )
				return false;
			if( Input.GetMouseButtonUp( 2 ) )
				return false;
			// A finger or button still down (the one left after a pinch) has its release ahead.
			if( !Input.GetMouseButton( 0 ) && !Input.GetMouseButton( 2 ) )
				m_WaitForInputToClear = false;
		}

		if( Game.Instance.m_Settings == null || Pattern.Instance == null )
			return false;

		if( Game.Instance.m_PatternRenderStatus != Game.ePatternRenderStatus.PatternLoadFinished )
			return false;

		if( Game.Instance.ShouldShowClock() && Clock.Instance.IsPaused() )
			return false;

		if( !Game.Instance.m_PaintScene.AllowPatternInputProcessing())
			return false;

		return true;
	}

	bool CheckForPinch()
	{
		if( Input.touchCount == 2 )
		{
			// A second finger cancels a drag; DragPattern's loop also stops once two touches are
			// down.
			m_Dragging = false;
			Touch t0 = Input.touches[0];
			Touch t1 = Input.touches[1];

			float distance = Vector2.Distance( t0.position, t1.position );
			// Lifting either finger ends the pinch, and the remaining finger's release is
			// swallowed so it is not taken as a click.
			if( t0.phase == TouchPhase.Ended || t1.phase == TouchPhase.Ended )
			{
				m_PinchState = PinchState.NO_PINCH;
				m_WaitForInputToClear = true;
				return true;
			}

			if( m_PinchState == PinchState.NO_PINCH )
			{
				m_PinchState = PinchState.START_PINCH;
				m_PinchDistance = distance;
				// The distance and size at the start are the base for the whole gesture, so the
				// zoom follows the total finger spread, not per-frame steps.
				m_PinchOrthoSize = m_Camera.GetOrthoSize();
			}
			else if( m_PinchState == PinchState.START_PINCH )
			{
				if( t0.phase == TouchPhase.Moved || t1.phase == TouchPhase.Moved )
				{
					if( Mathf.Abs( m_PinchDistance - distance ) > 0.0f )
						m_Camera.PinchZoom( (m_PinchOrthoSize * m_PinchDistance) / distance );
					return true;
				}
			}

			// Also true for stationary fingers, so Update skips clicks and drags in any frame with
			// two touches.
			return true;
		}

		return false;
	}

	void CheckForScrollWheel()
	{
		float scrollWheel = Input.GetAxisRaw( "Mouse ScrollWheel" );
		if( scrollWheel != 0.0f )
		{
			if( scrollWheel > 0.0f )
				m_Camera.Zoom( true );
			else if( scrollWheel < 0.0f )
				m_Camera.Zoom( false );
		}
	}

	void CheckForCameraReset()
	{
		// Button 1 is the right mouse button; a reset also stops a glide that would otherwise pan
		// away from the newly centered view.
		if( Input.GetMouseButtonDown( 1 ) )
		{
			m_Camera.Reset();
			m_Gliding = false;
		}
	}

	bool CheckForMouseClick()
	{
		if( !Input.GetMouseButton( 0 ) && !Input.GetMouseButton( 2 ) ) // 2 == middle button
			m_bButtonDown = false;

		// The release that ends a drag arrives here while m_Dragging is still set, since
		// CheckForDrag clears it later in the frame, so it is never counted as a click.
		if( m_Dragging )
			return false;

		if( Input.GetMouseButtonUp( 0 ) )
		{
			m_Gliding = false;
			m_bButtonDown = false;
			// mouse has just been released
			// check if above UI
			if( EventSystem.current.IsPointerOverGameObject() )
				return true;
			
			// check if above painting area
			if( !Game.Instance.m_PaintScene.m_PaintingRect.Contains( Input.mousePosition ) )
				return true;

			// With no pieces left, releases do nothing in these three modes; other modes still
			// count clicks.
			if( Pattern.Instance.m_PiecesRemaining == 0 )
			{
				if( Game.Instance.m_Settings.GetProgramGameMode() == (int)Game.GameMode.Normal ||
				    Game.Instance.m_Settings.GetProgramGameMode() == (int)Game.GameMode.Scored ||
				    Game.Instance.m_Settings.GetProgramGameMode() == (int)Game.GameMode.Hint )
				    return true;
			}

			if( m_ClickState == ClickState.NO_CLICK )
			{
				m_ClickState = ClickState.SINGLE_CLICK;
				// The window is timed from the first release only, so double and triple clicks
				// must all land within MULTI_CLICK_TIME of it.
				m_ClickStartTime = Time.time;
				return true;
			}
			else if( m_ClickState == ClickState.SINGLE_CLICK && Game.Instance.ShouldSupportMultiClick() && Game.Instance.m_Settings.GetProgramGameMode() == (int)Game.GameMode.CreativePaint )
			{
				// A second or third release counts only in creative paint mode with multi-click
				// on; otherwise it is dropped while the first click's window runs.
				m_ClickState = ClickState.DOUBLE_CLICK;
				return true;
			}
			else if( m_ClickState == ClickState.DOUBLE_CLICK && Game.Instance.ShouldSupportMultiClick() && Game.Instance.m_Settings.GetProgramGameMode() == (int)Game.GameMode.CreativePaint )
			{
				m_ClickState = ClickState.TRIPLE_CLICK;
				return true;
			}
		}
		else if( m_ClickState == ClickState.SINGLE_CLICK )
		{
			// The click fires only once the window has passed with no further release, so even a
			// single click waits 0.3 s.
			if( Time.time - m_ClickStartTime > MULTI_CLICK_TIME )
			{
				HandleMultiClick();
				return true;
			}
		}
		else if( m_ClickState == ClickState.DOUBLE_CLICK )
		{
			if( Time.time - m_ClickStartTime > MULTI_CLICK_TIME )
			{
				HandleMultiClick();
				return true;
			}
		}
		else if( m_ClickState == ClickState.TRIPLE_CLICK )
		{
			if( Time.time - m_ClickStartTime > MULTI_CLICK_TIME )
			{
				HandleMultiClick();
				return true;
			}
		}

		return false;
	}

	bool CheckForDrag()
	{
		if( Input.GetMouseButton( 0 ) || Input.GetMouseButton( 2 ) ) // 2 == middle mouse button
		{
			// A press stops a glide still running, so a new drag does not move the camera with it.
			m_Gliding = false;
			// Outside the painting rect a held button still stops gliding but never starts a drag.
			if( !Game.Instance.m_PaintScene.m_PaintingRect.Contains( Input.mousePosition ) )
				return true;

			if( !m_bButtonDown )
			{
				// mouse button has just been pressed
				m_bButtonDown = true;
				m_ButtonDownStartTime = Time.time;
				m_ButtonDownPosition = Input.mousePosition;
			}
			else if( !m_Dragging )
			{
				// two ways to detect a drag
				// first is if the in DRAG_DELAY_TIME there is no mouse release, start a drag
				if( ( Time.time - m_ButtonDownStartTime ) > DRAG_DELAY_TIME )
				{
					m_Dragging = true;
					m_bButtonDown = false;
					StartCoroutine( "DragPattern" );
				}
				// second is if we've gone far enough without releasing the mouse button
				else if( ( (Input.mousePosition.x - m_ButtonDownPosition.x) * ( Input.mousePosition.x - m_ButtonDownPosition.x ) +
					(Input.mousePosition.y - m_ButtonDownPosition.y) * ( Input.mousePosition.y - m_ButtonDownPosition.y ) ) > DRAG_TOLERACE_SQ )
				{
					// Example: moving 10 px on both axes gives 200, which is not over the limit;
					// 11 and 10 give 221 and start a drag.
					m_Dragging = true;
					m_bButtonDown = false;
					StartCoroutine( "DragPattern" );
				}
			}
		}
		else if( m_Dragging )
		{
			m_Dragging = false;
			m_bButtonDown = false;
		}

		// Always false, so Update never stops at this check.
		return false;
	}

	void Update()
	{
		if( !HandleInput() )
			return;
		   
		// Wheel zoom runs before the pinch check, so it works in every frame that passes
		// HandleInput.
		CheckForScrollWheel();

		// A pinch frame skips reset, click and drag handling.
		if( CheckForPinch() )
			return;

		CheckForCameraReset();

		if( CheckForMouseClick() )
			return;

		if( CheckForDrag() )
			return;
	}

	void HandleMultiClick()
	{
		m_bButtonDown = false;

		if( Game.Instance.ShouldShowClock() && Clock.Instance.IsTimedOut() )
			return;
		
		bool bMoveMade = false;
		switch( Game.Instance.m_Settings.GetProgramPickMode() )
		{
			case 0:
			case 1:
			case 2:
				// Pick modes 0 to 2 hit-test the press point; with an orthographic camera, the ray
				// origin's x and y are the world point under it.
				Ray ray = this.GetComponent<Camera>().ScreenPointToRay( m_ButtonDownPosition );
				Vector3 touchPoint = new Vector3( ray.origin.x, ray.origin.y, 0.0f );
				Piece piece = Pattern.Instance.FindPieceFromPoint( touchPoint );
				if( piece != null )
				{
					Game.Log ("HandleMultiClick hit target piece=" + piece.m_ID);
					// Modes 0 and 1 paint and report whether a move was made; mode 2 erases and
					// always counts as a move.
					if( Game.Instance.m_Settings.GetProgramPickMode() == 0 ||
					    Game.Instance.m_Settings.GetProgramPickMode() == 1 )
						bMoveMade = Pattern.Instance.ApplyPaintMaterial( piece, touchPoint, (ePickClicks)m_ClickState );
					else if( Game.Instance.m_Settings.GetProgramPickMode() == 2 )
					{
						Pattern.Instance.Erase( piece, touchPoint, (ePickClicks)m_ClickState );
						bMoveMade = true;
					}
				}
				else
				{
					bMoveMade = false;
					Game.Log( "HandleMultiClick no hit" );
				}
				Game.Instance.m_PaintScene.OnInput();
				break;
			// Mode 3 zooms in one step per resolved click and never counts as a miss.
			case 3:
				m_Camera.Zoom( true );
				bMoveMade = true;
				break;
		}

		// A miss covers no piece hit, a paint that made no move, or a pick mode outside 0 to 3.
		if( !bMoveMade )
		{
			Game.Log( "HandleMultiClick miss detected" );
			Game.Instance.m_AudioController.PlayAudio( AudioController.eAudioClips.Miss );
			Game.Instance.m_MissKeeper.DoMiss();
		}
		else
			CheckIfFinished();

		// Back to NO_CLICK so the next release starts a new count.
		m_ClickState = ClickState.NO_CLICK;
	}

	void CheckIfFinished()
	{
		if( Game.Instance.ShouldCheckIfFinished() && Pattern.Instance.m_PiecesRemaining == 0 )
			Game.Instance.m_PaintScene.DoPatternJustFinished();
	}

	IEnumerator DragPattern()
	{
		// Readings are relative to the camera center, so cur minus new is the pan that moves the
		// center against the pointer, and the pattern moves along with the pointer.
		Vector3 curMousePos = m_Camera.GetCurrentMousePosition();
		float curDragTime = Time.time;

		float velocity = 0.0f;
		float dTime = 0.0f;
		Vector2 distance = new Vector2( 0.0f, 0.0f );

		// Fixed-length window of the last five frame velocities, prefilled with zeros so that a
		// short drag averages low.
		Queue<float> velocities = new Queue<float>();
		for( int i = 0; i < NUM_DRAG_VELOCITIES; i++ )
			velocities.Enqueue( 0.0f );
		
		while( ( Input.GetMouseButton( 0 ) || Input.GetMouseButton( 2 ) ) && Input.touchCount < 2 ) // middle button
		{
			Vector3 newMousePos = m_Camera.GetCurrentMousePosition();
			float newDragTime = Time.time;
			
			distance = curMousePos - newMousePos;
			dTime = newDragTime - curDragTime;
			// The first pass runs in the frame the drag starts, with no time passed.
			velocity = dTime > 0.0f ? distance.magnitude / dTime : 0.0f;
			velocities.Enqueue( velocity );
			velocities.Dequeue();
			
			// If the move is refused at the bounds, the old reading and time are kept, so the
			// offset keeps building until a move fits.
			if( m_Camera.TranslatePosition( distance ) )
			{
				curMousePos = newMousePos;
				curDragTime = newDragTime;
			}
			yield return 0;
		}
		// A new press, a right-click reset or a click release clears this flag and ends the glide
		// loop.
		m_Gliding = true;

		// there is mouse up
		velocity = 0.0f;
		for( int i = 0; i < NUM_DRAG_VELOCITIES; i++ )
			velocity += velocities.Dequeue();
		velocity /= NUM_DRAG_VELOCITIES;

		// Deceleration shrinks as the view zooms in: at scale 2 it is -25000, so an average of
		// 5000 units/s stops in 0.2 s instead of 0.1 s.
		float decceleration = DRAG_DECELERATION / m_Camera.GetScaleFactor();
		// Only the last frame's pan sets the direction; if that frame had no movement, the
		// direction is zero and the glide just runs down its speed.
		Vector2 direction = distance.normalized;
		
		while( velocity >= 0.001f && m_Gliding )
		{
			float newDragTime = Time.time;
			dTime = newDragTime - curDragTime;
			curDragTime = newDragTime;
			velocity = decceleration * dTime + velocity;
			distance = velocity * dTime * direction;
			// Velocity can drop below zero in the last step, which ends the loop without a move;
			// hitting the bounds stops the glide at once.
			if( velocity > 0.0f && !m_Camera.TranslatePosition( distance ) )
				velocity = 0.0f;
			yield return 0;
		}

		// A button pressed during the glide has its release swallowed so that it does not count as
		// a click.
		m_WaitForInputToClear = true;
	}
}
