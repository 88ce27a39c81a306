/*
 * Posts a fixed status update to Twitter through an Android plugin. Update polls the shared Game
 * state and, once a tweet is requested and the pattern has loaded, starts the Tweet coroutine.
 * Tweet resets its flags, initialises the plugin, shows a login dialog if needed and posts. At
 * each step it waits one frame at a time on flags set by the plugin event handlers, which OnEnable
 * attaches and OnDisable detaches. It always logs out and returns to the info scene at the end,
 * and a successful post also reports the tell-the-world achievement.
 */
using UnityEngine;
using System.Collections;
using Prime31;


#pragma warning disable 0219, 0414
public class TwitterController : MonoBehaviour
{
    enum eTwitterLoginStatus
    {
        eTwitterLoginNotStarted,
        eTwitterLoginRequested,
        eTwitterLoginSuccessfull,
        eTwitterLoginFailed
    };

    enum eTwitterPostStatus
    {
        eTwitterPostNotStarted,
        eTwitterPostRequested,
        eTwitterPostSuccessfull,
        eTwitterPostFailed
    };

    /// <summary>
    /// The event handlers write this progress and Tweet polls it; each Tweet run resets all three
    /// fields before waiting on any of them.
    /// </summary>
    eTwitterLoginStatus m_TwitterLoginStatus = eTwitterLoginStatus.eTwitterLoginNotStarted;
    eTwitterPostStatus m_TwitterPostStatus = eTwitterPostStatus.eTwitterPostNotStarted;

    bool m_bTwitterInitialized = false;

    // Use this for initialization
    void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {
        if (Game.Instance.m_TwitterState == Game.eTwitterState.TWITTER_REQUESTED && Game.Instance.m_PaintScene.IsPatternLoadFinished())
        {
            StartCoroutine(Tweet());
        }
    }

    void OnEnable()
    {
        TwitterManager.twitterInitializedEvent += twitterInitializedEvent;
        TwitterManager.loginSucceededEvent += loginSucceeded;
        TwitterManager.loginFailedEvent += loginFailed;
        TwitterManager.requestDidFinishEvent += requestDidFinishEvent;
        TwitterManager.requestDidFailEvent += requestDidFailEvent;
    }

    void OnDisable()
    {
        // Remove all the event handlers
        TwitterManager.twitterInitializedEvent -= twitterInitializedEvent;
        TwitterManager.loginSucceededEvent -= loginSucceeded;
        TwitterManager.loginFailedEvent -= loginFailed;
        TwitterManager.requestDidFinishEvent -= requestDidFinishEvent;
        TwitterManager.requestDidFailEvent -= requestDidFailEvent;
    }

    IEnumerator Tweet()
    {
        Game.Log("PaintScene.Tweet");

        // Moving off TWITTER_REQUESTED keeps Update from starting another Tweet on the following
        // frames.
        Game.Instance.m_TwitterState = Game.eTwitterState.TWITTER_STARTED;

        m_bTwitterInitialized = false;
        m_TwitterLoginStatus = eTwitterLoginStatus.eTwitterLoginNotStarted;
        m_TwitterPostStatus = eTwitterPostStatus.eTwitterPostNotStarted;
        // The screen is read only after rendering completes, and the temporary texture is
        // destroyed straight away.
        yield return new WaitForEndOfFrame();

        var tex = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        tex.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0, false);
        Destroy(tex);

        Game.Log("PaintScene.Tweet TwitterAndroid.init");
        // Initialisation is asynchronous. The loop below ends when twitterInitializedEvent fires,
        // or when loginFailed arrives before initialisation, which that handler treats as the end
        // of initialisation.
        TwitterAndroid.init(KeyConstants.TWITTER_CONSUMER_KEY_ANDROID, KeyConstants.TWITTER_CONSUMER_SECRET_ANDROID, "twitterplugin");

        // wait for initialization
        while (m_bTwitterInitialized == false)
        {
            yield return 0;
        }

