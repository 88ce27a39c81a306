using UnityEngine;
using System.Diagnostics;

public class DebugUtils
{

	/// <summary>
	/// Calls are removed entirely unless DEBUG is defined, so the condition expression is not even
	/// evaluated in other builds.
	/// </summary>
	[Conditional("DEBUG")]
	public static void Assert(bool condition, string str)
	{
        if (condition == false)
        {
            Game.Log("DebugUtils.Asset " + str );
            // Make sure untiy debugger is attached by running it from unity before trying to break.
            throw new System.Exception();
        }
        		
	}
}
