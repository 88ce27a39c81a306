// Stands in for ScreenshotManager, the plugin that saves a picture into the phone's gallery.
// Save writes the PNG of the texture it is given into <persistentDataPath>/gallery/<album>/ and
// raises ScreenshotFinishedSaving with the file's path; when the file cannot be written it prints
// why and raises nothing, as the real plugin does.
using System;
using System.Collections;
using System.IO;
using UnityEngine;

public static class ScreenshotManager
{
	public static event Action<string> ScreenshotFinishedSaving;

	public static IEnumerator Save(string fileName, Texture2D texture, string albumName, bool callback)
	{
		string folder = Path.Combine(Application.persistentDataPath, "gallery", albumName);
		string path = Path.Combine(folder, fileName + ".png");
		Engine.Print("screenshot: Save " + path);
		try
		{
			Directory.CreateDirectory(folder);
			File.WriteAllBytes(path, texture.EncodeToPNG());
		}
		catch (IOException e)
		{
			Engine.Print("screenshot: not saved: " + e.Message);
			yield break;
		}
		yield return null;
		if (callback)
			ScreenshotFinishedSaving?.Invoke(path);
	}
}
