/*
 * Drives an orthographic camera through two helper GameObjects. The z of one holds the
 * orthographic size and the x and y of the other hold the point looked at, so iTween can animate
 * zoom and pan by moving them. Update copies both onto the camera each frame. Reset fits the whole
 * pattern plus its mat to the screen and stores that as the initial size, against which scale
 * factors and zoom limits are measured. Panning is kept inside a rectangle around the content that
 * widens as the view zooms out.
 */
using UnityEngine;

[RequireComponent( typeof( Camera ) )]
public class JalvirioCamera : MonoBehaviour
{
	private static float ZOOM_ANIMATION_TIME = 0.125f;
	private static float CAMERA_FAR_CLIP_PLANE = 4000.0f;
	private static float CAMERA_DISTANCE = 2000.0f;
	private static float CAMERA_INITIAL_ORTHOSIZE = 10000.0f;
	private static bool ORTHO_CAMERA = true;

	/// <summary>
	/// Only its position z is used; it carries the orthographic size so that a position tween
	/// animates the zoom.
	/// </summary>
	private GameObject m_CameraOrthoSizeGO;
	private GameObject m_CameraCenterGO;

	/// <summary>
	/// Target size, set at once by SetOrthoSize while the helper's z may still be animating toward
	/// it.
	/// </summary>
	private float m_OrthoSize;
	/// <summary>
	/// Size that fits all content on screen; a scale factor of 1 means this size.
	/// </summary>
	private float m_InitialOrthoSize;
	private float m_OrthoSizeMarginFactor;

	/// <summary>
	/// True on frames where Update applies a size different from the camera's previous one, as
	/// during a zoom animation.
	/// </summary>
	public bool m_bCameraChanged = true;

	private float m_ContentWidth;
	private float m_ContentHeight;
	private Rect m_AllowableCenterRect;

	private JalvirioColor m_BackgroundColor;	
	private float m_BackupInitialOrthoSize;
	private Vector3 m_BackupGOPosition, m_BackupGOSize;
	void Start ()
	{
		if( ORTHO_CAMERA )
		{
			m_CameraOrthoSizeGO = new GameObject( "CameraOrthoSize" );
			m_CameraCenterGO = new GameObject( "CameraCenter" );		
		}
		Reset();
	}

	public void Backup()
	{
		m_BackupInitialOrthoSize = m_InitialOrthoSize;
		m_BackupGOPosition = m_CameraCenterGO.transform.position;
		m_BackupGOSize = m_CameraOrthoSizeGO.transform.position;
	}

	public void Restore()
	{
		m_InitialOrthoSize = m_BackupInitialOrthoSize;
		m_CameraCenterGO.transform.position = m_BackupGOPosition;
		m_CameraOrthoSizeGO.transform.position = m_BackupGOSize;
		// The size lives in the saved z, so the target is taken from it to keep
		// GetTargetScaleFactor in step with the restored helper.
		m_OrthoSize = m_BackupGOSize.z;
	}

	public float GetOrthoSize()
	{
		return m_OrthoSize;
	}
	
	void Update ()
	{
		if( ORTHO_CAMERA )
		{
			m_bCameraChanged = (GetComponent<Camera>().orthographicSize != m_CameraOrthoSizeGO.transform.position.z);
			GetComponent<Camera>().orthographicSize = m_CameraOrthoSizeGO.transform.position.z;
			// The camera sits CAMERA_DISTANCE in front of the z = 0 plane, inside the far clip
			// plane of 4000.
			transform.position = new Vector3( m_CameraCenterGO.transform.position.x, m_CameraCenterGO.transform.position.y, -CAMERA_DISTANCE );
			transform.LookAt( m_CameraCenterGO.transform.position );
		}
	}

	private void CalculateEnclosingOrthoSize()
	{
		// don't have a pattern
		if( !Pattern.Instance.m_PatternLoaded )
		{
			m_InitialOrthoSize = CAMERA_INITIAL_ORTHOSIZE;
			return;
		}
		
		float matSize = Game.Instance.m_Settings.GetMatSize() * 0.01f * MatLayer.MAX_MAT_SIZE_PERCENT * Pattern.Instance.m_PatternSizeWidth;
		if( !Game.Instance.ShouldSupportMat() )
			matSize = 0;
		
		m_ContentWidth = Pattern.Instance.m_PatternSizeWidth + 2 * matSize;
		m_ContentHeight = Pattern.Instance.m_PatternSizeHeight + 2 * matSize;
		
		// Fit the tighter axis: on a 1920x1080 screen with 1000x1000 content, 1080/1000 = 1.08 and
		// 1.08*1000 fits in 1920, so the size is 1080/1.08/2 = 500, half the content height.
		float scaleFactor = Screen.height / m_ContentHeight;
		if( ( scaleFactor * m_ContentWidth ) > Screen.width )
			scaleFactor = Screen.width / m_ContentWidth;
		
		m_InitialOrthoSize = Screen.height / scaleFactor / 2;

		// calcualte margin factor here
		float margin = ( Game.Instance.m_Settings.GetBackgroundMargin() * 0.01f );
		// A margin setting of 0 gives a factor of 1; 100 gives 0.6, so a size of 500 grows to
		// about 833 and the content fills 60% of the screen height.
		m_OrthoSizeMarginFactor = .6f + .4f * ( 1.0f - margin );

		m_InitialOrthoSize /= m_OrthoSizeMarginFactor;

		UpdateAllowableCenterRect();			
	}

