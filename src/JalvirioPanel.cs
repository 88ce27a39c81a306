/*
 * Base panel that, in Start, caches references to the game's shared controllers and keepers, and
 * in Update turns elapsed time into a frame number. Frame numbers advance every fifth of a second
 * and wrap to zero after a long run.
 */
using UnityEngine;

public class JalvirioPanel : MonoBehaviour
{

    /// <summary>
    /// Length of one frame in seconds; 1.0 s of elapsed time gives frame 5.
    /// </summary>
    private const float FRAME_TIME = 0.20f;     // 20% of a second


    /// <summary>
    /// Set only at the end of Start, so it marks that the references below are filled.
    /// </summary>
    public bool m_bStarted = false;
    public float m_DeltaTime = 0;
    public int m_FrameNum = 0;            // Zero based
    public bool m_bActive = true;
    public bool m_bEnabled = true;

    public Game m_Game;
    public Settings m_Settings;
    public PaletteController m_PaletteController;
    public MaterialController m_MaterialController;
    public PatternInventory m_PatternInventory;
    public LanguageController m_LanguageController;
    public MetricsController m_MetricsController;
    public GPGSController m_GPGSController;
    public Clock m_Clock;
    public Pattern m_Pattern;
    public MissKeeper m_MissKeeper;
    public ScoreKeeper m_ScoreKeeper;
    public TimeKeeper m_TimeKeeper;
    public FinishKeeper m_FinishKeeper;
    public ActivityKeeper m_ActivityKeeper;
    public AudioController m_AudioController;
    public ChartboostController m_ChartboostController;
    public Store m_Store;


    // Use this for initialization
    public virtual void Start () 
    {


        // Each reference is copied once here; a derived Start that skips base.Start() leaves all
        // of them null.
        m_Game = Game.Instance;
        m_Settings = Game.Instance.m_Settings;
        m_PaletteController = Game.Instance.m_PaletteController;
        m_MaterialController = Game.Instance.m_MaterialController;
        m_PatternInventory = Game.Instance.m_PatternInventory;
        m_LanguageController = Game.Instance.m_LanguageController;
        m_MetricsController = Game.Instance.m_MetricsController;
        m_GPGSController = Game.Instance.m_GPGSController;
        // Clock and Pattern come from their own Instance properties, not from Game.
        m_Clock = Clock.Instance;
        m_Pattern = Pattern.Instance;
        m_MissKeeper = Game.Instance.m_MissKeeper;
        m_ScoreKeeper = Game.Instance.m_ScoreKeeper;
        m_TimeKeeper = Game.Instance.m_TimeKeeper;
        m_FinishKeeper = Game.Instance.m_FinishKeeper;
        m_ActivityKeeper = Game.Instance.m_ActivityKeeper;
        m_AudioController = Game.Instance.m_AudioController;
        m_ChartboostController = Game.Instance.m_ChartboostController;
        m_Store = Game.Instance.m_Store;


        m_DeltaTime = 0;
        m_FrameNum = 0;
        m_bStarted  = true;



    }


    // Update is called once per frame
    public virtual void Update () 
    {

        m_DeltaTime += Time.deltaTime;

        // Truncated division, e.g. 0.45 s elapsed / 0.20 gives frame 2.
        m_FrameNum = (int) (m_DeltaTime/FRAME_TIME);

        // Do this in order to prevent the frame count from getting too high
        // while the puzzle is not in play
        if (m_FrameNum > 30*1000) 
        {
            // 30000 frames at 0.20 s is 6000 s; both values restart together so the next frame is
            // 0.
            m_DeltaTime = 0;
            m_FrameNum = 0;
        }

    }


}
