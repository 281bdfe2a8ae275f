using System;
using UnityEngine;
using Headless;

/// <summary>
/// The start: registers the scenes, which are set up in code, and runs the player from the
/// opening scene. The board is seen by the game camera from above the origin; menus and HUD lie
/// around x = 100 and are seen by the UI camera, on their own layer.
/// </summary>
public static class Program
{
	public const int BOARD_LAYER = 0;
	public const int UI_LAYER = 8;
	public static readonly Vector3 UI = new Vector3(100, 0, 0);

	public static void Main(string[] args)
	{
		RegisterScenes();
		Application.LoadLevel("Opening");
		Host.Console(Console.In);
	}

	public static void RegisterScenes()
	{
		Host.RegisterScene("Opening", Opening);
		Host.RegisterScene("Menu", MenuScene.Build);
		Host.RegisterScene("Campaign", () => GameScene.Build(typeof(Game)));
		Host.RegisterScene("Arcade", () => GameScene.Build(typeof(ArcadeGame)));
		Host.RegisterScene("Puzzle", () => GameScene.Build(typeof(PuzzleGame)));
		Host.RegisterScene("GameWin", GameWinScene);
	}

	// The boot scene: the persistent PlatformManager, and the update manager whose opening fades the
	// splash in and out, then loads the menu.
	static void Opening()
	{
		GameObject platform = Make("PlatformManager", null, Vector3.zero);
		Singleton singleton = (Singleton)platform.AddComponent(typeof(Singleton));
		PlatformManager manager = (PlatformManager)platform.AddComponent(typeof(PlatformManager));
		singleton.behaviour = manager;
		singleton.dontDestroyOnLoad = true;
		manager.platform = ChosenPlatform();

		UICamera("OpeningCamera", null);
		if (manager.platform == Platform.ANDROID)
		{
			// The ANDROID platform opens with the expansion-file check instead of the splash.
			((OpenVideosAndroid)Make("OpenVideosAndroid", null, UI, typeof(OpenVideosAndroid)).GetComponent(typeof(OpenVideosAndroid))).nextScene = "Menu";
			return;
		}
		GameObject updater = Make("UpdateManager", null, UI, typeof(UpdateManager));
		GameObject dialog = Make("UpdateDialog", updater, Vector3.zero);
		Button("Skip", dialog, new Vector3(-2, 0, -1), typeof(UpdateButton)).GetComponent<UpdateButton>().type = "Skip";
		Button("Upgrade", dialog, new Vector3(2, 0, -1), typeof(UpdateButton)).GetComponent<UpdateButton>().type = "Upgrade";
		dialog.SetActiveRecursively(false);
		((UpdateManager)updater.GetComponent(typeof(UpdateManager))).dialog = dialog;
		Quad splash = Quad("Splash", updater, Vector3.zero, new Vector2(8, 6), typeof(OpeningVideosDesktop));
		OpeningVideosDesktop opening = splash.GetComponent<OpeningVideosDesktop>();
		opening.quad = splash;
		opening.nextScene = "Menu";
	}

	// HEXGAME_PLATFORM names another platform or build (IPAD, CPSTORE, ANDROID); by default this desktop.
	static Platform ChosenPlatform()
	{
		Platform platform;
		return Enum.TryParse(Environment.GetEnvironmentVariable("HEXGAME_PLATFORM"), true, out platform) ? platform : Platform.DESKTOP;
	}

	static void GameWinScene()
	{
		GameObject root = Make("GameWin", null, UI, typeof(GameWin));
		Text("WinTitle", root, new Vector3(0, 1, 1), "YOU WIN!", 1f);
		Text("WinLine", root, new Vector3(0, 1, -0.5f), "all 30 levels cleared", 0.4f);
	}

	// An object at a local position under parent (or at the root), on its parent's layer, with
	// the given components; every renderer gets a plain material.
	public static GameObject Make(string name, GameObject parent, Vector3 position, params Type[] components)
	{
		GameObject go = new GameObject(name);
		if (parent)
		{
			go.layer = parent.layer;
			go.transform.parent = parent.transform;
		}
		else if (position.x >= UI.x / 2)
		{
			go.layer = UI_LAYER;
		}
		go.transform.localPosition = position;
		return Add(go, components);
	}

	// A template (not live: Instantiate makes live copies) at the root, on the given layer.
	public static GameObject Prefab(string name, int layer, params Type[] components)
	{
		GameObject go = Host.Prefab(name);
		go.layer = layer;
		return Add(go, components);
	}

	static GameObject Add(GameObject go, Type[] components)
	{
		foreach (Type type in components)
		{
			go.AddComponent(type);
		}
		if (go.renderer && !go.renderer.sharedMaterial)
		{
			go.renderer.sharedMaterial = new Material(Shader.Find("Plain"));
		}
		return go;
	}

	// A text facing the cameras, which look down on the XZ plane.
	public static TextMesh Text(string name, GameObject parent, Vector3 position, string text, float size, params Type[] components)
	{
		GameObject go = Make(name, parent, position, typeof(TextMesh));
		go.transform.localRotation = Quaternion.Euler(90, 0, 0);
		TextMesh mesh = go.GetComponent<TextMesh>();
		mesh.text = text;
		mesh.characterSize = size;
		mesh.anchor = TextAnchor.MiddleCenter;
		Add(go, components);
		return mesh;
	}

	// A tappable text: the collider takes the text's bounds.
	public static GameObject Button(string label, GameObject parent, Vector3 position, params Type[] components)
	{
		GameObject go = Text(label, parent, position, label, 0.5f).gameObject;
		go.AddComponent(typeof(BoxCollider));
		return Add(go, components);
	}

	// A rectangle of the given size in the XZ plane.
	public static Quad Quad(string name, GameObject parent, Vector3 position, Vector2 size, params Type[] components)
	{
		GameObject go = Add(Make(name, parent, position, typeof(MeshRenderer), typeof(Quad)), components);
		Quad quad = go.GetComponent<Quad>();
		quad.size = size;
		return quad;
	}

	// An orthographic camera at position looking down, seeing only the given layer.
	public static Camera TopCamera(string name, GameObject parent, Vector3 position, int layer, float depth, params Type[] components)
	{
		GameObject go = Add(Make(name, parent, position, typeof(Camera)), components);
		go.transform.localRotation = Quaternion.Euler(90, 0, 0);
		Camera camera = go.camera;
		camera.orthographic = true;
		camera.cullingMask = 1 << layer;
		camera.depth = depth;
		return camera;
	}

	// The UI camera, with touch support for its layer.
	public static Camera UICamera(string name, GameObject parent)
	{
		Camera camera = TopCamera(name, parent, UI + new Vector3(0, 10, 0), UI_LAYER, 1, typeof(TouchColliderSupport));
		camera.GetComponent<TouchColliderSupport>().layer = 1 << UI_LAYER;
		return camera;
	}

	// A blank placeholder clip for an animation that moves nothing.
	public static AnimationClip Clip(string name, float length)
	{
		AnimationClip clip = new AnimationClip();
		clip.name = name;
		clip.length = length;
		return clip;
	}
}