	private void UpdateAllowableCenterRect()
	{
		// The target size, as an animated zoom has only just begun when this runs.
		float scaleFactor = 1.0f / GetTargetScaleFactor();
		// Half the inverse scale plus one: at scale 1 the center may range over 1.5 times the
		// content size, at scale 0.5 over twice it, so zooming out allows more panning.
		float graceX = scaleFactor * 0.5f + 1.0f;
		float graceY = scaleFactor * 0.5f + 1.0f;
		float width = graceX * m_ContentWidth;
		float height = graceY * m_ContentHeight;

		// Centered on the origin, where Reset puts the camera center.
		m_AllowableCenterRect.Set( -width * 0.5f, -height * 0.5f, width, height );
	}

	public float GetScaleFactor()
	{	
		if( ORTHO_CAMERA )
			return ( m_InitialOrthoSize / m_CameraOrthoSizeGO.transform.position.z );
		else
			return 1.0f;
	}
	
	public float GetTargetScaleFactor()
	{	
		if( ORTHO_CAMERA )
			return ( m_InitialOrthoSize / m_OrthoSize );
		else
			return 1.0f;
	}
	
	public bool TranslatePosition( Vector3 pos )
	{
		Vector3 position = m_CameraCenterGO.transform.position + pos; 
		// check of we are going to be within view
		if( !m_AllowableCenterRect.Contains( position ) )
			return false;
		
		m_CameraCenterGO.transform.position += pos;
		return true;
	}

	public Vector3 GetCurrentMousePosition()
	{
		Vector3 position = GetComponent<Camera>().ScreenToWorldPoint(new Vector3(Input.mousePosition.x , Input.mousePosition.y, 0 ));
		// Relative to the look-at point, so DragPattern can subtract two readings to get a pan
		// amount.
		return position - m_CameraCenterGO.transform.position;
	}	
	
	public void Zoom( bool bZoomIn )
	{
		if( ORTHO_CAMERA )
		{
			float zoom;
			if( bZoomIn )
				zoom = Game.Instance.m_Settings.GetProgramZoomFactor();
			else
				zoom = 1.0f / Game.Instance.m_Settings.GetProgramZoomFactor();
			
			// Example: initial and current size 500, zoom factor 2 and a max zoom of 1.5 give 2,
			// which is clamped to 1.5, so zoom becomes 1.5 and the new size is 333.3.
			float newScaleFactor = m_InitialOrthoSize * zoom / m_OrthoSize;
			if( newScaleFactor > Game.Instance.m_Settings.GetProgramMaxZoom() )
			{
				newScaleFactor = Game.Instance.m_Settings.GetProgramMaxZoom();
				zoom = newScaleFactor * m_OrthoSize / m_InitialOrthoSize;
			}
			if( newScaleFactor < Game.Instance.m_Settings.GetProgramMinZoom() )
			{
				newScaleFactor = Game.Instance.m_Settings.GetProgramMinZoom();
				zoom = newScaleFactor * m_OrthoSize / m_InitialOrthoSize;
			}

			SetOrthoSize( m_OrthoSize / zoom, true );
			UpdateAllowableCenterRect();
		}
	}

	public void PinchZoom( float orthoSize )
	{
		// Clamp to sizes between initial/max zoom and initial/min zoom; with an initial size of
		// 500 and a max zoom of 4, the smallest size is 125.
		if( orthoSize > m_InitialOrthoSize / Game.Instance.m_Settings.GetProgramMinZoom() )
			orthoSize = m_InitialOrthoSize / Game.Instance.m_Settings.GetProgramMinZoom();
		if( orthoSize < m_InitialOrthoSize / Game.Instance.m_Settings.GetProgramMaxZoom() )
			orthoSize = m_InitialOrthoSize / Game.Instance.m_Settings.GetProgramMaxZoom();

		SetOrthoSize( orthoSize, false );
	}

	public void SetOrthoSize( float orthoSize, bool animate )
	{
		float zoom = m_OrthoSize / orthoSize;
		m_OrthoSize = orthoSize;
		// Pinch zooms pass a zero duration; button and wheel zooms pass the animation time.
		iTween.moveToWorld( m_CameraOrthoSizeGO, animate ? ZOOM_ANIMATION_TIME : 0.0f, null, 0.0f, 0.0f, m_OrthoSize );
		
		Vector3 pinchPoint = GetComponent<Camera>().ScreenToWorldPoint( Input.mousePosition );
		// Keeps the world point under the pointer still: zoom is old size over new size, so
		// halving the size (zoom 2) with the pointer at x 100 and the camera at 0 moves the center
		// to 100 - 100/2 = 50.
		Vector3 position = new Vector3( pinchPoint.x - ( ( ( pinchPoint.x - transform.position.x ) / zoom ) ), pinchPoint.y - ( ( ( pinchPoint.y - transform.position.y ) / zoom ) ), 0.0f );
		iTween.moveToWorld( m_CameraCenterGO, animate ? ZOOM_ANIMATION_TIME : 0.0f, null, position.x, position.y, position.z );
	}

	public void Reset()
	{
		CalculateEnclosingOrthoSize();
		if( ORTHO_CAMERA )
		{
			GetComponent<Camera>().orthographic = ORTHO_CAMERA;
			GetComponent<Camera>().farClipPlane = CAMERA_FAR_CLIP_PLANE;
		}

		// Target and animated size both start at the fitted size, so both scale factors read 1 and
		// the view is centered.
		m_OrthoSize = m_InitialOrthoSize;
		m_CameraOrthoSizeGO.transform.position = new Vector3( 0.0f, 0.0f, m_OrthoSize );
		m_CameraCenterGO.transform.position = new Vector3( 0.0f, 0.0f, 0.0f );

		if( Game.Instance.m_Settings != null )
		{
			m_BackgroundColor = new JalvirioColor( Game.Instance.m_Settings.GetBackgroundColor() );
			GetComponent<Camera>().backgroundColor = m_BackgroundColor.m_Color;
		}
	}
}
