using UnityEngine;
using System.Collections.Generic;

// Strings of the current locale from Resources/Localization/<locale>: "key=value" lines, "#"
// comments, "\n" for a line break. A missing key is returned as is.
public static class Localization {
	private static Dictionary<string, string> _strings;

	public static string Do(string key) {
		if (_strings == null) Load();
		string value;
		return _strings.TryGetValue(key, out value) ? value : key;
	}

	public static string GetLocale() {
		return "English";
	}

	// No locale font: texts keep their own fonts.
	public static FontEntry GetFont() {
		return null;
	}

	public static float GetImportedSize(Font font) {
		return 0;
	}

	private static void Load() {
		_strings = new Dictionary<string, string>();
		TextAsset asset = (TextAsset)Resources.Load("Localization/" + GetLocale());
		foreach (string raw in asset.text.Split('\n')) {
			string line = raw.TrimEnd('\r');
			int eq = line.IndexOf('=');
			if (line.StartsWith("#") || eq <= 0) continue;
			_strings[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Replace("\\n", "\n");
		}
	}
}
