/*
 * Holds references to the UI parts of one set entry in a list.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetListButton : MonoBehaviour
{
    public Button setButton;

    public Text setName;
    public Image setThumbnail;
    public Image setBorder;
    public Image setDifficulty;
    public Image setLeaderboard;
}
