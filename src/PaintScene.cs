/// <summary>
/// Runs the painting screen: Start collects the named UI objects into lists, builds index-aligned
/// lists of their Text, Slider, Image, Button and RectTransform components, links the palette,
/// yes/no and loading dialogs to this scene and marks the pattern as not loaded. Update waits until
/// all three dialogs have started, then runs the LoadPattern coroutine, which builds or reuses the
/// pattern and restores its saved status before setting the render status to finished. From then on
/// Update refreshes the HUD each frame and watches for time-out. Button handlers store a question
/// in m_YesNoQuestion and open the yes/no dialog; Update reads the answer and calls DoRestart or
/// DoComplete.
/// </summary>
public class PaintScene : JalvirioScene {
	/// <summary>
	/// Texture whose lower-left 64x64 region becomes the palette launch button sprite until a
	/// working palette is shown.
	/// </summary>
	public UnityEngine.Texture2D m_StartNumbertexture;

	/// <summary>
	/// Records which question the yes/no dialog is asking, so Update knows whether a "yes" means
	/// restart or complete.
	/// </summary>
	public PaintScene.eYesNoQuestions m_YesNoQuestion;
	private PaletteDialog m_PaletteDialogComponent;
	private YesNoDialog m_YesNoDialogComponent;
	private LoadingProgressDialog m_LoadingProgressDialogComponent;

	private System.Collections.Generic.List<UnityEngine.GameObject> m_PaletteLaunchButtons;
	private System.Collections.Generic.List<UnityEngine.GameObject> m_ModeButtons;
	private System.Collections.Generic.List<UnityEngine.GameObject> m_PatternNameTexts;
	private System.Collections.Generic.List<UnityEngine.GameObject> m_InputRegions;
	private System.Collections.Generic.List<UnityEngine.GameObject> m_RemainingTexts;
	private System.Collections.Generic.List<UnityEngine.GameObject> m_MissesTexts;
	private System.Collections.Generic.List<UnityEngine.GameObject> m_ClockTexts;
	private System.Collections.Generic.List<UnityEngine.GameObject> m_ScoreTexts;
	private System.Collections.Generic.List<UnityEngine.GameObject> m_PauseButtons;
	private System.Collections.Generic.List<UnityEngine.GameObject> m_PausedTexts;
	private System.Collections.Generic.List<UnityEngine.GameObject> m_TimesUpTexts;
	private System.Collections.Generic.List<UnityEngine.GameObject> m_UIBlockImages;
	private System.Collections.Generic.List<UnityEngine.GameObject> m_PaintingProgresses;
	private System.Collections.Generic.List<UnityEngine.GameObject> m_HintButtons;
	private System.Collections.Generic.List<UnityEngine.GameObject> m_LeaderboardImages;
	private System.Collections.Generic.List<UnityEngine.GameObject> m_UndoButtons;
	private System.Collections.Generic.List<UnityEngine.GameObject> m_ColorBurstParticleSystems;
	private System.Collections.Generic.List<UnityEngine.GameObject> m_PaletteTitleText;
	private System.Collections.Generic.List<UnityEngine.GameObject> m_GetMorePatternsTexts;
	/// <summary>
	/// Index-aligned with m_InputRegions; UpdatePaintingRect reads both lists with the same
	/// counter.
	/// </summary>
	private System.Collections.Generic.List<UnityEngine.RectTransform> m_InputRegionRectTransform;
	private System.Collections.Generic.List<UnityEngine.UI.Button> m_PaletteLaunchButtonsButton;
	private System.Collections.Generic.List<UnityEngine.UI.Text> m_PatternNameTextsText;
	private System.Collections.Generic.List<UnityEngine.UI.Text> m_RemainingTextsText;
	private System.Collections.Generic.List<UnityEngine.UI.Slider> m_PaintingProgressesSlider;
	private System.Collections.Generic.List<UnityEngine.UI.Text> m_MissesTextsText;
	private System.Collections.Generic.List<UnityEngine.UI.Text> m_ClockTextsText;
	private System.Collections.Generic.List<UnityEngine.UI.Text> m_ScoreTextsText;
	private System.Collections.Generic.List<UnityEngine.UI.Image> m_HintButtonsImage;
	private JalvirioCamera m_JalvirioCamera;

	/// <summary>
	/// World-space rectangle of the active input region, recomputed every frame in
	/// UpdatePaintingRect.
	/// </summary>
	public UnityEngine.Rect m_PaintingRect;

	/// <summary>
	/// Request flag: set by DoComplete and DoRestart and cleared by UpdateUI once it has redrawn
	/// the launch buttons.
	/// </summary>
	public bool m_bUpdatePaletteLaunchButton;

	private UnityEngine.Sprite m_HintSprite0;
	private UnityEngine.Sprite m_HintSprite1;
	private UnityEngine.Sprite m_HintSprite2;
	private PatternInventory.PatternInfo m_PatternInfo;
	/// <summary>
	/// Reused four-element buffer for GetWorldCorners, so no new array is made each frame.
	/// </summary>
	private UnityEngine.Vector3[] m_Corners;
	/// <summary>
	/// The m_Last* values cache what the HUD last showed; -1 is used as "nothing shown yet" so the
	/// texts are rewritten on the first UpdateUI pass.
	/// </summary>
	private int m_LastPiecesRemaining;
	private int m_LastNumMisses;
	private int m_LastScore;
	private int m_LastPaletteId;

	/// <summary>
	/// True for a short window after DelayInputProcessing, during which AllowPatternInputProcessing
	/// refuses pattern input.
	/// </summary>
	private bool m_bDelayInput;

	public enum eYesNoQuestions {
		RESTART_YESNO,
		FASTFORWARD_YESNO
	}

