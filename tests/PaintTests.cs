/*
 * Plays the paint scene as a player would: Paint sets the mode and pattern in the settings, buys a
 * set first for any mode but Normal, presses Continue, and steps frames until the pattern has
 * loaded and input is open. Tap sends a host tap at the pixel over a piece's label, and tests then
 * read piece states, the working colour, score, clock, misses and the pattern's .act, .sta and
 * .mistake files in the data folder. Tests that check persistence quit or background one host and
 * start a second on the same folder. The later tests call the pattern, palette, clock, score and
 * material methods directly to pin down the rules the taps rest on.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The paint scene's jobs as the player does them: the pattern chosen in the settings, Continue on
/// the home screen, then taps at screen pixels. SPMM002 (Basic Shapes) has six pieces, two of each
/// colour: pieces 0 and 3 colour 0, 1 and 4 colour 1, 2 and 5 colour 2. Over[i] is the pixel over
/// piece i's label at the reset view.
/// </summary>
public class PaintTests
{
	/// <summary>
	/// The pixels match the labels only at the reset camera view, so a test that zooms or drags
	/// resets the view before tapping with them again.
	/// </summary>
	static readonly Vector2[] Over = { new Vector2(785, 200), new Vector2(785, 404), new Vector2(648, 486), new Vector2(375, 486), new Vector2(239, 404), new Vector2(239, 200) };

	static Pattern Pattern { get { return Pattern.Instance; } }
	static Piece P(int i) { return Pattern.Instance.m_Pieces[i]; }
	/// <summary>
	/// A count of 2 or 3 sends a double or triple tap, which creative mode uses to paint a whole
	/// colour or every piece.
	/// </summary>
	static void Tap(int piece, int count = 1) { Host.Tap(Over[piece].x, Over[piece].y, count); }

	/// <summary>Opens the pattern in the given mode through Continue and waits until its input opens.</summary>
	static PaintScene Paint(GameHost host, Game.GameMode mode, string code = "SPMM002")
	{
		host.WaitForHome();
		// Modes other than Normal stay locked until a set has been bought.
		if (mode != Game.GameMode.Normal) host.BuyASet();
		Game.Instance.m_Settings.SetProgramGameMode((int)mode);
		Game.Instance.m_Settings.SetPatternCurrentPatternCode(code);
		host.Scene<HomeScene>().OnContinuePatternButton();
		PaintScene paint = host.WaitFor<PaintScene>();
		// Up to 3000 frames are allowed for the load; the assertion message carries the output log
		// so a failed load shows what happened.
		for (int frame = 0; frame < 3000 && !paint.IsPatternLoadFinished(); frame++) Engine.Step();
		// If the load did not finish within those frames, the test fails here and prints the
		// host's output.
		Assert.True(paint.IsPatternLoadFinished(), host.Output.ToString());
		// the loading dialog's closing holds input back for a quarter second
		Engine.Run(0.5f);
		return paint;
	}

	static Piece.PieceState[] States() { return Pattern.m_Pieces.Select(p => p.m_State).ToArray(); }

	static string PatternFile(GameHost host, string extension) { return Path.Combine(host.DataPath, "patterns", "SPMM", "SPMM002" + extension); }

	static int[] Ints(string path)
	{
		byte[] bytes = File.ReadAllBytes(path);
		// The file is read as consecutive 4-byte integers; a .act file holding version 1, no
		// scores, no times and one finish reads as 1, 0, 0, 1.
		return Enumerable.Range(0, bytes.Length / 4).Select(i => BitConverter.ToInt32(bytes, i * 4)).ToArray();
	}

	[Fact]
	public void LoadShowsProgressBuildsTheLayersUnderPatternAndOpensInput()
	{
		using (GameHost host = new GameHost())
		{
			host.WaitFor<HomeScene>();
			Game.Instance.m_Settings.SetPatternCurrentPatternCode("SPMM002");
			host.Scene<HomeScene>().OnContinuePatternButton();
			bool shown = false;
			// The loop runs until the game reports that loading has finished, and records whether
			// the loading dialog was open on any frame along the way.
			for (int frame = 0; frame < 3000 && Game.Instance.m_PatternRenderStatus != Game.ePatternRenderStatus.PatternLoadFinished; frame++)
			{
				Engine.Step();
				LoadingProgressDialog dialog = host.Scene<LoadingProgressDialog>();
				shown |= dialog != null && dialog.m_bOpen;
			}
			Assert.True(shown);
			LoadingProgressDialog loading = host.Scene<LoadingProgressDialog>();
			// By the time loading has finished, the dialog has closed again.
			Assert.False(loading.m_bOpen);
			Engine.Run(0.5f);

			GameObject root = GameObject.Find("Pattern");
			// The Pattern object's children must come in this order.
			Assert.Equal(new[] { "Canvas", "Numbers", "Lines", "Filling", "Painted" }, root.transform.Cast<Transform>().Select(t => t.name));
			// The root carries six Layer components, one more than its five child objects.
			Assert.Equal(6, root.GetComponents<Layer>().Length);
			Assert.Equal(36, Pattern.m_PatternLayers.m_Layers[1].m_MF.mesh.vertexCount);
			Assert.True(GameObject.Find("Lines").transform.GetChild(0).GetComponent<MeshFilter>().mesh.vertexCount > 0);
			// A tap now starts filling piece 0, which proves that input has opened.
			Tap(0);
			Assert.Equal(Piece.PieceState.Filling, P(0).m_State);
			Assert.Empty(Engine.Errors);
		}
	}

	[Fact]
	public void TapFillsAPieceOfTheWorkingColourMissesAnotherAndIgnoresTheBars()
	{
		using (GameHost host = new GameHost())
		{
			Paint(host, Game.GameMode.Normal);
			// The line mesh is taken before the tap so that the assertion after it can see this
			// mesh destroyed.
			Mesh lines = GameObject.Find("LineSet0").GetComponent<MeshFilter>().mesh;
			Tap(0);
			// A hit on piece 0, which has the working colour 0, leaves five of the six pieces.
			Assert.Equal(5, Pattern.m_PiecesRemaining);
			// the tap hides the piece's lines, so their set takes a new combined mesh and frees the old
			Assert.True(lines == null);
			Transform filling = GameObject.Find("Filling").transform.GetChild(0);
			Mesh fill = filling.GetComponent<MeshFilter>().mesh;
			Material fillMaterial = filling.GetComponent<Renderer>().material;
			// Five seconds of frames are enough for the fill to run to the end.
			Engine.Run(5);
			Assert.Equal(Piece.PieceState.Filled, P(0).m_State);
			// the filling object goes once the piece is painted, and its mesh and material with it
			Assert.True(fill == null && fillMaterial == null);
			// The painted piece takes colour 0 of the working palette.
			Assert.Equal(Game.Instance.m_PaletteController.GetWorkingPaletteColor(0).m_Color, P(0).m_ActualColor.m_Color);
			Assert.Single(GameObject.Find("Painted0").transform.Cast<Transform>());

			Tap(1);
			// Piece 1 has colour 1 while the working colour is 0, so the tap counts as a miss and
			// the piece stays unfilled.
			Assert.Equal(Piece.PieceState.Unfilled, P(1).m_State);
			Assert.Equal(1, Game.Instance.m_MissKeeper.GetNumMisses());

			// the bottom bar lies outside the painting area (InputRegion)
			Host.Tap(Over[3].x, 40);
			Assert.Equal(1, Game.Instance.m_MissKeeper.GetNumMisses());
			Assert.Equal(5, Pattern.m_PiecesRemaining);

			// Piece 3 is the second piece of colour 0; with colour 0 finished, the working colour
			// moves on to 1.
			Tap(3);
			Assert.Equal(1, Game.Instance.m_PaletteController.GetWorkingID());
			Assert.Empty(Engine.Errors);
		}
	}

	[Fact]
	public void SwatchesPinAndCreativePaletteList()
	{
		using (GameHost host = new GameHost())
		{
			host.BuyASet();
			PaintScene paint = Paint(host, Game.GameMode.Normal);
			PaletteDialog dialog = paint.GetComponent<PaletteDialog>();
			// Choosing swatch 2 while the dialog is closed sets the working colour at once.
			dialog.OnSwatchSelected(2);
			Assert.Equal(2, Game.Instance.m_PaletteController.GetWorkingID());
			dialog.OpenDialog();
			// Choosing a swatch closes an open dialog by default.
			dialog.OnSwatchSelected(1);
			Assert.False(dialog.m_bOpen);
			dialog.OpenDialog();
			// Pinning the dialog keeps it open after a swatch is chosen.
			dialog.OnPinnedSelected();
			dialog.OnSwatchSelected(0);
			Assert.True(dialog.m_bOpen);
			Engine.Run(0.3f);
			// Swatch 0 is now working, so a tap on piece 0, which has colour 0, starts filling.
			Tap(0);
			Assert.Equal(Piece.PieceState.Filling, P(0).m_State);
			paint.OnMode();
			// Returning through the mode screen reopens the paint scene in creative mode, where
			// the palette list is available.
			host.WaitFor<ModeScene>().OnMode((int)Game.GameMode.CreativePaint);
			dialog = host.WaitFor<PaintScene>().GetComponent<PaletteDialog>();
			Engine.Run(1);
			PaletteController palettes = Game.Instance.m_PaletteController;
			dialog.OnPaletteList();
			// One frame lets the list be built before its entries are counted.
			Engine.Step();
			// The list holds one entry per palette.
			Assert.Equal(palettes.m_Palettes.Count, GameObject.Find("PaletteListContentPanel").transform.childCount);
			dialog.PaletteListSelected(2);
			// Choosing list entry 2 makes that palette the working one, with its name and colour
			// count.
			Assert.Equal(palettes.m_Palettes[2].m_PaletteName, palettes.GetWorkingPalettePaletteName());
			Assert.Equal(palettes.m_Palettes[2].GetNumColors(), palettes.GetNumColors());
			Assert.Empty(Engine.Errors);
		}
	}

	[Fact]
	public void FillingTheLastPieceFinishesOnceRecordsItAndAsksPlayGames()
	{
		using (GameHost host = new GameHost())
		{
			Paint(host, Game.GameMode.Normal);
			// This order paints both pieces of colour 0, then 1, then 2, so every tap hits the
			// working colour and none is a miss.
			foreach (int piece in new[] { 0, 3, 1, 4, 2, 5 }) Tap(piece);
			// With no pieces left, the working colour becomes -1, which means none.
			Assert.Equal(-1, Game.Instance.m_PaletteController.GetWorkingID());
			Assert.Equal(1, Game.Instance.m_FinishKeeper.m_NumTimesFinished);
			// version 1, no scores, no times, one finish
			Assert.Equal(new[] { 1, 0, 0, 1 }, Ints(PatternFile(host, ".act")));
			PatternInventory.PatternInfo info;
			Game.Instance.m_PatternInventory.GetCurrentPatternInfo(out info);
			// The pattern's inventory entry is marked as finished.
			Assert.True(info.bPaintingFinished);
			Assert.Contains("gpgs: unlockAchievement", host.Output.ToString());
			Assert.Empty(Engine.Errors);
		}
	}

	[Fact]
	public void ScoredCountsUpScoresPausesAndTimesOut()
	{
		using (GameHost host = new GameHost())
		{
			PaintScene paint = Paint(host, Game.GameMode.Scored);
			Clock clock = Clock.Instance;
			// The clock stays in its reset state until the first tap.
			Assert.Equal(Clock.ClockState.ResetState, clock.GetClockState());
			Tap(0);
			Tap(3);
			// 10, a run of the same colour 15, the colour finished 10
			Assert.Equal(35, Game.Instance.m_ScoreKeeper.GetScore());
			Tap(2);
			// Piece 2 has colour 2 while the working colour is 1, after colour 0 was finished; the
			// miss lowers the score by 5, from 35 to 30.
			Assert.Equal(30, Game.Instance.m_ScoreKeeper.GetScore());
			Assert.Equal("0:01", clock.GetTimeString());

			// Pausing stops the clock, so three seconds later it still reads 1, and a tap made
			// while paused leaves piece 1 unfilled.
			paint.OnPause();
			Engine.Run(3);
			Assert.Equal(1, clock.GetTime());
			Tap(1);
			Assert.Equal(Piece.PieceState.Unfilled, P(1).m_State);
			// A second OnPause resumes the clock, and three more seconds bring the time to 4.
			paint.OnPause();
			Engine.Run(3);
			Assert.Equal(4, clock.GetTime());

			// 6 pieces at 60/22 s each
			Engine.Run(14);
			Assert.True(clock.IsTimedOut());
			Assert.Equal("0:16", clock.GetTimeString());
			// After the time-out, taps are ignored.
			Tap(1);
			Assert.Equal(Piece.PieceState.Unfilled, P(1).m_State);
			// the time-out keeps the score: version 1, one score of 30, no times, no finishes
			Assert.Equal(new[] { 1, 1, 30, 0, 0 }, Ints(PatternFile(host, ".act")));
			Assert.Empty(Engine.Errors);
		}
	}

	[Fact]
	public void BestAndAverageScoresHoldForNegativeScores()
	{
		using (GameHost host = new GameHost())
		{
			host.WaitForHome();
			ScoreKeeper keeper = Game.Instance.m_ScoreKeeper;
			// Each case gives the scores loaded, then the best and average expected. The best of
			// -10 and -5 is -5, so the best must start below any negative score. The averages
			// expect halves to round upward: -7.5 gives -7 and 3.5 gives 4.
			foreach (var (scores, best, average) in new[] { (new[] { -10 }, -10, -10), (new[] { -10, -5 }, -5, -7), (new[] { 3, 4 }, 4, 4) })
			{
				keeper.ResetScores();
				// The stream holds the number of scores, then each score, as 4-byte integers,
				// which is the layout LoadScores reads.
				keeper.LoadScores(new BinaryReader(new MemoryStream(new[] { scores.Length }.Concat(scores).SelectMany(BitConverter.GetBytes).ToArray())));
				Assert.Equal((best, average), (keeper.m_BestScore, keeper.m_AverageScore));
			}
		}
	}

	[Fact]
	public void TimedCountsDownAndItsFinishKeepsTheTimeForTheLeaderboard()
	{
		using (GameHost host = new GameHost())
		{
			Paint(host, Game.GameMode.Timed, "SP2M006");
			Clock clock = Clock.Instance;
			// Timed mode counts down, starting from 6:33 for this pattern.
			Assert.Equal("6:33", clock.GetTimeString());
			Camera camera = GameObject.Find("Main Camera").GetComponent<Camera>();
			PaletteController palette = Game.Instance.m_PaletteController;
			while (Pattern.m_PiecesRemaining > 0)
			{
				// Each pass taps the screen pixel of the ID point of the first unfilled piece in
				// the working colour, so every tap is a hit and the clock runs until the pattern
				// is done.
				Piece next = Pattern.m_Pieces.First(p => p.m_State == Piece.PieceState.Unfilled && p.m_PaletteID == palette.GetWorkingID());
				Vector3 pixel = camera.WorldToScreenPoint(next.m_IDPoint);
				Host.Tap(pixel.x, pixel.y);
				if (Pattern.m_PiecesRemaining == 143)
				{
					Engine.Run(3);
					// Three seconds after that tap, the countdown reads three seconds less than it
					// started with.
					Assert.Equal("6:30", clock.GetTimeString());
				}
			}
			// Filling the last piece stops the clock.
			Assert.Equal(Clock.ClockState.StoppedState, clock.GetClockState());
			int time = clock.GetTime();
			// The time left on the stopped clock is submitted to the pattern's leaderboard.
			Assert.Contains("gpgs: submitScore LB_SP2M006 " + time, host.Output.ToString());
			// The .act file is expected to hold version 1, no scores, one time equal to the
			// clock's value, and one finish.
			Assert.Equal(new[] { 1, 0, 1, time, 1 }, Ints(Path.Combine(host.DataPath, "patterns", "SP2M", "SP2M006.act")));
			Assert.Empty(Engine.Errors);
		}
	}

	[Fact]
	public void CreativeDoubleTapPaintsAColourAndTripleTapEverything()
	{
		using (GameHost host = new GameHost())
		{
			PaintScene paint = Paint(host, Game.GameMode.CreativePaint);
			PaletteController palette = Game.Instance.m_PaletteController;
			// Colour 1 becomes working before the double tap on piece 0, which has colour 0.
			paint.GetComponent<PaletteDialog>().OnSwatchSelected(1);
			Tap(0, 2);
			// The double tap fills piece 0 and piece 3, the other piece of piece 0's colour, and
			// both take working colour 1.
			Assert.Equal(new[] { Piece.PieceState.Filling, Piece.PieceState.Unfilled, Piece.PieceState.Unfilled, Piece.PieceState.Filling, Piece.PieceState.Unfilled, Piece.PieceState.Unfilled }, States());
			Assert.Equal(palette.GetWorkingPaletteColor(1).m_Color, P(3).m_ActualColor.m_Color);

			paint.GetComponent<PaletteDialog>().OnSwatchSelected(2);
			// The triple tap paints every piece in working colour 2 and leaves none remaining.
			Tap(1, 3);
			Assert.All(Pattern.m_Pieces, p => Assert.Equal(palette.GetWorkingPaletteColor(2).m_Color, p.m_ActualColor.m_Color));
			Assert.Equal(0, Pattern.m_PiecesRemaining);
			Assert.Empty(Engine.Errors);
		}
	}

	[Fact]
	public void InstantPaintOffersUndoAndUndoTakesBackTheLastFill()
	{
		using (GameHost host = new GameHost())
		{
			PaintScene paint = Paint(host, Game.GameMode.InstantPaint);
			// The undo list starts empty.
			Assert.Empty(Pattern.m_Undos);
			Tap(1);
			Engine.Run(5);
			Tap(2);
			// The list holds entries once pieces have been painted in this mode.
			Assert.NotEmpty(Pattern.m_Undos);
			paint.OnUndo();
			Engine.Step();
			// The undo takes back only the last fill, piece 2; piece 1, painted earlier, stays
			// filled.
			Assert.Equal(new[] { Piece.PieceState.Unfilled, Piece.PieceState.Filled, Piece.PieceState.Unfilled }, States().Take(3));
			// The fill that was taken back leaves nothing under Filling.
			Assert.Equal(0, GameObject.Find("Filling").transform.childCount);
			Assert.Equal(5, Pattern.m_PiecesRemaining);
			Assert.Empty(Engine.Errors);
		}
	}

	[Fact]
	public void HintStyleCyclesAndIsSavedAndATapNearAPieceOfTheWorkingColourFindsIt()
	{
		string data;
		using (GameHost host = new GameHost())
		{
			PaintScene paint = Paint(host, Game.GameMode.Hint);
			// style 0, just right of the pattern, beside piece 0
			Host.Tap(932, Over[0].y);
			Assert.Equal(Piece.PieceState.Filling, P(0).m_State);
			Assert.Equal(0, Game.Instance.m_MissKeeper.GetNumMisses());
			// the numbers blink by the frame count, which starts again from 0 past its limit
			paint.m_DeltaTime = 30001 * 0.2f;
			Engine.Step();
			Assert.Equal(0, paint.m_FrameNum);
			Engine.Run(1);
			// One more second of frames adds 4 or 5 to the count.
			Assert.InRange(paint.m_FrameNum, 4, 5);
			int[] styles = new int[4];
			// The line mesh is taken before the style changes so that it can be seen destroyed
			// afterwards.
			Mesh lines = GameObject.Find("LineSet0").GetComponent<MeshFilter>().mesh;
			for (int i = 0; i < 4; i++)
			{
				paint.OnHintStyle();
				styles[i] = Game.Instance.m_Settings.GetPreferencesHintStyle();
			}
			// The style cycles 0, 1, 2 and back to 0; the fourth press leaves it at 1, the value
			// the second start must read.
			Assert.Equal(new[] { 1, 2, 0, 1 }, styles);
			// a new style makes the line sets again, and the old sets' meshes go with them
			Engine.Step();
			Assert.True(lines == null);
			// Quitting writes the settings, so the next host on this folder starts with style 1.
			host.Quit();
			data = host.DataPath;
		}
		using (GameHost host = new GameHost(data))
		{
			host.WaitFor<HomeScene>();
			Assert.Equal(1, Game.Instance.m_Settings.GetPreferencesHintStyle());
		}
	}

	[Fact]
	public void CompleteFillsThePictureAndRestartClearsIt()
	{
		using (GameHost host = new GameHost())
		{
			PaintScene paint = Paint(host, Game.GameMode.Normal);
			YesNoDialog question = paint.GetComponent<YesNoDialog>();
			// Piece 1 has colour 1 while colour 0 is working, so this tap is a miss; the miss
			// count of 0 after the restart shows that the restart clears it.
			Tap(1);
			paint.OnComplete();
			question.OnYes();
			Engine.Run(1);
			Assert.All(Pattern.m_Pieces, p => Assert.Equal(Piece.PieceState.Filled, p.m_State));
			Assert.Equal(0, Pattern.m_PiecesRemaining);
			Transform painted = GameObject.Find("Painted0").transform.GetChild(0);
			// The combined mesh and its material are kept so they can be checked as destroyed
			// after the restart.
			Mesh combined = painted.GetComponent<MeshFilter>().mesh;
			Material material = painted.GetComponent<Renderer>().material;

			paint.OnRestart();
			question.OnYes();
			Engine.Run(1);
			Assert.All(Pattern.m_Pieces, p => Assert.Equal(Piece.PieceState.Unfilled, p.m_State));
			Assert.Equal(0, Game.Instance.m_MissKeeper.GetNumMisses());
			Assert.Equal(0, GameObject.Find("Painted0").transform.childCount);
			// the painted objects go with their combined mesh and their own material
			Assert.True(combined == null && material == null);
			// The status file holds 9 bytes per piece, and after the restart the first byte of
			// every piece's record is 0.
			Assert.All(File.ReadAllBytes(PatternFile(host, ".sta")).Where((b, i) => i % 9 == 0), b => Assert.Equal(0, b));
			Assert.Empty(Engine.Errors);
		}
	}

	[Fact]
	public void ManySmallPiecesAreCombinedInBatchesAndReplacedFillMeshesAreFreed()
	{
		using (GameHost host = new GameHost())
		{
			Paint(host, Game.GameMode.Normal);
			// 501 filled triangles: few vertices, but more meshes than one combined child takes
			PaintedLayer layer = (PaintedLayer)Pattern.m_PatternLayers.m_Layers[5];
			// The painted layer's pieces are replaced by 501 filled triangles, each with 3
			// vertices and a copy of piece 0's colour.
			layer.m_Pieces = Enumerable.Range(0, 501).Select(i =>
			{
				Piece piece = ScriptableObject.CreateInstance<Piece>();
				piece.m_State = Piece.PieceState.Filled;
				piece.m_ActualColor = P(0).m_ActualColor;
				Primitive triangle = new Primitive();
				triangle.m_Vertices.AddRange(new[] { new Vector3(0, 0, 0), new Vector3(10, 0, 0), new Vector3(0, 10, 0) });
				triangle.m_UVs.AddRange(new[] { Vector2.zero, Vector2.zero, Vector2.zero });
				triangle.m_Indices.AddRange(new[] { 0, 1, 2 });
				piece.m_RegionPrimitiveSet.m_Primitives.Add(triangle);
				return piece;
			}).ToList();
			layer.CreateMesh();
			Transform painted = GameObject.Find("Painted0").transform;
			// The meshes are split across two combined children, while the vertex count shows that
			// all 3 × 501 = 1503 vertices are kept.
			Assert.Equal(2, painted.childCount);
			Assert.Equal(3 * 501, painted.Cast<Transform>().Sum(t => t.GetComponent<MeshFilter>().mesh.vertexCount));

			// filled meshes added again in place of the old ones free the old mesh and material
			GameObject holder = new GameObject("Holder");
			// The first call adds one child with its own mesh and material; the second, passed
			// true, puts a new one in place of it.
			Layer.AddFilledMeshToGameObject(P(0), holder, false, "0");
			Transform first = holder.transform.GetChild(0);
			Mesh mesh = first.GetComponent<MeshFilter>().mesh;
			Material material = first.GetComponent<Renderer>().material;
			Layer.AddFilledMeshToGameObject(P(0), holder, true, "0");
			// A frame passes so that destroyed objects are gone before the children are counted.
			Engine.Step();
			Assert.Equal(1, holder.transform.childCount);
			Assert.True(mesh == null && material == null);
		}
	}

	[Fact]
	public void MaterialsKeepTheirOwnValuesAndNumberGlyphsTheirOwnSlices()
	{
		// two materials of one definition (1, Light Wood: Scale starts at 50), and a backup
		JalvirioMaterial first = new JalvirioMaterial(1), second = new JalvirioMaterial(1);
		first.SetValue("Scale", 80);
		// Setting Scale on one material changes neither another of the same definition nor a new
		// one, so each instance keeps its own values.
		Assert.Equal(new[] { 80, 50, 50 }, new[] { first.GetValue("Scale"), second.GetValue("Scale"), new JalvirioMaterial(1).GetValue("Scale") });
		MaterialController slots = new MaterialController();
		slots.Initialize();
		// A backup taken before Scale is changed brings the value back to 50 on restore.
		slots.BackupMaterials();
		slots.m_Materials[1].SetValue("Scale", 80);
		slots.RestoreMaterials();
		Assert.Equal(50, slots.m_Materials[1].GetValue("Scale"));

		using (GameHost host = new GameHost())
		{
			host.WaitFor<HomeScene>();
			Numbers numbers = Game.Instance.m_Numbers;
			// Hebrew 90 (tens glyph 9) and 100 (hundreds glyph 1): each glyph a slice inside the strip
			Game.Instance.m_Settings.SetNumbersPatternSystem((int)eNumberSystem.HEBREW_NUMBER_SYSTEM);
			foreach (int id in new[] { 90, 100 })
			{
				numbers.GenerateGlyphs(Numbers.eNumberDisplay.Pattern_Number_Display, id);
				// Each glyph's slice must have a positive width and end within the strip, at x +
				// dx ≤ 1, and the total width must stay between 0 and 1.
				Assert.All(numbers.GetGlyphList(), g => Assert.True(g.dx > 0 && g.x + g.dx <= 1, id + ": " + g.x + " " + g.dx));
				Assert.InRange(numbers.GetGlyphsWidth(), 0, 1);
			}
			// Korean 150 is the hundreds marker alone, then 5 tens, as the hundreds of 1150 are
			Game.Instance.m_Settings.SetNumbersPatternSystem((int)eNumberSystem.KOREAN_NUMBER_SYSTEM);
			numbers.GenerateGlyphs(Numbers.eNumberDisplay.Pattern_Number_Display, 1150);
			Numbers.NumberGlyph[] thousand = numbers.GetGlyphList().ToArray();
			numbers.GenerateGlyphs(Numbers.eNumberDisplay.Pattern_Number_Display, 150);
			// The glyphs for 150 equal those for 1150 without the first two.
			Assert.Equal(thousand.Skip(2), numbers.GetGlyphList());
		}
	}

	[Fact]
	public void ScrollDragAndResetMoveTheCameraWithinItsLimits()
	{
		using (GameHost host = new GameHost())
		{
			PaintScene paint = Paint(host, Game.GameMode.Normal);
			JalvirioCamera view = GameObject.Find("Main Camera").GetComponent<JalvirioCamera>();
			Camera camera = view.GetComponent<Camera>();
			float size = camera.orthographicSize;
			// Scrolling one step at the middle of the screen zooms by a factor of 1.1.
			Input.mousePosition = new Vector3(512, 384, 0);
			Host.Scroll(1);
			Engine.Run(0.5f);
			Assert.Equal(1.1f, view.GetScaleFactor(), 3);
			// Six steps out are more than the zoom range allows, so the scale stops at the minimum
			// zoom set in the settings.
			for (int i = 0; i < 6; i++) Host.Scroll(-1);
			Engine.Run(0.5f);
			Assert.Equal(Game.Instance.m_Settings.GetProgramMinZoom(), view.GetScaleFactor(), 3);

			// Dragging 100 pixels to the left moves the camera to the right.
			Host.Drag(512, 400, 412, 400);
			float x = camera.transform.position.x;
			Assert.True(x > 0);
			// A drag far past the content is clamped; the camera may not move back past the
			// earlier x.
			Host.Drag(512, 400, -5000, 400);
			// the centre may leave the content by half a view's worth at this zoom, no more
			Assert.InRange(camera.transform.position.x, x, (0.5f / 0.8f + 1) * 8000);
			// None of the drags counted as a tap, so no miss was recorded.
			Assert.Equal(0, Game.Instance.m_MissKeeper.GetNumMisses());

			// The magnify reset brings back the starting size and centres the camera at 0, 0,
			// where the Over pixels hold again.
			paint.OnMagnifyReset();
			Engine.Step();
			Assert.Equal(size, camera.orthographicSize);
			Assert.Equal(Vector3.zero, new Vector3(camera.transform.position.x, camera.transform.position.y, 0));

			// a pinch that ends one finger first: the finger left lifts a frame later and is no tap
			Input.mousePosition = new Vector3(Over[0].x, Over[0].y, 0);
			Input.SetMouseButton(0, true);
			// The three frames are: both fingers touch, the second lifts, and the first is left on
			// its own.
			foreach (Touch[] touches in new[] {
				new[] { new Touch { position = Over[0], phase = TouchPhase.Began }, new Touch { position = Over[3], phase = TouchPhase.Began } },
				new[] { new Touch { position = Over[0], phase = TouchPhase.Stationary }, new Touch { position = Over[3], phase = TouchPhase.Ended } },
				new[] { new Touch { position = Over[0], phase = TouchPhase.Stationary } } })
			{
				Input.touches = touches;
				Engine.Step();
			}
			// Once the last finger and the mouse button are released, piece 0 stays unfilled and
			// no miss is counted, so the release was not taken as a tap.
			Input.touches = new Touch[0];
			Input.SetMouseButton(0, false);
			Engine.Run(0.5f);
			Assert.Equal(Piece.PieceState.Unfilled, P(0).m_State);
			Assert.Equal(0, Game.Instance.m_MissKeeper.GetNumMisses());

			// a quick flick, released three frames after the drag starts, glides on
			Input.mousePosition = new Vector3(512, 400, 0);
			Input.SetMouseButton(0, true);
			Engine.Step();
			// Three frames of 40-pixel moves to the left, then the release, make the flick.
			for (int i = 1; i <= 3; i++)
			{
				Input.mousePosition = new Vector3(512 - 40 * i, 400, 0);
				Engine.Step();
			}
			Input.SetMouseButton(0, false);
			Engine.Step();
			// The position is read only after release, so the further rise in x comes from the
			// glide alone.
			x = camera.transform.position.x;
			Engine.Run(0.5f);
			Assert.True(camera.transform.position.x > x);

			// a zoom after a restored view takes its ratio from the restored size
			view.Backup();
			Input.mousePosition = new Vector3(512, 384, 0);
			Host.Scroll(1);
			Engine.Run(0.5f);
			// Restore brings back the size saved by Backup, and the next step in is measured from
			// that size, giving 1.1 again.
			view.Restore();
			Host.Scroll(1);
			Engine.Run(0.5f);
			Assert.Equal(1.1f, view.GetScaleFactor(), 3);
			Assert.Empty(Engine.Errors);
		}
	}

	[Fact]
	public void LeavingSavesTheStatusAndContinueReopensItInANewStart()
	{
		string data;
		using (GameHost host = new GameHost())
		{
			PaintScene paint = Paint(host, Game.GameMode.Normal);
			// Piece 0 is filled, while the tap on piece 1 is a miss because its colour is not the
			// working one.
			Tap(0);
			Tap(1);
			paint.OnMode();
			ModeScene modes = host.WaitFor<ModeScene>();
			// Leaving for the mode screen wrote the status file at 9 bytes for each of the six
			// pieces, and the mistake file with one miss.
			Assert.Equal(6 * 9, new FileInfo(PatternFile(host, ".sta")).Length);
			Assert.Equal(new[] { "MistakeCount", "1" }, File.ReadAllLines(PatternFile(host, ".mistake")));

			// and back by the menus: the layers are not added a second time
			modes.OnMode((int)Game.GameMode.Normal);
			host.WaitFor<PaintScene>();
			Engine.Run(1);
			// Returning must leave six Layer components and five child objects on Pattern, the
			// same as after the first load.
			Assert.Equal(6, GameObject.Find("Pattern").GetComponents<Layer>().Length);
			Assert.Equal(5, GameObject.Find("Pattern").transform.childCount);
			// Quitting lets the second start below continue from the saved status.
			host.Quit();
			Assert.Empty(Engine.Errors);
			data = host.DataPath;
		}
		using (GameHost host = new GameHost(data))
		{
			Paint(host, Game.GameMode.Normal);
			// The second start shows piece 0 filled, five pieces left and one miss, all read back
			// from the files.
			Assert.Equal(Piece.PieceState.Filled, P(0).m_State);
			Assert.Equal(5, Pattern.m_PiecesRemaining);
			Assert.Equal(1, Game.Instance.m_MissKeeper.GetNumMisses());
			Assert.Empty(Engine.Errors);
		}
	}

	// The rules the jobs rest on.

	[Fact]
	public void OnlyAnUnfilledPieceOfTheWorkingColourTakesPaintOutsideCreative()
	{
		using (GameHost host = new GameHost())
		{
			// The bought set lets the later switch to creative mode take effect.
			host.BuyASet();
			Paint(host, Game.GameMode.Normal);
			// Piece 1's colour is not the working colour 0, so paint is refused and no undo entry
			// is made.
			Assert.False(Pattern.ApplyPaintMaterial(P(1), P(1).m_IDPoint, ePickClicks.SINGLE_CLICK));
			Assert.Empty(Pattern.m_Undos);
			// Piece 3 has colour 0 and takes the paint, moving it to ReadyToFill.
			Assert.True(Pattern.ApplyPaintMaterial(P(3), P(3).m_IDPoint, ePickClicks.SINGLE_CLICK));
			Assert.Equal(Piece.PieceState.ReadyToFill, P(3).m_State);
			// A second paint on the same piece is refused, because it is no longer unfilled.
			Assert.False(Pattern.ApplyPaintMaterial(P(3), P(3).m_IDPoint, ePickClicks.SINGLE_CLICK));

			// Once the mode setting is creative, piece 1 takes paint despite its colour, and
			// receives working colour 0.
			Game.Instance.m_Settings.SetProgramGameMode((int)Game.GameMode.CreativePaint);
			Assert.True(Pattern.ApplyPaintMaterial(P(1), P(1).m_IDPoint, ePickClicks.SINGLE_CLICK));
			Assert.Equal(Game.Instance.m_PaletteController.GetWorkingPaletteColor(0).m_Color, P(1).m_ActualColor.m_Color);
		}
	}

	[Fact]
	public void TheWorkingColourAdvancesToTheNextWithPiecesLeftWrappingAndToNoneAtTheEnd()
	{
		using (GameHost host = new GameHost())
		{
			PaintScene paint = Paint(host, Game.GameMode.Normal);
			PaletteController palette = Game.Instance.m_PaletteController;
			int[] after = new int[3];
			int colour = 0;
			// Colour 1 is made working first, so the pairs are painted in the order 1, 2, 0.
			paint.GetComponent<PaletteDialog>().OnSwatchSelected(1);
			foreach (int[] pair in new[] { new[] { 1, 4 }, new[] { 2, 5 }, new[] { 0, 3 } })
			{
				Pattern.ApplyPaintMaterial(P(pair[0]), P(pair[0]).m_IDPoint, ePickClicks.SINGLE_CLICK);
				// The first piece of each pair is a hit, so the working colour is still that
				// pair's colour.
				Assert.Equal(P(pair[0]).m_PaletteID, palette.GetWorkingID());
				Pattern.ApplyPaintMaterial(P(pair[1]), P(pair[1]).m_IDPoint, ePickClicks.SINGLE_CLICK);
				after[colour++] = palette.GetWorkingID();
			}
			// After colour 1 the working colour moves to 2, after 2 it wraps to 0, which still has
			// pieces left, and after 0, with nothing left, it becomes -1.
			Assert.Equal(new[] { 2, 0, -1 }, after);
		}
	}

	[Fact]
	public void ClockCountsUpOrDownPausesAndTimesOutAfterItsDuration()
	{
		// Each Update here advances the clock by a thirtieth of a second: 45 updates show 0:01,
		// and 1 + 59 + 1 seconds reach the duration of 61.
		Clock clock = new Clock();
		clock.SetDuration(61);
		// Before StartCounting, Update leaves the time at 0.
		clock.Update();
		Assert.Equal(0, clock.GetTime());
		clock.StartCounting();
		for (int i = 0; i < 45; i++) clock.Update();
		Assert.Equal("0:01", clock.GetTimeString());
		clock.Pause();
		for (int i = 0; i < 300; i++) clock.Update();
		Assert.True(clock.IsPaused());
		Assert.Equal(1, clock.GetTime());
		// A second Pause resumes counting.
		clock.Pause();
		clock.SetClockDirection(Clock.ClockDirection.DownDirection);
		// Counting down shows the time left: 61 − 1 = 60 seconds, shown as 1:00.
		Assert.Equal("1:00", clock.GetTimeString());
		for (int i = 0; i < 30 * 59; i++) clock.Update();
		Assert.False(clock.IsTimedOut());
		for (int i = 0; i < 30; i++) clock.Update();
		// Reaching the duration times the clock out and stops it; GetTime then gives the full 61
		// while the string shows 0:00.
		Assert.True(clock.IsTimedOut());
		Assert.Equal(Clock.ClockState.StoppedState, clock.GetClockState());
		Assert.Equal(61, clock.GetTime());
		Assert.Equal("0:00", clock.GetTimeString());
		// Reset clears both the time-out and the time.
		clock.Reset();
		Assert.False(clock.IsTimedOut());
		Assert.Equal(0, clock.GetTime());
		// 125 seconds are formatted as minutes and seconds, 2:05.
		Assert.Equal("2:05", Clock.GetTimeFromSecondsString(125));
	}

	[Fact]
	public void UndoTakesBackOneActionDownToItsMarker()
	{
		using (GameHost host = new GameHost())
		{
			PaintScene paint = Paint(host, Game.GameMode.CreativePaint);
			// The triple tap paints every piece in the colour working at the start, colour 0, and
			// six seconds let the fills finish.
			Tap(1, 3);
			Engine.Run(6);
			paint.GetComponent<PaletteDialog>().OnSwatchSelected(2);
			// A tap with colour 2 on piece 0 is the last action, and the first Undo takes back
			// only that one, returning piece 0 to colour 0.
			Tap(0);
			Pattern.Undo();
			Assert.All(Pattern.m_Pieces, p => Assert.Equal(Piece.PieceState.Filled, p.m_State));
			Assert.Equal(Game.Instance.m_PaletteController.GetWorkingPaletteColor(0).m_Color, P(0).m_ActualColor.m_Color);
			// A second Undo takes back the whole triple tap in one step and empties the list.
			Pattern.Undo();
			Assert.All(Pattern.m_Pieces, p => Assert.Equal(Piece.PieceState.Unfilled, p.m_State));
			Assert.Empty(Pattern.m_Undos);
		}
	}

	[Fact]
	public void ScoredAndTimedStartAfreshOnLoad()
	{
		using (GameHost host = new GameHost())
		{
			PaintScene paint = Paint(host, Game.GameMode.Scored);
			foreach (Game.GameMode mode in new[] { Game.GameMode.Scored, Game.GameMode.Timed })
			{
				// The tap starts the clock; reopening through the mode screen must reset the
				// pieces, the clock and the score.
				Tap(0);
				Assert.Equal(Clock.ClockState.CountingState, Clock.Instance.GetClockState());
				paint.OnMode();
				host.WaitFor<ModeScene>().OnMode((int)mode);
				paint = host.WaitFor<PaintScene>();
				Engine.Run(1);
				Assert.Equal(6, Pattern.m_PiecesRemaining);
				Assert.Equal(Clock.ClockState.ResetState, Clock.Instance.GetClockState());
				Assert.Equal(0, Game.Instance.m_ScoreKeeper.GetScore());
			}
			Assert.Equal("0:17", Clock.Instance.GetTimeString());
		}
	}

	[Fact]
	public void GoingToTheBackgroundSavesTheStatusForTheNextStart()
	{
		string data;
		using (GameHost host = new GameHost())
		{
			Paint(host, Game.GameMode.Normal);
			// Piece 0 is hit and piece 1 is missed before the game goes to the background.
			Tap(0);
			Tap(1);
			// as the start program's "pause": to the background, and back a frame later
			Engine.Pause(true);
			Engine.Step();
			Engine.Pause(false);
			data = host.DataPath;
		}
		using (GameHost host = new GameHost(data))
		{
			Paint(host, Game.GameMode.Normal);
			// Piece 0 was still filling when the status was saved, yet it comes back filled; the
			// miss is restored as well.
			Assert.Equal(new[] { true, false, false, false, false, false }, Pattern.m_Pieces.Select(p => p.m_State == Piece.PieceState.Filled));
			Assert.Equal(1, Game.Instance.m_MissKeeper.GetNumMisses());
		}
	}

	[Fact]
	public void TheStatusFileIsReadBackPieceByPiece()
	{
		using (GameHost host = new GameHost())
		{
			Paint(host, Game.GameMode.CreativePaint);
			// In creative mode, piece 2 takes the working colour; material slot 3 is set so it can
			// be checked after the reload.
			Tap(2);
			P(2).m_MaterialSlot = 3;
			Color colour = P(2).m_ActualColor.m_Color;
			Pattern.SaveStatus();
			// The restart clears the pieces, and the slot is set to 0, so whatever comes back
			// after LoadStatus must come from the saved file.
			Pattern.Restart(true);
			P(2).m_MaterialSlot = 0;
			Pattern.LoadStatus();
			Assert.Equal(new[] { false, false, true, false, false, false }, Pattern.m_Pieces.Select(p => p.m_State == Piece.PieceState.Filled));
			Assert.Equal(colour, P(2).m_ActualColor.m_Color);
			Assert.Equal(3, P(2).m_MaterialSlot);
		}
	}
}
