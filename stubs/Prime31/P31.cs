// Stands in for the shared parts of the Prime31 plugins: P31Error (the error the Facebook plugin
// reports), Utils.logObject (prints a plugin result) and the P31 namespace PaintSceneInput.cs imports.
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

namespace P31
{
	// PaintSceneInput.cs imports this namespace and uses nothing from it; a namespace exists for
	// another assembly only through a type in it.
	public static class P31Namespace
	{
	}
}
