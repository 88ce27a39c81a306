/*
 * Logs a back click and does nothing else.
 */
using UnityEngine.UI;

public class Navigation
{
	public void OnBackClick() {
		Game.Log("OnBackClick");
	}
}
