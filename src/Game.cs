/*
 * Keeps one persistent Game object alive across scene loads and makes it the hub the rest of the
 * program reaches through Game.Instance. Awake reads the settings file, picks mouse or touch input
 * from the platform, builds plain controllers and attaches keeper components. Start then
 * initializes those controllers and plays background music. Each Should method turns either the
 * game mode from settings or the product set in Awake into a yes or no rule for the paint screen.
 * Scene changes go through LoadJalvirioScene, which keeps a stack of earlier scenes for back
 * navigation, and settings are written back on destroy or on pause.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class Game : MonoBehaviour
{
    /// <summary>
    /// Cached by the Instance getter; Unity's overloaded bool test on it treats a destroyed object
    /// as missing, so the getter looks again after such an object is gone.
    /// </summary>
    private static Game  instance;
        
    public Settings m_Settings;
    
    //                  PROGRAM CONTROLLER STATE VALUES
    public Products m_Product;
    //
    public InputMethod m_InputMethod;
    
    public PaintScene m_PaintScene;
    public PaletteDialog m_PaletteDialog;
    
    /// <summary>
    /// Not assigned in this class; MissKeeper reads its button-down position, so it must be set
    /// before a miss is recorded in Normal, Hint or Timed mode.
    /// </summary>
    public PaintSceneInput m_PaintSceneInput;
    
    /// <summary>
    /// Each load method updates m_CurrentScene. m_PreviousScenes holds scenes to return to, newest
    /// on top, and is created in Initialize.
    /// </summary>
    public eScenes m_CurrentScene;
   public Stack<eScenes> m_PreviousScenes;
    
    public PatternInventory m_PatternInventory;
    
    public ScoreKeeper m_ScoreKeeper;
    public TimeKeeper m_TimeKeeper; // keeps track of the time till the puzzle is completed
    public FinishKeeper m_FinishKeeper;
    public ActivityKeeper m_ActivityKeeper;
    public MissKeeper m_MissKeeper;
    public PaletteController m_PaletteController;
    public MaterialController m_MaterialController;
    public AudioController m_AudioController;
    public LanguageController m_LanguageController;
    public MetricsController m_MetricsController;
    public ChartboostController m_ChartboostController;
    public GPGSController m_GPGSController;
    
    //
    public ePatternRenderStatus m_PatternRenderStatus;
    public Store m_Store;
    public string StarterSet = "SPMM"; // this is the initial pattern set for free users, must be in alpha order
    public string StarterRewardSet = "SP2M"; // this is the second pattern set for free users, which we unlock when they send us feedback, must be in alphaorder
    public int totalFreeSets = 2; // the # of sets we initially give the free user
    public int totalAvailableFreeSets = 2;      // number of free sets available to get in the current build
    
    public Numbers m_Numbers;
    /// <summary>
    /// Full path built by ReadSettings; WriteSettings reuses it, so it stays null until
    /// ReadSettings has run.
    /// </summary>
    public string    m_SettingsFileName;
    /*-----------------------------------------------------------------------------------------
        NOTE: Will not get written to settings file. Should be part of in-app state control.
      ---------------------------------------------------------------------------------------**/
    public eGalleryState m_ScreenShotState;
    public eEmailState m_EmailState;    // Will not get written to settings file.
    public eTwitterState m_TwitterState;    // Will not get written to settings file.
    public eFacebookState m_FacebookState;    // Will not get written to settings file.
    public bool BETA_TEST;
    /// <summary>
    /// The initializer value lasts only until Initialize sets LockedState; after that only
    /// SetProgramLockedState changes it here.
    /// </summary>
    public ProgramLockedState m_ProgramLockedState = ProgramLockedState.UndeterminedState;
    /// <summary>
    /// Set false at the start of Awake and true at the end of Initialize, so it reads true once all
    /// controllers and components exist.
    /// </summary>
    public bool m_bInitialized;
    
    /// <summary>
    /// Only compared against today's date in Awake, and only when BETA_TEST is set.
    /// </summary>
    private System.DateTime BETA_END_DATE = new System.DateTime(2015, 7, 1);
    
    // COLORS
     public static Color SEGPURPLE = new Color(57.0f/255.0f, 67.0f/255.0f, 107.0f/255.0f);
    public static Color DEEPPURPLE = new Color(29.0f/255.0f, 34.0f/255.0f, 54.0f/255.0f);
    public static Color OK_COLOR = new Color(20.0f/255.0f, 183.0f/255.0f, 1.0f/255.0f);
    public static Color HELP_COLOR = new Color(244.0f/255.0f, 155.0f/255.0f, 25.0f/255.0f);
    public static Color MORE_PATTERNS_COLOR = new Color(202.0f/255.0f, 2.0f/255.0f, 150.0f/255.0f);
    public static Color UPSELL_COLOR = new Color(0.0f/255.0f, 10.0f/255.0f, 205.0f/255.0f);
    public static Color WHITE_COLOR = new Color(1,1,1);
    public static Color RED_COLOR = new Color(1,0,0);
    public static Color URL_COLOR = new Color(0.0f, 0.87f, 0.87f);
    
    public static JalvirioColor BLACK_SEGCOLOR = new JalvirioColor(0.00f, 0.00f, 0.00f);       // used by screenshot
    public static JalvirioColor WHITE_SEGCOLOR = new JalvirioColor(1.00f, 1.00f, 1.00f);       // used by screenshot
        
    // THE CODE
    public enum ProgramLockedState {
            LockedState = 0,
            UnlockedState = 1,
            UndeterminedState = 2
        };
      
    // For screenshot option... indicates state of request to read picture.
    public enum eGalleryState {
        GALLERY_DISABLED = 0,       // not available
        GALLERY_REQUESTED = 1,      // requested, but not started.
        GALLERY_FAILED = 2,        // failed to complete--aborted for whatever reason.
        GALLERY_SUCCESSFULL = 3     // success.
    };
    
    // For email option... indicates state of request to read picture.      
    public enum eEmailState {
        EMAIL_DISABLED = 0,          // not available
        EMAIL_REQUESTED = 1,         // requested, but not started.
        EMAIL_FAILED = 2,            // failed to complete--aborted for whatever reason.
        EMAIL_SUCCESSFULL = 3        // success.
    };
    
    // For facebook option... indicates state of request to read picture.
    public enum eFacebookState {
        FACEBOOK_DISABLED = 0,       // not available
        FACEBOOK_REQUESTED = 1,      // requested, but not started.
        FACEBOOK_STARTED = 2,       // started (requested username and tagline.
        FACEBOOK_FAILED = 3,         // failed to complete--aborted for whatever reason.
        FACEBOOK_SUCCESSFULL = 4     // success.
    };
    
    // For twitter option... indicates state of request to read picture.
    public enum eTwitterState {
        TWITTER_DISABLED = 0,       // not available
        TWITTER_REQUESTED = 1,      // requested, but not started.
        TWITTER_STARTED = 2,       // started (requested username and tagline.
        TWITTER_FAILED = 3,         // failed to complete--aborted for whatever reason.
        TWITTER_SUCCESSFULL = 4     // success.
    };
    
    
    public enum ePatternRenderStatus
    {
            PatternNotLoaded = 0,
            PatternLoadStarted = 1,
            PatternLoadFinished = 2
        };
    
    
    // RENAMED IS_PRO_VERSION to SEGPLAY_FULL
    public enum Products
    {
        SEGPLAY_ONLINE = 0,
        SEGPLAY_MOBILE = 1,
        SEGPLAY_FULL = 2,
        NUM_PRODUCTS = 3
    }
    
    // MAINLY for debug.
    // states the input method we're currently in
    public enum InputMethod
    {
        MOUSE_INPUT_METHOD = 0,         // PC, with mouse
        TOUCH_INPUT_METHOD = 1          // touch, or probably, JALVIRIOPlay with mouse
    }
    
    public enum PaletteType
    {
        Original = 0,
        Grey = 1,
        Warm = 2,
        Cool = 3,
        Pastel = 4,
        Sepia = 5,
        numPaletteTypes
    }

    public enum ColorScheme
    {
        BlackOnWhite = 0,
        WhiteOnBlack = 1
    }
    
    // scenes
    public enum eScenes
    {
        /// <summary>
        /// Each value is passed to Application.LoadLevel as a build index, so the order of scenes
        /// in the build must match these numbers.
        /// </summary>
        Intro_Video = 0,
        HOME_SCENE = 1,
        CHOOSE_PATTERN_SCENE = 2,
        MODE_SCENE = 3,
        PAINT_SCENE = 4,
        SETS_SCENE = 5,
        OPTIONS_SCENE = 6,
        INFO_SCENE = 7,
        STORE_SCENE = 8,
        SEGPLAYPC1_SCENE = 9,
        SEGPLAYPC2_SCENE = 10,
        HELP_HOME_SCENE = 11,
        HELP_CHOOSE_PATTERN_SCENE = 12,
        HELP_MODE_SCENE = 13,
        HELP_PAINT_SCENE = 14,
        HELP_OPTIONS_SCENE = 15,
        HELP_STORE_SCENE = 16
    }
    
    // game modes
    public enum GameMode
    {
        /// <summary>
        /// Settings store the mode as an int that is cast to this enum. Every mode switch below
        /// covers all six values, and an int outside 0 to 5 matches no case and returns that
        /// method's starting value.
        /// </summary>
        Normal = 0,
        Scored = 1,
        Hint = 2,
        CreativePaint = 3,
        InstantPaint = 4,
        Timed = 5
    }
    
    /// <summary>
    /// Matches the count of GameMode values but is not derived from the enum, so adding a mode
    /// means updating it by hand.
    /// </summary>
    public static int NUM_GAME_MODES = 6;
    
    /// <summary>
    /// Works out to about 2.73 seconds per piece.
    /// </summary>
    public static float TIMED_SECONDS_PER_PIECE = 60.0f/22.0f; // 22 pieces per 60 seconds
    
    public static int VERSION_CODE = 1;
    public static string VERSION_STRING = "v4.0.14";
    
    /*-----------------------------------------------------------------------------------------
        SINGLETON METHODS
      ---------------------------------------------------------------------------------------**/
    
    public static Game Instance
    {
       // Resolves the singleton in three steps. It first uses the cached field. Next it looks for
       // a scene object named "Game" and caches that object's Game component as found, even if
       // that is null. Otherwise it creates a new object named "Game" and adds a Game, whose Awake
       // runs Initialize during AddComponent.
       get
       {  
          if(instance)
          {
               return instance;
          }
          GameObject gameObject = GameObject.Find("Game");
          if(gameObject)
          {
            instance = gameObject.GetComponent<Game>();
            return instance;
          }
          
          instance = (new GameObject("Game")).AddComponent<Game>();
          return instance;
       }
    }
    
    /*-----------------------------------------------------------------------------------------
        MONOBEHAVIOR METHODS
      ---------------------------------------------------------------------------------------**/
        
    public void Awake()
    {
        // m_Product is fixed here before Initialize, so every product check afterwards sees
        // SEGPLAY_MOBILE unless a caller changes the public field.
        m_bInitialized = false;
        m_Product = Products.SEGPLAY_MOBILE;
        // Keeping this object across Application.LoadLevel is what lets the scene stack, settings
        // and keeper components persist from scene to scene.
        DontDestroyOnLoad(this);      
        Initialize();
        if(BETA_TEST)
        {
            // DateTime.Compare is negative when the end date is earlier than today, so the app
            // quits from the day after the end date onward; on the end date itself it keeps
            // running.
            if(System.DateTime.Compare(BETA_END_DATE,System.DateTime.Today) < 0)
            {
                Log ("Game.Awake beta End");
                Application.Quit(); 
            }
        }       
    }
    
    public void Initialize()
    {
        // singletons
        Log("Game.Initialize ..VERSION_STRING=" + VERSION_STRING + " VERSION_CODE+" + VERSION_CODE.ToString());
        // Settings are created and read first, because the mode and language getters used by the
        // rest of this class and by LanguageController.GetString read from them.
        m_Settings = new Settings();
        ReadSettings();
        
        // Only Android and iPhone builds get touch input; the editor and desktop players fall
        // through to mouse input.
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
            case RuntimePlatform.IPhonePlayer:
                m_InputMethod = InputMethod.TOUCH_INPUT_METHOD;
                break;
            default:
                m_InputMethod = InputMethod.MOUSE_INPUT_METHOD;
                break;
        }
        // Every launch starts locked; only SetProgramLockedState changes that afterwards.
        m_ProgramLockedState = ProgramLockedState.LockedState;
        m_PreviousScenes = new Stack<eScenes>();
        // The stack starts empty and the current scene starts as Intro_Video, so the first
        // remembered load pushes Intro_Video as the bottom entry.
        m_CurrentScene = eScenes.Intro_Video;
        // These controllers are plain objects built here and initialized in Start.
        // LanguageController is the exception and loads its language files in its own constructor.
        m_PaletteController = new PaletteController();
        m_MaterialController = new MaterialController();
        m_LanguageController = new LanguageController();
        m_MetricsController = new MetricsController();
        // Each AddComponent and GetComponent pair attaches a component to this object and stores
        // the first component of that type. Another call to Initialize would add a second copy
        // while the field still points at the first.
        gameObject.AddComponent<GPGSController>();
        m_GPGSController = GetComponent<GPGSController>();

        m_Numbers = new Numbers();
        
        
        gameObject.AddComponent<AudioController>();
        m_AudioController = GetComponent<AudioController>();
        
        gameObject.AddComponent<ScoreKeeper>();
        m_ScoreKeeper = GetComponent<ScoreKeeper>();
        
        gameObject.AddComponent<TimeKeeper>();
        m_TimeKeeper = GetComponent<TimeKeeper>();
        
        gameObject.AddComponent<FinishKeeper>();
        m_FinishKeeper = GetComponent<FinishKeeper>();
        
        gameObject.AddComponent<ActivityKeeper>();
        m_ActivityKeeper = GetComponent<ActivityKeeper>();
        
        gameObject.AddComponent<MissKeeper>();
        m_MissKeeper = GetComponent<MissKeeper>();
        
        gameObject.AddComponent<PatternInventory>();
        m_PatternInventory = GetComponent<PatternInventory>();

        gameObject.AddComponent<Store>();
        m_Store = GetComponent<Store>();
        
        // The listener sits on the persistent Game object, so it survives scene loads with it.
        gameObject.AddComponent<AudioListener>();
        
        
        gameObject.AddComponent<ChartboostController>();
        m_ChartboostController = GetComponent<ChartboostController>();

        // must be been initialized after settings.
        m_ScreenShotState = eGalleryState.GALLERY_DISABLED;
        // Every launch starts with all four sharing options disabled, whatever the settings file
        // holds.
        m_EmailState = eEmailState.EMAIL_DISABLED;
        m_TwitterState = eTwitterState.TWITTER_DISABLED;
        m_FacebookState = eFacebookState.FACEBOOK_DISABLED;
        m_bInitialized = true;
        

    }
    
    public void Start()
    {
        // Runs after Awake, so the components added in Initialize already exist. The launch event
        // is logged only after the metrics session has been started.
        m_AudioController.Initialize();
        m_AudioController.PlayAudio(AudioController.eAudioClips.BackgroundMusic);
        m_PaletteController.Initialize();
        m_MaterialController.Initialize();
        m_MetricsController.Initialize();
        m_MetricsController.AddLauchMetric();
    }
    
    public void OnDestroy()
    {
        // Saves to the path ReadSettings built; a Game created through Instance has done that in
        // Awake.
        WriteSettings();
    }

    // A phone can end a game in the background without destroying it, so settings are also saved
    // when the game is sent there.
    public void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
            WriteSettings();
    }
     public void SetProgramLockedState(ProgramLockedState state)
     {
        // Only LockedState logs as locked; UndeterminedState logs as unlocked, though the stored
        // state is still the one passed in.
        if(state == ProgramLockedState.LockedState)
        {
            Log ("Game.SetProgramLockedState  setting state to locked state");
        }
        else
        {
            Log ("Game.SetProgramLockedState  setting state to unlocked state");
        }
        m_ProgramLockedState = state;
     }
        
    public void Update()
    {
        
        
    }
    
    /*-----------------------------------------------------------------------------------------
        END MONOBEHAVIOR METHODS
      ---------------------------------------------------------------------------------------**/


    
    /*-----------------------------------------------------------------------------------------
        DEBUG METHODS
      ---------------------------------------------------------------------------------------**/
    static bool m_bDoLogging = false;
    /// <summary>
    /// m_bDoLogging is false and nothing here sets it, so these three methods print nothing.
    /// Callers still pay for building their message strings, since arguments are evaluated before
    /// the call.
    /// </summary>
    public static void Log(string logstring)
    {
        if(m_bDoLogging)
            Debug.Log (logstring);
    }
    
    public static void LogError(string logstring)
    {
        if(m_bDoLogging)    
            Debug.LogError(logstring);
    }
    public static void LogWarning(string logstring)
    {
        if(m_bDoLogging)
            Debug.LogWarning(logstring);
    }
    // DEBUG
    /*-----------------------------------------------------------------------------------------
        END DEBUG METHODS
      ---------------------------------------------------------------------------------------**/

    
    /*-----------------------------------------------------------------------------------------
        GAME METHODS
      ---------------------------------------------------------------------------------------**/
    public bool ShouldShowPaletteButton()
    {
        // Starts true, unlike the other mode checks, so a mode value outside the enum shows the
        // button.
        bool bResult = true;
        switch((GameMode)m_Settings.GetProgramGameMode())
        {
            // In the four modes that show numbers, the button hides once Pattern.Instance reports
            // zero pieces remaining. Creative painting always shows it and instant painting never
            // does.
            case GameMode.Normal:
            case GameMode.Scored:
            case GameMode.Hint:
            case GameMode.Timed:
                // only allow showing the palette button if we have pieces remaining
                if(Pattern.Instance.m_PiecesRemaining == 0)
                {
                    bResult = false;
                }
                else
                {
                    bResult = true;
                }
                break;
            case GameMode.CreativePaint:
                bResult = true;
                break;
            case GameMode.InstantPaint:
                bResult = false;
                break;
        }

        return (bResult);
    }
    /// <summary>
    /// Scored and Timed show the clock; ShouldShowPause and ShouldResetAfterLoad use the same split
    /// of modes.
    /// </summary>
    public bool ShouldShowClock()
    {
        bool bResult = false;
        switch((GameMode)m_Settings.GetProgramGameMode())
        {
            case GameMode.Normal:
            case GameMode.Hint:
            case GameMode.CreativePaint:
            case GameMode.InstantPaint:
                bResult = false;
                break;
            case GameMode.Scored:
            case GameMode.Timed:
                bResult = true;
                break;
        }
        return(bResult);
    }
    /// <summary>
    /// Only Scored shows a score, so Timed has a clock and a pause button but no score.
    /// </summary>
    public bool ShouldShowScore()
    {
        bool bResult = false;
        switch((GameMode)m_Settings.GetProgramGameMode())
        {
            case GameMode.Normal:
            case GameMode.Hint:
            case GameMode.CreativePaint:
            case GameMode.InstantPaint:
            case GameMode.Timed:
                bResult = false;
                break;
            case GameMode.Scored:
                bResult = true;
                break;
        }
        return(bResult);
    }
    public bool ShouldShowPause()
    {
        bool bResult = false;
        switch((GameMode)m_Settings.GetProgramGameMode())
        {
            case GameMode.Normal:
            case GameMode.Hint:
            case GameMode.CreativePaint:
            case GameMode.InstantPaint:
                bResult = false;
                break;
            case GameMode.Scored:
            case GameMode.Timed:
                bResult = true;
                break;
        }
        return(bResult);
    }
    /// <summary>
    /// True in the same four modes as ShouldCalculateUnfilledPieces and both number checks; the two
    /// paint modes return false.
    /// </summary>
    public bool ShouldAdvancePalette()
    {
        bool    bResult = false;
        switch((GameMode)m_Settings.GetProgramGameMode())
        {
            case GameMode.Normal:
            case GameMode.Scored:
            case GameMode.Hint:
            case GameMode.Timed:
                bResult = true;
                break;
            case GameMode.CreativePaint:
            case GameMode.InstantPaint:
                bResult = false;
                break;
        }
            return(bResult);
    }
    
    /// <summary>
    /// Every mode except CreativePaint checks for completion, including InstantPaint, which shows
    /// no numbers.
    /// </summary>
    public bool ShouldCheckIfFinished()
    {
        bool    bResult = false;
        switch((GameMode)m_Settings.GetProgramGameMode())
        {
            case GameMode.Normal:
            case GameMode.Scored:
            case GameMode.Hint:
            case GameMode.InstantPaint:
            case GameMode.Timed:
                bResult = true;
                break;
            case GameMode.CreativePaint:
                bResult = false;
                break;
        }
        return(bResult);
    }
    
    /// <summary>
    /// Only Scored checks for a time-out; Timed shows the clock but returns false here.
    /// </summary>
    public bool ShouldCheckIfTimedOut()
    {
        bool bResult = false;
        switch((GameMode)m_Settings.GetProgramGameMode())
        {
            case GameMode.Scored:
                bResult = true;
                break;
            case GameMode.Normal:
            case GameMode.Hint:
            case GameMode.CreativePaint:
            case GameMode.InstantPaint:
            case GameMode.Timed:
                bResult = false;
                break;
        }            
        return(bResult);
    }
    
    public bool ShouldCalculateUnfilledPieces()
    {
        bool    bResult = false;
        switch((GameMode)m_Settings.GetProgramGameMode())
        {
            case GameMode.Normal:
            case GameMode.Scored:
            case GameMode.Hint:
            case GameMode.Timed:
                bResult = true;
                break;
            case GameMode.CreativePaint:
            case GameMode.InstantPaint:
                bResult = false;
                break;
        }
        return(bResult);
    }
    
    /// <summary>
    /// True for Scored and Timed, the same two modes that show a clock and pause.
    /// </summary>
    public bool ShouldResetAfterLoad()
    {
        bool bResult = false;
        switch((GameMode)m_Settings.GetProgramGameMode())
        {
            case GameMode.Normal:
            case GameMode.Hint:
            case GameMode.CreativePaint:
            case GameMode.InstantPaint:
                bResult = false;
            break;
            case GameMode.Scored:
            case GameMode.Timed:
                bResult = true;
                break;
        }
        return(bResult);
    }
    public bool ShouldShowNumbersInPattern()
    {
        bool bResult = false;
        switch((GameMode)m_Settings.GetProgramGameMode())
        {
            case GameMode.Normal:
            case GameMode.Scored:
            case GameMode.Hint:
            case GameMode.Timed:
                bResult = true;
                break;
            case GameMode.CreativePaint:
            case GameMode.InstantPaint:
                bResult = false;
                break;
        }
        return(bResult);
    }
    
    public bool ShouldShowNumbersInPalette()
    {
        bool bResult = false;
        switch((GameMode)m_Settings.GetProgramGameMode())
        {
            case GameMode.Normal:
            case GameMode.Scored:
            case GameMode.Hint:
            case GameMode.Timed:
                bResult = true;
                break;
            case GameMode.CreativePaint:
            case GameMode.InstantPaint:
                bResult = false;
                break;
        }
        return(bResult);
    }
    
    /// <summary>
    /// With m_Product set to SEGPLAY_MOBILE in Awake, multi-click is on. Lighting, frame and mat
    /// support need SEGPLAY_FULL and so are off.
    /// </summary>
    public bool ShouldSupportMultiClick()
    {
        return (m_Product == Products.SEGPLAY_FULL || m_Product == Products.SEGPLAY_MOBILE);
    }
    
    public bool ShouldSupportLighting()
    {
        return (m_Product == Products.SEGPLAY_FULL);
    }
    
    public bool ShouldSupportFrame()
    {
        return (m_Product == Products.SEGPLAY_FULL);
    }
    
    public bool ShouldSupportMat()
    {
        return (m_Product == Products.SEGPLAY_FULL);
    }

    public int NumberPreDefinedPaletteColors()
    {
        // Also the result for NUM_PRODUCTS or any unlisted value; only SEGPLAY_FULL gets 48.
        int nPaletteColors = 32;
        switch(m_Product)
        {
            case Products.SEGPLAY_ONLINE:
            case Products.SEGPLAY_MOBILE:
                nPaletteColors = 32;
            break;
            case Products.SEGPLAY_FULL:
                nPaletteColors = 48;
                break;
        }
        return(nPaletteColors);
    }
    /*-----------------------------------------------------------------------------------------
        END GAME METHODS
      ---------------------------------------------------------------------------------------**/
     
    /*-----------------------------------------------------------------------------------------
        SCENE METHODS
      ---------------------------------------------------------------------------------------**/  
    public void LoadJalvirioScene(eScenes scene, bool bRememberPrevious)
    {
        
        // With bRememberPrevious false, the current scene is dropped from history, so back
        // navigation skips it.
        if(bRememberPrevious)
        {
           m_PreviousScenes.Push(m_CurrentScene);
        }
        
        Instance.m_CurrentScene = scene;
        Application.LoadLevel((int)scene);
    }
    
    public void LoadJalvirioPreviousScene()
    {
        eScenes previousScene;
        // Pops only while two or more scenes are stacked, so the bottom entry stays. For example,
        // going from Intro to Home to Paint with both loads remembered stacks Intro_Video and
        // HOME_SCENE. Back pops HOME_SCENE; a second back finds one entry and loads HOME_SCENE
        // without popping.
        if(m_PreviousScenes.Count > 1)
        {
            previousScene = m_PreviousScenes.Pop();
        }
        else
        {
            previousScene = eScenes.HOME_SCENE;
        }

        // The scene being left is not pushed, so a back move cannot itself be undone by another
        // back.
        Instance.m_CurrentScene = previousScene;
        Application.LoadLevel((int)previousScene);
        
       
    }
    
    public void LoadJalvirioHelpScene()
    {
        // Each help load pushes the current scene, so LoadJalvirioPreviousScene returns to it.
        // Scenes without their own help page, including the help scenes themselves, fall to
        // HELP_HOME_SCENE.
        switch(m_CurrentScene)
        {
            case eScenes.HOME_SCENE:
              LoadJalvirioScene(eScenes.HELP_HOME_SCENE,true);
                break;
            case eScenes.CHOOSE_PATTERN_SCENE:
                LoadJalvirioScene(eScenes.HELP_CHOOSE_PATTERN_SCENE,true);
                break;
            case eScenes.MODE_SCENE:
                LoadJalvirioScene(eScenes.HELP_MODE_SCENE,true);
                break;
            case eScenes.PAINT_SCENE:
                LoadJalvirioScene(eScenes.HELP_PAINT_SCENE,true);
                break;
            case eScenes.OPTIONS_SCENE:
                LoadJalvirioScene(eScenes.HELP_OPTIONS_SCENE,true);
                break;   
            case eScenes.STORE_SCENE:
                LoadJalvirioScene(eScenes.HELP_STORE_SCENE,true);
                break;         
            default:
                LoadJalvirioScene(eScenes.HELP_HOME_SCENE,true);
                break;
        }
    }
    /*-----------------------------------------------------------------------------------------
        END SCENE METHODS
      ---------------------------------------------------------------------------------------**/  
    
    
     /*-----------------------------------------------------------------------------------------
        READ WRITE  METHODS
      ---------------------------------------------------------------------------------------**/  
    public static string SETTINGS_FILENAME = "settings.txt";
    public void WriteSettings() {
        m_Settings.SaveSettings(m_SettingsFileName);
    }
       
    public void ReadSettings() {
        string basepath = Application.persistentDataPath;
        // For example, a persistent data path of /data/app gives /data/app/settings.txt, since
        // AltDirectorySeparatorChar is '/'.
        m_SettingsFileName = basepath + System.IO.Path.AltDirectorySeparatorChar + SETTINGS_FILENAME;
        m_Settings.ReadSettings(m_SettingsFileName);
    }
     /*-----------------------------------------------------------------------------------------
        END READ WRITE  METHODS
      ---------------------------------------------------------------------------------------**/  
}
