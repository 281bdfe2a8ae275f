// Stand-in for the game engine: the application, scene loading, logging, saved settings and text assets.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public enum ThreadPriority { Low, BelowNormal, Normal, High }

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
		Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean,
		Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
		Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, Unknown
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";
		public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.BelowNormal;
		public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
		public static SystemLanguage systemLanguage => SystemLanguage.English;

		public static void LoadLevel(string name) => Engine.LoadScene(name, false);
		public static void LoadLevelAdditive(string name) => Engine.LoadScene(name, true);
		public static AsyncOperation LoadLevelAdditiveAsync(string name) => Engine.LoadSceneAsync(name);
		public static void OpenURL(string url) => Headless.Host.Out.WriteLine("Open URL: " + url);
		public static void Quit() => Headless.Host.Quitting = true;
	}

	public static class Debug
	{
		public static void Log(object message) => Headless.Host.Out.WriteLine(message?.ToString() ?? "Null");
		public static void LogWarning(object message) => Log("Warning: " + message);
		public static void LogError(object message) => Log("Error: " + message);
	}

	// Settings kept in one text file: a line per key, "type<TAB>key<TAB>value", escaped.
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
						string key = Unescape(f[1]), v = Unescape(f[2]);
						if (f[0] == "i") _values[key] = int.Parse(v, CultureInfo.InvariantCulture);
						else if (f[0] == "f") _values[key] = float.Parse(v, CultureInfo.InvariantCulture);
						else _values[key] = v;
					}
				return _values;
			}
		}

		static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");

		static string Unescape(string s)
		{
			var b = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length) { b.Append(s[i]); continue; }
				char c = s[++i];
				b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return b.ToString();
		}

		public static void Save()
		{
			var b = new StringBuilder();
			foreach (var kv in Values)
			{
				string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string v = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
				b.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(v)).Append('\n');
			}
			string dir = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(Path));
			Directory.CreateDirectory(dir);
			File.WriteAllText(Path, b.ToString());
		}

		static void Set(string key, object value) { Values[key] = value; Save(); }

		public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0) => Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
		public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetFloat(string key, float value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value ?? "");
		public static bool HasKey(string key) => Values.ContainsKey(key);
		public static void DeleteAll() { Values.Clear(); Save(); }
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
			foreach (string ext in new[] { ".xml", ".txt", ".json" })
			{
				string file = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
				if (File.Exists(file))
					return loaded[path] = new TextAsset { name = System.IO.Path.GetFileName(path), text = File.ReadAllText(file) };
			}
			return null;
		}

		public static Object Load(string path, Type type)
		{
			Object o = Load(path);
			return type.IsInstanceOfType(o) ? o : null;
		}

		public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { isDone = true };
	}

	// Nothing is drawn; a button reports a press the host queued for its label.
	public static class GUI
	{
		internal static readonly List<string> clicks = new List<string>();
		public static void Label(Rect position, string text) { }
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
