/*
 * Button handlers for scene navigation. Each handler logs, saves the pattern status, plays a sound
 * and then asks Game to load the target scene. Only Back plays the Back clip; all the others play
 * MenuSelect.
 */
using UnityEngine;

public class NavigationPanel : MonoBehaviour
{
	public void OnBackClick()
	{
		Game.Log("OnBackClick");
		// The status is saved before the scene load is requested, so progress is stored before
		// leaving the current scene.
		Pattern.Instance.SaveStatus();
		Game.Instance.m_AudioController.PlayAudio(AudioController.eAudioClips.Back);
		// Unlike the other handlers, this one goes to the previous scene rather than a fixed one.
		Game.Instance.LoadJalvirioPreviousScene();
	}
	
	public void OnHomeClick()
	{
		Game.Log("OnHomeClick");
		Pattern.Instance.SaveStatus();
		Game.Instance.m_AudioController.PlayAudio(AudioController.eAudioClips.MenuSelect);
		// All the fixed-scene handlers pass true as the second argument.
		Game.Instance.LoadJalvirioScene(Game.eScenes.HOME_SCENE, true);
	}
	
	public void OnSetsClick()
	{
		Game.Log("OnSetsClick");
		Pattern.Instance.SaveStatus();
		Game.Instance.m_AudioController.PlayAudio(AudioController.eAudioClips.MenuSelect);
		Game.Instance.LoadJalvirioScene(Game.eScenes.SETS_SCENE, true);
	}
	
	public void OnChoosePatternSelectClick()
	{
		Game.Log("OnPatternSelectClick");
		Pattern.Instance.SaveStatus();
		Game.Instance.m_AudioController.PlayAudio(AudioController.eAudioClips.MenuSelect);
		Game.Instance.LoadJalvirioScene(Game.eScenes.CHOOSE_PATTERN_SCENE, true);
	}
	
	public void OnOptionsClick()
	{
		Game.Log("OnOptionsClick");
		Pattern.Instance.SaveStatus();
		Game.Instance.m_AudioController.PlayAudio(AudioController.eAudioClips.MenuSelect);
		Game.Instance.LoadJalvirioScene(Game.eScenes.OPTIONS_SCENE, true);
	}
	
	public void OnHelpClick()
	{
		Game.Log("OnHelpClick");
		Pattern.Instance.SaveStatus();
		Game.Instance.m_AudioController.PlayAudio(AudioController.eAudioClips.MenuSelect);
		Game.Instance.LoadJalvirioHelpScene();
	}

	public void OnStoreClick()
	{
		Game.Log("OnStoreClick");
		Pattern.Instance.SaveStatus();
		Game.Instance.m_AudioController.PlayAudio(AudioController.eAudioClips.MenuSelect);
		Game.Instance.LoadJalvirioScene(Game.eScenes.STORE_SCENE, true);
	}

}