	private void Awake () {
		Game.Log ("PaintScene.Awake");
	}

	// Use this for initialization
	public override void Start () {
		Game.Log ("PaintScene.Start");
		base.Start ();
		m_Game.m_PaintScene = this;
		m_InputRegions = FindGameObjectsWithName ("InputRegion");
		m_ModeButtons = FindGameObjectsWithName ("ModeButton");
		m_PatternNameTexts = FindGameObjectsWithName ("PatternNameText");
		m_PaletteLaunchButtons = FindGameObjectsWithName ("PaletteLaunchButton");
		m_RemainingTexts = FindGameObjectsWithName ("RemainingText");
		m_MissesTexts = FindGameObjectsWithName ("MissesText");
		m_ClockTexts = FindGameObjectsWithName ("ClockText");
		m_ScoreTexts = FindGameObjectsWithName ("ScoreText");
		m_PauseButtons = FindGameObjectsWithName ("PauseButton");
		m_PausedTexts = FindGameObjectsWithName ("PausedText");
		m_TimesUpTexts = FindGameObjectsWithName ("TimesUpText");
		m_UIBlockImages = FindGameObjectsWithName ("UIBlockImage");
		m_PaintingProgresses = FindGameObjectsWithName ("PaintingProgress");
		m_HintButtons = FindGameObjectsWithName ("HintButton");
		m_LeaderboardImages = FindGameObjectsWithName ("LeaderboardImage");
		m_UndoButtons = FindGameObjectsWithName ("UndoButton");
		m_ColorBurstParticleSystems = FindGameObjectsWithName ("ColorBurstParticle");
		m_PaletteTitleText = FindGameObjectsWithName ("PaletteTitleText");
		m_GetMorePatternsTexts = FindGameObjectsWithName ("GetMorePatternsText");

		// Hint buttons are visible only in Hint mode; UpdateUI applies the same rule again every
		// frame.
		for (int Counter = 0; Counter < m_HintButtons.Count; Counter++) {
			m_HintButtons [Counter].SetActive (m_Settings.GetProgramGameMode () == (int)Game.GameMode.Hint);
		}

		foreach (UnityEngine.GameObject TimesUpText in m_TimesUpTexts) {
			TimesUpText.GetComponent<UnityEngine.UI.Text> ().text = m_LanguageController.GetString ("PAINT_TIMESUP");
		}	

		foreach (UnityEngine.GameObject PausedText in m_PausedTexts) {
			PausedText.GetComponent<UnityEngine.UI.Text> ().text = m_LanguageController.GetString ("PAINT_PAUSED");
		}	

		foreach (UnityEngine.GameObject PaletteTitleText in m_PaletteTitleText) {
			PaletteTitleText.GetComponent<UnityEngine.UI.Text> ().text = m_LanguageController.GetString ("PAINT_PALETTE_TITLE");
		}	

		foreach (UnityEngine.GameObject GetMorePatternsText in m_GetMorePatternsTexts) {
			GetMorePatternsText.GetComponent<UnityEngine.UI.Text> ().text = m_LanguageController.GetString ("HOME_GETMOREPATTERNS");
		}	

		// Each component list is built in the same order as its GameObject list, so UpdateUI can
		// index both lists with one counter.
		m_InputRegionRectTransform = new System.Collections.Generic.List<UnityEngine.RectTransform> ();
		foreach (UnityEngine.GameObject InputRegion in m_InputRegions) {
			m_InputRegionRectTransform.Add (InputRegion.GetComponent<UnityEngine.RectTransform> ());
		}

		m_PaletteLaunchButtonsButton = new System.Collections.Generic.List<UnityEngine.UI.Button> ();
		foreach (UnityEngine.GameObject PaletteLaunchButton in m_PaletteLaunchButtons) {
			m_PaletteLaunchButtonsButton.Add (PaletteLaunchButton.GetComponent<UnityEngine.UI.Button> ());
		}

		m_PatternNameTextsText = new System.Collections.Generic.List<UnityEngine.UI.Text> ();
		foreach (UnityEngine.GameObject PatternNameText in m_PatternNameTexts) {
			m_PatternNameTextsText.Add (PatternNameText.GetComponent<UnityEngine.UI.Text> ());
		}

		m_RemainingTextsText = new System.Collections.Generic.List<UnityEngine.UI.Text> ();
		foreach (UnityEngine.GameObject RemainingText in m_RemainingTexts) {
			m_RemainingTextsText.Add (RemainingText.GetComponent<UnityEngine.UI.Text> ());
		}

		m_PaintingProgressesSlider = new System.Collections.Generic.List<UnityEngine.UI.Slider> ();
		foreach (UnityEngine.GameObject PaintingProgress in m_PaintingProgresses) {
			m_PaintingProgressesSlider.Add (PaintingProgress.GetComponent<UnityEngine.UI.Slider> ());
		}

		m_MissesTextsText = new System.Collections.Generic.List<UnityEngine.UI.Text> ();
		foreach (UnityEngine.GameObject MissesText in m_MissesTexts) {
			m_MissesTextsText.Add (MissesText.GetComponent<UnityEngine.UI.Text> ());
		}

		m_ClockTextsText = new System.Collections.Generic.List<UnityEngine.UI.Text> ();
		foreach (UnityEngine.GameObject ClockText in m_ClockTexts) {
			m_ClockTextsText.Add (ClockText.GetComponent<UnityEngine.UI.Text> ());
		}

		m_ScoreTextsText = new System.Collections.Generic.List<UnityEngine.UI.Text> ();
		foreach (UnityEngine.GameObject ScoreText in m_ScoreTexts) {
			m_ScoreTextsText.Add (ScoreText.GetComponent<UnityEngine.UI.Text> ());
		}

		m_HintButtonsImage = new System.Collections.Generic.List<UnityEngine.UI.Image> ();
		foreach (UnityEngine.GameObject HintButton in m_HintButtons) {
			m_HintButtonsImage.Add (HintButton.GetComponent<UnityEngine.UI.Image> ());
		}

		m_JalvirioCamera = (JalvirioCamera)UnityEngine.GameObject.Find ("Main Camera").GetComponent (typeof(JalvirioCamera));
		m_LoadingProgressDialogComponent = gameObject.GetComponent<LoadingProgressDialog> ();
		m_PaletteDialogComponent = gameObject.GetComponent<PaletteDialog> ();
		m_YesNoDialogComponent = gameObject.GetComponent<YesNoDialog> ();
		// The dialogs keep a back reference to this scene.
		m_PaletteDialogComponent.m_ParentScene = this;
		m_YesNoDialogComponent.m_ParentScene = this;
		m_LoadingProgressDialogComponent.m_ParentScene = this;

		m_Game.m_PaletteDialog = m_PaletteDialogComponent;

		// Setting PatternNotLoaded is what makes the first completed Update start LoadPattern.
		m_Game.m_PatternRenderStatus = Game.ePatternRenderStatus.PatternNotLoaded;
		Game.Log ("PaintScene.Start ePatternRenderStatus.PatternNotLoaded");
		m_Pattern.DeleteChildren ();

		// A fresh PatternLayers component is added on the "Pattern" object each time the scene
		// starts; OnDestroy removes it again.
		Pattern.Instance.m_PatternLayers = UnityEngine.GameObject.Find ("Pattern").AddComponent<PatternLayers> ();
		m_bActive = true;

		m_HintSprite0 = UnityEngine.Resources.Load<UnityEngine.Sprite> ("ScenePaint/hint0");	
		m_HintSprite1 = UnityEngine.Resources.Load<UnityEngine.Sprite> ("ScenePaint/hint1");	
		m_HintSprite2 = UnityEngine.Resources.Load<UnityEngine.Sprite> ("ScenePaint/hint2");	

		Game.Instance.m_CurrentScene = Game.eScenes.PAINT_SCENE;

		m_ScoreKeeper.ResetScore ();

		foreach (UnityEngine.GameObject PaletteLaunchButton in m_PaletteLaunchButtons) {
			// The sprite takes the region from (0,0) to (64,64) of the texture, with its pivot at
			// the bottom-left corner.
			PaletteLaunchButton.GetComponent<UnityEngine.UI.Button> ().image.sprite = UnityEngine.Sprite.Create (m_StartNumbertexture, new UnityEngine.Rect (0f, 0f, 64f, 64f), new UnityEngine.Vector2 (0f, 0f));
		}
		m_Corners = new UnityEngine.Vector3[4];
		// The -1 markers make UpdateUI show remaining pieces, misses, score and palette on its
		// first pass.
		m_LastPiecesRemaining = -1;
		m_LastNumMisses = -1;
		m_LastScore = -1;
		m_LastPaletteId = -1;
		Game.Log ("PaintScene.Start done");
	}

