/*
 * Keeps a list of integer times and recomputes the count, best (smallest) and rounded average
 * whenever the list changes. Times are saved as a count followed by each value, four bytes apiece
 * via BitConverter, and loaded back in that same layout. The other methods use the list that Start
 * creates.
 */
using UnityEngine;
using System.Collections.Generic;

using System;
using System.Text;
using System.IO;

public class TimeKeeper : MonoBehaviour {
    public List<int>    m_Times;
    public  int         m_BestTime;
    public  int         m_AverageTime;
    public  int         m_NumTimesTimed;

	// Use this for initialization
	void Start () {
        m_Times = new List<int>();
	}

    public void FinalizeTime(int time)
    {
        m_Times.Add(time);
        ComputeTimeStats();
    }

    public void SaveTimes(FileStream fileStream)
    {
		byte[] IntBytes = BitConverter.GetBytes( m_Times.Count);
		fileStream.Write( IntBytes, 0, IntBytes.GetLength(0));
		for( int i = 0; i < m_Times.Count; i++)
		{
			IntBytes = BitConverter.GetBytes( m_Times[i]);
			fileStream.Write( IntBytes, 0, IntBytes.GetLength(0));
		}
    }

    void ComputeTimeStats()
    {
        // An empty list sets every statistic to zero, which also avoids dividing by zero below.
        if (m_Times.Count == 0)
        {
            m_NumTimesTimed = 0;
            m_AverageTime   = 0;
            m_BestTime      = 0;
            return;
        }

        m_NumTimesTimed = m_Times.Count;
        // Seeding with the first time means the minimum is always one of the recorded times.
        m_BestTime  = m_Times[0];
        int timeSum = 0;
        foreach(int time in m_Times)
        {
            m_BestTime  = System.Math.Min(m_BestTime, time);
            timeSum    += time;
        }

        // Adding 0.5 before truncating rounds to the nearest value for non-negative averages: a
        // sum of 7 over 2 times gives 3.5 + 0.5 = 4.
        m_AverageTime = (int)(0.5f + (float)timeSum / (float)m_NumTimesTimed);
    }

    public void ResetTimes()
    {
        m_Times.Clear();
        ComputeTimeStats();
    }

    public void LoadTimes(BinaryReader br)
    {
        m_Times.Clear();

        // The count comes first, matching the order SaveTimes writes.
        int numTimesToLoad = BitConverter.ToInt32(br.ReadBytes(4), 0);

        for (int i = 0; i < numTimesToLoad; i++)
        {
            int loadedTime = BitConverter.ToInt32(br.ReadBytes(4), 0);
            m_Times.Add(loadedTime);
        }

        ComputeTimeStats();
    }
	
}
