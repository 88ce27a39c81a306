using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Pattern loading and hit-testing, run as the paint scene runs them, on the hand-made set in
/// data/TEST. TEST001 is a raw file (file units 0..1000, 16 pattern units each) clipped at 75% of
/// the width, so pattern x = 16u - 6000 and y = 16u - 8000. TEST002 has the same raw file and a
/// .segt of three pieces, which is the one to load. TEST003 is a raw file of raster curvature
/// (plain points, unclipped, so x = 16u - 8000): the squares 100..500 (forward) and 600..900
/// (its path backward), with a 128 x 96 high-res image TEST003.png.
/// </summary>
public class PatternTests
{
	// Starts the game, installs data/TEST as a bought set (dated for this device, as the store
	// does) and loads the pattern as PaintScene does.
	static GameHost Load(string patternID)
	{
		GameHost host = new GameHost();
		host.WaitFor<HomeScene>();
		string set = Path.Combine(host.DataPath, "patterns", "TEST");
		Directory.CreateDirectory(set);
		foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "data", "TEST")))
		{
			File.Copy(file, Path.Combine(set, Path.GetFileName(file)));
		}
		Store store = Game.Instance.m_Store;
		File.AppendAllText(Path.Combine(set, "TEST.inf"), "Date\n" + SystemInfo.deviceUniqueIdentifier.Substring(store.DEVICE_IDENTIFIER_START, store.DEVICE_IDENTIFIER_LENGTH) + "\n");
		PatternInventory inventory = Game.Instance.m_PatternInventory;
		inventory.ReLoadPatterns();
		PatternInventory.PatternInfo info;
		for (int i = 0; i < 100 && !(inventory.GetPatternInfoFromPatternID(patternID, out info) && info.thumbnailTexture != null); ++i)
		{
			Engine.Step();
		}

		Game.Instance.m_Settings.SetProgramGameMode((int)Game.GameMode.Normal);
		Game.Instance.m_Settings.SetPatternCurrentPatternCode(patternID);
		Pattern pattern = Pattern.Instance;
		Engine.Run(0.1f);
		pattern.StartCoroutine(pattern.LoadPattern(patternID));
		for (int i = 0; i < 300 && !pattern.m_PatternLoaded; ++i)
		{
			Engine.Step();
		}
		Assert.True(pattern.m_PatternLoaded, host.Output.ToString());
		Assert.Empty(Engine.Errors);
		return host;
	}

	static Piece PieceAt(float x, float y)
	{
		return Pattern.Instance.FindPieceFromPoint(new Vector3(x, y, 0));
	}

	static double SignedArea(Loop loop)
	{
		double area = 0;
		for (int i = 0; i < loop.m_Vertices.Length; ++i)
		{
			Vector3 a = loop.m_Vertices[i];
			Vector3 b = loop.m_Vertices[(i + 1) % loop.m_Vertices.Length];
			area += (double)a.x * b.y - (double)b.x * a.y;
		}
		return area / 2;
	}

	[Fact]
	public void RawFileBuildsOnePiecePerRegionLeftInTheClip()
	{
		using (Load("TEST001"))
		{
			Pattern pattern = Pattern.Instance;
			Assert.Equal(6, pattern.m_NumPieces);
			Assert.Equal(new float[] { 20480000, 20480000, 15360000, 19200000, 256, 2560000 }, pattern.m_Pieces.ConvertAll(p => p.m_Area).ToArray());
			Assert.Equal(new int[] { 0, 1, 2, 3, 4, 5 }, pattern.m_Pieces.ConvertAll(p => p.m_ID).ToArray());
			// Colour 2 of the file is used by no region, so the later ones move down.
			Assert.Equal(new int[] { 0, 1, 2, 2, 0, 1 }, pattern.m_Pieces.ConvertAll(p => p.m_OriginalPaletteID).ToArray());
			Palette palette = Game.Instance.m_PaletteController.GetOriginalPalette();
			Assert.Equal(3, palette.GetNumColors());
			Assert.Equal(Color.blue, palette.GetColor(2).m_Color);
			// An unclipped region keeps the label point of the file.
			Assert.Equal(new Vector3(-4400, 3200, 0), pattern.m_Pieces[1].m_IDPoint);
			Assert.Equal(6, pattern.m_Pieces[1].m_Loops[0].m_Vertices.Length);
		}
	}

	[Fact]
	public void TessellatedFileIsPreferredToTheRawOne()
	{
		using (Load("TEST002"))
		{
			Pattern pattern = Pattern.Instance;
			Assert.Equal(3, pattern.m_NumPieces);
			Assert.Equal(new float[] { 16000000, 24000000, 30000000 }, pattern.m_Pieces.ConvertAll(p => (float)Math.Round(p.m_Area / 100000) * 100000).ToArray());
			Assert.Equal(new int[] { 0, 1, 0 }, pattern.m_Pieces.ConvertAll(p => p.m_PaletteID).ToArray());
			Assert.Equal(Color.blue, pattern.m_Pieces[1].m_ActualColor.m_Color);
			Assert.Equal(Color.blue, Game.Instance.m_PaletteController.GetOriginalPalette().GetColor(1).m_Color);
			// The strip comes back as two triangles.
			Primitive strip = pattern.m_Pieces[1].m_RegionPrimitiveSet.m_Primitives[0];
			Assert.Equal(Primitive.ePrimitiveType.TRIANGLE_PRIMITIVE, strip.m_Type);
			Assert.Equal(6, strip.m_Indices.Count);
			Assert.Equal(pattern.m_Pieces[1], PieceAt(3000, -4000));
		}
	}

	[Fact]
	public void RasterFileJoinsItsPointsAndTheHighResImageIsLoaded()
	{
		using (Load("TEST003"))
		{
			Pattern pattern = Pattern.Instance;
			Assert.Equal(2, pattern.m_NumPieces);
			Assert.Equal(new float[] { 6400 * 6400, 4800 * 4800 }, pattern.m_Pieces.ConvertAll(p => p.m_Area).ToArray());
			Assert.Equal(new int[] { 4, 4 }, pattern.m_Pieces.ConvertAll(p => p.m_Loops[0].m_Vertices.Length).ToArray());
			Assert.Equal(new Vector3(1600, 1600, 0), pattern.m_Pieces[1].m_MinPoint);
			Assert.Equal(new Vector3(4000, 4000, 0), pattern.m_Pieces[1].m_IDPoint);
			Assert.Equal(pattern.m_Pieces[0], PieceAt(-3200, -3200));
			Texture2D image = Game.Instance.m_PatternInventory.m_CurrentPatternImageTexture;
			Assert.Equal(128, image.width);
			Assert.Equal(96, image.height);
		}
	}

	[Fact]
	public void LoadingTheLoadedOrAnUnknownPatternKeepsThePieces()
	{
		using (GameHost host = Load("TEST001"))
		{
			Pattern pattern = Pattern.Instance;
			var pieces = pattern.m_Pieces;
			foreach (string patternID in new[] { "TEST001", "NOSUCH001" })
			{
				pattern.StartCoroutine(pattern.LoadPattern(patternID));
				for (int i = 0; i < 300 && !pattern.m_PatternLoaded; ++i)
				{
					Engine.Step();
				}
				Assert.Empty(Engine.Errors);
				Assert.True(pattern.m_PatternLoaded);
				Assert.Same(pieces, pattern.m_Pieces);
				Assert.Equal("TEST001", pattern.m_PatternID);
			}
		}
	}

	[Fact]
	public void LeftColumnGradientIsTakenAtThePixelItself()
	{
		using (Load("TEST001"))
		{
			PatternImage image = Pattern.Instance.m_PatternImage;
			image.m_Texture.SetPixel(0, 0, Color.white);
			image.m_Texture.SetPixel(0, 1, Color.black);
			image.m_Texture.SetPixel(1, 1, Color.black);
			image.CreateGradient();
			// Row 1 starts at index m_ImageWidth; its first two pixels are equal.
			Assert.Equal(0, image.m_XGradient[image.m_ImageWidth]);
		}
	}

	[Fact]
	public void FindPieceFromPointTestsThePieceWhereBoxesOverlap()
	{
		using (Load("TEST001"))
		{
			Pattern pattern = Pattern.Instance;
			// Inside the L's box but right of its arm: the square there.
			Assert.Equal(pattern.m_Pieces[2], PieceAt(0, 5000));
			// Only the L's box.
			Assert.Equal(pattern.m_Pieces[1], PieceAt(-4400, 4000));
			// In the hole of piece 0: the piece that fills it.
			Assert.Equal(pattern.m_Pieces[5], PieceAt(-2800, -4800));
			// Right of the clip line, where the cut-off region was.
			Assert.Null(PieceAt(6500, 0));
		}
	}

	[Fact]
	public void HolesRunAgainstTheOutline()
	{
		using (Load("TEST001"))
		{
			Piece piece = Pattern.Instance.m_Pieces[0];
			Assert.Equal(2, piece.m_Loops.Count);
			Assert.True(SignedArea(piece.m_Loops[0]) > 0);
			Assert.Equal(-1600 * 1600, SignedArea(piece.m_Loops[1]));
			Assert.False(piece.InPiece(new Vector3(-2800, -4800, 0)));
		}
	}

	[Fact]
	public void ClipRectangleComesFromThePatternPercentages()
	{
		using (Load("TEST001"))
		{
			Pattern pattern = Pattern.Instance;
			Assert.Equal(12000, pattern.m_PatternSizeWidth);
			Assert.Equal(16000, pattern.m_PatternSizeHeight);
			Piece cut = pattern.m_Pieces[3];
			Assert.Equal(new Vector3(2000, -7200, 0), cut.m_MinPoint);
			Assert.Equal(new Vector3(6000, -2400, 0), cut.m_MaxPoint);
			// The file's label point is for the whole region, so the cut piece gets its own.
			Assert.True(cut.InPiece(cut.m_IDPoint));
			Assert.Equal(1000, cut.ClosestDistanceToPiece(new Vector3(7000, -4800, 0)));
		}
	}

	[Fact]
	public void PiecesOfAtMost200SquareUnitsAreDropped()
	{
		using (Load("TEST001"))
		{
			// 128 square units (region 5) is dropped, 256 (region 6) is kept.
			Assert.DoesNotContain(Pattern.Instance.m_Pieces, p => p.m_Area < 200);
			Assert.Equal(256, Pattern.Instance.m_Pieces[4].m_Area);
		}
	}
}