	private void OnApplicationPause (bool pauseStatus) {
		Game.Log ("PaintScene.OnApplicationPause pauseStatus=" + pauseStatus);
		// Saves the pattern status whenever the application is paused or resumed, provided a
		// pattern exists.
		if (m_Pattern) {
			m_Pattern.SaveStatus ();
		}
	}

	private void OnEnable () {
	}

	private void OnDisable () {
	}

	public override void Update () {
		base.Update ();
		// Nothing runs until all three dialog components report that they have started, because
		// later steps open and query them.
		if (!m_YesNoDialogComponent.m_bStarted) {
			return;
		}
		if (!m_PaletteDialogComponent.m_bStarted) {
			return;
		}
		if (!m_LoadingProgressDialogComponent.m_bStarted) {
			return;
		}
		// LoadPattern sets the status to PatternLoadStarted before its first yield, so this branch
		// starts only one coroutine. The paused, time-up and blocking overlays are hidden first so
		// they do not cover the loading view.
		if (m_Game.m_PatternRenderStatus == Game.ePatternRenderStatus.PatternNotLoaded) {
			foreach (UnityEngine.GameObject PausedText in m_PausedTexts) {
				PausedText.SetActive (false);
			}
			foreach (UnityEngine.GameObject TimesUpText in m_TimesUpTexts) {
				TimesUpText.SetActive (false);
			}
			foreach (UnityEngine.GameObject UIBlockImage in m_UIBlockImages) {
				UIBlockImage.SetActive (false);
			}
			StartCoroutine (LoadPattern ());
		}
		// While the yes/no dialog is open and unanswered, Update returns here, so the clock, the
		// painting rect and the HUD all stay frozen until the player chooses.
		if (m_YesNoDialogComponent.m_bOpen) {
			if (m_YesNoDialogComponent.m_bSelectionComplete) {
				if (m_YesNoDialogComponent.m_bYesSelected) {
					if (m_YesNoQuestion == eYesNoQuestions.RESTART_YESNO) {
						DoRestart ();
					}
					if (m_YesNoQuestion == eYesNoQuestions.FASTFORWARD_YESNO) {
						DoComplete ();
					}
				}
				// The dialog is closed whether the player answered yes or no; "no" simply falls
				// through to the normal update.
				m_YesNoDialogComponent.CloseDialog ();
			} else {
				return;
			}
		}
		m_Clock.Update ();
		UpdatePaintingRect ();
		if (m_Game.m_PatternRenderStatus == Game.ePatternRenderStatus.PatternLoadFinished) {
			UpdateUI ();
			// The time-out is acknowledged before the coroutine starts, so a clock that stays
			// timed out does not start DoPatternJustTimedOut again on later frames.
			if (Game.Instance.ShouldCheckIfTimedOut () && m_Clock.IsTimedOut () && !m_Clock.IsTimeOutAcknowledged ()) {
				m_Clock.AcknowledgeTimeOut ();
				StartCoroutine (DoPatternJustTimedOut ());
			}
		}
	}

