/*
 * Crops a region of the current inventory pattern texture into a working texture and derives
 * per-pixel data from it: an inverted-luminance histogram, a map from each pixel to the piece
 * covering it, grayscale values and gradient fields. The constructor crops, builds the histogram
 * and indexes piece bounds in an R-tree, in that order. CreatePixelMap and CreateGradient are
 * separate calls that rely on m_Texture and the image size set by the crop.
 * GetGradientOrthoAngleFromImagePercent reads the gradient arrays, so CreateGradient must run
 * before it.
 */
using System.Collections.Generic;
using System;

public class PatternImage 
{
    public UnityEngine.Texture2D m_Texture;
    public int m_ImageWidth;
    public int m_ImageHeight;
    /// <summary>
    /// 256 bins indexed by 255 minus luminance, so dark pixels land in high bins.
    /// </summary>
    public ulong[] m_Histogram;
    public ulong m_NumPixelsInImage;
    /// <summary>
    /// Indexed [row][column]; each entry holds an index into m_Pieces, or 65535 for a pixel no
    /// piece covers.
    /// </summary>
    public ushort [][] m_PixelMap;
    public int[] m_PixelCounts;
    /// <summary>
    /// Each rectangle's payload is the piece's index in m_Pieces.
    /// </summary>
    public RTree.RTree<int> m_RTree;

    /// <summary>
    /// All gradient and grayscale arrays are row-major with index x + y * m_ImageWidth, the same
    /// order GetPixels32 returns.
    /// </summary>
    public float[] m_XGradient;
    public float[] m_YGradient;
    public float[] m_GradientMagnitude;
    public float[] m_GradientAngle;
    public float[] m_GradientOrthoAngle;
    public float[] m_GrayScale;

    Pattern m_Pattern;
    List<Piece> m_Pieces;
    
    // Generates texture and histogram
    public PatternImage()
    {
        // CreateHistogram reads m_Texture, so CreateWorkingTexture has to run before it.
        m_Pattern = Pattern.Instance;
        m_Pieces = m_Pattern.m_Pieces;

        CreateWorkingTexture();
        CreateHistogram();
        CreateRTree();
    }

    public void CreateRTree()
    {
        m_RTree = new RTree.RTree<int>();
        for (int i=0;i<m_Pieces.Count;++i)
        {
            // Bounds are passed as x-min, y-min, x-max, y-max, then z-min and z-max.
            RTree.Rectangle r = new RTree.Rectangle ( m_Pieces[i].m_MinPoint.x,m_Pieces[i].m_MinPoint.y , m_Pieces[i].m_MaxPoint.x,m_Pieces[i].m_MaxPoint.y ,m_Pieces[i].m_MinPoint.z ,m_Pieces[i].m_MaxPoint.z  );
            m_RTree.Add ( r, i );
            
        }
    }

