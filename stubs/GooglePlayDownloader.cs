// Stand-in for the Android expansion-file downloader; this host is never Android.
using System;
using System.IO;
using UnityEngine;

public static class GooglePlayDownloader
{
	public static bool RunningOnAndroid()
	{
		return false;
	}

	public static string GetExpansionFilePath()
	{
		return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Android", "obb");
	}

	// The main expansion file's path, or null while it is not there.
	public static string GetMainOBBPath(string expansionFilePath)
	{
		string path = Path.Combine(expansionFilePath, "main.obb");
		return File.Exists(path) ? path : null;
	}

	public static void FetchOBB()
	{
		Debug.Log("expansion files: no download here");
	}
}