	public bool IsPatternLoadFinished () {
		return(m_Game.m_PatternRenderStatus == Game.ePatternRenderStatus.PatternLoadFinished);
	}

	private void UpdatePaintingRect () {
		// Corner 0 of GetWorldCorners is bottom-left and corner 2 is top-right. For example,
		// corners (10,20) and (310,520) give a rect of x 10, y 20, width 300 and height 500. If
		// several regions are active, the last one wins; if none is active, the rect keeps its
		// previous value.
		for (int Counter = 0; Counter < m_InputRegions.Count; Counter++) {
			if (m_InputRegions [Counter].activeInHierarchy) {
				m_InputRegionRectTransform [Counter].GetWorldCorners (m_Corners);
				m_PaintingRect.Set (m_Corners [0].x, m_Corners [0].y, m_Corners [2].x - m_Corners [0].x, m_Corners [2].y - m_Corners [0].y);
			}
		}
	}

	private System.Collections.IEnumerator LoadPattern () {
		Game.Log ("PaintScene.LoadPattern");
		m_Game.m_PatternRenderStatus = Game.ePatternRenderStatus.PatternLoadStarted;
		// Each "yield return true" simply waits one frame; loading goes on only once settings,
		// pattern, inventory and layers are all ready.
		while (m_Settings == null || m_Pattern == null || !m_PatternInventory.m_FinishedLoading || !Pattern.Instance.m_PatternLayers.m_bStarted) {
			yield return true;
		}
		// Modal Sprites
		UnityEngine.Texture2D ModeIcon = (UnityEngine.Texture2D)UnityEngine.Resources.Load ("SceneMode/ModeIcon" + m_Settings.GetProgramGameMode ());
		foreach (UnityEngine.GameObject ModeButton in m_ModeButtons) {
			ModeButton.GetComponent<UnityEngine.UI.Button> ().image.sprite = UnityEngine.Sprite.Create (ModeIcon, new UnityEngine.Rect (0f, 0f, ModeIcon.width, ModeIcon.height), new UnityEngine.Vector2 (0f, 0f));
		}
		// The pattern is rebuilt only when the one in memory differs from the saved current
		// pattern code; otherwise the existing build is reused and no loading dialog appears.
		if (m_Pattern.m_PatternID != m_Settings.GetPatternCurrentPatternCode ()) {
			PatternBuildingProgress (0);
			PatternBuildingStart ();
			// Construct the pattern
			StartCoroutine (m_Pattern.LoadPattern (m_Settings.GetPatternCurrentPatternCode ()));
			// Progress is copied into the loading dialog each frame until the pattern's own
			// coroutine reports that loading is done.
			while (m_Pattern.m_PatternLoaded == false) {
				PatternBuildingProgress (m_Pattern.GetLoadingProgress ());
				yield return true;
			}
			PatternBuildingComplete ();
		}
		m_PatternInventory.GetPatternInfoFromPatternID (m_Settings.GetPatternCurrentPatternCode (), out m_PatternInfo);

		m_JalvirioCamera.Reset ();
		m_Pattern.UpdateWorkingPalette ();
		// These flags ask the palette dialog to rebuild its swatch textures and palette on its
		// next update.
		m_PaletteDialogComponent.m_bCreateSwatchTextures = true;
		m_PaletteDialogComponent.m_bUpdatePalette = true;
		m_Pattern.LoadStatus ();
		// DoLoadRestart runs after LoadStatus so the clock and restart logic work on the restored
		// state.
		DoLoadRestart ();
		foreach (UnityEngine.GameObject LeaderboardImage in m_LeaderboardImages) {
			LeaderboardImage.SetActive (m_PatternInfo.bLeaderboardPattern && m_Settings.GetProgramGameMode () == (int)Game.GameMode.Timed);
		}
		Pattern.Instance.m_PatternLayers.UpdateAllLayers ();
		// Setting PatternLoadFinished enables UpdateUI and the time-out check in Update.
		m_Game.m_PatternRenderStatus = Game.ePatternRenderStatus.PatternLoadFinished;
		m_Game.WriteSettings ();
		// The markers are cleared again so the HUD redraws for the loaded pattern; m_LastPaletteId
		// is not cleared here.
		m_LastPiecesRemaining = -1;
		m_LastNumMisses = -1;
		m_LastScore = -1;
		Game.Log ("PaintScene.LoadPattern done");
	}