        // An existing login skips the dialog and counts as success. Otherwise the loop waits for
        // loginSucceeded or a loginFailed that arrives after initialisation.
        if (!TwitterAndroid.isLoggedIn())
        {
            Game.Log("PaintScene.Tweet showLoginDialog");
            m_TwitterLoginStatus = eTwitterLoginStatus.eTwitterLoginRequested;
            TwitterAndroid.showLoginDialog(false);

            while (m_TwitterLoginStatus == eTwitterLoginStatus.eTwitterLoginRequested)
            {
                yield return 0;
            }
        }
        else
        {
            Game.Log("PaintScene.Tweet user logged in");
            m_TwitterLoginStatus = eTwitterLoginStatus.eTwitterLoginSuccessfull;
        }

        Game.Log("PaintScene.Tweet login passed or failed.");
        // A failed login skips posting and leaves m_TwitterState at TWITTER_STARTED; the code
        // still falls through to logout and the scene change.
        if (m_TwitterLoginStatus == eTwitterLoginStatus.eTwitterLoginSuccessfull)
        {
            Game.Log("PaintScene.OnTwitterButton Is logged in?: " + TwitterAndroid.isLoggedIn());
            Game.Log("PaintScene.OnTwitterButton TwitterAndroid.postStatusUpdate");

            m_TwitterPostStatus = eTwitterPostStatus.eTwitterPostRequested;
            TwitterAndroid.postStatusUpdate("JalvirioPlay Mobile is so awesome! - Paint by Number on my mobile device! http://rentadex.com @rentadex");

            // Either request handler ends this wait, and any finished request counts as a
            // successful post.
            while (m_TwitterPostStatus == eTwitterPostStatus.eTwitterPostRequested)
            {
                yield return 0;
            }

            if (m_TwitterPostStatus == eTwitterPostStatus.eTwitterPostSuccessfull)
            {
                Game.Log("PaintScene.OnTwitterButton Post Successfull");
                Game.Instance.m_TwitterState = Game.eTwitterState.TWITTER_SUCCESSFULL;
                Game.Instance.m_GPGSController.AchievementMade(GPGSController.Achievements.eTellTheWorld);
            }
            else
            {
                Game.Log("PaintScene.OnTwitterButton Post Failed");
                Game.Instance.m_TwitterState = Game.eTwitterState.TWITTER_FAILED;
            }
        }

        Game.Log("PaintScene.OnTwitterButton logout");
        // Logout runs on every path: after a successful post, a failed post or a failed login.
        TwitterAndroid.logout();

        Game.Instance.LoadJalvirioScene(Game.eScenes.INFO_SCENE, false);
    }

    void twitterInitializedEvent()
    {
        Debug.Log("PaintScene.twitterInitializedEvent");
        m_bTwitterInitialized = true;
    }

    void loginSucceeded(string username)
    {
        Debug.Log("PaintScene.loginSucceeded Successfully logged in to Twitter: " + username);
        m_TwitterLoginStatus = eTwitterLoginStatus.eTwitterLoginSuccessfull;
    }

    void loginFailed(string error)
    {
        Debug.Log("PaintScene.loginFailed Twitter login failed: " + error);
        Debug.Log("PaintScene.loginFailed m_bTwitterInitialized=" + m_bTwitterInitialized);
        // A login failure before initialisation has finished is taken as the end of
        // initialisation, so Tweet's first wait loop still exits. Only later failures mark the
        // login as failed.
        if (m_bTwitterInitialized == false)
        {
            Debug.Log("PaintScene.loginFailed..setting m_bTwitterInitialized to true");
            m_bTwitterInitialized = true;
        }
        else
        {
            m_TwitterLoginStatus = eTwitterLoginStatus.eTwitterLoginFailed;
        }
    }

    void requestDidFailEvent(string error)
    {
        Debug.Log("PaintScene.requestDidFailEvent: " + error);
        m_TwitterPostStatus = eTwitterPostStatus.eTwitterPostFailed;
    }

    void requestDidFinishEvent(object result)
    {
        Debug.Log("PaintScene.requestDidFinishEvent");

        // A null result is accepted. Only non-null results are logged, and either way the post is
        // recorded as successful.
        if (result != null)
        {
            Game.Log("requestDidFinishEvent");
            Utils.logObject(result);
        }
        m_TwitterPostStatus = eTwitterPostStatus.eTwitterPostSuccessfull;
    }

    /// <summary>
    /// Only logs the outcome; no status field changes.
    /// </summary>
    void tweetSheetCompletedEvent(bool didSucceed)
    {
        Game.Log("PaintScene.tweetSheetCompletedEvent didSucceed: " + didSucceed);
    }
}
