// Stand-in for the Android expansion-file downloader: Android when HEXGAME_PLATFORM is ANDROID; the download writes a placeholder.
using System;
using System.IO;
using UnityEngine;

public static class GooglePlayDownloader
{
	public static bool RunningOnAndroid()
	{
		return string.Equals(Environment.GetEnvironmentVariable("HEXGAME_PLATFORM"), "ANDROID", StringComparison.OrdinalIgnoreCase);
	}

	public static string GetExpansionFilePath()
	{
		return Environment.GetEnvironmentVariable("HEXGAME_OBB") ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Android", "obb");
	}

	// The main expansion file's path, or null while it is not there.
	public static string GetMainOBBPath(string expansionFilePath)
	{
		string path = Path.Combine(expansionFilePath, "main.obb");
		return File.Exists(path) ? path : null;
	}

	public static void FetchOBB()
	{
		string path = GetExpansionFilePath();
		Directory.CreateDirectory(path);
		File.WriteAllText(Path.Combine(path, "main.obb"), "placeholder");
		Debug.Log("expansion files: downloaded to " + path);
	}
}