	private void UpdateUI () {
		// The launch buttons wait until the palette dialog has finished its own update, because
		// their sprite is taken from that dialog's palette button textures, indexed by the working
		// palette ID.
		if (m_bUpdatePaletteLaunchButton && m_PaletteDialogComponent.m_bUpdatePalette == false) {
			int LaunchButtonIndex = 0;
			foreach (UnityEngine.GameObject PaletteLaunchButton in m_PaletteLaunchButtons) {
				if (m_Game.ShouldShowPaletteButton ()) {
					PaletteLaunchButton.SetActive (true);
					int PaletteIndex = m_PaletteController.GetWorkingID ();
					m_PaletteLaunchButtonsButton [LaunchButtonIndex].image.sprite = UnityEngine.Sprite.Create (m_PaletteDialogComponent.m_PaletteButtons [PaletteIndex].m_TextureUp, new UnityEngine.Rect (0f, 0f, m_PaletteDialogComponent.m_PaletteButtons [PaletteIndex].m_TextureUp.width, m_PaletteDialogComponent.m_PaletteButtons [PaletteIndex].m_TextureUp.height), new UnityEngine.Vector2 (0f, 0f));
				} else {
					PaletteLaunchButton.SetActive (false);
				}
				LaunchButtonIndex++;
			}
			m_bUpdatePaletteLaunchButton = false;
		}
		for (int Counter = 0; Counter < m_PaletteLaunchButtonsButton.Count; Counter++) {
			// Palette launch buttons stop responding once the clock has timed out.
			m_PaletteLaunchButtonsButton [Counter].enabled = !m_Clock.IsTimedOut ();
		}
		if (m_PatternInfo.Alltitle != null) {
			for (int Counter = 0; Counter < m_PatternNameTextsText.Count; Counter++) {
				// Uses the title for the current language if one exists; otherwise it uses the
				// title for the first entry in m_LanguageIDs.
				if (m_PatternInfo.Alltitle.ContainsKey (m_LanguageController.GetLanguageID ())) {
					m_PatternNameTextsText [Counter].text = m_PatternInfo.Alltitle [m_LanguageController.GetLanguageID ()].ToString ();
				} else {
					m_PatternNameTextsText [Counter].text = m_PatternInfo.Alltitle [m_LanguageController.m_LanguageIDs [0]].ToString ();
				}
			}
		}
		// Rebuilt only when the remaining count or the working palette changes, since the
		// bracketed count depends on both.
		if (m_Pattern.m_PiecesRemaining != m_LastPiecesRemaining || m_PaletteController.GetWorkingID () != m_LastPaletteId) {
			string RemainingString = string.Empty;
			switch ((Game.GameMode)m_Settings.GetProgramGameMode ()) {
				case Game.GameMode.Normal:
				case Game.GameMode.Scored:
				case Game.GameMode.Hint:
				case Game.GameMode.Timed:
					// For example, 12 pieces left, 3 of them in the current palette, gives the
					// REMAIN string followed by "12(3)".
					RemainingString = m_LanguageController.GetString ("PAINT_REMAIN") + " " + m_Pattern.m_PiecesRemaining.ToString () + "(" + m_Pattern.GetNumPiecesRemainingWithCurrentPaletteID ().ToString () + ")";
					break;
				case Game.GameMode.CreativePaint:
				case Game.GameMode.InstantPaint:
					// For example, 12 left of 40 gives the REMAIN string, "12", the OF string and
					// "40". Any mode not listed here leaves the string empty.
					RemainingString = m_LanguageController.GetString ("PAINT_REMAIN") + " " + m_Pattern.m_PiecesRemaining.ToString () + " " + m_LanguageController.GetString ("PAINT_OF") + " " + m_Pattern.m_NumPieces.ToString ();
					break;
			}
			for (int Counter = 0; Counter < m_RemainingTextsText.Count; Counter++) {
				m_RemainingTextsText [Counter].text = RemainingString;
			}
			for (int Counter = 0; Counter < m_PaintingProgressesSlider.Count; Counter++) {
				// Fraction painted: with 200 pieces and 50 remaining, the slider gets (200-50)/200
				// = 0.75.
				m_PaintingProgressesSlider [Counter].value = (float)(m_Pattern.m_NumPieces - m_Pattern.m_PiecesRemaining) / (float)m_Pattern.m_NumPieces;
			}
			m_LastPiecesRemaining = m_Pattern.m_PiecesRemaining;
			m_LastPaletteId = m_PaletteController.GetWorkingID ();
		}
		if (m_Game.m_MissKeeper.GetNumMisses () != m_LastNumMisses) {
			// Shown as "x3" for three misses. When mistakes are hidden, the text is blanked
			// instead; because this block runs only when the count changes, a change to the
			// preference appears when the count next changes.
			string MissesString = "x" + m_Game.m_MissKeeper.GetNumMisses ().ToString ();
			if (m_Settings.GetPreferencesShowMistakes ()) {
				for (int Counter = 0; Counter < m_MissesTextsText.Count; Counter++) {
					m_MissesTextsText [Counter].text = MissesString;
				}
			} else {
				for (int Counter = 0; Counter < m_MissesTextsText.Count; Counter++) {
					m_MissesTextsText [Counter].text = string.Empty;
				}
			}
			m_LastNumMisses = m_Game.m_MissKeeper.GetNumMisses ();
		}
		for (int Counter = 0; Counter < m_ClockTextsText.Count; Counter++) {
			// The clock text is refreshed every frame rather than on change, since the time moves
			// continuously.
			m_ClockTexts [Counter].SetActive (m_Game.ShouldShowClock ());
			m_ClockTextsText [Counter].text = m_Game.ShouldShowClock () ? m_Clock.GetTimeString () : string.Empty;
		}
		if (m_ScoreKeeper.GetScore () != m_LastScore) {
			// Loops over m_ScoreTexts while indexing m_ScoreTextsText, which Start built with the
			// same length.
			for (int Counter = 0; Counter < m_ScoreTexts.Count; Counter++) {			
				m_ScoreTexts [Counter].SetActive (m_Game.ShouldShowScore ());
				m_ScoreTextsText [Counter].text = m_Game.ShouldShowScore () ? m_ScoreKeeper.GetScoreString () : string.Empty;
			}
			m_LastScore = m_ScoreKeeper.GetScore ();
		}
		for (int Counter = 0; Counter < m_PauseButtons.Count; Counter++) {
			// The pause button shows only in clocked modes whose clock allows pausing.
			m_PauseButtons [Counter].SetActive (m_Game.ShouldShowClock () && m_Clock.AllowPause ());
		}
		for (int Counter = 0; Counter < m_PausedTexts.Count; Counter++) {
			m_PausedTexts [Counter].SetActive (m_Game.ShouldShowClock () && m_Clock.IsPaused ());
		}
		for (int Counter = 0; Counter < m_TimesUpTexts.Count; Counter++) {
			m_TimesUpTexts [Counter].SetActive (m_Game.ShouldShowClock () && m_Clock.IsTimedOut ());
		}
		for (int Counter = 0; Counter < m_HintButtons.Count; Counter++) {
			m_HintButtons [Counter].SetActive (m_Settings.GetProgramGameMode () == (int)Game.GameMode.Hint);
			// Hint style 0, 1 or 2 selects the matching sprite; any other value leaves the current
			// sprite in place.
			switch (m_Settings.GetPreferencesHintStyle ()) {
				case 0:
					m_HintButtonsImage [Counter].sprite = m_HintSprite0;
					break;
				case 1:
					m_HintButtonsImage [Counter].sprite = m_HintSprite1;
					break;
				case 2:
					m_HintButtonsImage [Counter].sprite = m_HintSprite2;
					break;
			}
		}
		// In Scored and Timed modes the blocking image covers the UI only while the clock is
		// paused and not timed out. InstantPaint is not listed, so its blocking images are left as
		// they are.
		switch ((Game.GameMode)m_Settings.GetProgramGameMode ()) {
			case Game.GameMode.Normal:
			case Game.GameMode.Hint:
			case Game.GameMode.CreativePaint:
				for (int Counter = 0; Counter < m_UIBlockImages.Count; Counter++) {
					m_UIBlockImages [Counter].SetActive (false);
				}
				break;
			case Game.GameMode.Scored:
			case Game.GameMode.Timed:
				for (int Counter = 0; Counter < m_UIBlockImages.Count; Counter++) {
					m_UIBlockImages [Counter].SetActive ((m_Clock.GetClockState () == Clock.ClockState.PausedState) && (!m_Clock.IsTimedOut ()));
				}
				break;
		}
		for (int Counter = 0; Counter < m_UndoButtons.Count; Counter++) {
			// Undo is offered only in InstantPaint mode and only when the pattern has undo
			// entries.
			m_UndoButtons [Counter].SetActive (m_Settings.GetProgramGameMode () == (int)Game.GameMode.InstantPaint && m_Pattern.m_Undos.Count > 0);
		}
	}

