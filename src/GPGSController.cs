/*
 * Wraps Google Play Games services for achievements and leaderboards. Start sets the achievement
 * toast placement and starts an authentication coroutine, while OnEnable and OnDisable attach and
 * detach handlers for the plugin's authentication, unlock and score events. Each request starts a
 * coroutine that sets a status field to its requested value, calls the plugin, and yields once per
 * frame until a handler stores success or failure. Unlocks and score submissions are dropped when
 * the player is not authenticated. Showing achievements or leaderboards retries authentication
 * first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Prime31;

#pragma warning disable 0219, 0414
public class GPGSController : MonoBehaviour 
{
    /// <summary>
    /// Member order is the index into the achievement ID lists. For example, eTellTheWorld is 2, so
    /// it selects the third ID in m_AchievementIds. Adding or reordering members means the lists
    /// must change to match.
    /// </summary>
    public enum Achievements {
        eMakeNoMistakes,
        eBeatTheClock,
        eTellTheWorld,
        eFinishLevel0,
        eFinishLevel1,
        eFinishLevel2,
        eFinishLevel3,
        eFinishSet
    };

    enum AuthenticationStatus {
        eAuthenticationRequested,
        eAuthenticationSucceeded,
        eAuthenticationFailed
    };
    /// <summary>
    /// Until Authenticate runs, this field holds the enum default, eAuthenticationRequested, which
    /// AchievementMade and LeaderboardSubmitScore treat as not signed in. The handlers overwrite it
    /// whenever an authentication event arrives.
    /// </summary>
    AuthenticationStatus m_AuthenticationStatus;

    //GooglePlayV2
    public List<string> m_AchievementIds = new List<string>{
        "CgkI5LaygMUTEAIQCA",
        "CgkI5LaygMUTEAIQCQ",
        "CgkI5LaygMUTEAIQCg",
        "CgkI5LaygMUTEAIQAQ",
        "CgkI5LaygMUTEAIQAg",
        "CgkI5LaygMUTEAIQAw",
        "CgkI5LaygMUTEAIQBA",
        "CgkI5LaygMUTEAIQBQ"
    };

    //IOS Game Center;
    public List<string> m_AchievementIds_IOS = new List<string>{
        "ACH_MNM",
        "ACH_BTC",
        "ACH_TTW",
        "ACH_DL1",
        "ACH_DL2",
        "ACH_DL3",
        "ACH_DL4",
        "ACH_FS"
    };
    //Amazon
    public List<string> m_AchievementIds_Amazon = new List<string>{
        "ACHIEVEMENT_NOMISTAKES",
        "ACHIEVEMENT_BEATTHECLOCK",
        "ACHIEVEMENT_TELLTHEWORLD",
        "ACHIEVEMENT_FINISH_LEVEL1",
        "ACHIEVEMENT_FINISH_LEVEL2",
        "ACHIEVEMENT_FINISH_LEVEL3",
        "ACHIEVEMENT_FINISH_LEVEL4",
        "ACHIEVEMENT_FINISH_SET"
    };

    /// <summary>
    /// Authentication starts here, so AchievementMade discards any achievement reported before the
    /// success event arrives.
    /// </summary>
    void Start () 
    {
        Game.Log("GPGSController start");
        PlayGameServices.setAchievementToastSettings(GPGToastPlacement.BottomCenter, 50);
        PlayGameServices.setAchievementToastSettings(GPGToastPlacement.TopCenter, 50);
        StartCoroutine(Authenticate());
	}

    /// <summary>
    /// OnEnable runs before Start, so the handlers are in place before Start requests
    /// authentication; OnDisable removes each one again.
    /// </summary>
    void OnEnable()
    {
        Game.Log("GPGSController OnEnable");
        GPGManager.authenticationSucceededEvent += authenticationSucceededEvent;
        GPGManager.authenticationFailedEvent += authenticationFailedEvent;
        GPGManager.unlockAchievementSucceededEvent += unlockAchievementSucceededEvent;
        GPGManager.unlockAchievementFailedEvent += unlockAchievementFailedEvent;

        GPGManager.submitScoreFailedEvent += submitScoreFailedEvent;
        GPGManager.submitScoreSucceededEvent += submitScoreSucceededEvent;
    }

	void OnDisable()
    {
        Game.Log("GPGSController OnDisable");
        GPGManager.authenticationSucceededEvent -= authenticationSucceededEvent;
        GPGManager.authenticationFailedEvent -= authenticationFailedEvent;
        GPGManager.unlockAchievementSucceededEvent -= unlockAchievementSucceededEvent;
        GPGManager.unlockAchievementFailedEvent -= unlockAchievementFailedEvent;

        GPGManager.submitScoreFailedEvent -= submitScoreFailedEvent;
        GPGManager.submitScoreSucceededEvent -= submitScoreSucceededEvent;
    }

    /// <summary>
    /// Waits until an authentication event gives a result; Start runs it.
    /// </summary>
    IEnumerator Authenticate()
    {
        Game.Log("GPGSController Authenticate");
        m_AuthenticationStatus = AuthenticationStatus.eAuthenticationRequested;
        PlayGameServices.authenticate();

        // Only the authentication handlers can end this wait; if neither event fires, the
        // coroutine keeps yielding.
        while (m_AuthenticationStatus == AuthenticationStatus.eAuthenticationRequested)
        {
            yield return 0;
        }
    }

    void Update()
	{
	}

    public void ShowAchievements()
    {
        StartCoroutine(DoShowAchievements());
    }

    /// <summary>
    /// Re-authenticates only when the last known status is not success; a failed retry ends the
    /// coroutine without showing the UI.
    /// </summary>
    IEnumerator DoShowAchievements()
    {
        if (m_AuthenticationStatus != AuthenticationStatus.eAuthenticationSucceeded)
        {
            m_AuthenticationStatus = AuthenticationStatus.eAuthenticationRequested;
            PlayGameServices.authenticate();

            while (m_AuthenticationStatus == AuthenticationStatus.eAuthenticationRequested)
            {
                yield return 0;
            }
            
            if (m_AuthenticationStatus != AuthenticationStatus.eAuthenticationSucceeded)
            {
                yield break;
            }
        }

        PlayGameServices.showAchievements();
    }

    /// <summary>
    /// Reports are silently ignored unless authentication has succeeded, and nothing is queued for
    /// later.
    /// </summary>
    public void AchievementMade(Achievements achievement)
    {
        if (m_AuthenticationStatus != AuthenticationStatus.eAuthenticationSucceeded)
        {
            return;
        }

        StartCoroutine(DoAchievementUnlock(achievement));
    }
    enum AchievementUnlockStatus {
        eAchievementUnlockRequested,
        eAchievementUnlockSucceeded,
        eAchievementUnlockFailed
    };
    /// <summary>
    /// All unlock coroutines share this one field, so a new unlock request resets it to requested
    /// even while an earlier unlock is still waiting.
    /// </summary>
    AchievementUnlockStatus m_AchievementUnlockStatus;
    IEnumerator DoAchievementUnlock(Achievements achievement)
    {
        Game.Log("GPGSController.DoAchievementUnlock");
        m_AchievementUnlockStatus = AchievementUnlockStatus.eAchievementUnlockRequested;
        // The enum value indexes m_AchievementIds directly; the iOS and Amazon lists are not read
        // here. The true flag asks the plugin for the completion banner.
        PlayGameServices.unlockAchievement(m_AchievementIds[(int)achievement], true /* showCompletionBanner */);  

        while (m_AchievementUnlockStatus == AchievementUnlockStatus.eAchievementUnlockRequested)
        {
            yield return 0;
        }
    }

    public void ShowLeaderboards()
    {
        StartCoroutine(DoShowLeaderboards());
    }

    /// <summary>
    /// Follows the same re-authentication rule as DoShowAchievements before opening the leaderboard
    /// UI.
    /// </summary>
    IEnumerator DoShowLeaderboards()
    {
        if (m_AuthenticationStatus != AuthenticationStatus.eAuthenticationSucceeded)
        {
            m_AuthenticationStatus = AuthenticationStatus.eAuthenticationRequested;
            PlayGameServices.authenticate();

            while (m_AuthenticationStatus == AuthenticationStatus.eAuthenticationRequested)
            {
                yield return 0;
            }
            
            if (m_AuthenticationStatus != AuthenticationStatus.eAuthenticationSucceeded)
            {
                yield break;
            }
        }

        PlayGameServices.showLeaderboards();
    }

    /// <summary>
    /// The request is logged before the check, so attempts made while not authenticated still
    /// appear in the log but submit nothing.
    /// </summary>
    public void LeaderboardSubmitScore(string leaderboardID, int score)
    {
        Game.Log("GPGSController.LeaderboardSubmit leaderboardID=" + leaderboardID);
        if (m_AuthenticationStatus != AuthenticationStatus.eAuthenticationSucceeded)
        {
            return;
        }

        StartCoroutine(DoLeaderboardSubmitScore(leaderboardID, score));
    }
    
    enum ScoreSubmitStatus {
        eScoreSubmitRequested,
        eScoreSubmitSucceeded,
        eScoreSubmitFailed
    };

    ScoreSubmitStatus m_ScoreSubmitStatus;

    IEnumerator DoLeaderboardSubmitScore(string leaderboardID, int score)
    {
        m_ScoreSubmitStatus = ScoreSubmitStatus.eScoreSubmitRequested;
        // The int score widens to long for the plugin call without any loss of value.
        PlayGameServices.submitScore(leaderboardID, (long)score, string.Empty);

        while (m_ScoreSubmitStatus == ScoreSubmitStatus.eScoreSubmitRequested)
        {
            yield return 0;
        }
    }

    /// <summary>
    /// The plugin calls this on sign-in; the player id is only logged.
    /// </summary>
    void authenticationSucceededEvent(string playerId)
    {
        Game.Log("GPGSController.authenticationSucceededEvent playerID =" + playerId);
        m_AuthenticationStatus = AuthenticationStatus.eAuthenticationSucceeded;
    }

    void authenticationFailedEvent(string playerId)
    {
        Game.Log("GPGSController.authenticationSucceededEvent playerID =" + playerId);
        m_AuthenticationStatus = AuthenticationStatus.eAuthenticationFailed;
    }
    /// <summary>
    /// Maps a single boolean authentication result onto the same status field that the event
    /// handlers use.
    /// </summary>
    void authenticationCallBackEvent(bool success)
    {
        Game.Log("GPGSController.authenticationSucceededEvent " + success);
        if (success == true)
        {
            m_AuthenticationStatus = AuthenticationStatus.eAuthenticationSucceeded;
        } else
        {
            m_AuthenticationStatus = AuthenticationStatus.eAuthenticationFailed;
        }
    }
    /// <summary>
    /// Success is recorded whether or not the achievement was newly unlocked.
    /// </summary>
    void unlockAchievementSucceededEvent(string achievementID, bool newlyUnlocked)
    {
        Game.Log("GPGSController.unlockAchievementSucceededEvent achievementID=" + achievementID + " newlyUnlocked=" + newlyUnlocked);
        m_AchievementUnlockStatus = AchievementUnlockStatus.eAchievementUnlockSucceeded;
    }

    void unlockAchievementFailedEvent(string achievementID, string error)
    {
        Game.Log("GPGSController.unlockAchievementSucceededEvent achievementID=" + achievementID + " error=" + error);
        m_AchievementUnlockStatus = AchievementUnlockStatus.eAchievementUnlockFailed;
    }

    /// <summary>
    /// Applies the same boolean mapping as authenticationCallBackEvent, this time to the unlock
    /// status.
    /// </summary>
    void unlockAchievementCallbackEvent(bool success)
    {
        Game.Log("GPGSController.unlockAchievementSucceededEvent " + success);
        if (success == true)
        {
            m_AchievementUnlockStatus = AchievementUnlockStatus.eAchievementUnlockSucceeded;
        } else
        {
            m_AchievementUnlockStatus = AchievementUnlockStatus.eAchievementUnlockFailed;
        }
    }

    /// <summary>
    /// A failure only ends the waiting submit coroutine; the score is not retried.
    /// </summary>
    void submitScoreFailedEvent(string leaderboardID, string error)
    {
        Game.Log("GPGSController.submitScoreFailedEvent leaderboardID=" + leaderboardID + " error=" + error);
        m_ScoreSubmitStatus = ScoreSubmitStatus.eScoreSubmitFailed;
    }

    void submitScoreSucceededEvent(string leaderboardID, Dictionary<string,object> scoreReport)
    {
        Game.Log("GPGSController.submitScoreSucceededEvent leaderboardID=" + leaderboardID);
        m_ScoreSubmitStatus = ScoreSubmitStatus.eScoreSubmitSucceeded;
    }

    /// <summary>
    /// Boolean counterpart of the two score event handlers.
    /// </summary>
    void submitScoreCallbackEvent(bool success)
    {
        Game.Log("GPGSController.submitScoreSucceededEvent" + success);
        if (success == true)
        {
            m_ScoreSubmitStatus = ScoreSubmitStatus.eScoreSubmitSucceeded;
        } else
        {
            m_ScoreSubmitStatus = ScoreSubmitStatus.eScoreSubmitFailed;
        }
    }
}
