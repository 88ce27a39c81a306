/*
 * Exposes one palette list entry's button, name text and thumbnail image as public fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class PaletteListButton : MonoBehaviour {

    public Button button;
    public Text paletteName;
    public Image paletteThumbnailIcon;
}
