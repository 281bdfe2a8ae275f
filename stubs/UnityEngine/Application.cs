// Stand-in for the game engine: the application, scene loading, logging, saved settings and text assets.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public enum ThreadPriority { Low, BelowNormal, Normal, High }

	public static class Application
	{
		public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.BelowNormal;

		public static void LoadLevel(string name) => Engine.LoadScene(name, false);
		public static void LoadLevelAdditive(string name) => Engine.LoadScene(name, true);
		public static AsyncOperation LoadLevelAdditiveAsync(string name) => Engine.LoadSceneAsync(name);
		/// <summary>
		/// Only writes the address to the host's output, while Unity opens it in a browser.
		/// </summary>
		public static void OpenURL(string url) => Headless.Host.Out.WriteLine("Open URL: " + url);
		public static void Quit() => Headless.Host.Quitting = true;
	}

	public static class Debug
	{
		public static void Log(object message) => Headless.Host.Out.WriteLine(message?.ToString() ?? "Null");
		public static void LogWarning(object message) => Log("Warning: " + message);
		public static void LogError(object message) => Log("Error: " + message);
	}

	// Settings kept in one text file: a line per key, "type<TAB>key<TAB>value" (i for int, f for float).
	public static class PlayerPrefs
	{
		static Dictionary<string, object> _values;
		static string _path;

		internal static string Path
		{
			get => _path ??= Environment.GetEnvironmentVariable("HEXGAME_PREFS")
				?? System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".hexgame", "prefs.txt");
			set { _path = value; _values = null; }
		}

		static Dictionary<string, object> Values
		{
			get
			{
				if (_values != null) return _values;
				_values = new Dictionary<string, object>();
				if (File.Exists(Path))
					foreach (string line in File.ReadAllLines(Path))
					{
						string[] f = line.Split('\t');
						if (f.Length != 3) continue;
						if (f[0] == "i") _values[f[1]] = int.Parse(f[2], CultureInfo.InvariantCulture);
						else if (f[0] == "f") _values[f[1]] = float.Parse(f[2], CultureInfo.InvariantCulture);
					}
				return _values;
			}
		}

		public static void Save()
		{
			var b = new StringBuilder();
			foreach (var kv in Values)
			{
				string v = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : ((int)kv.Value).ToString(CultureInfo.InvariantCulture);
				b.Append(kv.Value is float ? 'f' : 'i').Append('\t').Append(kv.Key).Append('\t').Append(v).Append('\n');
			}
			Directory.CreateDirectory(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(Path)));
			File.WriteAllText(Path, b.ToString());
		}

		/// <summary>
		/// Every set rewrites the whole file at once, while Unity keeps changes in memory until
		/// Save or quitting.
		/// </summary>
		static void Set(string key, object value) { Values[key] = value; Save(); }

		public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0) => Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetFloat(string key, float value) => Set(key, value);
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	// Text assets read from the Resources folder next to the program.
	public static class Resources
	{
		static readonly Dictionary<string, TextAsset> loaded = new Dictionary<string, TextAsset>();

		public static Object Load(string path)
		{
			if (loaded.TryGetValue(path, out TextAsset asset)) return asset;
			// Only text files with these extensions load, and only as TextAsset, while Unity's
			// Load returns assets of any type.
			foreach (string ext in new[] { ".xml", ".txt", ".json" })
			{
				string file = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
				if (File.Exists(file))
					return loaded[path] = new TextAsset { name = System.IO.Path.GetFileName(path), text = File.ReadAllText(file) };
			}
			return null;
		}

		/// <summary>
		/// Already done and frees nothing, unlike Unity, which unloads assets over time.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { isDone = true };
	}

	// Nothing is drawn; a button reports a press the host queued for its label.
	public static class GUI
	{
		internal static readonly List<string> clicks = new List<string>();
		public static void Label(Rect position, string text) { }
		/// <summary>
		/// Returns the text unchanged and ignores maxLength, while in Unity the user can edit the
		/// field.
		/// </summary>
		public static string TextField(Rect position, string text, int maxLength) => text;
		public static bool Button(Rect position, string text) => clicks.Remove(text);
	}

	// Gizmos are drawn only in the editor.
	public static class Gizmos
	{
		public static Color color { get; set; }
		public static void DrawWireSphere(Vector3 center, float radius) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
		public static void DrawRay(Vector3 from, Vector3 direction) { }
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}
}