    public void CreatePixelMap()
    {
        m_PixelMap = new ushort[m_ImageHeight][];
        for (int i=0;i<m_ImageHeight;++i)
        {
            m_PixelMap[i] = new ushort[m_ImageWidth];
            for (int j=0;j<m_ImageWidth;++j)
            {
                // 65535 is the ushort maximum and serves as the "unassigned" marker throughout.
                m_PixelMap[i][j] = 65535;
            }
        }

        float FromTextureToPatternX, FromTextureToPatternY;
        // Pattern units per pixel. Pattern coordinates are centred on the origin, so pixel x has
        // its centre at x * scale + half a pixel - width / 2. For a pattern 10 wide and an image
        // 100 wide, the scale is 0.1 and pixel 0's centre is at -4.95.
        FromTextureToPatternX = m_Pattern.m_PatternSizeWidth  / (float)m_ImageWidth ;
        FromTextureToPatternY = m_Pattern.m_PatternSizeHeight / (float)m_ImageHeight ;
        float HalfPixelWidth = FromTextureToPatternX * 0.5f;
        float HalfPixelHeight = FromTextureToPatternY * 0.5f;
        for (int p=0;p<m_Pieces.Count;++p)
        {
            Game.Log ( "CreatePixelMap  p=" + p.ToString () );
            int left,right,top,bottom;
            // Converts the piece's bounding box to a pixel range. It shifts by half the pattern
            // size to start at zero, scales to pixels, floors or ceils to widen, then clamps to
            // the image. With the same numbers, a min x of -2.03 gives 100 * 2.97 / 10 = 29.7,
            // which floors to 29.
            left   =  (int)Math.Max(0,Math.Floor ( m_ImageWidth  * (m_Pieces[p].m_MinPoint.x + m_Pattern.m_PatternSizeWidth  * 0.5f) / m_Pattern.m_PatternSizeWidth  ));
            right  =  (int)Math.Min(m_ImageWidth-1,Math.Ceiling  ( m_ImageWidth  * (m_Pieces[p].m_MaxPoint.x + m_Pattern.m_PatternSizeWidth  * 0.5f) / m_Pattern.m_PatternSizeWidth  ));
            top    =  (int)Math.Max(0,Math.Floor ( m_ImageHeight * (m_Pieces[p].m_MinPoint.y + m_Pattern.m_PatternSizeHeight * 0.5f) / m_Pattern.m_PatternSizeHeight ));
            bottom =  (int)Math.Min(m_ImageHeight-1,Math.Ceiling ( m_ImageHeight * (m_Pieces[p].m_MaxPoint.y + m_Pattern.m_PatternSizeHeight * 0.5f) / m_Pattern.m_PatternSizeHeight ));
            
            UnityEngine.Vector3 PixelPt = new UnityEngine.Vector3();

            PixelPt.z = 0f;
            for (int y=top;y<=bottom;++y)
            {
                PixelPt.y = y * FromTextureToPatternY + HalfPixelHeight - m_Pattern.m_PatternSizeHeight * 0.5f;
                for (int x=left;x<=right;++x)
                {
                    PixelPt.x = x * FromTextureToPatternX + HalfPixelWidth - m_Pattern.m_PatternSizeWidth * 0.5f;

                    // Only the pixel centre is tested. Where pieces overlap, the later piece in
                    // the list overwrites the earlier one.
                    if (m_Pieces[p].InPiece( PixelPt ))
                    {
                        m_PixelMap[y][x] = (ushort)p;
                    }
                }
            }            
        }

        // Fill out the counts for the pixel map
        m_PixelCounts = new int[m_Pieces.Count];
        for (int i=0;i < m_Pieces.Count ;i++)
        {
            m_PixelCounts[i] = 0;
        }
        
        for (int y=0;y<m_ImageHeight;++y)
        {
            for (int x=0;x<m_ImageWidth;++x)
            {
                // Check for unassigned pixels and fill in with near by assigned pixel
                if (m_PixelMap[y][x] == 65535)
                {
                    Game.Log ( "CreatePixelMap..Warning...Unassigned Pixel" );
                    // Distances d up to 9 are tried until one gives a hit, so the fill comes from
                    // the nearest neighbour found. At d = 0 the pixel itself is still unassigned,
                    // so nothing matches.
                    for (int d=0;d<10 && m_PixelMap[y][x] == 65535;++d)
                    {
                        // Neighbours are checked right, left, row above index, row below index,
                        // and the first hit wins. Because the scan is row-major, a pixel filled
                        // just before can feed the next one at d = 1. Pixels with no assigned
                        // neighbour within 9 stay at 65535 and are left out of the counts.
                        if (x+d < m_ImageWidth && m_PixelMap[y][x+d] != 65535)
                        {
                            m_PixelMap[y][x] = m_PixelMap[y][x+d];
                        }else if (x-d >= 0 && m_PixelMap[y][x-d] != 65535)
                        {
                            m_PixelMap[y][x] = m_PixelMap[y][x-d];
                        }else if (y-d >= 0 && m_PixelMap[y-d][x] != 65535)
                        {
                            m_PixelMap[y][x] = m_PixelMap[y-d][x];
                        }else if (y+d < m_ImageHeight && m_PixelMap[y+d][x] != 65535)
                        {
                            m_PixelMap[y][x] = m_PixelMap[y+d][x];
                        }
                        else
                        {
                        }
                    }
                }
                if (m_PixelMap[y][x] != 65535)
                {
                    m_PixelCounts[m_PixelMap[y][x]]++;
                }
            }
        }
        for (int i=0;i < m_Pieces.Count ;i++)
        {
            Game.Log( "Pixel Count for piece=" + i + " " + m_PixelCounts[i].ToString() );
        }
    }

