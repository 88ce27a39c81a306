/*
 * Counts wrong taps on the paint screen. In Normal, Hint and Timed modes it shows each miss as an
 * icon that drifts away from the tap point and fades over three seconds, while in Scored mode it
 * hands the miss to the score keeper instead. DoMiss records a miss with its start and end times
 * and positions, and OnGUI draws and expires the recorded entries on every GUI pass.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissKeeper : MonoBehaviour
{
    private struct MissInfo
    {
        public float    startTime;
        public float    endTime;
        
        public Vector2  startPos;
        public Vector2  endPos;
    }
    
    private List<MissInfo> m_Misses;
    
    private static float    MISS_DURATION = 3.0f; // 3 seconds
    
    private Pattern m_Pattern;
    private int     m_NumMisses;
    
    // Use this for initialization
    private void Start ()
    {
        // The list exists only after Start, so DoMiss or OnGUI must not run before it.
        m_Misses = new List<MissInfo>();
    }
    
    /// <summary>
    /// Sets only the count; icons already on screen keep animating.
    /// </summary>
    public void Reset(int numMisses = 0)
    {
        m_NumMisses = numMisses;
    }
   
    public void DoMiss()
    {
        // Counted in every mode, including the two paint modes that show no icon.
        m_NumMisses++;
        
        switch((Game.GameMode)Game.Instance.m_Settings.GetProgramGameMode())
        {
            case Game.GameMode.Normal:
            case Game.GameMode.Hint:          
            case Game.GameMode.Timed:          
                MissInfo miss;
                // The y value is flipped against Screen.height because GUI coordinates run
                // top-down.
                Vector2  pos = new Vector2(Game.Instance.m_PaintSceneInput.m_ButtonDownPosition.x, Screen.height - Game.Instance.m_PaintSceneInput.m_ButtonDownPosition.y);
                
                miss = new MissInfo();
                miss.startTime = Time.time;
                miss.endTime = Time.time + MISS_DURATION;
                
                miss.startPos = pos;

                // Picks a random direction and a distance of a quarter of the screen width; on a
                // 1080-pixel-wide screen the icon travels 270 pixels.
                float     angle = 2 * Mathf.PI * Random.value;
                float     dist = Screen.width * 0.25f;
                miss.endPos = pos + new Vector2(Mathf.Cos(angle) * dist, Mathf.Sin(angle) * dist);
                
                m_Misses.Add(miss);
                break;
            case Game.GameMode.Scored:
                Game.Instance.m_ScoreKeeper.Miss();
                break;
            case Game.GameMode.CreativePaint:
            case Game.GameMode.InstantPaint:
                break;
        }
    }
    
    public int GetNumMisses()
    {
        return(m_NumMisses);
    }
    
    private void OnGUI()
    {
        if (m_Misses.Count == 0)
        {
            return;
        }
        
        const float ICON_SIZE_SCALE = 0.05f;
        // On that 1080-pixel screen the icon is 54 pixels square and drawn centred on its current
        // position.
        int         iconSize = (int)(Screen.width * ICON_SIZE_SCALE);

        // Walking backwards lets RemoveAt drop expired entries without skipping the next one.
        for (int i = m_Misses.Count - 1; i >= 0; i--)
        {
            if (m_Misses[i].endTime < Time.time)
            {
                m_Misses.RemoveAt(i);
                continue;
            }
            
            // f runs from 0 to 1 over a miss; at 1.5 seconds it is 0.5, so the icon is half
            // transparent and halfway to its end point.
            float   f = (Time.time - m_Misses[i].startTime) / MISS_DURATION;
            
            GUI.color = new Color(1, 1, 1, 1 - f);
            Vector2 pos = m_Misses[i].startPos + f * (m_Misses[i].endPos - m_Misses[i].startPos);
            GUI.DrawTexture(new Rect(pos.x - iconSize / 2, pos.y - iconSize / 2, iconSize, iconSize), (Texture2D)Resources.Load(@"PatternRendering/miss"));
        }
    }
}
