using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Handles playing of background music and sound effects
/// </summary>
public class AudioController : MonoBehaviour {

    /// <summary>
    /// Values are list indexes into m_AudioClips, so the order must match the LoadAudio calls in
    /// PrepareAudio.
    /// </summary>
    public enum eAudioClips
    {
        CompleteColor = 0,
        FillPiece,
        Finish,
        Miss,
        Restart, 
        SmallPiece,
        TimeOut,
        SelectColor,
        Back, 
        ControlSelect,
        MenuSelect,
        BackgroundMusic
    }



    /// <summary>
    /// Holds our audio clips. Might want to consider 
    /// caching these like we do for Texture2D already.
    /// Loaded all audio at the beginning of the game load.
    /// </summary>
    private List<AudioClip> m_AudioClips;

    /// <summary>
    /// An audio source to play sound fx identifier
    /// </summary>
    public AudioSource m_SoundFxAudioPlayer;

    /// <summary>
    /// An audio source to play background music identifier
    /// </summary>
    public AudioSource m_BackgroundAudioPlayer;

    private Settings m_Settings;

	// Use this for initialization
	public void Start () {

	}

    /// <summary>
    /// Must run before PlayAudio or any volume update, since those use m_Settings and the players
    /// created here.
    /// </summary>
    public void Initialize()
    {
        m_Settings = Game.Instance.m_Settings;
        PrepareAudio();

        // Adjust the volume once the audio players are configured
        m_BackgroundAudioPlayer.volume = m_Settings.GetPreferencesBackgroundMusicVolume() * 0.01f;  // normalize to [0..1]
        m_SoundFxAudioPlayer.volume =  m_Settings.GetPreferencesSoundFxVolume() * 0.01f;  // normalize to [0..1]

    }


    /// <summary>
    /// Create our audio sources and load our audio into
    /// the memory. This should only be done once! Just before
    /// the game is finished being loaded and initalized.
    /// </summary>
    public void PrepareAudio()
    {
        // Each call adds new AudioSource components, so calling this twice leaves extra sources on
        // the object.
        m_SoundFxAudioPlayer = gameObject.AddComponent<AudioSource>();
        m_BackgroundAudioPlayer = gameObject.AddComponent<AudioSource>();
        m_BackgroundAudioPlayer.loop = true;


        m_AudioClips = new List<AudioClip>();

        //CompleteColor = 0
        LoadAudio(@"SP4_CompleteColor");

        //FillPiece = 1
        LoadAudio(@"SP4_FillPiece");
     
        //Finish = 2
        LoadAudio(@"SP4_Finish");
        
        //Miss = 3
        LoadAudio(@"SP4_Miss");
        
        //Restart = 4
        LoadAudio(@"SP4_Restart");

        //SmallPiece = 5
        LoadAudio(@"SP4_SmallPiece");

        //TimeOut = 6
        LoadAudio(@"SP4_TimeOut");

        //SelectColor = 7
        LoadAudio(@"SP4_SelectColor");

        //Back = 8
        LoadAudio(@"SP4_Back");

        //ControlSelect = 9
        LoadAudio(@"SP4_ControlSelect");

        //MenuSelect = 10
        LoadAudio(@"SP4_MenuSelect");

        //BackgroundMusic = 11
        LoadAudio(@"SP4_Background0");

    }


    /**
     * Gets the audio clips and places them into a list. Make sure
     * you add to the eAudioClips enum and insert in the order that
     * the AudioClips are added.
     **/
    private void LoadAudio(string wavFile)
    {
        AudioClip ac = new AudioClip();
        // Resources.Load returns null when no clip exists at the path; the null is still added so
        // later indexes keep their position.
        ac = (AudioClip)Resources.Load(@"Audio/" + wavFile, typeof(AudioClip));
        m_AudioClips.Add(ac);
    } 



    /**
     * Specify the file to play in the audio folder
     **/
    public void PlayAudio(eAudioClips clip)
    {
        // Background music goes to its own looping player so sound effects never cut it off.
        switch(clip)
        {
            case eAudioClips.BackgroundMusic:
                m_BackgroundAudioPlayer.clip = m_AudioClips[(int)clip];
                m_BackgroundAudioPlayer.loop = true;
        
                if (m_Settings.GetPreferencesBackgroundMusicOn())
                {
                    m_BackgroundAudioPlayer.Play();
                }
                break;
        default:
                    m_SoundFxAudioPlayer.clip = m_AudioClips[(int)clip];
                    m_SoundFxAudioPlayer.loop = false;
        
                    // The clip is assigned even when effects are off, so it is silent but ready.
                    if (m_Settings.GetPreferencesSoundFxOn())
                    {
                        m_SoundFxAudioPlayer.Play();
                    }
                    break;
        
        }


    }

	/**
	 * Checks whether we should play a background track or not and sets it so.
	 */
	public void UpdateBackgroundMusic()
	{
		// Only starts or stops playback; the clip must already have been set by PlayAudio.
		if (m_Settings.GetPreferencesBackgroundMusicOn())
		{
			if (!m_BackgroundAudioPlayer.isPlaying)
			{
				m_BackgroundAudioPlayer.Play();
			}
		}
		else
		{
			if (m_BackgroundAudioPlayer.isPlaying)
			{
				m_BackgroundAudioPlayer.Stop();
			}
		}
		
	}


    public void UpdateBackgroundMusicVolume()
    {
        m_BackgroundAudioPlayer.volume = m_Settings.GetPreferencesBackgroundMusicVolume() * 0.01f;
    }


    public void UpdateSoundFxVolume()
    {
        m_SoundFxAudioPlayer.volume = m_Settings.GetPreferencesSoundFxVolume() * 0.01f;
    }


}