    // Creates the working texture and it's dimensions
    public void CreateWorkingTexture()
    {
        UnityEngine.Texture2D GlobalTexture = Game.Instance.m_PatternInventory.m_CurrentPatternImageTexture; 
        // The min and max percents are fractions of the global texture. The right edge is clamped
        // to the last column and the width is inclusive. For a texture 1000 wide with 0.2 and 0.5,
        // this gives left 200, right 500 and width 301; a max of 1.0 clamps right to 999.
        int left = (int)(m_Pattern.m_PatternXMinPercent * GlobalTexture.width);
        int right = (int)(Math.Min( GlobalTexture.width-1 , (m_Pattern.m_PatternXMaxPercent) * GlobalTexture.width ));
        m_ImageWidth = right - left + 1;
        // Rows are counted from the bottom, since Texture2D.GetPixels takes its origin at the
        // bottom-left.
        int bottom = (int)(m_Pattern.m_PatternYMinPercent * GlobalTexture.height);
        int top = (int)(Math.Min(GlobalTexture.height-1 , m_Pattern.m_PatternYMaxPercent * GlobalTexture.height ));
        m_ImageHeight = top - bottom + 1;
        UnityEngine.Color[] pix = GlobalTexture.GetPixels (left,bottom , m_ImageWidth , m_ImageHeight );
        m_Texture = new UnityEngine.Texture2D ( m_ImageWidth, m_ImageHeight );	// texture shared pattern image
        m_Texture.SetPixels ( 0 , 0 , m_ImageWidth, m_ImageHeight, pix );
    }
    
    // Calculates the Histogram of the shared pattern image
    public void CreateHistogram()
    {
        m_Histogram = new ulong[256];
        for (int i=0;i<256;++i)
        {
            m_Histogram[i] = 0;
        }
        UnityEngine.Color32[] pixels = m_Texture.GetPixels32(0);
        m_NumPixelsInImage = (ulong)pixels.GetLength(0);
        
        int gcnt = 0;
        foreach (UnityEngine.Color32 px in pixels)
        {
                // These are the Rec. 601 luma weights, which sum to 1. White gives about 255 and
                // lands in bin 0; black gives 0 and lands in bin 255.
                float grayscale = (float)px.r * 0.299f + (float)px.g * 0.587f + (float)px.b * 0.114f;
                int c = 255-(int)grayscale;
                m_Histogram[c]++;
                gcnt++;
        }

        ulong hist_sum = 0;
        for (int i=0;i<256;++i)
        {
            hist_sum += m_Histogram[i];
        }
    }

    // Coverts the sahred pattern image to gray scale
    public void CreateGrayScale()
    {
        UnityEngine.Color32[] pixels = m_Texture.GetPixels32(0);
        m_GrayScale = new float[pixels.Length];
        int idx = 0;
        foreach (UnityEngine.Color32 px in pixels)
        {
            float grayscale = (float)px.r * 0.299f + (float)px.g * 0.587f + (float)px.b * 0.114f;
            grayscale /= 255f;
            // The clamp absorbs float rounding that can push pure white just above 1.
            m_GrayScale[idx] = Math.Min(grayscale,1f);
            idx++;
        }    
    }
    
    
    
