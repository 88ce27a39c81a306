using UnityEngine;
using System;

/// <summary>
/// Builds the up and selected swatch textures for one palette entry, with the entry's number drawn
/// centered when the game shows numbers in the palette.
/// </summary>
public class PaletteButton
{

    private Color				m_TextColor;	// Color of the text.
    private int					m_PalID; // ID within palette controller.

    public Texture2D			m_TextureUp;				// The up texture for the button.
    public Texture2D			m_TextureSelectedUp;		// The up texture for the button when it is selected.

    private static float[,]		m_ImageAlpha;				// Alpha used when printing number image into palette image.
    private static Texture2D	m_NumberSystemImage;		// The image defining the shape of the numbers.
    private static eNumberSystem m_CurrentNumberSystem = eNumberSystem.NUM_NUMBER_SYSTEMS;
    private static float		m_NominalGlyphWidth;		// The width of a glyph if it is displayed at the nominal scale factor.
    private static float		m_NominalGlyphHeight;		// The height of a glyph if it is displayed at the nominal scale factor.

    private static Texture2D	m_Template;					// Template for palette image up.
    private static Texture2D	m_SelectedTemplate;			// Template for palette image up if the item is selected.

    // Constructor
    //*****************************
    public PaletteButton(int palID)
    {

        // Returns before the textures are created, so both texture fields stay null when no
        // pattern instance exists.
        if (Pattern.Instance == null) { Game.Log("CreatePaletteButton NULL Pattern"); return; }

        // LoadTemplates must run first; m_Template is read here without a null check.
        m_TextureUp = new Texture2D(m_Template.width, m_Template.height);
        m_TextureSelectedUp = new Texture2D(m_Template.width, m_Template.height);

        // The text color is blended over the swatch as each glyph is drawn, so it must be set
        // before the number loop.
        m_TextColor = Game.Instance.m_PaletteController.GetPaletteTextColor(palID);

        // Loop through the image clearing it to black.
        for (int i = 0; i < m_Template.width; i++)
        {
            for (int j = 0; j < m_Template.height; j++)
            {
                m_TextureUp.SetPixel(i, j, Color.black);
                m_TextureSelectedUp.SetPixel(i, j, Color.black);
            }
        }

        Color appropriateColor = Game.Instance.m_PaletteController.GetPaletteAppropriateColor(palID);

        // now draw the palettes color
        for (int i = 0; i < m_Template.width; i++)
        {
            for (int j = 0; j < m_Template.height; j++)
            {
                // The template pixel scales the palette color per channel, so a white template
                // pixel gives the pure color and a transparent one gives clear.
                m_TextureUp.SetPixel(i, j, m_Template.GetPixel(i, j) * appropriateColor);
                m_TextureSelectedUp.SetPixel(i, j, m_Template.GetPixel(i, j) * appropriateColor);
            }
        }

        // now draw the selected indicator if on
        for (int i = 0; i < m_SelectedTemplate.width; i++)
        {
            for (int j = 0; j < m_SelectedTemplate.height; j++)
            {
                // Only pixels with some alpha in the selected template overwrite the swatch; the
                // rest keep the colored base.
                if (m_SelectedTemplate.GetPixel(i, j).a > 0.0)
                {
                    m_TextureSelectedUp.SetPixel(i, j, m_SelectedTemplate.GetPixel(i, j));
                }
            }
        }

        // Add the number to the palette color.
        if (Game.Instance.ShouldShowNumbersInPalette())
        {
            // Glyphs are generated for the one-based number, so palette ID 0 shows as 1.
            Game.Instance.m_Numbers.GenerateGlyphs(Numbers.eNumberDisplay.Palette_Number_Display, palID + 1);
            // UpdateNumberImages must have built m_ImageAlpha before any button with numbers is
            // made.
            int numberWidthInPixels = m_ImageAlpha.GetLength(0); // The width of the original font bitmap.
            int numberHeightInPixels = m_ImageAlpha.GetLength(1); // The height of the original font bitmap.
            float pixelsWidthForGlyphs = Game.Instance.m_Numbers.GetGlyphsWidth() * numberWidthInPixels; // The width of the string in pixels.
            float pixelsHeightForGlyphs = Game.Instance.m_Numbers.GetGlyphsHeight() * numberHeightInPixels; // The height of the string in pixels.
            float pixelAspect = pixelsHeightForGlyphs / pixelsWidthForGlyphs; // The aspect ratio of the string.
            // This scale would make a string of nominal size fill the template, so short and long
            // numbers are drawn at the same glyph size when they fit.
            float scaleFactorToEnsureGlyphAspectIsPreserved = Math.Min(m_Template.width / (m_NominalGlyphWidth * numberWidthInPixels), m_Template.height / (m_NominalGlyphHeight * numberHeightInPixels));

            // Pick a scale factor to fit glyphs into the template. The number is centered
            // both horizontally and vertically.
            float newScale = 1.0f;
            // Falls back to fitting the string's longer side when the nominal scale would overflow
            // the template.
            if (pixelsWidthForGlyphs * scaleFactorToEnsureGlyphAspectIsPreserved <= m_Template.width &&
                pixelsHeightForGlyphs * scaleFactorToEnsureGlyphAspectIsPreserved <= m_Template.height)
            {
                newScale = scaleFactorToEnsureGlyphAspectIsPreserved;
            }
            else
            {
                // A string taller relative to the template than wide is fitted by height,
                // otherwise by width.
                if (pixelAspect * m_Template.width > m_Template.height)
                {
                    newScale = (float)m_Template.height / pixelsHeightForGlyphs;
                }
                else
                {
                    newScale = (float)m_Template.width / pixelsWidthForGlyphs;
                }
            }

            // Center the text horizontally and vertically.
            int offsetX = (int)((m_Template.width - pixelsWidthForGlyphs * newScale) * 0.5f);
            int offsetY = (int)((m_Template.height - pixelsHeightForGlyphs * newScale) * 0.5f);

            float pixelX = offsetX; // The location in the line art for the glyph, may be fractional. It is the lower-left corner.
            float pixelY = offsetY;

            // Create the numbers to go in the middle of each swatch using the number font alpha (m_ImageAlpha).
            for (int number = 0; number < Game.Instance.m_Numbers.GetNumGlyphs(); number++)
            {

                Numbers.NumberGlyph glyph = Game.Instance.m_Numbers.GetGlyph(number); // Get the glyph corresponding to this number.

                // Glyph coordinates are fractions of the number image; adding 0.5 before
                // truncating rounds to the nearest pixel.
                int glyphX = (int)(numberWidthInPixels * glyph.x + 0.5f); // Figure out the x location in pixels of the lower left corner of the glyph on the original art.
                int glyphY = (int)(numberHeightInPixels * glyph.y + 0.5f); // Figure out the y location in pixels of the lower left corner of the glyph on the original art.
                int imageWidth = (int)(numberWidthInPixels * glyph.dx + 0.5f); // Figure out the width and height in pixels of the glyph in the original art.
                int imageHeight = (int)(numberHeightInPixels * glyph.dy + 0.5f); // Ditto.

                // Create the original glyph as floats.
                float[,] glyphImageAlpha = new float[imageWidth, imageHeight];
                for (int x = 0; x < imageWidth; x++)
                {
                    for (int y = 0; y < imageHeight; y++)
                    {
                        glyphImageAlpha[x, y] = m_ImageAlpha[glyphX + x, glyphY + y];
                    }
                }

                // Calculate the width and height in pixels of the glyph in the output.
                int outputGlyphWidth = (int)(glyph.dx * numberWidthInPixels * newScale + 0.5f);
                int outputGlyphHeight = (int)(glyph.dy * numberHeightInPixels * newScale + 0.5f);
                // Using size minus one keeps the source index plus one inside the glyph for the
                // interpolation below.
                float multX = (float)(imageWidth - 1) / (float)outputGlyphWidth;
                float multY = (float)(imageHeight - 1) / (float)outputGlyphHeight;

                // Loop through output pixels and draw them in.
                for (int pY = 0; pY < outputGlyphHeight; pY++)
                {
                    int destY = (int)(pY + pixelY); // Destination y in output art.
                    int glyphPixelY = (int)(multY * pY); // Nearest pixel in y direction in the original art.
                    float yError = multY * pY - glyphPixelY; // Subpixel error in y.
                    for (int pX = 0; pX < outputGlyphWidth; pX++)
                    {
                        int destX = (int)(pX + pixelX); // Destination x in output art.
                        int glyphPixelX = (int)(multX * pX); // Nearest pixel in x direction in the original art.
                        float xError = multX * pX - glyphPixelX; // Subpixel error in x.

                        // Figure out alpha, which is a bilinear interpolation of the four closest pixels.
                        float alpha =       glyphImageAlpha[glyphPixelX, glyphPixelY] * (1.0f - xError) * (1.0f - yError) +
                                            glyphImageAlpha[glyphPixelX + 1, glyphPixelY] * xError * (1.0f - yError) +
                                            glyphImageAlpha[glyphPixelX, glyphPixelY + 1] * yError * (1.0f - xError) +
                                            glyphImageAlpha[glyphPixelX + 1, glyphPixelY + 1] * xError * yError;

                        float beta = 1.0f - alpha; // Weight of the destination pixel.
                        // Alpha blends the text color over what is already in the texture, so
                        // overlapping glyphs accumulate.
                        m_TextureUp.SetPixel(destX, destY, m_TextColor * alpha + m_TextureUp.GetPixel(destX, destY) * beta);
                        m_TextureSelectedUp.SetPixel(destX, destY, m_TextColor * alpha + m_TextureSelectedUp.GetPixel(destX, destY) * beta);
                    }
                }

                // Update the x pixel location of the next glyph to be drawn.
                pixelX = pixelX + outputGlyphWidth;
            }
        }

        // SetPixel changes are not uploaded to the GPU until Apply is called.
        m_TextureUp.Apply();
        m_TextureSelectedUp.Apply();
    }