	public void PatternBuildingStart () {
		Game.Log ("PaintScene.PatternBuildingStart");
		m_LoadingProgressDialogComponent.OpenDialog ();
		m_LoadingProgressDialogComponent.SetTitle (m_LanguageController.GetString ("PAINT_LOADING"));
		// The progress is also reset to zero here, so the dialog never shows a value left over
		// from a previous load.
		PatternBuildingProgress (0);
	}

	public void PatternBuildingProgress (int percent) {
		m_LoadingProgressDialogComponent.SetProgress (percent);
	}

	public void PatternBuildingComplete () {
		Game.Log ("PaintScene.PatternBuildingComplete");
		m_LoadingProgressDialogComponent.CloseDialog ();
	}

	public void OnDestroy () {
		Game.Log ("PaintScene.OnDestroy");
		// Clears the pattern's children before its layer components are destroyed.
		m_Pattern.DeleteChildren ();
		// The layers leave with the scene, so the next Start adds the only set on "Pattern".
		foreach (Layer PatternLayer in m_Pattern.m_PatternLayers.m_Layers) {
			Destroy (PatternLayer);
		}
		Destroy (m_Pattern.m_PatternLayers);
	}

	public void OnInput () {
		// The first input on a reset clock starts it: it counts down in Timed mode and up in other
		// clocked modes.
		if (m_Game.ShouldShowClock () && m_Clock.GetClockState () == Clock.ClockState.ResetState) {
			if (m_Settings.GetProgramGameMode () == (int)Game.GameMode.Timed) {
				m_Clock.SetClockDirection (Clock.ClockDirection.DownDirection);
			} else {
				m_Clock.SetClockDirection (Clock.ClockDirection.UpDirection);
			}
			m_Clock.StartCounting ();
		}
	}

	public bool AllowPatternInputProcessing () {
		// The checks run in order: an open yes/no dialog, a palette drag, or an open unpinned
		// palette each block input. A pinned palette blocks only when the mouse is inside its
		// rectangle. A pending input delay also blocks.
		if (m_YesNoDialogComponent.m_bOpen) {
			return false;
		}
		if (m_PaletteDialogComponent.IsDragging ()) {
			return false;
		}
		if (m_PaletteDialogComponent.m_bOpen && !m_PaletteDialogComponent.m_bPinned) {
			return false;
		}
		if (m_PaletteDialogComponent.m_bOpen && m_PaletteDialogComponent.m_bPinned && m_PaletteDialogComponent.m_DialogRect.Contains (UnityEngine.Input.mousePosition)) {
			return false;
		}
		if (m_bDelayInput) {
			return false;
		}
		return true;
	}

	public void DelayInputProcessing () {
		StartCoroutine (DelayInput ());
	}

	private System.Collections.IEnumerator DelayInput () {
		// If this is called again within 0.25 s, each coroutine clears the flag at its own
		// deadline, so the first one to finish ends the delay.
		m_bDelayInput = true;
		yield return new UnityEngine.WaitForSeconds (0.25f);
		m_bDelayInput = false;
	}

	public void OnMode () {
		// The pattern status is saved before leaving the scene so the progress can be restored
		// when the scene loads again.
		m_Pattern.SaveStatus ();
		m_AudioController.PlayAudio (AudioController.eAudioClips.MenuSelect);
		m_Game.LoadJalvirioScene (Game.eScenes.MODE_SCENE, true);
	}

	public void OnInfo () {
		m_Pattern.SaveStatus ();
		m_AudioController.PlayAudio (AudioController.eAudioClips.MenuSelect);
		m_Game.LoadJalvirioScene (Game.eScenes.INFO_SCENE, true);
	}

