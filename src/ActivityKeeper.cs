/*
 * Saves and restores a pattern's activity (scores, times and finish count) as one binary file at
 * the path from the current or given pattern's info. Saving writes a four-byte version, then lets
 * the score, time and finish keepers append their data in that order to the same stream. Loading
 * resets all three keepers, reads the file into memory, checks the version, and hands one reader
 * to the keepers in the same order, so both orders must stay in step.
 */
using UnityEngine;
using System.IO;



public class ActivityKeeper: MonoBehaviour
{

    
	/// <summary>
	/// Written as the first four bytes of every activity file; a file holding any other value is
	/// ignored on load.
	/// </summary>
	private static readonly int ACTIVITY_FILE_VERSION = 1;
	
	
	public void SaveActivity()
	{
        PatternInventory.PatternInfo pi;
        Game.Instance.m_PatternInventory.GetCurrentPatternInfo (out pi);

		using (FileStream fileStream = File.OpenWrite(pi.activityPath))
		{
			byte[] a = System.BitConverter.GetBytes(ACTIVITY_FILE_VERSION);
			fileStream.Write(a,0,a.GetLength(0));
			
			// This order is the file layout; LoadActivityForPattern reads in the same sequence.
			Game.Instance.m_ScoreKeeper.SaveScores(fileStream);
			Game.Instance.m_TimeKeeper.SaveTimes(fileStream);
			Game.Instance.m_FinishKeeper.SaveFinishes(fileStream);
			
			fileStream.Close();
		}

	}
	
	public void LoadActivityForPattern(PatternInventory.PatternInfo pi)
	{
		// Reset all of the keeppers
		Game.Instance.m_FinishKeeper.ResetFinishes();
		Game.Instance.m_ScoreKeeper.ResetScores();
		Game.Instance.m_TimeKeeper.ResetTimes();
		
		// With no file, the pattern keeps the freshly reset values.
		if (!File.Exists(pi.activityPath))
		{
			return;
		}
		
		using (FileStream fileStream = File.OpenRead(pi.activityPath))
		{
			// The whole file is copied into a memory buffer; SetLength sizes it so GetBuffer
			// returns room for every byte.
			MemoryStream memoryStream = new MemoryStream();
			memoryStream.SetLength(fileStream.Length);
			fileStream.Read(memoryStream.GetBuffer(),0, (int)fileStream.Length);
			BinaryReader br = new BinaryReader(memoryStream);
			
			// Read in the byte order BitConverter.GetBytes wrote it on save.
			int fileVersion = System.BitConverter.ToInt32(br.ReadBytes(4),0);
			
			// On a version mismatch the keepers stay at their reset values.
			if (fileVersion != ACTIVITY_FILE_VERSION)
			{
				fileStream.Close();
				return;
			}
			
			
			Game.Instance.m_ScoreKeeper.LoadScores(br);
			Game.Instance.m_TimeKeeper.LoadTimes(br);
			Game.Instance.m_FinishKeeper.LoadFinishes(br);
			
			fileStream.Close();
		}
	}


    public void LoadActivity()
    {
        PatternInventory.PatternInfo pi;
        Game.Instance.m_PatternInventory.GetCurrentPatternInfo (out pi);
        LoadActivityForPattern( pi );

    }
}