    public void CreateGradient()
    {
        CreateGrayScale();
        
        UnityEngine.Color32[] pixels = m_Texture.GetPixels32(0);
        m_XGradient = new float[pixels.Length];
        m_YGradient = new float[pixels.Length];
        
        int j=0;
        for (j=0;j<pixels.Length;++j)
        {
            int p1,p2,t;
            // Recovers the column and row from the flat row-major index.
            int y = j / m_ImageWidth;
            int x = j % m_ImageWidth;
            // Uses a central difference across two pixels divided by 2. At an edge it falls back
            // to a one-sided difference divided by 1. For example, at x = 0 the value is (g[1] -
            // g[0]) / 1.
            t = 2;
            if (x==0)
            {
                p1 = j;
                t=1;
            }
            else
            {
                p1 = j-1;
            }
            
            if (x==m_ImageWidth-1)
            {
                p2 = j;
                t=1;
            }
            else
            {
                p2 = j+1;
            }
            
            m_XGradient[j] = (m_GrayScale[p2] - m_GrayScale[p1])/(float)t;
            
            
            t = 2;
            if (y==0)
            {
                p1 = j;
                t = 1;
            }
            else
            {
                // The vertical neighbour is one full row away. Row 0 is the bottom of the texture,
                // so a positive Y gradient means brightness rises going up.
                p1 = j-m_ImageWidth;
            }
            
            if (y==m_ImageHeight-1)
            {
                p2 = j;
                t=1;
            }
            else
            {
                p2 = j+m_ImageWidth;
            }
            
            m_YGradient[j] = (m_GrayScale[p2] - m_GrayScale[p1])/(float)t;
            
            
        }
        
        m_GradientMagnitude = new float[pixels.Length];
        m_GradientAngle = new float[pixels.Length];
        m_GradientOrthoAngle = new float[pixels.Length];
        
        for (j=0;j<m_GradientAngle.Length;++j)
        {
            // Pow with 0.5 is the square root. Atan2 gives radians in (-π, π]; adding π/2 turns
            // the gradient angle into the edge direction and is not wrapped, so values reach up to
            // 3π/2.
            m_GradientMagnitude[j] = UnityEngine.Mathf.Pow( m_XGradient[j] * m_XGradient[j] + m_YGradient[j] * m_YGradient[j],0.5f);
            m_GradientAngle[j] = UnityEngine.Mathf.Atan2( m_YGradient[j], m_XGradient[j] );
            m_GradientOrthoAngle[j] = m_GradientAngle[j] + UnityEngine.Mathf.PI * 0.5f;
                    
        }
    }
    
    public float GetGradientOrthoAngleFromImagePercent( UnityEngine.Vector2 pt )
    {
        // pt is a fraction of the image size. The window spans ±0.003 of each dimension; at width
        // 1000 and pt.x 0.5, that covers columns 497 through 503.
        float blob = 0.003f;
        int xStart = Math.Max (0, (int)((pt.x - blob) * m_ImageWidth) );
        int xEnd = Math.Min (m_ImageWidth - 1, (int)((pt.x + blob) * m_ImageWidth) );
        int yStart = Math.Max (0, (int)((pt.y - blob) * m_ImageHeight) );
        int yEnd = Math.Min (m_ImageHeight - 1, (int)((pt.y + blob) * m_ImageHeight) );
        
        int count = 0;
        float X = 0f;
        float Y = 0f;
        for (int y=yStart;y<=yEnd;++y)
        {                    
            for (int x=xStart;x<=xEnd;++x)
            {
                X += m_XGradient[x + y * m_ImageWidth];
                Y += m_YGradient[x + y * m_ImageWidth];
                ++count;
            }
        }
        
        
        // The gradient vectors are averaged before Atan2, so opposing gradients cancel out. If pt
        // lies so far outside 0..1 that the clamped window is empty, count is 0 and the result is
        // NaN.
        float angle =  (float)Math.Atan2( Y/count ,X/count );
        // The result is perpendicular to the averaged gradient, pointing along the local edge.
        angle += UnityEngine.Mathf.PI * 0.5f;
        return angle;
    }
    
}
