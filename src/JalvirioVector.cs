using UnityEngine;

/// <summary>
/// The segment from a to b. m_Perpendicular is the unit normal to its left in the XY plane, or
/// zero when a and b are the same point.
/// </summary>
public class JalvirioVector
{
    public Vector3 m_Perpendicular;

    public JalvirioVector(Vector3 a, Vector3 b)
    {
        float dx = b.x - a.x;
        float dy = b.y - a.y;
        float len = Mathf.Sqrt(dx * dx + dy * dy);
        if (len > 0.0f)
        {
            m_Perpendicular = new Vector3(-dy / len, dx / len, 0.0f);
        }
    }
}
