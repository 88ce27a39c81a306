using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Prime31;

#pragma warning disable 0219, 0414

/// <summary>
/// Renders the main camera to a texture, saves it to the device gallery and then returns to the
/// info scene.
/// </summary>
public class GalleryController : MonoBehaviour {
    /// <summary>
    /// If no save-finished event arrives within this many seconds, the gallery save is treated as
    /// failed.
    /// </summary>
    const int SCREENSHOT_TIMEOUT_SECONDS = 10;
    bool m_HideGUI;
    public bool m_bScreenShot;
	
	// Use this for initialization
	void Start () {
    }
	
	// Update is called once per frame
	void Update () {

        // DoGallery is called every frame while requested; m_HideGUI ensures the capture starts
        // only once.
        if (Game.Instance.m_ScreenShotState == Game.eGalleryState.GALLERY_REQUESTED && Game.Instance.m_PaintScene.IsPatternLoadFinished())
        {
            DoGallery();
        }

	}

    public void ScreenshotSaved( string path )
    {
        Game.Log("GalleryController.ScreenshotSaved path=" + path);
        // Unsubscribes so the handler runs once per capture.
        ScreenshotManager.ScreenshotFinishedSaving -= ScreenshotSaved;

        Game.Instance.m_ScreenShotState = Game.eGalleryState.GALLERY_SUCCESSFULL;
        // HideGUI may still run after this and load the info scene again with a failed state.
        Game.Instance.LoadJalvirioScene(Game.eScenes.INFO_SCENE, false);
    }

    IEnumerator HideGUI()
    {
        // Stays true after the capture, so later DoGallery calls do nothing while this component
        // exists.
        m_HideGUI = true;

        //have to wait till the end of the frame to render
        yield return new WaitForEndOfFrame();

        //screenshot has SCREENSHOT_TIMEOUT_SECONDS to save
        yield return new WaitForSeconds( SCREENSHOT_TIMEOUT_SECONDS );

        Game.Instance.m_ScreenShotState = Game.eGalleryState.GALLERY_FAILED;
        ScreenshotManager.ScreenshotFinishedSaving -= ScreenshotSaved;
        Game.Log("GalleryController No Screenshot");
        Game.Instance.LoadJalvirioScene(Game.eScenes.INFO_SCENE, false);
    }

    public void DoGallery()
    {
        Debug.Log( "GalleryController.DoGallery" );
        if (!m_HideGUI) {
            m_HideGUI = true;
            Game.Instance.m_PaintScene.BlockUI();

            ScreenshotManager.ScreenshotFinishedSaving += ScreenshotSaved;
            StartCoroutine( SaveScreenshot_RenderToTexAsynch() );
        }
    }

    IEnumerator SaveScreenshot_RenderToTexAsynch()
    {
        // We should only read the screen buffer after rendering is complete
        yield return new WaitForEndOfFrame();
        
        // Create a render texture that matches the main camera view.
        RenderTexture renderTexture = new RenderTexture( Screen.width, Screen.height, 24 );
        
        // Create a texture in the preferred format.
        Texture2D screenShot = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false); 
        
        var camera = Camera.main;

        // Render the camera's view.
        camera.targetTexture = renderTexture;
        // Rendering straight from the camera leaves out overlays that are not drawn by the main
        // camera.
        camera.Render();
        RenderTexture.active = renderTexture;
        
        // Make a new texture and read the active Render Texture into it.
        screenShot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        camera.targetTexture = null;
        RenderTexture.active = null;
        
        // "Santitize" our variables.
        Destroy(renderTexture);
        
        //call screenshot saver
        yield return 0;
        // The texture is handed to the saver and not destroyed here.
        StartCoroutine(ScreenshotManager.Save(Game.Instance.m_LanguageController.GetString("SOCIAL_GALLERY_FILENAME"), screenShot, Game.Instance.m_LanguageController.GetString("SOCIAL_GALLERY_GALLERYNAME"), true));
        
        //call hide gui from here
        StartCoroutine(HideGUI());
    }
}
