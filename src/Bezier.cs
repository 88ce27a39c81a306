/*
 * Evaluates Bézier curves by repeated linear interpolation, samples them into point arrays, and
 * estimates a cubic's length from its control polygon.
 */
using System;

public class Bezier
{

    /// <summary>
    /// De Casteljau: each pass blends neighbours by t and drops one point, until tmpV[0] is the
    /// curve point; the 10 slots in tmpV cap the degree at 9.
    /// </summary>
    private static UnityEngine.Vector2 BezierII(int degree, UnityEngine.Vector2[] v, float t)
    {
        int i, j;
        UnityEngine.Vector2[] tmpV = new UnityEngine.Vector2[10];
        float t1 = 1.0f - t;

        for (i = 0; i <= degree; i++)
        {
            tmpV[i].x = v[i].x;
            tmpV[i].y = v[i].y;
        }

        // Example: degree 1, t = 0.25, points (0,0) and (4,8); one pass gives (1,2).
        for (i = 1; i <= degree; i++)
        {
            for (j = 0; j <= (degree - i); j++)
            {
                tmpV[j].x = t1 * tmpV[j].x + t * tmpV[j + 1].x;
                tmpV[j].y = t1 * tmpV[j].y + t * tmpV[j + 1].y;
            }
        }

        return tmpV[0];
    }

    // Samples the curve at npts + 1 evenly spaced points and returns the number of points.
    public static int DrawBezierCurve(int degree, int npts, UnityEngine.Vector2[] bezCurve, out UnityEngine.Vector2[] dResult)
    {
        int numPoints = npts + 1;
        dResult = new UnityEngine.Vector2[numPoints];
        for (int i = 0; i <= npts; i++)
        {
            // t goes from 0 to exactly 1, so both end points are sampled.
            dResult[i] = Bezier.BezierII(degree, bezCurve, (float)(i * 1.0 / npts));
        }
        return numPoints;
    }

    // assumes bezCurve is of length 4
    public static float CurveLength(UnityEngine.Vector2[] bezCurve)
    {
        // Sums the control polygon's edge lengths, which is never less than the true arc length.
        float distance = 0.0f;

        distance += (float)Math.Pow(((bezCurve[1].x - bezCurve[0].x) * (bezCurve[1].x - bezCurve[0].x) + (bezCurve[1].y - bezCurve[0].y) * (bezCurve[1].y - bezCurve[0].y)), 0.5);
        distance += (float)Math.Pow(((bezCurve[2].x - bezCurve[1].x) * (bezCurve[2].x - bezCurve[1].x) + (bezCurve[2].y - bezCurve[1].y) * (bezCurve[2].y - bezCurve[1].y)), 0.5);
        distance += (float)Math.Pow(((bezCurve[3].x - bezCurve[2].x) * (bezCurve[3].x - bezCurve[2].x) + (bezCurve[3].y - bezCurve[2].y) * (bezCurve[3].y - bezCurve[2].y)), 0.5);

        return distance;
    }
}
