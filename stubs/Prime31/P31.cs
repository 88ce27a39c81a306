// Stands in for the shared parts of the Prime31 plugins: P31Error (the error the Facebook plugin
// reports) and Utils.logObject (prints a plugin result).
using UnityEngine;
using System.Collections;

namespace Prime31
{
	public class P31Error
	{
	}

	public static class Utils
	{
		public static void logObject(object obj)
		{
			IDictionary dict = obj as IDictionary;
			if (dict == null)
			{
				Engine.Print("prime31: " + obj);
				return;
			}
			foreach (DictionaryEntry entry in dict)
				Engine.Print("prime31: " + entry.Key + " = " + entry.Value);
		}
	}
}
