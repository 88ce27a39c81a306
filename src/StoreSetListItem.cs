/*
 * Holds references to the UI parts of one set entry in the store list: name, new badge,
 * difficulty, piece count, thumbnail, price and buy button.
 */
using UnityEngine;
using UnityEngine.UI;


public class StoreSetListItem : MonoBehaviour
{
    public Image setBackgroundImage;
    public Text setNameText;
    public Image setNewImage;
    public Text setNewText;
    public Image setLeaderboardImage;
    public Image setDifficultyImage;
    public Text setNumberPiecesText;
    public Image setThumbnailImage;
    public Image setCheckboxImage;
    public Text setPriceText;
    public Button setButton;
    public Text setButtonText;
    public Text setText;

}
