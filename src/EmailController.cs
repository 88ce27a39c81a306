/*
 * Sends the current screen by email. Update polls the shared Game state each frame; once an email
 * is requested and the pattern has loaded, DoEmail starts the Email coroutine. Email saves the
 * screen as a PNG file and hands its path to a callback, which opens the Android email composer
 * with that file attached. Afterwards it reports the tell-the-world achievement and marks the
 * email state successful.
 */
using System;
using System.IO;
using UnityEngine;
using System.Collections;

public class EmailController : MonoBehaviour { 

    public EmailController() {
    }

    void Start() {
    }

    void Update() {
        if (Game.Instance.m_EmailState == Game.eEmailState.EMAIL_REQUESTED && Game.Instance.m_PaintScene.IsPatternLoadFinished()) {
            DoEmail();
        }
    }

    public void DoEmail()
    {
        Game.Log("EmailController.DoEmail");
        StartCoroutine(Email(delegate (string path) {
            EtceteraAndroid.showEmailComposer("", Game.Instance.m_LanguageController.GetString("SOCIAL_EMAIL_SUBJECT"), Game.Instance.m_LanguageController.GetString("SOCIAL_EMAIL_MESSAGE"), true, path);
        }));
    }

    IEnumerator Email(Action<string> completionHandler)
    {
        // ReadPixels reads the rendered frame buffer, so the capture has to wait until this frame
        // has finished rendering.
        yield return new WaitForEndOfFrame(); 
        Game.Log("EmailController.Email");
        var tex = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        tex.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0, false);

        byte[] bytes = tex.EncodeToPNG();
        Destroy(tex);

        string path = Path.Combine(Application.persistentDataPath, "JalvirioPlayMobile.png");
        File.WriteAllBytes(path, bytes);

        Game.Log("EmailController.Email path=" + path);
        completionHandler(path);

        Game.Instance.m_GPGSController.AchievementMade(GPGSController.Achievements.eTellTheWorld);

        Game.Instance.m_EmailState = Game.eEmailState.EMAIL_SUCCESSFULL;
    }
}
