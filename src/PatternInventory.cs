/*
 * Builds an in-memory catalogue of painting pattern sets from the "patterns" folder under
 * Application.persistentDataPath, and tracks which set and pattern are current. Start first runs
 * VerifyStarterSet, which copies bundled files from streaming assets when needed, then calls
 * ReLoadPatterns. ReLoadPatterns rebuilds m_Sets and m_Patterns from each subfolder's .inf file
 * and .dat files, then starts one coroutine per set and per pattern to load thumbnails. Those
 * coroutines write each finished entry back into the lists and raise the m_FinishedLoading flags.
 * SetInfo and PatternInfo are structs, so every lookup hands out a copy, and every change must be
 * assigned back into its list slot by index.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;


public class PatternInventory : MonoBehaviour
{
	#region Variables
	/// <summary>
	/// Value type: reading m_Patterns[i] or any lookup result gives a copy, so edits only persist
	/// when the copy is stored back at the same index, as UpdatePatternPainting does.
	/// </summary>
	[System.Serializable]
	public struct PatternInfo
	{
		public string patternID;	// i.e. pomegranate06_04
		/// <summary>
		/// Filled from "Title" (stored under the first language ID) and from
		/// "Title_&lt;languageID&gt;" keys; for each language only the first value read is kept.
		/// </summary>
		public Hashtable Alltitle;	// display names for the pattern, by language.
        public string url;
        public string credits;	// format this string with the credits for the image
		public string setID;	// i.e. pomegranate06
		public string path;		// full path to the pattern directory
		public string jalvirioPath;	// full path to the segment file.
		public string segtPath;  // full path to the template segment file.
		public string segdPath;		// full path to the segment description file.
		public string staPath;	// full path to the pattern status file.
        public string activityPath; // full path to the ncessary information for recording video of the players actions..
		public string jalvirioThumbPath;	// full path to the segment thumbnail file.
		public string jalvirioHighResPath;	// full path to the segment high res image file.
		/// <summary>
		/// UpdatePatternPainting divides by this value, so a pattern left at the default 0 gets a
		/// float progress of Infinity, or NaN when no pieces are painted.
		/// </summary>
		public int numPieces;	// how many polygons are in the segment.
		public int numColors;	// number of numbered pieces to be colored.
        public int index;       // which pattern is this in the set.
		public string parentPatternID;	// what pattern is this pattern based on.

		/// <summary>
		/// The four percents default to the full 0..1 range unless the .dat file overrides them.
		/// </summary>
		public float xMinPercent;	// pattern x minimum corner in UI space
		public float xMaxPercent;	// pattern x maximum corner in UI space
		public float yMinPercent;	// pattern y minimum corner in UI space
		public float yMaxPercent;	// pattern y maximum corner in UI space

		/// <summary>
		/// Stays null until LoadPatternThumbnailTexture for this entry succeeds and writes the
		/// entry back.
		/// </summary>
		public Texture2D thumbnailTexture;	// loaded and stored for quick menu access
	    public Texture2D highresTexture;

        // Status items
        public float progress;              // progress information
        public int piecesPainted;           // pieces painted information
        public System.DateTime lastTimePainted;    // last time this segment array was painted

		public bool bLeaderboardPattern;	// is the pattern going to be painted in the next leaderboard.
		public string LeaderboardID;		// This is the ID for the leaderboard that fits the pattern's pived
	    /// <summary>
	    /// Set at load from the finish keeper's count and later by UpdatePatternFinish;
	    /// IsSetCompleted reads it for every pattern in a set.
	    /// </summary>
	    public bool bPaintingFinished;
	    public string mistakePath;
        
	}

	/// <summary>
	/// One entry for each subfolder of "patterns" that has a &lt;folder&gt;.inf file and passes the
	/// device check in CreatePatternInventory.
	/// </summary>
	[System.Serializable]
	public struct SetInfo
	{
		public string setID;    // i.e. banana01	
		public string date;     // device identifier the set belongs to.
		public Hashtable Alltitle;     // display names for the set, by language.
        public string smallThumbPath;    // path to the small thumbnail for the menus.
		public string largeThumbPath;     // path to the large thumbnail for the menus.
		public Texture2D smallTexture;     // small thumbnail for the menus.
		public Texture2D largeTexture;     // large thumbnail for the menus.
		/// <summary>
		/// SortSets orders sets by this value when sorting by difficulty.
		/// </summary>
		public int averageNumPieces;    // how many segments are in the full image size.
        public int numberPatterns;  // number of patterns in a set.
        public System.DateTime releaseDate; // When did this set become public.
        public System.DateTime installDate; // Date that this set was installed to local drive.    

        public string category;     // Category (clip art/photo)
        /// <summary>
        /// Average of the progress values of the set's loaded patterns, computed once while the
        /// inventory is built.
        /// </summary>
        public float progress;      // progress of painting set
		public bool containsLeaderboardPattern;	// If true set contains a pattern that only might be fully painted for its leaderboard.
	}
	/// <summary>
	/// Patterns are grouped by set folder in folder-listing order, and ordered by file name within
	/// each set; this list is not re-sorted when m_Sets is.
	/// </summary>
	public List<PatternInfo> m_Patterns = new List<PatternInfo>();	// list of all patterns
	public List<SetInfo> m_Sets = new List<SetInfo>();				// list of all sets
    public LanguageController m_LanguageController;

	/// <summary>
	/// Position in m_Sets, not a set ID, so it points at a different set whenever m_Sets is rebuilt
	/// or re-sorted.
	/// </summary>
	public int m_CurrentSet;	// current index of set
	/// <summary>
	/// Index into m_Sets taken after the title sort; keeps its old value when the starter set is
	/// not loaded.
	/// </summary>
	public int m_StarterSetID = 0;  // Store ID of Starter Set for quick access
	/// <summary>
	/// ReLoadPatterns clears all three flags; the thumbnail coroutines started for the last set and
	/// the last pattern raise the partial flags, and whichever finishes second raises this one.
	/// </summary>
	public bool m_FinishedLoading = false;	// has the entire info been loaded?
	public bool m_FinishedLoadingPatterns = false;  // have the patterns been loaded?
	public bool m_FinishedLoadingSets = false;      // have the sets been loaded?
	/// <summary>
	/// LoadThumbnails sets a 10x10 placeholder; LoadCurrentPatternImage replaces it with the loaded
	/// high-res image or the pattern's thumbnail.
	/// </summary>
	public Texture2D m_CurrentPatternImageTexture;	// Current pattern image that is loaded.
	#endregion

    public enum SetSortBy {
        SortByTitle,
        SortByDifficulty,
    };

	#region Functions
	
	/// <summary>
	/// Linear scan with exact, case-sensitive string equality on the set ID.
	/// </summary>
	public bool HaveSet( string setID )
	{
        foreach (var item in m_Sets)
        {
            if (item.setID == setID)
                return true;
        }
        
		return false;
	}
	
	/// <summary>
	/// Returns the first matching position, or -1 when no set has this ID.
	/// </summary>
	public int GetSetIndex( string setID )
	{
		for( int p=0; p<m_Sets.Count; p++ )	
		{
			if( setID == m_Sets[ p ].setID )
			{
				return p;
			}
		}
		
		return -1;
	}

    /// <summary>
    /// Two lookups: the settings' current pattern code gives the pattern, and that pattern's setID
    /// gives the set. If either lookup fails, it returns false and setInfo stays a default struct.
    /// </summary>
    public bool GetCurrentSetInfo(out SetInfo setInfo)
    {
        setInfo = new SetInfo();

        PatternInfo patternInfo;
        bool bFound = GetPatternInfoFromPatternID(Game.Instance.m_Settings.GetPatternCurrentPatternCode(), out patternInfo);
        if (bFound)
        {
            foreach( var item in m_Sets )
            {
                if( item.setID == patternInfo.setID )
                {
                    setInfo = item;
                    return true;
                }
            }
        }

        return false;
   }

   /// <summary>
   /// Wraps around: with 5 sets, index 0 moves to 4; otherwise the index drops by one.
   /// </summary>
   public void SetPreviousSet()
	{
		if (m_CurrentSet == 0)
		{
			m_CurrentSet = m_Sets.Count - 1;
		}
		else
		{
			m_CurrentSet--;
		}
	}

	/// <summary>
	/// Wraps around: with 5 sets, index 4 moves to 0; otherwise the index rises by one.
	/// </summary>
	public void SetNextSet()
	{
		if (m_CurrentSet == m_Sets.Count - 1)
		{
			m_CurrentSet = 0;
		}
		else
		{
			m_CurrentSet++;
		}
	}

	public bool GetCurrentPatternInfo(out PatternInfo patternInfo)
	{
	    return GetPatternInfoFromPatternID(Game.Instance.m_Settings.GetPatternCurrentPatternCode(),out patternInfo);
	}

    /// <summary>
    /// index is the pattern's position within the current set (PatternInfo.index), not a position
    /// in m_Patterns; the List indexer throws when m_CurrentSet is outside m_Sets.
    /// </summary>
    public bool GetCurrentPatternInfoFromIndex(int index, out PatternInventory.PatternInfo patternInfo)
    {
        patternInfo = new PatternInfo();
        return GetPatternInfoFromSetID(m_Sets[m_CurrentSet].setID, index, out patternInfo);
    }

    /// <summary>
    /// Checks the set of the current pattern: false as soon as one pattern in that set is
    /// unfinished, true otherwise. If the current pattern is not found, the default setID is null
    /// and no loaded pattern matches, so the result is true.
    /// </summary>
    public bool IsSetCompleted()
    {
        PatternInventory.PatternInfo patternInfo;
        GetCurrentPatternInfo(out patternInfo);

        foreach (PatternInventory.PatternInfo pattern in m_Patterns)
        {
            if (pattern.setID == patternInfo.setID)
            {
                if (pattern.bPaintingFinished == false)
                    return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Both the set ID and the in-set index must match; the first match wins and is returned as a
    /// copy.
    /// </summary>
    public bool GetPatternInfoFromSetID(string setID, int index, out PatternInfo patternInfo)
	{
		patternInfo = new PatternInfo();
        if (m_Patterns == null)
            return false;

		foreach (PatternInfo p in m_Patterns)
		{
            if (p.setID == setID && p.index == index)
			{
				patternInfo = p;
				return true;
			}
		}

		return false;
	}


    /// <summary>
    /// Falls back to the starter set: m_CurrentSet is reset first and only changed when the pattern
    /// and its set are both found.
    /// </summary>
    public void SetSetIDFromPatternID(string patternID)
    {
        m_CurrentSet = m_StarterSetID;

        if (m_Patterns == null)
            return;
  
        foreach (PatternInfo p in m_Patterns)
        {
            if (p.patternID == patternID)
            {
                for (int s = 0; s < m_Sets.Count; s++)
                {
                    if (m_Sets[s].setID == p.setID)
                    {
                        m_CurrentSet = s;
                        return;
                    }
                }
                // The first pattern with this ID decides the result; if its set is not in m_Sets,
                // the starter index stays.
                return;
            }
        }
    }

    /// <summary>
    /// The first match is returned as a copy; changing it does not change m_Patterns.
    /// </summary>
    public bool GetPatternInfoFromPatternID(string patternID, out PatternInfo patternInfo)
    {
        patternInfo = new PatternInfo();
        if (m_Patterns == null)
            return false;
        foreach (PatternInfo p in m_Patterns)
        {
            if (p.patternID == patternID)
            {
                patternInfo = p;
                return true;
            }
        }

        return false;
    }


    /// <summary>
    /// Updates the current pattern's painted count, progress and timestamp in place. Example: 30
    /// painted of 120 pieces gives progress 0.25. The owning set's progress is not recomputed here.
    /// </summary>
    public void UpdatePatternPainting(int piecesPainted)
    {
        PatternInventory.PatternInfo patternInfo;

        string patternID=Game.Instance.m_Settings.GetPatternCurrentPatternCode();

        for (int i = 0; i < m_Patterns.Count; i++)
        {
            if (m_Patterns[i].patternID == patternID)
            {
                patternInfo = m_Patterns[i];
                patternInfo.lastTimePainted = System.DateTime.Now;
                patternInfo.piecesPainted = piecesPainted;
                patternInfo.progress = (float)patternInfo.piecesPainted / (float)patternInfo.numPieces;

                // The loop variable is a copy, so the entry must be stored back for the change to
                // persist.
                m_Patterns[i] = patternInfo;

                return;
            }

        }

    }


    /// <summary>
    /// Sets the finished flag on the current pattern; nothing changes if the current pattern code
    /// matches no loaded pattern.
    /// </summary>
    public void UpdatePatternFinish(bool bFinished)
    {

        PatternInventory.PatternInfo patternInfo;

        string patternID = Game.Instance.m_Settings.GetPatternCurrentPatternCode();

        for (int i = 0; i < m_Patterns.Count; i++)
        {
            if (m_Patterns[i].patternID == patternID)
            {
                patternInfo = m_Patterns[i];
                patternInfo.bPaintingFinished = bFinished;
                m_Patterns[i] = patternInfo;
                return;
            }
        }

    }

    #region Create Pattern Database

    /// <summary>
    /// Skips blank lines and returns the next non-blank line, or null at end of file. A key's value
    /// is therefore the next non-blank line, and a key on the last line reads null.
    /// </summary>
    string ReadLine(StreamReader sr)
	{
		// If ReadLine returns "" our loop wont loop.
		string line;
		while ((line = sr.ReadLine()) != null)
		{
			if (line.Length > 0)
			{
				return line;
			}
		}
		return null;
	}


	/// <summary>
	/// Rebuilds both lists from disk. Each set folder is parsed from its .inf file, then each .dat
	/// file in it becomes a pattern if its data and thumbnail files exist. Status and activity data
	/// are attached to each pattern, and set progress is averaged. Finally, sets are sorted by
	/// their first-language title.
	/// </summary>
	void CreatePatternInventory()
	{
        // Both lists are cleared so a reload replaces the catalogue instead of appending
        // duplicates.
        m_Patterns.Clear();
        m_Sets.Clear();

		// List the directories

		const string patternsPath = "patterns";

        string dirPath = Application.persistentDataPath;
        string patternsDir = dirPath + Path.AltDirectorySeparatorChar + patternsPath;

		// Directory.GetDirectories throws if the folder is missing; Start runs VerifyStarterSet
		// first, which installs the starter set when the folder is absent.
		string[] directoryInfo = System.IO.Directory.GetDirectories(patternsDir);

		foreach (string dirName in directoryInfo)
		{
			PatternInventory.SetInfo item = new PatternInventory.SetInfo();
			DirectoryInfo currDirectory = new DirectoryInfo(dirName);

			item.setID = currDirectory.Name;
			// For folder "abc", the thumbnails are expected at abc/abc_small.png and
			// abc/abc_large.png.
			item.smallThumbPath = dirName + Path.DirectorySeparatorChar + currDirectory.Name + "_small.png";
			item.largeThumbPath = dirName + Path.DirectorySeparatorChar + currDirectory.Name + "_large.png";
            // Defaults used when the .inf file lacks the matching key.
            item.category = "Clip Art";
            item.averageNumPieces = 0;
            item.numberPatterns = 0;
            item.releaseDate = new DateTime(2014,10,16);
			item.containsLeaderboardPattern = false;
            item.Alltitle = new Hashtable();

            // A folder without <folder>.inf is skipped entirely (see the else branch below).
            string infFilename = dirName + Path.DirectorySeparatorChar + currDirectory.Name + ".inf";

			if (System.IO.File.Exists(infFilename))
			{	
                using (StreamReader reader = new StreamReader(infFilename))
                {
					string line;

					// Each line is tested against every key in turn. When a key matches, its value
					// is consumed with a second ReadLine; lines that match no key are ignored.
					while ((line = ReadLine(reader)) != null)
					{
                        // Plain "Title" fills the first language ID; the ContainsKey check keeps
                        // the first value, since Hashtable.Add throws on a duplicate key.
                        if (line == "Title" && item.Alltitle.ContainsKey(m_LanguageController.m_LanguageIDs[0]) == false)
                        {
                            item.Alltitle.Add(m_LanguageController.m_LanguageIDs[0], ReadLine(reader));
                        }


                        // A "Title_<id>" key stores its value under that language ID; if "Title"
                        // already filled the first language, a later "Title_<first id>" is
                        // ignored.
                        for (int l = 0; l < m_LanguageController.m_LanguageIDs.Count; l++)
                        {
                            string languageID = m_LanguageController.m_LanguageIDs[l];
                            if (line == "Title_" + languageID && item.Alltitle.ContainsKey(languageID) == false)
                            {
                                item.Alltitle.Add(languageID, ReadLine(reader));
                            }
                        }

                        if ( line == "Date" )
						{
							item.date = ReadLine(reader);
						}

                        if (line == "Category")
                        {
                            item.category = ReadLine(reader);
                        }

                        if (line == "AvgNumPieces")
                        {
                            // Convert.ToInt32 returns 0 for a null value at end of file and throws
                            // FormatException on non-numeric text.
                            item.averageNumPieces = Convert.ToInt32(ReadLine(reader));
                        }

                        if (line == "NumberPatterns")
                        {
                            item.numberPatterns = Convert.ToInt32(ReadLine(reader));
                        }

						if (line == "ReleaseDate")
						{
							item.releaseDate = new DateTime(2014,10,16);
						}

                        if (line == "InstallDate")
                        {
                            item.installDate = new DateTime(2014, 10, 16);
                        }

						if (line == "ContainsLeaderboardPattern" )
						{
							// Convert.ToBoolean accepts "True"/"False" in any case and returns
							// false for null.
							item.containsLeaderboardPattern = Convert.ToBoolean(ReadLine(reader));
						}

					}
                }

				// The starter and starter reward sets are always kept. Any other set is dropped
				// unless its Date value equals the slice of the device's unique identifier defined
				// by the store's start and length; Substring throws if that range runs past the
				// identifier's end.
				if (item.setID != Game.Instance.StarterSet && item.setID != Game.Instance.StarterRewardSet)
				{
					if (item.date != SystemInfo.deviceUniqueIdentifier.Substring(Game.Instance.m_Store.DEVICE_IDENTIFIER_START, Game.Instance.m_Store.DEVICE_IDENTIFIER_LENGTH))
						continue;
				}
			}
			else
			{
				continue;
			}

			// numPatterns counts every .dat file seen, including ones skipped later, and supplies
			// each pattern's in-set index.
			int numPatterns = 0;
			float progress = 0;

            string[] fileArray = System.IO.Directory.GetFiles(dirName,"*.dat");
            // Directory.GetFiles gives no guaranteed order; the ordinal sort puts "abc001.dat"
            // before "abc002.dat", so indices follow the file names.
            Array.Sort(fileArray, StringComparer.Ordinal);

            foreach (string filename in fileArray)
            {
                PatternInventory.PatternInfo pat = new PatternInventory.PatternInfo();

                pat.patternID = Path.GetFileNameWithoutExtension(filename);
                pat.credits = String.Empty;
                pat.url = String.Empty;
                pat.numPieces = 0;
                pat.numColors = 0;
                pat.parentPatternID = null;
                pat.xMinPercent = 0.0f;
                pat.xMaxPercent = 1.0f;
                pat.yMinPercent = 0.0f;
                pat.yMaxPercent = 1.0f;
                // The index is assigned before the file checks below, so a skipped .dat file
                // leaves a gap in the set's indices.
                pat.index = numPatterns++;
                pat.Alltitle = new Hashtable();

                using (StreamReader reader = new StreamReader(filename))
                {
                    string line;
                    while ((line = ReadLine(reader)) != null)
                    {
                        // Same title rules as for sets: "Title" goes to the first language, and
                        // for each language only the first value is kept.
                        if (line == "Title" && pat.Alltitle.ContainsKey(m_LanguageController.m_LanguageIDs[0])==false)
                        {
                            pat.Alltitle.Add(m_LanguageController.m_LanguageIDs[0], ReadLine(reader));
                        }


                       for (int k = 0; k < m_LanguageController.m_LanguageIDs.Count; k++)
                        {
                            string languageID = m_LanguageController.m_LanguageIDs[k];
                            if( line == "Title_"+languageID && pat.Alltitle.ContainsKey(languageID) ==false )
                            {
                                pat.Alltitle.Add(languageID, ReadLine(reader));
                            }
                        }


                        if (line == "Credits")
                        {
                            pat.credits = ReadLine(reader);
                        }

                        if (line == "URL")
                        {
                            pat.url = ReadLine(reader);
                        }

                        if (line == "NumPieces")
                        {
                            // Int32.Parse and float.Parse throw on a missing or malformed value,
                            // which aborts the whole inventory build. The percents are written with
                            // a dot, so float.Parse reads them in the invariant culture.
                            pat.numPieces = Int32.Parse(ReadLine(reader));
                        }

                        if (line == "NumColors")
                        {
                            pat.numColors = Int32.Parse(ReadLine(reader));
                        }

                        if (line == "ParentPattern")
                        {
                            pat.parentPatternID = ReadLine(reader);
                        }

                        if (line == "xMinPercent")
                        {
                            pat.xMinPercent = float.Parse(ReadLine(reader), System.Globalization.CultureInfo.InvariantCulture);
                        }

                        if (line == "xMaxPercent")
                        {
                            pat.xMaxPercent = float.Parse(ReadLine(reader), System.Globalization.CultureInfo.InvariantCulture);
                        }

                        if (line == "yMinPercent")
                        {
                            pat.yMinPercent = float.Parse(ReadLine(reader), System.Globalization.CultureInfo.InvariantCulture);
                        }

                        if (line == "yMaxPercent")
                        {
                            pat.yMaxPercent = float.Parse(ReadLine(reader), System.Globalization.CultureInfo.InvariantCulture);
                        }
   
						// Both key spellings are accepted; bool.Parse throws on null or on text
						// other than "True"/"False" in any case.
						if(
							line == "IsLeaderboardPattern" ||
							line == "LeaderboardPattern"
							)
						{
							pat.bLeaderboardPattern = bool.Parse(ReadLine(reader));
						}

						if (line == "GooglePlayLeaderboardID")
						{
							pat.LeaderboardID = ReadLine(reader);
						}
                    }
                }

                // Companion files share the pattern ID with different extensions; for ID "abc001"
                // these are abc001.jalvirio, abc001.segt, abc001.sta, abc001.mistake and
                // abc001.act.
                pat.setID = item.setID;
                pat.path = dirName;
                pat.jalvirioPath = pat.path + Path.AltDirectorySeparatorChar + pat.patternID + ".jalvirio";
                pat.segtPath = pat.path + Path.AltDirectorySeparatorChar + pat.patternID + ".segt";
                pat.staPath = pat.path + Path.AltDirectorySeparatorChar + pat.patternID + ".sta";
                pat.mistakePath = pat.path + Path.AltDirectorySeparatorChar + pat.patternID + ".mistake";
                pat.activityPath = pat.path + Path.AltDirectorySeparatorChar + pat.patternID + ".act";

                // A pattern is kept only if it has a .jalvirio or a .segt file. After that it also
                // needs a png or jpg thumbnail, or it is dropped.
                if (System.IO.File.Exists(pat.jalvirioPath) == false && System.IO.File.Exists(pat.segtPath) == false)
                {
                    continue;
                }

                // The suffix has no dot: ID "abc001" looks for abc001thumb.png, then
                // abc001thumb.jpg.
                pat.jalvirioThumbPath = pat.path + "/" + pat.patternID + "thumb.png";       // look for thumb.png first    
                if (System.IO.File.Exists(pat.jalvirioThumbPath) == false)
                {
                    pat.jalvirioThumbPath = pat.path + "/" + pat.patternID + "thumb.jpg";
                    if (System.IO.File.Exists(pat.jalvirioThumbPath) == false)
                    {
                        continue;
                    }
                }

                // High-res lookup order is .png, then .jpg, then the thumbnail path;
                // LoadCurrentPatternImage treats a path equal to the thumbnail's as having no
                // separate image.
                pat.jalvirioHighResPath = pat.path + "/" + pat.patternID + ".png"; // first look for transparent png image               
                if (System.IO.File.Exists(pat.jalvirioHighResPath) == false)
                {
                    pat.jalvirioHighResPath = pat.path + "/" + pat.patternID + ".jpg"; // then look for jpg image

                    if (System.IO.File.Exists(pat.jalvirioHighResPath) == false)
                    {
                        // if not found, assign the thumbnail path 
                        pat.jalvirioHighResPath = pat.jalvirioThumbPath;
                    }
                }

                // The description file is optional; an empty string marks it as absent.
                pat.segdPath = pat.path + "/" + pat.patternID + ".segd";
                if (System.IO.File.Exists(pat.segdPath) == false)
                {
                    pat.segdPath = string.Empty;
                }

                // Textures are loaded later by the LoadThumbnails coroutines, which write them
                // back by list index.
                pat.thumbnailTexture = null;
                pat.highresTexture = null;

				float progress2;
				int numPiecesPainted;
				System.DateTime datetime;

                // A missing status file yields zero progress, zero painted pieces and
                // DateTime.MinValue.
                GetValuesFromStatusFile(pat.staPath, out progress2, out numPiecesPainted, out datetime);
                pat.progress = progress2;
                pat.piecesPainted = numPiecesPainted;
                pat.lastTimePainted = datetime;

                Game.Instance.m_ActivityKeeper.LoadActivityForPattern(pat);

                // Any finish count above zero marks the pattern finished; the count is read right
                // after LoadActivityForPattern runs for this pattern.
                pat.bPaintingFinished = (Game.Instance.m_FinishKeeper.m_NumTimesFinished > 0);

                progress += pat.progress;

                m_Patterns.Add(pat);

            }

            // The set's progress is the average of its patterns' progress; a set with no patterns
            // has none.
            item.progress = numPatterns > 0 ? (progress / (numPatterns)) : 0;

            // A set is added even when none of its .dat files produced a pattern.
            m_Sets.Add(item);
            
        }

        // after loading, sort the set
        m_Sets = m_Sets.OrderBy(x => x.Alltitle[m_LanguageController.m_LanguageIDs[0]]).ToList();

        // The starter set's position is taken after the sort, so it names the same set in m_Sets.
        if (m_Sets.Exists(x => x.setID == Game.Instance.StarterSet))
        {
            m_StarterSetID = m_Sets.FindIndex(x => x.setID == Game.Instance.StarterSet);
        }

     }

	public void GetValuesFromMistakeFile(string mistakePath, out int mistakeCount)
	{
		Game.Log("Reading mistake file " + mistakePath);
		
		// A missing file leaves mistakeCount at zero.
		mistakeCount = 0;

		if( System.IO.File.Exists(mistakePath) == false)
			return;

		using (StreamReader reader = new StreamReader(mistakePath))
		{
			string line;
			while ((line = ReadLine(reader)) != null)
			{
				if (line == "MistakeCount" )
				{
				}
			}
		}
	}



	/// <summary>
	/// Reads a status file of fixed 9-byte records, one per piece. Each record is a 1-byte painted
	/// flag followed by two 4-byte unsigned values. Progress is painted records over all records;
	/// example: a 900-byte file has 100 records, and 25 painted gives 0.25. The file's last write
	/// time is used as the last painted time.
	/// </summary>
	public void GetValuesFromStatusFile(string staPath, out float progress, out int numPiecesPainted, out System.DateTime datetime)
    {
		Game.Log("Reading status file " + staPath);

       	numPiecesPainted = 0;
        progress = 0.0f;
		datetime = DateTime.MinValue;

        if (System.IO.File.Exists(staPath) == false)
            return;

        using (FileStream fs = System.IO.File.OpenRead(staPath))
		{
            // read the file with our custom format
            MemoryStream memoryStream = new MemoryStream();
            // SetLength makes the internal buffer at least the file's size, so GetBuffer can be
            // filled directly from the file.
            memoryStream.SetLength(fs.Length);
            fs.Read(memoryStream.GetBuffer(), 0, (int)fs.Length);

            // Integer division drops any trailing partial record; a file under 9 bytes gives zero
            // records, and the progress below becomes 0/0, which is NaN.
            int numItems = (int)fs.Length / 9;

            BinaryReader reader = new BinaryReader(memoryStream);

            int numPieces = 0;

            for (int i = 0; i < numItems; i++)
            {
                // BitConverter.ToBoolean is true for any nonzero byte.
                bool bPainted = System.BitConverter.ToBoolean(reader.ReadBytes(1), 0);

                if (bPainted)
                {
                    numPieces++;
                }

                // Both 4-byte fields are read so the reader stays aligned on the start of the next
                // 9-byte record.
                UInt32 timeUp = System.BitConverter.ToUInt32(reader.ReadBytes(4), 0);
                UInt32 timeDown = System.BitConverter.ToUInt32(reader.ReadBytes(4), 0);
            }

            fs.Close();

			// The file's modification time stands in for the last time the pattern was painted.
			datetime = File.GetLastWriteTime(staPath);

            numPiecesPainted = numPieces;
            progress = (float)numPieces / (float)numItems;

        }

    }


    #endregion

    #region Reload

    /// <summary>
    /// Unity runs an IEnumerator Start as a coroutine. The language controller must be set before
    /// ReLoadPatterns, because title parsing indexes m_LanguageIDs. The starter set is verified
    /// first so the patterns folder exists when it is scanned.
    /// </summary>
    public System.Collections.IEnumerator Start()
    {
        m_LanguageController = Game.Instance.m_LanguageController;

        Game.Log("PatternInventory.Start..before VerifyStarterSet");
        yield return StartCoroutine(VerifyStarterSet());
        Game.Log("PatternInventory.Start..after VerifyStarterSet");

        ReLoadPatterns();
        Game.Log("PatternInventory.Start..after ReLoadPatterns");

        // This call replaces the lock state that ReLoadPatterns assigned, adding the BETA_TEST
        // override.
        if (m_Sets.Exists(x => x.setID == Game.Instance.StarterRewardSet))
        {
            // The game is unlocked when there are more sets than the free allowance, or in a beta
            // test. The allowance used depends on whether the reward set is installed.
            Game.Instance.SetProgramLockedState((m_Sets.Count > Game.Instance.totalFreeSets) || Game.Instance.BETA_TEST ? Game.ProgramLockedState.UnlockedState : Game.ProgramLockedState.LockedState);

        }
        else
        {
            Game.Instance.SetProgramLockedState((m_Sets.Count > Game.Instance.totalAvailableFreeSets) || Game.Instance.BETA_TEST ? Game.ProgramLockedState.UnlockedState : Game.ProgramLockedState.LockedState);


        }

        yield return 0;
    }

    /// <summary>
    /// Synchronously rebuilds the catalogue and starts the thumbnail coroutines; it returns before
    /// they finish, so callers should wait for m_FinishedLoading before using textures. The lock
    /// state is assigned directly here, without the BETA_TEST term.
    /// </summary>
    public void ReLoadPatterns()
    {
        Game.Log("PatternInventory.ReLoadPatterns");

        m_FinishedLoading = false;
        m_FinishedLoadingSets = false;
        m_FinishedLoadingPatterns = false;
        CreatePatternInventory();

        Game.Log("PatternInventory.ReLoadPatterns LoadThumbnails");
        LoadThumbnails();

        if (m_Sets.Exists(x => x.setID == Game.Instance.StarterRewardSet))
        {
            // With the reward set installed, the unlock threshold is totalFreeSets; otherwise it
            // is totalAvailableFreeSets. The state is unlocked only when the set count is above
            // the threshold.
            Game.Instance.m_ProgramLockedState = (m_Sets.Count > Game.Instance.totalFreeSets ? Game.ProgramLockedState.UnlockedState : Game.ProgramLockedState.LockedState);
        }
        else
        {
            Game.Instance.m_ProgramLockedState = (m_Sets.Count > Game.Instance.totalAvailableFreeSets ? Game.ProgramLockedState.UnlockedState : Game.ProgramLockedState.LockedState);
        }

   

        Game.Log("PatternInventory.ReLoadPatterns done");
    }
  
	
	#endregion

	


    private static int CompareListByTitle(SetInfo set1, SetInfo set2)
    {
        return 0;
    }

    /// <summary>
    /// Ascending by average piece count: a set with 50 sorts before one with 200. List.Sort is not
    /// stable, so equal counts may swap.
    /// </summary>
    private static int CompareListByDifficulty(SetInfo set1, SetInfo set2)
	{
		
		return set1.averageNumPieces.CompareTo(set2.averageNumPieces);
	}

    /// <summary>
    /// Reorders m_Sets in place; m_CurrentSet and m_StarterSetID are positions and are not
    /// adjusted. Values other than the two handled cases leave the order unchanged.
    /// </summary>
    public void SortSets(ePatternSetSorting sortBy)
    {
        switch (sortBy)
        {
            case ePatternSetSorting.TITLE_SORTING:
                m_Sets.Sort(CompareListByTitle);
                break;
            case ePatternSetSorting.DIFFICULTY_SORTING:
                m_Sets.Sort(CompareListByDifficulty);
                break;
        }
    }


    #region Thumbnails
    /// <summary>
    /// Starts one coroutine per set and per pattern and returns at once. The last index of each
    /// list is flagged so its coroutine can raise the matching finished flag.
    /// </summary>
    void LoadThumbnails()
    {
		Game.Log("PatternInventory.LoadThumbnails");

        m_CurrentPatternImageTexture = new Texture2D(10, 10);

        for (int s = 0; s < m_Sets.Count; s++)
        {
            Game.Log("PatternInventory.LoadThumbnails Set s=" + s);
            // An empty m_Sets starts no coroutine here, so m_FinishedLoadingSets stays false.
            StartCoroutine(LoadSetThumbnailTexture(s, (s == m_Sets.Count - 1)));
        }

        for (int p = 0; p < m_Patterns.Count; p++)
        {
            Game.Log("PatternInventory.LoadThumbnails pattern p=" + p);
            StartCoroutine(LoadPatternThumbnailTexture(p, (p == m_Patterns.Count - 1)));
        }
    }
    #endregion

    /// <summary>
    /// Installs the starter sets in full when the patterns folder is missing or has no subfolders.
    /// It refreshes them when IsUpdateAvailableForstarterSet reports an update, and otherwise does
    /// nothing.
    /// </summary>
    public System.Collections.IEnumerator VerifyStarterSet()
    {
        Game.Log("PatternInventory.VerifyStarterSet");

		string dirPath = Application.persistentDataPath;

        Game.Log("PatternInventory.VerifyStarterSet dirPath=" + dirPath);

        string patternsDir = dirPath + Path.AltDirectorySeparatorChar + "patterns";

        Game.Log("PatternInventory.VerifyStarterSet patternsDir=" + patternsDir);

        Game.Log("PatternInventory.VerifyStarterSet checking if directory exists");

        if (System.IO.Directory.Exists(patternsDir) == false)
        {
            Game.Log("PatternInventory.VerifyStarterSet " + patternsDir + " does not exist");
			yield return StartCoroutine(InstallStarterSet());
		}
		else if( IsUpdateAvailableForstarterSet() )
		{
			Game.Log("PatternInventory.VerifyStarterSet " + patternsDir + " Update Available");
            yield return StartCoroutine(InstallStarterSet(true));
        }
        else
        {
            Game.Log("PatternInventory.VerifyStarterSet " + patternsDir + " does exist");
            // now make sure its not empty
            string[] fileInfo = System.IO.Directory.GetDirectories(patternsDir);
            if (fileInfo.Length == 0)
            {
                Game.Log("PatternInventory.VerifyStarterSet patternsDir Length=0 (no directories found)");
                yield return StartCoroutine(InstallStarterSet());
            }
        }
        yield return 0;
    }


	/// <summary>
	/// Checks if an update is available to the starter set.
	/// </summary>
	/// <returns><c>true</c>, if update available for starter set was ised, <c>false</c> otherwise.</returns>
	public bool IsUpdateAvailableForstarterSet()
	{
		// True when the settings' version check on the settings file returns false, or when the
		// starter reward set's folder is missing.
		string dirPath = Application.persistentDataPath;
		string path = dirPath + Path.AltDirectorySeparatorChar + Game.SETTINGS_FILENAME; 
		
		string patternsDir = Application.persistentDataPath+"/patterns/"+Game.Instance.StarterRewardSet+"/";
		
		return (! Game.Instance.m_Settings.isVersionAvailable(path)) || (!Directory.Exists (patternsDir));
	}

	/// <summary>
	/// Copies bundled set files from streaming assets into persistent storage. Loop index 0 copies
	/// the starter set, and every later index copies the starter reward set. Each file is fetched
	/// with WWW and the coroutine yields until it arrives, so files are copied one at a time.
	/// </summary>
	public System.Collections.IEnumerator InstallStarterSet(bool updateOnlyInfo=false)
	{
        Game.Log("PatternInventory.InstallStarterSet");

		for (int set=0; set < Game.Instance.totalAvailableFreeSets; set++) {
			string setName;
		
			if(set==0)
				setName=Game.Instance.StarterSet;
			else	
				setName=Game.Instance.StarterRewardSet;
			
			string directoryPath =  Application.persistentDataPath +"/patterns/"+setName+"/";
			
			Game.Log ("PatternInventory.InstallStarterSet Creating directory -directoryPath="+directoryPath);
			
			string streamingAssetsPath = Application.streamingAssetsPath;
			
			Game.Log ("PatternInventory.InstallStarterSet  streamingAssetsPath="+streamingAssetsPath);

			string streamingPath = streamingAssetsPath + "/Patterns/"+setName +"/";
			
			Game.Log ("PatternInventory.InstallStarterSet streamingPath="+streamingPath);

			string[] filesNamesToCopy;
			
			// This is just for the version update
			if(updateOnlyInfo && Directory.Exists(directoryPath))	
			{
				filesNamesToCopy	= new []{
					setName+".inf",
					setName+"001.dat",
					setName+"002.dat",
					setName+"003.dat",
					setName+"004.dat",
					setName+"005.dat",
					setName+"006.dat",
				};
			}
			else {
				Directory.CreateDirectory (directoryPath);
				// This is the default case
				filesNamesToCopy = new []{
					setName+".inf",
					setName+"001.dat",
					setName+"001.segt",
					setName+"001thumb.png",
					
					setName+"002.dat",
					setName+"002.segt",
					setName+"002thumb.png",
					
					setName+"003.dat",
					setName+"003.segt",
					setName+"003thumb.png",
					
					setName+"004.dat",
					setName+"004.segt",
					setName+"004thumb.png",
					
					setName+"005.dat",
					setName+"005.segt",
					setName+"005thumb.png",
					
					setName+"006.dat",
					setName+"006.segt",
					setName+"006thumb.png",
					setName+"_small.png",
					setName+"_large.png",
				};
			}
			
			foreach (var fileName in filesNamesToCopy) {
				Game.Log ("PatternInventory.InstallStarterSetProcessing file:" + fileName.ToString ());
				string newFilename = directoryPath + fileName;
				string url;
				
				if (streamingPath.Contains ("://")) {
					url = streamingPath + fileName;
				}
				else {
					url = "file:///" + streamingPath + fileName;
				}
				
				WWW loadFile = new WWW(url);
				
				yield return loadFile;
				
				Game.Log ("PatternInventory.InstallStarterSetProcessing newFilename=" + newFilename);
				
				// File.WriteAllBytes overwrites any file of the same name.
				File.WriteAllBytes (newFilename, loadFile.bytes);
			}
		}
    }


    #region UI Texture Loading

    /// <summary>
    /// Loads the current pattern's high-res image into m_CurrentPatternImageTexture. It uses the
    /// already loaded thumbnail when there is no separate image or when loading fails. The field is
    /// null while the load is pending.
    /// </summary>
    public System.Collections.IEnumerator LoadCurrentPatternImage()
    {
        Game.Log("PatternInventory.LoadCurrentPatternImage");

        PatternInfo pat;
        GetCurrentPatternInfo(out pat);

		Game.Log("PatternInventory.LoadCurrentPatternImage 1");

        m_CurrentPatternImageTexture = null;

        if (pat.highresTexture == null)
        {
            Game.Log("PatternInventory.LoadCurrentPatternImage pat.highresTexture is null");
        }
        else
        {
            Game.Log("PatternInventory.LoadCurrentPatternImage pat.highresTexture=" + pat.highresTexture);
        }


        // Without a high-res image file, its path is the thumbnail's, which is already loaded.
        if (pat.jalvirioHighResPath == pat.jalvirioThumbPath)
        {
            Game.Log("PatternInventory.LoadCurrentPatternImage setting image texture to thumbnail");
            m_CurrentPatternImageTexture = pat.thumbnailTexture;
        }
        else
        {
            string fullFilename = "file:///" + pat.jalvirioHighResPath;

            Game.Log("PatternInventory.LoadCurrentPatternImage fullFilename=" + fullFilename);


            WWW www = new WWW(fullFilename);

            yield return www;

            if (www.error == null)
            {
                Game.Log("PatternInventory.LoadCurrentPatternImage fullFilename loaded..m_CurrentPatternImageTexture="+m_CurrentPatternImageTexture);
                // LoadImageIntoTexture replaces the texture's size and contents with the decoded
                // image, so the 1024x1024 size is only a starting value.
                m_CurrentPatternImageTexture = new Texture2D(1024, 1024);
                www.LoadImageIntoTexture(m_CurrentPatternImageTexture);
            }
            else
            {
                Game.Log("PatternInventory.LoadCurrentPatternImage error loading fullFilename=" + fullFilename + "setting to thumnailTexture=" + pat.thumbnailTexture		);
                m_CurrentPatternImageTexture = pat.thumbnailTexture;
            }

            
        }
        

		Game.Log("PatternInventory.LoadCurrentPatternImage done");

    }

    /// <summary>
    /// Works on a copy of m_Sets[id] across its yields and stores it back at the end, so m_Sets
    /// must not be rebuilt or re-sorted while it runs. A failed image leaves that texture null and
    /// only logs.
    /// </summary>
    public System.Collections.IEnumerator LoadSetThumbnailTexture( int id, bool bLastSet)
    {
        PatternInventory.SetInfo set = m_Sets[id];

		Game.Log("PatternInventory.LoadSetThumbnailTexture..set.smallThumbPath="+set.smallThumbPath);

		bool bSmallThumbLoaded = false;
		
		// try to load the small thumbnail if it exists
		if (System.IO.File.Exists(set.smallThumbPath))	
		{
			string fullFilename = "file:///" + set.smallThumbPath;
			
			WWW www = new WWW(fullFilename);
			
			yield return www;
			
			if (www.error == null)
			{
				set.smallTexture = new Texture2D(1024, 1024);
				www.LoadImageIntoTexture(set.smallTexture);
				bSmallThumbLoaded = true;
			}
		}
		
		if (bSmallThumbLoaded == false)
		{
			Game.Log("Error loading imagefile: " + set.smallThumbPath);
		}
		
		Game.Log("PatternInventory.LoadSetThumbnailTexture..set.largeThumbPath="+set.largeThumbPath);

		bool bLargeThumbLoaded = false;
		
		// try to load the large thumbnail if it exists
		if (System.IO.File.Exists(set.largeThumbPath))	
		{
			string fullFilename = "file:///" + set.largeThumbPath;
			
			WWW www = new WWW(fullFilename);
			
			yield return www;
			
			if (www.error == null)
			{
				set.largeTexture = new Texture2D(1024, 1024);
				www.LoadImageIntoTexture(set.largeTexture);
				bLargeThumbLoaded = true;
			}
		}
		
		if (bLargeThumbLoaded == false)
		{
			Game.Log("Error loading imagefile: " + set.largeThumbPath);
		}


		// The textures were set on the copy, so it must be stored back for other code to see them.
		m_Sets[id] = set;

        if (bLastSet == true)
        {
            m_FinishedLoadingSets = true;
        }

        // Checks both flags so that whichever of the last set or last pattern finishes second
        // marks the whole load finished.
        if (this.m_FinishedLoadingPatterns == true && m_FinishedLoadingSets == true)
        {
            m_FinishedLoading = true;
        }

    }


    /// <summary>
    /// Same copy-and-store-back pattern as the set loader, for one pattern's thumbnail; on error
    /// the texture stays null and only a log line is written.
    /// </summary>
    public System.Collections.IEnumerator LoadPatternThumbnailTexture(int id, bool bLastPattern)
    {
		PatternInventory.PatternInfo pat = m_Patterns[id];

		string fullFilename = "file:///" + pat.jalvirioThumbPath;

		WWW www = new WWW(fullFilename);

		yield return www;

		if (www.error == null)
		{
			// The 4x4 size is replaced by the decoded image's size on load.
			pat.thumbnailTexture = new Texture2D(4, 4);
			www.LoadImageIntoTexture(pat.thumbnailTexture);
		}
		else
		{
			Game.Log("Error loading imagefile: " + fullFilename);
		}

		m_Patterns[id] = pat;

        if (bLastPattern == true)
        {
            m_FinishedLoadingPatterns = true;
        }

        // Marks the whole load finished only when the last set's coroutine has also raised its
        // flag.
        if (m_FinishedLoadingPatterns == true && m_FinishedLoadingSets == true)
        {
            m_FinishedLoading = true;
        }
    }

    #endregion

    private void Update()
    {
    }

#endregion
}
