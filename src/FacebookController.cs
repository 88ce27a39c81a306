/*
 * Shares a post to Facebook through an Android plugin. Update polls the shared Game state and,
 * once sharing is requested and the pattern has loaded, starts the FacebookProcessing coroutine.
 * That coroutine initialises the SDK, logs in when no valid session exists and opens a share
 * dialog. It then waits frame by frame until SDK event handlers, attached in OnEnable and removed
 * in OnDisable, move the login or publish status out of its requested value. On every path it ends
 * by loading the info scene, and a successful post also reports the tell-the-world achievement.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Prime31;

#pragma warning disable 0219, 0414
public class FacebookController : MonoBehaviour 
{
    /// <summary>
    /// Login and publish progress is shared between two sides: the coroutine sets the requested
    /// values and polls them, and the event handlers write the final success or failure.
    /// </summary>
    eFacebookLoginStatus m_FacebookLoginStatus = eFacebookLoginStatus.eFacebookLoginNotStarted;
    eFacebookPublishStatus m_FacebookPublishStatus = eFacebookPublishStatus.eFacebookPublishNotStarted;
    
    enum eFacebookLoginStatus
    {
        eFacebookLoginNotStarted,
        eFacebookLoginRequested,
        eFacebookLoginSuccessfull,
        eFacebookLoginFailed
    };

    enum eFacebookPublishStatus
    {
        eFacebookPublishNotStarted,
        eFacebookPublishRequested,
        eFacebookPublishSuccessfull,
        eFacebookPublishFailed
    };

	void Start () {
	}
	
	void Update () {

        if (Game.Instance.m_FacebookState == Game.eFacebookState.FACEBOOK_REQUESTED && Game.Instance.m_PaintScene.IsPatternLoadFinished())
        {
            StartCoroutine(FacebookProcessing());
        }
	}

    void OnEnable()
    {
		FacebookManager.sessionOpenedEvent += FacebookInternalSessionOpened;

		FacebookManager.loginFailedEvent += FacebookLoginFailedEvent;

		FacebookManager.graphRequestCompletedEvent += FacebookGraphRequestCompletedEvent;
		FacebookManager.graphRequestFailedEvent += FacebookGraphRequestFailedEvent;
    }

	void OnDisable()
    {
		// Remove all the event handlers
		FacebookManager.sessionOpenedEvent -= FacebookInternalSessionOpened;

		FacebookManager.loginFailedEvent -= FacebookLoginFailedEvent;

		FacebookManager.graphRequestCompletedEvent -= FacebookGraphRequestCompletedEvent;
		FacebookManager.graphRequestFailedEvent -= FacebookGraphRequestFailedEvent;
    }

    IEnumerator FacebookProcessing()
    {
        yield return new WaitForEndOfFrame();
       
        var tex = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        tex.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0, false);
        Destroy(tex);

        Game.Log("PaintScene.FacebookProcessing");
        // Moving the shared state off FACEBOOK_REQUESTED stops Update from starting this coroutine
        // again on later frames.
        Game.Instance.m_FacebookState = Game.eFacebookState.FACEBOOK_STARTED;

        FacebookAndroid.init(true);  // init facebook sdk to ensure exisitng session restored.
        bool isSessionValid = FacebookAndroid.isSessionValid(); // check if a valid session exists.
         
        if (isSessionValid == false)  // if no session (or not valid), request login       
        {
            Game.Log("PaintScene.FacebookProcessing Session is not valid");
            var permissions = new string[] { "email" };
            // The status is set to requested before the login call so the loop below waits on it.
            // Only sessionOpenedEvent or loginFailedEvent can end that loop.
            m_FacebookLoginStatus = eFacebookLoginStatus.eFacebookLoginRequested;
            FacebookAndroid.loginWithReadPermissions(permissions);

            while (m_FacebookLoginStatus == eFacebookLoginStatus.eFacebookLoginRequested)
            {
                yield return 0;
            }
            
            if (m_FacebookLoginStatus == eFacebookLoginStatus.eFacebookLoginFailed)
            {
                Game.Log("PaintScene.FacebookProcessing facebook login failed");
                // A failed login leaves m_FacebookState at FACEBOOK_STARTED and returns to the
                // info scene without posting.
                Game.Instance.LoadJalvirioScene(Game.eScenes.INFO_SCENE, false);
                yield break;
            }
        } else
        {
            Game.Log("PaintScene.FacebookProcessing Session is valid");
        }

        Game.Log("PaintScene.FacebookProcessing ready to post");

        // The share content is fixed: link, name, picture, caption and description entries go
        // straight to the share dialog.
        var dict = new Dictionary<string,object>();
        dict.Add("link","https://play.google.com/store/apps/details?id=com.rentadex.segplaymobile");
        dict.Add("name","JalvirioPlay Mobile - A cool paint by number app!");
        dict.Add("picture","http://www.rentadex.com/wp-content/themes/twentytwelve/images/segplay_mobile_ipad_iphone.jpg");
        dict.Add("caption","Enjoy painting with JalvirioPlay Mobile");
        dict.Add("description", "Sharing the news about JalvirioPlay Mobile");
        FacebookAndroid.showFacebookShareDialog(dict);
                
        // The wait ends when a graph request completes or fails, and any completed graph request
        // counts as a successful post.
        m_FacebookPublishStatus = eFacebookPublishStatus.eFacebookPublishRequested;
        while (m_FacebookPublishStatus == eFacebookPublishStatus.eFacebookPublishRequested)
        {
            yield return 0;
        }

        if (m_FacebookPublishStatus == eFacebookPublishStatus.eFacebookPublishSuccessfull)
        {
            Game.Log("PaintScene.FacebookProcessing post successull");
            Game.Instance.m_FacebookState = Game.eFacebookState.FACEBOOK_SUCCESSFULL;
            Game.Instance.m_GPGSController.AchievementMade(GPGSController.Achievements.eTellTheWorld);
        } else
        {
            Game.Log("PaintScene.FacebookProcessing post failed");
            Game.Instance.m_FacebookState = Game.eFacebookState.FACEBOOK_FAILED;
        }

        Game.Instance.LoadJalvirioScene(Game.eScenes.INFO_SCENE, false);
    }

    void FacebookInternalSessionOpened()
    {
        Game.Log("PaintScene.FacebookInternalSessionOpened");
        m_FacebookLoginStatus = eFacebookLoginStatus.eFacebookLoginSuccessfull;
    }

    /// <summary>
    /// The error object is not inspected; any login failure ends the wait in FacebookProcessing as
    /// a failure.
    /// </summary>
    void FacebookLoginFailedEvent(P31Error obj)
    {
        Game.Log("PaintScene.FacebookLoginFailedEvent");
        m_FacebookLoginStatus = eFacebookLoginStatus.eFacebookLoginFailed;
    }
    
    void FacebookGraphRequestCompletedEvent(object obj)
    {
        Game.Log("PaintScene.FaFacebookGraphRequestCompletedEvent");
        m_FacebookPublishStatus = eFacebookPublishStatus.eFacebookPublishSuccessfull;
    }

    void FacebookGraphRequestFailedEvent(P31Error obj)
    {
        Game.Log("PaintScene.FacebookGraphRequestFailedEvent");
        m_FacebookPublishStatus = eFacebookPublishStatus.eFacebookPublishFailed;
    }

    /// <summary>
    /// Maps a callback result onto the publish status: a non-null error means failure, otherwise
    /// success.
    /// </summary>
    void FacebookPublishCallback( string error, object result )
    {
        if( error != null )
        {
            Game.Log("FacebookPublishCallback error=" + error);
            m_FacebookPublishStatus = eFacebookPublishStatus.eFacebookPublishFailed;
            return;
        }

        Game.Log("FacebookPublishCallback success");
        m_FacebookPublishStatus = eFacebookPublishStatus.eFacebookPublishSuccessfull;
    }
}