	public void OnUndo () {
		m_AudioController.PlayAudio (AudioController.eAudioClips.Back);
		m_Pattern.Undo ();
	}

	public void BlockUI () {
		// Turns on every blocking image; UpdateUI sets them again each frame from the mode and
		// clock state.
		foreach (UnityEngine.GameObject UIBlockImage in m_UIBlockImages) {
			UIBlockImage.SetActive (true);
		}
	}

	/// <summary>
	/// Waits one second before finalising, so the time-out shows before the palette closes; only
	/// Scored mode finalises a score here.
	/// </summary>
	private System.Collections.IEnumerator DoPatternJustTimedOut () {
		yield return new UnityEngine.WaitForSeconds (1.0f);
		if (m_Settings.GetProgramGameMode () == (int)Game.GameMode.Scored) {
			m_ScoreKeeper.FinalizeScore ();
		}
		// Closes the palette dialog Without Saving When timeout
		m_PaletteDialogComponent.CloseDialog ();
		// The activity record is saved after the score is finalised and the palette is closed.
		m_ActivityKeeper.SaveActivity ();
	}

	public void DoPatternJustFinished () {
		Game.Log ("DoPatternJustFinished");
		// Closes the palette dialog
		m_PaletteDialogComponent.CloseDialog ();
		// DoComplete runs first, so the clock has stopped before FinalizeTime reads its time
		// below.
		DoComplete ();
		// The review prompt appears five seconds after finishing; it runs as a separate coroutine,
		// so the steps below do not wait for it.
		StartCoroutine (AskForReview ());
		foreach (UnityEngine.GameObject Particle in m_ColorBurstParticleSystems) {
			Particle.GetComponent<UnityEngine.ParticleSystem> ().Play ();
		}
		// Scores and times are finalised only in modes that show a clock; Scored keeps a score,
		// with the finish bonus, and Timed keeps a time.
		if (m_Game.ShouldShowClock ()) {
			if (m_Settings.GetProgramGameMode () == (int)Game.GameMode.Scored) {
				m_ScoreKeeper.PatternFinish ();
				m_ScoreKeeper.FinalizeScore ();
			} else if (m_Settings.GetProgramGameMode () == (int)Game.GameMode.Timed) {
				m_TimeKeeper.FinalizeTime (m_Clock.GetTime ());
			}
		}
		// Finishing is recorded, activity is saved and the pattern is marked finished in the
		// inventory before achievements are checked, so IsSetCompleted can count this pattern.
		m_FinishKeeper.DoFinish ();
		m_ActivityKeeper.SaveActivity ();
		m_PatternInventory.UpdatePatternFinish (true);
		CheckAchievementsAfterFinishing ();
		CheckLeaderboardAfterFinishing ();
	}

	public System.Collections.IEnumerator AskForReview () {
		yield return new UnityEngine.WaitForSeconds (5f);	
		EtceteraAndroid.askForReview (3, 1, 5, "Enjoying JalvirioPlay Mobile?", "Please rate us in the App Store!", false);
	}

	private void CheckAchievementsAfterFinishing () {
		// The difficulty level comes from the pattern's piece count.
		int LevelDone = ChoosePatternScene.GetDifficultyLevel (m_PatternInfo.numPieces);
		Game.Log ("CheckAchievementsAfterFinishing eFinishLevel" + LevelDone);
		// The achievement is chosen by offset from eFinishLevel0; the levels past the last finish
		// achievement count as that one.
		m_GPGSController.AchievementMade ((GPGSController.Achievements)UnityEngine.Mathf.Min ((int)GPGSController.Achievements.eFinishLevel0 + LevelDone, (int)GPGSController.Achievements.eFinishLevel3));
		if (m_Settings.GetProgramGameMode () == (int)Game.GameMode.Timed) {
			Game.Log ("CheckAchievementsAfterFinishing eBeatTheClock");
			m_GPGSController.AchievementMade (GPGSController.Achievements.eBeatTheClock);
		}
		// A no-mistakes achievement is given only when mistakes are shown and none were made, in
		// the modes listed.
		if (m_Settings.GetPreferencesShowMistakes () && m_MissKeeper.GetNumMisses () == 0) {
			if ((m_Settings.GetProgramGameMode () == (int)Game.GameMode.Normal) || (m_Settings.GetProgramGameMode () == (int)Game.GameMode.Hint) || (m_Settings.GetProgramGameMode () == (int)Game.GameMode.Timed) || (m_Settings.GetProgramGameMode () == (int)Game.GameMode.Timed)) {
				Game.Log ("CheckAchievementsAfterFinishing eMakeNoMistakes");
				m_GPGSController.AchievementMade (GPGSController.Achievements.eMakeNoMistakes);
			}
		}
		if (m_PatternInventory.IsSetCompleted ()) {
			Game.Log ("CheckAchievementsAfterFinishing eFinishSet");
			m_GPGSController.AchievementMade (GPGSController.Achievements.eFinishSet);
		}
	}

	private void CheckLeaderboardAfterFinishing () {
		if (m_PatternInfo.bLeaderboardPattern && (m_Settings.GetProgramGameMode () == (int)Game.GameMode.Timed)) {
			Game.Log ("CheckLeaderboardAfterFinishing..pattern is a leaderboard and mode is timed");
			// In Timed mode the time on the stopped clock is submitted as the leaderboard score.
			m_GPGSController.LeaderboardSubmitScore (m_PatternInfo.LeaderboardID, m_Clock.GetTime ());
		}
	}