    // Load the swatch templates.
    public static void LoadTemplates()
    {
        m_Template = (Texture2D)Resources.Load("ScenePaint/swatchBase");
        m_SelectedTemplate = (Texture2D)Resources.Load("ScenePaint/swatchSelected");
    }

    // Caches the current number system to increase loading performance of paints when toggling number system.
    public static void UpdateNumberImages()
    {
        Game.Log("PaletteButton.UpdateNumberImages");
        eNumberSystem newSystem = (eNumberSystem)Game.Instance.m_Settings.GetNumbersPaletteSystem();
        // Skips the reload when the system has not changed; the start value NUM_NUMBER_SYSTEMS
        // never matches a real system, so the first call always loads.
        if(m_CurrentNumberSystem == newSystem)
        {
            return;
        }

        string path =  "PatternRendering/Numbers/" + Game.Instance.m_Settings.GetNumbersPaletteSystemStruct().numberSystemFileName;
        Game.Log("PaletteButton.UpdateNumberImages fileName = " + path.ToString());

        // Unload current image
        m_NumberSystemImage = null;
        m_NumberSystemImage = (Texture2D)Resources.Load("PatternRendering/Numbers/" + Game.Instance.m_Settings.GetNumbersPaletteSystemStruct().numberSystemFileName);

        // On a missing file the cached system is left unchanged, so the next call tries the load
        // again.
        if (m_NumberSystemImage == null)
        {
            Game.Log("UpdateNumberImages - missing numberSystemFile: " + Game.Instance.m_Settings.GetNumbersPaletteSystemStruct().numberSystemFileName);
            return;
        }

        // Recorded only after a successful load.
        m_CurrentNumberSystem = newSystem;

        // Create the float-valued array that holds the alpha for the numbers.
        m_ImageAlpha = new float[m_NumberSystemImage.width, m_NumberSystemImage.height];

        // Widen and sharpen the transition by using a smoothstep with a small width ramp.
        for (int i = 0; i < m_NumberSystemImage.width; i++)
        {
            for (int j = 0; j < m_NumberSystemImage.height; j++)
            {
                Color color = m_NumberSystemImage.GetPixel(i, j);
                float orig = color.r;
                // Maps red values from 0.46 up to about 0.50 onto 0 to 1; darker pixels become
                // fully transparent and brighter ones fully opaque.
                float v = (orig - 0.46f) / 0.03999999f;
                if (v < 0.0f)
                {
                    v = 0.0f;
                }
                if (v > 1.0f)
                {
                    v = 1.0f;
                }
                // Smoothstep eases the edges of the ramp; for example v = 0.5 stays 0.5 and v =
                // 0.25 becomes about 0.156.
                v = v * v * (3.0f - 2.0f * v); // Smoothstep.
                m_ImageAlpha[i, j] = v;
            }
        }

        // Measures a two-digit string so every swatch is scaled against the same nominal glyph
        // size.
        Game.Instance.m_Numbers.GenerateGlyphs(Numbers.eNumberDisplay.Palette_Number_Display, 22); // Generate glyphs to get the nominal glyph size.
        m_NominalGlyphWidth = Game.Instance.m_Numbers.GetGlyphsWidth();
        m_NominalGlyphHeight = Game.Instance.m_Numbers.GetGlyphsHeight();
    }
}
