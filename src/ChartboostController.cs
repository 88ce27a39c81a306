using UnityEngine;
using ChartboostSDK;

/// <summary>
/// Shows the ad network's interstitial before a menu opens the next scene, and its rewarded
/// videos, each of which counts towards unlocking the starter reward set.
/// </summary>
public class ChartboostController : MonoBehaviour
{
	const string AD_LOCATION = "Default";

	/// <summary>
	/// True while an ad covers the screen; the menus block their UI while it is set.
	/// </summary>
	public bool shouldBlockSceneUI;

	Game.eScenes m_NextScene;

	void Start()
	{
		Chartboost.init(KeyConstants.CHARTBOOST_APPID_ANDROID, KeyConstants.CHARTBOOST_APPSIGN_ANDROID);
	}

	void OnEnable()
	{
		Chartboost.didCloseInterstitial += didCloseInterstitial;
		Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
		Chartboost.didCloseRewardedVideo += didCloseRewardedVideo;
	}

	void OnDisable()
	{
		Chartboost.didCloseInterstitial -= didCloseInterstitial;
		Chartboost.didCompleteRewardedVideo -= didCompleteRewardedVideo;
		Chartboost.didCloseRewardedVideo -= didCloseRewardedVideo;
	}

	/// <summary>
	/// Shows an interstitial; the next scene opens when it closes, which the network also reports
	/// when it has none to show.
	/// </summary>
	public void ShowInterstital(Game.eScenes next)
	{
		Game.Log("ChartboostController.ShowInterstital next=" + next);
		m_NextScene = next;
		shouldBlockSceneUI = true;
		Chartboost.showInterstitial(AD_LOCATION);
	}

	public void ShowCacheRewardedVideo()
	{
		Game.Log("ChartboostController.ShowCacheRewardedVideo");
		shouldBlockSceneUI = true;
		Chartboost.showRewardedVideo(AD_LOCATION);
	}

	void didCloseInterstitial(string location)
	{
		Game.Log("ChartboostController.didCloseInterstitial");
		shouldBlockSceneUI = false;
		Game.Instance.LoadJalvirioScene(m_NextScene, true);
	}

	/// <summary>
	/// A video watched to the end adds one to "Reward"; ChoosePatternScene unlocks the reward set
	/// at 6 and redraws its lock through UpdateUIAfterRewardSuccess.
	/// </summary>
	void didCompleteRewardedVideo(string location, int reward)
	{
		Game.Log("ChartboostController.didCompleteRewardedVideo");
		PlayerPrefs.SetInt("Reward", PlayerPrefs.GetInt("Reward", 0) + 1);
		PlayerPrefs.Save();

		ChoosePatternScene choosePatternScene = FindObjectOfType<ChoosePatternScene>();
		if(choosePatternScene != null)
		{
			choosePatternScene.SendMessage("UpdateUIAfterRewardSuccess");
		}
	}

	void didCloseRewardedVideo(string location)
	{
		shouldBlockSceneUI = false;
	}
}
