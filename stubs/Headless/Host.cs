// Stand-in for the game engine: what a headless run needs beyond the engine (scenes, frames, taps, drags, screen dump, console).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Headless
{
	public static class Host
	{
		static TextWriter _out;
		public static TextWriter Out { get => _out ?? System.Console.Out; set => _out = value; }
		public static bool Audio { get; set; }
		internal static bool Quitting { get; set; }
		static bool _quitSent;

		public static string PrefsPath
		{
			get => PlayerPrefs.Path;
			set => PlayerPrefs.Path = value;
		}

		public static void RegisterScene(string name, Action setup) => Engine.scenes[name] = setup;

		// A template object: never awake or updated, not found by Find; Instantiate makes live copies.
		public static GameObject Prefab(string name) => new GameObject(name) { template = true };

		public static void Step() => Engine.Step();

		public static void Run(float seconds)
		{
			// Each second asked for becomes 60 Step calls, so 0.5 s runs 30 frames; a Unity player
			// has no fixed frame rate.
			int frames = (int)Math.Round(seconds * 60);
			for (int i = 0; i < frames && !Quitting; i++) Step();
		}

		public static void Tap(float x, float y) => Input.Tap(x, y);

		public static bool Tap(string nameOrPath)
		{
			GameObject go = GameObject.Find(nameOrPath);
			if (!go)
			{
				Out.WriteLine("no such object: " + nameOrPath);
				return false;
			}
			Vector3 world = go.collider ? go.collider.bounds.center : go.renderer ? go.renderer.bounds.center : go.transform.position;
			Camera cam = Viewer(go, world, out Vector3 screen) ?? Cameras().FirstOrDefault();
			if (!cam)
			{
				Out.WriteLine("no camera");
				return false;
			}
			screen = cam.WorldToScreenPoint(world);
			Tap(screen.x, screen.y);
			return true;
		}

		// A drag moves over this many frames.
		const int DRAG_STEPS = 6;

		public static void Drag(float x1, float y1, float x2, float y2) => Input.Drag(x1, y1, x2, y2, DRAG_STEPS);

		public static void Click(string label) => GUI.clicks.Add(label);

		// Enabled cameras of live active objects, highest depth first.
		internal static List<Camera> Cameras()
		{
			var cams = new List<Camera>();
			foreach (GameObject go in Engine.objects)
				if (go.IsLive && go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is Camera cam && !cam.destroyed && cam.enabled) cams.Add(cam);
			return cams.OrderByDescending(c => c.depth).ToList();
		}

		static Camera Viewer(GameObject go, Vector3 world, out Vector3 screen)
		{
			foreach (Camera cam in Cameras())
				if ((cam.cullingMask & (1 << go.layer)) != 0 && cam.Sees(world, out screen)) return cam;
			screen = Vector3.zero;
			return null;
		}

		// One line per visible text or object (its colour where not opaque white), top to bottom, then left to right.
		public static string Screen()
		{
			var items = new List<(int x, int y, string text)>();
			foreach (GameObject go in Engine.objects.ToArray())
			{
				if (!go.IsLive || !go.activeInHierarchy) continue;
				Renderer r = go.renderer;
				Collider col = go.collider;
				bool shown = r && r.enabled, touchable = col && col.enabled;
				if (!shown && !touchable || go.transform.lossyScale == Vector3.zero) continue;
				var text = (TextMesh)go.GetComponent(typeof(TextMesh));
				string label = shown && text && !string.IsNullOrEmpty(text.text)
					? "\"" + text.text.Replace("\r", "").Replace("\n", " ") + "\"" : go.name;
				Color c = shown && r.sharedMaterial ? r.sharedMaterial.color : Color.white;
				if (c != Color.white) label += " #" + string.Concat(new[] { c.r, c.g, c.b, c.a }.Select(v => ((int)Math.Round(Mathf.Clamp01(v) * 255)).ToString("X2")));
				Vector3 world = shown ? r.bounds.center : col.bounds.center;
				if (Viewer(go, world, out Vector3 s) == null) continue;
				items.Add(((int)Math.Round(s.x), (int)Math.Round(s.y), label));
			}
			var lines = items.OrderByDescending(i => i.y).ThenBy(i => i.x)
				.Select(i => i.text + " at (" + i.x + ", " + i.y + ")\n");
			return string.Concat(lines);
		}

		// Sends OnApplicationQuit once.
		static void Quit()
		{
			Quitting = true;
			if (_quitSent) return;
			_quitSent = true;
			Engine.SendAll("OnApplicationQuit");
		}

		// The command loop: wait S, tap NAME, tap X Y, drag X1 Y1 X2 Y2, screen, click LABEL, audio on|off, quit.
		public static void Console(TextReader input)
		{
			string line;
			while (!Quitting && (line = input.ReadLine()) != null)
			{
				line = line.Trim();
				if (line == "" || line.StartsWith("#")) continue;
				int space = line.IndexOf(' ');
				string cmd = space < 0 ? line : line.Substring(0, space);
				string arg = space < 0 ? "" : Unquote(line.Substring(space + 1).Trim());
				string[] xy = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				float[] n = xy.Select(v => float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : float.NaN).ToArray();
				if (cmd == "wait" && float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float s)) Run(s);
				else if (cmd == "tap" && n.Length == 2 && !n.Any(float.IsNaN)) { Tap(n[0], n[1]); Run(2 / 60f); }
				else if (cmd == "tap" && arg != "") { if (Tap(arg)) Run(2 / 60f); }
				else if (cmd == "drag" && n.Length == 4 && !n.Any(float.IsNaN)) { Drag(n[0], n[1], n[2], n[3]); Run((DRAG_STEPS + 2) / 60f); }
				else if (cmd == "screen") Out.Write(Screen());
				else if (cmd == "click" && arg != "") { Click(arg); Step(); }
				else if (cmd == "audio" && (arg == "on" || arg == "off")) Audio = arg == "on";
				else if (cmd == "quit") break;
				else Out.WriteLine("commands: wait S | tap NAME | tap X Y | drag X1 Y1 X2 Y2 | screen | click LABEL | audio on|off | quit");
			}
			Quit();
		}

		static string Unquote(string s) => s.Length >= 2 && (s[0] == '"' || s[0] == '\'') && s[s.Length - 1] == s[0] ? s.Substring(1, s.Length - 2) : s;

		// For tests: everything goes, time starts again; registered scenes and saved settings stay.
		public static void Reset()
		{
			Engine.Reset();
			Input.Reset();
			GUI.clicks.Clear();
			Time.Reset();
			Quitting = _quitSent = false;
		}
	}
}