	public void OnComplete () {
		foreach (UnityEngine.GameObject Particle in m_ColorBurstParticleSystems) {
			Particle.GetComponent<UnityEngine.ParticleSystem> ().Stop ();
		}
		// The question is stored before the dialog opens, so Update knows a "yes" means
		// DoComplete.
		m_YesNoQuestion = eYesNoQuestions.FASTFORWARD_YESNO;
		m_YesNoDialogComponent.OpenDialog ();
		m_YesNoDialogComponent.SetTitle (m_LanguageController.GetString ("PAINT_OKTOCOMPLETE"));
		m_YesNoDialogComponent.SetYesText (m_LanguageController.GetString ("COMMON_YES"));
		m_YesNoDialogComponent.SetNoText (m_LanguageController.GetString ("COMMON_NO"));
	}

	public void DoComplete () {
		m_AudioController.PlayAudio (AudioController.eAudioClips.Finish);
		// Finishes the pattern, resets the view, stops the clock and saves, in that order, so the
		// saved status is the finished one.
		m_Pattern.Finish ();
		m_JalvirioCamera.Reset ();
		// Stop the timer
		m_Clock.Stop ();
		m_Pattern.SaveStatus ();
		// Closes the palette dialog
		m_PaletteDialogComponent.CloseDialog ();
		m_PaletteDialogComponent.m_bUpdatePalette = true;
		m_bUpdatePaletteLaunchButton = true;
		// Clears input axes and makes the input handler wait for input to clear, so the touch that
		// confirmed the action does not paint.
		UnityEngine.Input.ResetInputAxes ();
		m_Game.m_PaintSceneInput.m_WaitForInputToClear = true;
	}

	public void OnMagnifyReset () {
		m_AudioController.PlayAudio (AudioController.eAudioClips.ControlSelect);
		m_JalvirioCamera.Reset ();
	}

	public void DoLoadRestart () {
		// In Timed mode the pattern is always restarted on load, and then restarted again below
		// according to ShouldResetAfterLoad.
		if ((m_Settings.GetProgramGameMode () == (int)Game.GameMode.Timed) || m_Settings.GetProgramGameMode () == (int)Game.GameMode.Timed) {
			m_Pattern.Restart (true);
		}
		// The countdown length grows with the pattern: the piece count times
		// Game.TIMED_SECONDS_PER_PIECE.
		m_Clock.SetDuration (m_Pattern.m_NumPieces * Game.TIMED_SECONDS_PER_PIECE);
		if (m_Settings.GetProgramGameMode () == (int)Game.GameMode.Timed) {
			m_Clock.SetClockDirection (Clock.ClockDirection.DownDirection);
		} else {
			m_Clock.SetClockDirection (Clock.ClockDirection.UpDirection);
		}

		// The clock is reset after its duration and direction are set, so it starts from the new
		// settings.
		m_Clock.Reset ();
		m_ActivityKeeper.LoadActivity ();
		m_Pattern.Restart (m_Game.ShouldResetAfterLoad ());
		m_PaletteDialogComponent.m_bUpdatePalette = true;
		m_JalvirioCamera.Reset ();
		m_Pattern.SaveStatus ();
	}

	public void OnPause () {
		m_Clock.Pause ();
		foreach (UnityEngine.GameObject PauseButton in m_PauseButtons) {
			PauseButton.SetActive (true);
			// Moving the pause button to the last sibling draws it above the other UI elements
			// under the same parent.
			PauseButton.GetComponent<UnityEngine.RectTransform> ().SetAsLastSibling ();
		}
	}

	public void OnRestart () {
		foreach (UnityEngine.GameObject Particle in m_ColorBurstParticleSystems) {
			Particle.GetComponent<UnityEngine.ParticleSystem> ().Stop ();
		}
		// The question is stored before the dialog opens, so Update knows a "yes" means DoRestart.
		m_YesNoQuestion = eYesNoQuestions.RESTART_YESNO;
		m_YesNoDialogComponent.OpenDialog ();
		m_YesNoDialogComponent.SetTitle (m_LanguageController.GetString ("PAINT_OKTORESTART"));
		m_YesNoDialogComponent.SetYesText (m_LanguageController.GetString ("COMMON_YES"));
		m_YesNoDialogComponent.SetNoText (m_LanguageController.GetString ("COMMON_NO"));
	}

	public void DoRestart () {
		m_AudioController.PlayAudio (AudioController.eAudioClips.Restart);
		m_Clock.Reset ();
		m_ScoreKeeper.ResetScore ();
		// Resets the clock, score and miss count to zero before the pattern restarts, so the HUD
		// markers pick up the changes.
		m_MissKeeper.Reset (0);
		m_PaletteDialogComponent.CloseDialog ();
		m_PaletteDialogComponent.m_bUpdatePalette = true;
		m_bUpdatePaletteLaunchButton = true;
		m_Pattern.Restart (true);
		m_Pattern.SaveStatus ();
		m_JalvirioCamera.Reset ();
		m_Game.WriteSettings ();
		UnityEngine.Input.ResetInputAxes ();
		m_Game.m_PaintSceneInput.m_WaitForInputToClear = true;
	}

	public void OnHintStyle () {
		UnityEngine.Debug.Log (m_Settings.GetPreferencesHintStyle () + " HintStyle");
		int HintStyle = m_Settings.GetPreferencesHintStyle () + 1;
		// The style cycles 0 → 1 → 2 → 0; for example, 2 + 1 = 3 wraps back to 0.
		if (HintStyle >= 3) {
			HintStyle = 0;
		}

		m_Settings.SetPreferencesHintStyle (HintStyle);
		// The hint style affects how the pattern is drawn, so the layer meshes are rebuilt and all
		// layers are redrawn right away.
		Pattern.Instance.m_PatternLayers.ForceRecreateMesh ();
		Pattern.Instance.m_PatternLayers.UpdateAllLayers ();	
		m_AudioController.PlayAudio (AudioController.eAudioClips.ControlSelect);
	}
}
