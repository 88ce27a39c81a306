// Stands in for the game's download server, which serves the pattern sets on sale.
// It serves from the local folder that FolderPath names (the start program's --server DIR; by default
// <persistentDataPath>/server), one sub-folder per set: <SET>.inf, <SET>_small.png, <SET>_large.png and
// the pattern files; <SET>.zip is built from the set's folder when asked for. served/ beside this file
// holds two hand-made sets.
using System.IO;
using System.Linq;
using ICSharpCode.SharpZipLib.Zip;
using UnityEngine;

public static class DownloadServer
{
	public static string FolderPath;

	static string Folder()
	{
		return FolderPath ?? Path.Combine(Application.persistentDataPath, "server");
	}

	// The sets on sale, or null when the server cannot be reached.
	public static string[] GetSetList()
	{
		if (!Directory.Exists(Folder()))
		{
			Engine.Print("server: GET list -> not reachable (" + Folder() + " missing)");
			return null;
		}
		string[] sets = Directory.GetDirectories(Folder()).Select(Path.GetFileName).Where(s => File.Exists(Path.Combine(Folder(), s, s + ".inf"))).OrderBy(s => s).ToArray();
		Engine.Print("server: GET list -> " + string.Join(",", sets));
		return sets;
	}

	// A file of a set, or null when the server has no such file.
	public static byte[] GetFile(string setID, string fileName)
	{
		string setFolder = Path.Combine(Folder(), setID);
		byte[] bytes = null;
		if (fileName == setID + ".zip" && Directory.Exists(setFolder))
		{
			MemoryStream zip = new MemoryStream();
			new FastZip().CreateZip(zip, setFolder, false, (string)null, null, true);
			bytes = zip.ToArray();
		}
		else if (File.Exists(Path.Combine(setFolder, fileName)))
		{
			bytes = File.ReadAllBytes(Path.Combine(setFolder, fileName));
		}
		Engine.Print("server: GET " + setID + "/" + fileName + " -> " + (bytes == null ? "not found" : bytes.Length + " bytes"));
		return bytes;
	}
}
