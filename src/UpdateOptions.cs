/*
 * Calls SetUpdate on the assigned options scene whenever this component is enabled.
 */
using UnityEngine;

public class UpdateOptions : MonoBehaviour {
	public OptionsScene optionScene;
	void OnEnable () {	
		optionScene.SetUpdate();
	}	
}
