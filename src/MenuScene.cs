/*
 * Builds the menu scene in code. Build creates the managers and singletons first, then the camera
 * rig, the MenuController singleton and three containers at Program.UI: Menus for button columns,
 * InnerMenus for right-hand panels and MenuAssets for the logo and highlight. Each factory returns
 * its root, which Build stores on the controller or a button keeps as its inner menu. At the end
 * every child of Menus and InnerMenus is switched off. Two extra layers give puzzle-list rows
 * their own touch handling and keep the visualizer bars undrawn.
 */
using UnityEngine;

/// <summary>
/// The "Menu" scene: the managers the mode scenes rely on, the cameras, and the menus around
/// Program.UI. Default menu buttons form a column on the left, the inner menus open on the right.
/// </summary>
public static class MenuScene
{
	// Puzzle-list rows are pressed on release by the UI camera's ScrollerTouchColliderSupport; on the
	// UI layer its TouchColliderSupport would press every button a second time.
	const int LIST_LAYER = 9;
	// Seen by no camera: the logo's spectrum bars stay out of the screen dump.
	const int HIDDEN_LAYER = 10;
	/// <summary>
	/// Origin of the left button column.
	/// </summary>
	static readonly Vector3 LEFT = new Vector3(-4.2f, 0, 0);
	/// <summary>
	/// Origin of every right-hand inner panel.
	/// </summary>
	static readonly Vector3 RIGHT = new Vector3(2.2f, 0, 0);

	public static void Build()
	{
		// The managers and singletons come first, ahead of any menu component.
		ManagerObjects();
		Camera ui = CameraRig();
		GameObject controllerObject = Program.Make("MenuController", null, Program.UI);
		// Singleton is added before MenuController and is pointed at the controller once it
		// exists.
		controllerObject.AddComponent(typeof(Singleton));
		MenuController controller = (MenuController)controllerObject.AddComponent(typeof(MenuController));
		controllerObject.GetComponent<Singleton>().behaviour = controller;

		GameObject menus = Program.Make("Menus", null, Program.UI);
		GameObject inner = Program.Make("InnerMenus", null, Program.UI);
		GameObject assets = Program.Make("MenuAssets", null, Program.UI);
		controller.menuContainer = menus;
		controller.innerMenuContainer = inner;
		controller.menuAssetContaner = assets;
		MenuAssets(assets);

		controller.defaultMenu = DefaultMenu(menus, inner, ui, controller);
		controller.campaignMenu = PauseMenu("CampaignMenu", menus);
		controller.arcadeMenu = PauseMenu("ArcadeMenu", menus);
		controller.puzzleMenu = PuzzlePauseMenu(menus, inner);
		controller.gameOverMenu = GameOverMenu(menus, inner);
		controller.loadingGraphic = LoadingPrefab();
		// Three blank 1024 by 768 textures, one for each mode.
		controller.campaignTexture = new Texture2D(1024, 768);
		controller.arcadeTexture = new Texture2D(1024, 768);
		controller.puzzleTexture = new Texture2D(1024, 768);
		DebugPanel();

		// MenuController.Start brings up the default menu; everything else waits until shown.
		foreach (Transform child in menus.transform) child.gameObject.SetActiveRecursively(false);
		foreach (Transform child in inner.transform) child.gameObject.SetActiveRecursively(false);
	}

	// ---- managers and singletons ----

	static void ManagerObjects()
	{
		GameObject managers = Program.Make("Managers", null, Vector3.zero, typeof(Managers));
		// SongData.Build fills the Managers object, and the SfxManager below takes its sounds from
		// SongData.Sounds.
		SongData.Build(managers);
		Program.Make("DataProvider", null, Vector3.zero, typeof(DataProvider));
		Program.Make("Palettes", null, Vector3.zero, typeof(Palettes));
		Program.Make("PuzzleController", null, Vector3.zero, typeof(PuzzleController));
		Pool();
		((SfxManager)Program.Make("SfxManager", null, Vector3.zero, typeof(SfxManager)).GetComponent(typeof(SfxManager))).sounds = SongData.Sounds();
		GameObject analytics = Program.Make("Analytics", null, Vector3.zero, typeof(Google));
		((Tracking)Program.Make("Tracking", null, Vector3.zero, typeof(Tracking)).GetComponent(typeof(Tracking))).analyticsObject = analytics;
		GameObject scoreboard = Program.Make("ScoreboardController", null, Vector3.zero, typeof(Singleton));
		// This uses the same pattern as the MenuController: the Singleton first, then its
		// behaviour set to the ScoreboardController added after it.
		scoreboard.GetComponent<Singleton>().behaviour = (MonoBehaviour)scoreboard.AddComponent(typeof(ScoreboardController));
	}

	static void Pool()
	{
		ObjectPool pool = (ObjectPool)Program.Make("ObjectPool", null, Vector3.zero, typeof(ObjectPool)).GetComponent(typeof(ObjectPool));
		// The board's flashes and warnings lie on the board; the push queue is in the HUD.
		GameObject flash = Program.Prefab("FlashHex", Program.BOARD_LAYER, typeof(MeshRenderer), typeof(Quad), typeof(HexPosition));
		GameObject warning = Program.Prefab("TouchWarning", Program.BOARD_LAYER, typeof(MeshRenderer), typeof(Quad), typeof(HexPosition), typeof(TouchWarning));
		TouchWarning warn = warning.GetComponent<TouchWarning>();
		warn.initialSize = 1f;
		warn.maxSize = 1.6f;
		warn.duration = 0.4f;
		GameObject queueGem = Program.Prefab("PushQueueGem", Program.UI_LAYER, typeof(MeshRenderer), typeof(Quad), typeof(PushQueueGem));
		queueGem.GetComponent<Quad>().size = new Vector2(0.5f, 0.5f);
		GameObject callout = Program.Prefab("ScoreCallout", Program.BOARD_LAYER, typeof(TextMesh), typeof(ScoreCallout));
		// Turned 90 degrees about x like the HUD callout, so the score text lies in the XZ plane.
		callout.transform.localRotation = Quaternion.Euler(90, 0, 0);
		callout.GetComponent<TextMesh>().anchor = TextAnchor.MiddleCenter;
		// prefabs and amountToBuffer pair by index and must stay the same length, buffering 40
		// FlashHex, 6 TouchWarning, 10 PushQueueGem and 6 ScoreCallout.
		pool.prefabs = new GameObject[] { flash, warning, queueGem, callout };
		pool.amountToBuffer = new int[] { 40, 6, 10, 6 };
	}

	// ---- cameras ----

	static Camera CameraRig()
	{
		GameObject root = Program.Make("Cameras", null, Vector3.zero, typeof(Cameras));
		Camera ui = Program.UICamera("UICamera", root);
		// The UI camera also draws LIST_LAYER, where puzzle rows live, and its scroller support
		// takes touches on that layer alone; 1 << 9 is mask 512.
		ui.cullingMask |= 1 << LIST_LAYER;
		((ScrollerTouchColliderSupport)ui.gameObject.AddComponent(typeof(ScrollerTouchColliderSupport))).layer = 1 << LIST_LAYER;

		// The game camera sits 20 above the origin and is given the board layer.
		Camera camera = Program.TopCamera("GameCamera", root, new Vector3(0, 20, 0), Program.BOARD_LAYER, 0, typeof(MainCamera), typeof(lookat), typeof(TouchColliderSupport));
		// The board is seen in perspective, once HideMenu (MainCamera) enables the camera.
		camera.orthographic = false;
		camera.enabled = false;
		lookat look = camera.GetComponent<lookat>();
		look.zoomInTime = 1f;
		look.zoomOutTime = 1f;
		// Touches are tested only against colliders on the board layer, mask 1 << BOARD_LAYER.
		camera.GetComponent<TouchColliderSupport>().layer = 1 << Program.BOARD_LAYER;

		// BackgroundColors reads _Color and _SecondColor from this quad's material in Awake, so
		// the material must have both.
		Program.Quad("Background", root, new Vector3(0, -2, 0), new Vector2(60, 60), typeof(BackgroundColors));
		return ui;
	}

	// ---- menu assets: the logo and the highlight behind the selected button ----

	static void MenuAssets(GameObject assets)
	{
		// The logo sits top-left above the button column, with the visualizer at its left edge.
		GameObject logo = Program.Quad("FractalLogo", assets, new Vector3(-4.2f, 0, 4.2f), new Vector2(4f, 1f), typeof(FractalLogo)).gameObject;
		GameObject visualizer = Program.Make("Visualizer", logo, new Vector3(-2f, 0.1f, -0.5f), typeof(Visualizer));
		GameObject bar = Program.Prefab("VisualizerBar", HIDDEN_LAYER, typeof(MeshRenderer), typeof(Quad), typeof(VisualizerBar));
		visualizer.GetComponent<Visualizer>().barPrefab = bar;

		// The highlight starts behind the first left-column row, at z 2.5 and 0.1 lower in y.
		Quad highlight = Program.Quad("MenuHighlight", assets, LEFT + new Vector3(0, -0.1f, 2.5f), new Vector2(3.6f, 0.8f));
		// The highlight is moved to a button's right edge, so it extends to the left of its origin.
		highlight.offset = new Vector2(-1.6f, 0);
		// MenuBackground gets the highlight, fade and move speeds of 0.3, and the AudioSource on
		// its own object.
		MenuBackground background = (MenuBackground)Program.Make("MenuBackground", null, Program.UI, typeof(AudioSource), typeof(MenuBackground)).GetComponent(typeof(MenuBackground));
		background.background = highlight.gameObject;
		background.fadeSpeed = 0.3f;
		background.moveSpeed = 0.3f;
		// The menu music: a silent placeholder, looping until a game's music stops it.
		background.audio.clip = AudioClip.Create("MenuMusic", 44100 * 30, 1, 44100, false);
		background.audio.loop = true;
	}

	// ---- default menu ----

	static GameObject DefaultMenu(GameObject menus, GameObject inner, Camera ui, MenuController controller)
	{
		GameObject menu = Program.Make("DefaultMenu", menus, Vector3.zero, typeof(MenuButtons));
		// Rows run 0 to 4 from the top, and CAMPAIGN has no inner menu.
		Button<CampaignButton>("CAMPAIGN", "menu_campaign", menu, 0, null);
		// Arcade and puzzle each hold two inner menus: a panel for when unlocked and a notice for
		// when locked.
		UnlockableMenuButton arcade = Button<UnlockableMenuButton>("ARCADE", "menu_arcade", menu, 1, null);
		arcade.unlockedInnerMenu = ArcadePanel(inner);
		arcade.lockedInnerMenu = Notice("ArcadeLocked", inner, "locked_arcade");
		UnlockableMenuButton puzzle = Button<UnlockableMenuButton>("PUZZLE", "menu_puzzle", menu, 2, null);
		puzzle.unlockedInnerMenu = PuzzlePanel("PuzzlePanel", inner);
		puzzle.lockedInnerMenu = Notice("PuzzleLocked", inner, "locked_puzzle");
		// The scores and credits panels are built here and handed to their buttons as inner menus.
		Button<MenuButton>("SCORES", "menu_scores", menu, 3, ScoresPanel(inner, ui));
		Button<MenuButton>("CREDITS", "menu_credits", menu, 4, CreditsPanel(inner, controller));
		return menu;
	}

	// A menu button in the left column, row 0 at the top.
	static T Button<T>(string label, string key, GameObject menu, int row, GameObject innerMenu) where T : MenuButton
	{
		// Row z is 2.5 - row * 1.1, so row 0 is at 2.5 and row 4 at -1.9.
		GameObject go = Program.Button(label, menu, LEFT + new Vector3(0, 0, 2.5f - row * 1.1f), typeof(LocalizedText), typeof(T));
		go.GetComponent<TextMesh>().characterSize = 0.6f;
		go.GetComponent<LocalizedText>().key = key;
		T button = go.GetComponent<T>();
		button.parentScriptObject = menu;
		button.innerMenu = innerMenu;
		return button;
	}

	static TextMesh Label(string name, GameObject parent, Vector3 position, string key, float size)
	{
		// Shows Localization.Do(key) at once and stores the key on its LocalizedText.
		TextMesh text = Program.Text(name, parent, position, Localization.Do(key), size, typeof(LocalizedText));
		text.GetComponent<LocalizedText>().key = key;
		return text;
	}

	static GameObject Notice(string name, GameObject inner, string key)
	{
		GameObject panel = Program.Make(name, inner, RIGHT);
		Label(name + "Text", panel, new Vector3(0, 0, 1.5f), key, 0.3f);
		return panel;
	}

	static GameObject ArcadePanel(GameObject inner)
	{
		GameObject panel = Program.Make("ArcadePanel", inner, RIGHT);
		// keys and styles pair by index and must stay the same length.
		string[] keys = { "arcade_agility", "arcade_confidence", "arcade_speed" };
		ArcadeGameStyle[] styles = { ArcadeGameStyle.AGILITY, ArcadeGameStyle.CONFIDENCE, ArcadeGameStyle.SPEED };
		for (int i = 0; i < keys.Length; i++)
		{
			// Buttons are placed every 1.6 down from z 2.5, each with its description 0.5 below
			// it.
			GameObject button = Program.Button(Localization.Do(keys[i]), panel, new Vector3(0, 0, 2.5f - i * 1.6f), typeof(LocalizedText), typeof(ArcadeModeButton));
			button.GetComponent<LocalizedText>().key = keys[i];
			button.GetComponent<ArcadeModeButton>().arcadeStyle = styles[i];
			Label(keys[i] + "_text", panel, new Vector3(0, 0, 2f - i * 1.6f), keys[i] + "_description", 0.25f);
		}
		return panel;
	}

	// A PuzzleSetMenu column of set buttons and the PuzzleList of the chosen set beside it.
	static GameObject PuzzlePanel(string name, GameObject inner)
	{
		// Called for both the main menu and the puzzle pause menu; the name prefix keeps their
		// objects apart, and each call makes its own row and set-button templates.
		GameObject panel = Program.Make(name, inner, RIGHT);
		GameObject sets = Program.Make(name + "Sets", panel, new Vector3(-2.6f, 0, 3.5f), typeof(PuzzleSetMenu), typeof(PuzzleSetBackground));
		PuzzleSetBackground background = sets.GetComponent<PuzzleSetBackground>();
		background.backgroundObject = Program.Quad(name + "SetHighlight", sets, new Vector3(0, -0.1f, 0), new Vector2(3f, 0.7f)).gameObject;
		background.zOffset = 0;
		GameObject list = Program.Make(name + "List", panel, new Vector3(2f, 0, 3.5f), typeof(PuzzleList));
		PuzzleList puzzleList = list.GetComponent<PuzzleList>();
		puzzleList.rowPrefab = PuzzleRow();
		puzzleList.zSpacing = 0.75f;
		PuzzleSetMenu menu = sets.GetComponent<PuzzleSetMenu>();
		menu.setButtonPrefab = SetButton();
		// The set menu holds a reference to the list object beside it.
		menu.puzzleMenuReference = list;
		menu.zSpacing = 0.9f;
		return panel;
	}

	// PuzzleSetMenu turns each copy 90 degrees about x, so its mesh and text lie in the local XY plane.
	static GameObject SetButton()
	{
		GameObject button = Program.Prefab("PuzzleSetButton", Program.UI_LAYER, typeof(MeshFilter), typeof(MeshRenderer), typeof(BoxCollider), typeof(PuzzleSetButton));
		Mesh mesh = new Mesh();
		// A 2.8 by 0.6 rectangle centred on the origin, made of the two triangles 0-1-2 and 0-2-3.
		mesh.vertices = new Vector3[] { new Vector3(-1.4f, -0.3f, 0), new Vector3(-1.4f, 0.3f, 0), new Vector3(1.4f, 0.3f, 0), new Vector3(1.4f, -0.3f, 0) };
		mesh.triangles = new int[] { 0, 1, 2, 0, 2, 3 };
		button.GetComponent<MeshFilter>().sharedMesh = mesh;
		// The text sits 0.01 along -z from the mesh.
		TextMesh text = Program.Make("SetName", button, new Vector3(0, 0, -0.01f), typeof(TextMesh)).GetComponent<TextMesh>();
		text.characterSize = 0.35f;
		text.anchor = TextAnchor.MiddleCenter;
		return button;
	}

	static GameObject PuzzleRow()
	{
		// Rows use LIST_LAYER, so only the UI camera's scroller support presses them.
		GameObject row = Program.Prefab("PuzzleRow", LIST_LAYER, typeof(BoxCollider), typeof(PuzzleModeButton));
		BoxCollider box = row.GetComponent<BoxCollider>();
		box.center = new Vector3(0.3f, 0, 0);
		// The collider is 4.2 wide and 0.6 deep, centred 0.3 right of the row origin.
		box.size = new Vector3(4.2f, 0.1f, 0.6f);
		PuzzleModeButton button = row.GetComponent<PuzzleModeButton>();
		button.numberMesh = Program.Text("Number", row, new Vector3(-1.3f, 0, 0), "", 0.3f);
		button.nameMesh = Program.Text("Name", row, new Vector3(0.8f, 0, 0), "", 0.3f);
		button.star = Program.Quad("Star", row, new Vector3(-1.9f, 0, 0), new Vector2(0.25f, 0.25f)).gameObject;
		// The star's material starts dark grey; the selected and unselected colours are white and
		// light grey.
		button.star.renderer.sharedMaterial.color = new Color(0.3f, 0.3f, 0.3f, 1);
		button.selectedColor = Color.white;
		button.unselectedColor = new Color(0.6f, 0.6f, 0.6f, 1);
		return row;
	}

	// ---- scores: progress and online pages above the high-score list, all in one Scroller ----

	const float SCORES_SCALE = 0.1f;
	// The content height above the list (Scroller.height before the list is built).
	const float SCORES_PAGES = 43f;

	static GameObject ScoresPanel(GameObject inner, Camera ui)
	{
		// Placed 4.7 further along z than the other inner panels.
		GameObject panel = Program.Make("ScoresPanel", inner, RIGHT + new Vector3(0, 0, 4.7f));
		GameObject content = Program.Make("ScoresContent", panel, Vector3.zero);
		GameObject scrollerObject = Program.Make("ScoresScroller", content, Vector3.zero, typeof(ScoresScroller));
		Scroller scroller = scrollerObject.GetComponent<Scroller>();
		scroller.referenceCamera = ui;
		// Starts at SCORES_PAGES; ScoresScroller reads height every frame as the list changes it.
		scroller.height = SCORES_PAGES;
		scroller.overscrollHeight = 5f;
		GeneralPage(scrollerObject);
		OnlinePage(scrollerObject, scroller);

		// The high-score list is a child of the scroller object, like the two pages.
		ScoreboardHighScores scores = (ScoreboardHighScores)Program.Make("ScoreboardHighScores", scrollerObject, Vector3.zero, typeof(ScoreboardHighScores)).GetComponent(typeof(ScoreboardHighScores));
		scores.scrollerGameObject = scrollerObject;
		scores.entryItemVerticalSpacingNumber = 3f;
		scores.headerItemVerticalSpacingNumber = 4f;
		scores.campaignHeaderPrefab = ScoreHeader("CampaignHeader", false);
		scores.arcadeHeaderPrefab = ScoreHeader("ArcadeHeader", true);
		scores.campaignEntryPrefab = ScoreEntry("CampaignEntry", false);
		scores.arcadeEntryPrefab = ScoreEntry("ArcadeEntry", true);
		// Scaled last: a child parented later would keep its world scale.
		content.transform.localScale = Vector3.one * SCORES_SCALE;
		return panel;
	}

	// Scroller moves the list height * maxPercentPerScroll / Screen.height content units per world unit
	// dragged, and the list changes its height as it is built: set each frame, a drag moves the rows by
	// its own length on screen.
	class ScoresScroller : Scroller
	{
		public override void Update()
		{
			// With Screen.height 768 and height 43 this gives 768 / 4.3 ≈ 178.6, so one world unit
			// dragged moves 43 * 178.6 / 768 = 10 content units, which is one world unit at scale
			// 0.1 whatever the height. It is set before base.Update, so this frame's scroll uses
			// the current height.
			maxPercentPerScroll = Screen.height / (SCORES_SCALE * height);
			base.Update();
		}
	}

	// Texts in content units (x10 world).
	static void GeneralPage(GameObject scroller)
	{
		GameObject page = Program.Make("ScoreboardGeneral", scroller, Vector3.zero, typeof(ScoreboardGeneral));
		ScoreboardGeneral general = page.GetComponent<ScoreboardGeneral>();
		Label("ProgressTitle", page, new Vector3(0, 0, -2), "scoreboard_general", 3.5f);
		Label("CampaignProgressLabel", page, new Vector3(-22, 0, -6), "scoreboard_campaign_progress", 2.2f);
		general.campaignProgressText = Program.Text("CampaignPercent", page, new Vector3(-22, 0, -9.5f), "00%", 3f);
		general.campaignProgress = (Wedge)Program.Make("CampaignWedge", page, new Vector3(-22, 0, -9.5f), typeof(Wedge)).GetComponent(typeof(Wedge));
		Label("PuzzleProgressLabel", page, new Vector3(22, 0, -6), "scoreboard_puzzle_progress", 2.2f);
		general.puzzleProgressText = Program.Text("PuzzlePercent", page, new Vector3(22, 0, -9.5f), "00%", 3f);
		general.puzzleProgress = (Wedge)Program.Make("PuzzleWedge", page, new Vector3(22, 0, -9.5f), typeof(Wedge)).GetComponent(typeof(Wedge));
		Label("ArcadeProgressLabel", page, new Vector3(0, 0, -13.5f), "scoreboard_arcade_progress", 2.2f);
		string[] keys = { "arcade_speed", "arcade_agility", "arcade_confidence" };
		Quad[] bars = new Quad[3];
		TextMesh[] levels = new TextMesh[3];
		for (int i = 0; i < 3; i++)
		{
			// The columns sit at x -28, 0 and 28.
			float x = (i - 1) * 28f;
			// A bar grows upward from its origin: ScoreboardGeneral sets its size and offset.
			bars[i] = Program.Quad(keys[i] + "_bar", page, new Vector3(x, 0, -23f), new Vector2(4f, 0f));
			levels[i] = Program.Text(keys[i] + "_level", page, new Vector3(x, 0, -25f), "", 2.2f);
			Label(keys[i] + "_name", page, new Vector3(x, 0, -28f), keys[i], 2.2f);
		}
		// The order of keys (speed, agility, confidence) decides which bar and level text each
		// field receives.
		general.arcadeSpeedProgress = bars[0];
		general.arcadeSpeedLevel = levels[0];
		general.arcadeAgilityProgress = bars[1];
		general.arcadeAgilityLevel = levels[1];
		general.arcadeConfidenceProgress = bars[2];
		general.arcadeConfidenceLevel = levels[2];
	}

	// ScoreboardOnline places the arrow at local x 1.26 (alternate) or 5.51 (default), so the
	// page is scaled back to world units.
	static void OnlinePage(GameObject scroller, Scroller scrollerComponent)
	{
		GameObject page = Program.Make("ScoreboardOnline", scroller, new Vector3(-34f, 0, -31f), typeof(ScoreboardOnline));
		// Scale 10 cancels the content's 0.1, so this page is in world units again.
		page.transform.localScale = Vector3.one / SCORES_SCALE;
		ScoreboardOnline online = page.GetComponent<ScoreboardOnline>();
		Label("OnlineTitle", page, new Vector3(3.4f, 0, 0), "network_choose", 0.3f);
		// The button x values equal the arrow positions ScoreboardOnline uses.
		online.openFeintButton = NetworkButton("ALTERNATE NETWORK", "network_alternate", page, 1.264164f, GameNetwork.OPENFEINT, online, scrollerComponent);
		online.gameCenterButton = NetworkButton("DEFAULT NETWORK", "network_default", page, 5.513362f, GameNetwork.GAMECENTER, online, scrollerComponent);
		// The arrow starts at the default button's x, 0.8 down in z.
		online.arrow = Program.Text("NetworkArrow", page, new Vector3(5.513362f, 0, -0.8f), "^", 0.3f).transform;
	}

	static ScoreboardOnlineButton NetworkButton(string label, string key, GameObject page, float x, GameNetwork network, ScoreboardOnline online, Scroller scroller)
	{
		GameObject go = Program.Button(label, page, new Vector3(x, 0, -0.45f), typeof(LocalizedText), typeof(ScoreboardOnlineButton));
		go.GetComponent<TextMesh>().characterSize = 0.28f;
		go.GetComponent<LocalizedText>().key = key;
		ScoreboardOnlineButton button = go.GetComponent<ScoreboardOnlineButton>();
		button.gameNetwork = network;
		button.menu = online;
		button.scroller = scroller;
		// Blank 256 by 64 textures for the enabled and disabled states.
		button.enabledTexture = new Texture2D(256, 64);
		button.disabledTexture = new Texture2D(256, 64);
		return button;
	}

	// Rows are copied at world scale 1, so their texts are in world units.
	static GameObject ScoreHeader(string name, bool isArcade)
	{
		GameObject header = Program.Prefab(name, Program.UI_LAYER, typeof(ScoreboardHeader));
		header.GetComponent<ScoreboardHeader>().title = Program.Text("Title", header, new Vector3(-1.5f, 0, 0), "", 0.3f);
		// The caption x values 0.3, 1.8 and 3.3 match the entry columns for level, score and time.
		Label("LevelCaption", header, new Vector3(0.3f, 0, 0), "scoreboard_level", 0.22f);
		Label("ScoreCaption", header, new Vector3(1.8f, 0, 0), "scoreboard_score", 0.22f);
		if (isArcade) Label("TimeCaption", header, new Vector3(3.3f, 0, 0), "scoreboard_time", 0.22f);
		return header;
	}

	static GameObject ScoreEntry(string name, bool isArcade)
	{
		GameObject entry = Program.Prefab(name, Program.UI_LAYER, typeof(ScoreboardHighScoreEntry));
		ScoreboardHighScoreEntry fields = entry.GetComponent<ScoreboardHighScoreEntry>();
		fields.isArcade = isArcade;
		fields.placement = Program.Text("Placement", entry, new Vector3(-2.5f, 0, 0), "", 0.25f);
		fields.level = Program.Text("Level", entry, new Vector3(0.3f, 0, 0), "", 0.25f);
		fields.score = Program.Text("Score", entry, new Vector3(1.8f, 0, 0), "", 0.25f);
		// Only arcade entries get the time column.
		if (isArcade) fields.time = Program.Text("Time", entry, new Vector3(3.3f, 0, 0), "", 0.25f);
		return entry;
	}

	// ---- credits and links ----

	static GameObject CreditsPanel(GameObject inner, MenuController controller)
	{
		GameObject panel = Program.Make("CreditsPanel", inner, RIGHT);
		Label("CreditsText", panel, new Vector3(0, 0, 3f), "credits_text", 0.3f);
		Program.Button("STUDIO WEBSITE", panel, new Vector3(0, 0, 1.4f), typeof(GalvaLinLink));
		Program.Button("PUBLISHER WEBSITE", panel, new Vector3(0, 0, 0.4f), typeof(TalbeVelLink));
		Program.Button("ACHIEVEMENTS", panel, new Vector3(0, 0, -0.6f), typeof(AchievementButton));
		TextMesh copyright = Label("Copyright", panel, new Vector3(0, 0, -4f), "copyright", 0.25f);
		copyright.gameObject.AddComponent(typeof(CurrentYearTextFilter));
		controller.copyright = copyright.gameObject;
		return panel;
	}

	// ---- pause and game-over menus ----

	static GameObject PauseMenu(string name, GameObject menus)
	{
		GameObject menu = Program.Make(name, menus, Vector3.zero, typeof(MenuButtons));
		// The title sits 0.9 above the first button, at z 3.4 against 2.5.
		Label(name + "Title", menu, LEFT + new Vector3(0, 0, 3.4f), "menu_paused", 0.4f);
		Button<ResumeGameButton>("RESUME", "menu_resume", menu, 0, null);
		Button<MainMenuButton>("MAIN MENU", "menu_main_menu", menu, 1, null);
		return menu;
	}

	// The puzzle list opens with the menu, so a paused player can pick another puzzle.
	static GameObject PuzzlePauseMenu(GameObject menus, GameObject inner)
	{
		GameObject menu = Program.Make("PuzzleMenu", menus, Vector3.zero, typeof(MenuButtons));
		Label("PuzzleMenuTitle", menu, LEFT + new Vector3(0, 0, 3.4f), "menu_paused", 0.4f);
		Button<ResumeGameButton>("RESUME", "menu_resume", menu, 0, null);
		Button<RestartPuzzleButton>("RESTART", "menu_restart", menu, 1, null);
		Button<MainMenuButton>("MAIN MENU", "menu_main_menu", menu, 2, null);
		// A second PuzzlePanel serves as this menu's default inner menu.
		menu.GetComponent<MenuButtons>().defaultInnerMenu = PuzzlePanel("PuzzleSelect", inner);
		return menu;
	}

	static GameObject GameOverMenu(GameObject menus, GameObject inner)
	{
		GameObject menu = Program.Make("GameOverMenu", menus, Vector3.zero, typeof(MenuButtons));
		Label("GameOverTitle", menu, LEFT + new Vector3(0, 0, 3.4f), "menu_game_over", 0.4f);
		Button<RestartGameButton>("RESTART", "menu_restart", menu, 0, null);
		Button<MainMenuButton>("MAIN MENU", "menu_main_menu", menu, 1, null);
		// The game-over screen serves as this menu's default inner menu.
		menu.GetComponent<MenuButtons>().defaultInnerMenu = GameOverPanel(inner);
		return menu;
	}

	static GameObject GameOverPanel(GameObject inner)
	{
		GameObject panel = Program.Make("GameOverScreen", inner, RIGHT, typeof(GameOverScreen), typeof(Animation));
		GameOverScreen screen = panel.GetComponent<GameOverScreen>();
		// flip is both the default clip and the clip added as GameOverFlip.
		screen.flip = Program.Clip("GameOverFlip", 0.5f);
		Animation animation = panel.GetComponent<Animation>();
		animation.clip = screen.flip;
		animation.AddClip(Program.Clip("GameOver", 1f), "GameOver");
		animation.AddClip(screen.flip, "GameOverFlip");
		TextMesh encouragement = Program.Text("Encouragement", panel, new Vector3(0, 0, 3.8f), "", 0.45f);
		screen.encouragement = encouragement.gameObject;
		screen.encouragementText = new string[] { "GOOD GAME!", "NICE TRY!", "KEEP BLOOMING!" };

		GameObject info = Program.Make("ScoreInfo", panel, Vector3.zero, typeof(GameOverStats), typeof(Animation));
		screen.scoreInfo = info;
		Animation infoAnimation = info.GetComponent<Animation>();
		// ScoreInfoIn is likewise both the default clip and a named clip.
		infoAnimation.clip = Program.Clip("ScoreInfoIn", 1f);
		infoAnimation.AddClip(infoAnimation.clip, "ScoreInfoIn");
		infoAnimation.AddClip(Program.Clip("TextSwap", 0.5f), "TextSwap");
		GameOverStats stats = info.GetComponent<GameOverStats>();
		stats.screen = screen;
		stats.statNames = new TextMesh[3];
		stats.statValues = new TextMesh[3];
		for (int i = 0; i < 3; i++)
		{
			// Three stat rows 0.7 apart from z 2.6, with names at x -1.6 and values at x 2.6.
			stats.statNames[i] = Program.Text("StatName" + i, info, new Vector3(-1.6f, 0, 2.6f - i * 0.7f), "", 0.3f);
			stats.statValues[i] = Program.Text("StatValue" + i, info, new Vector3(2.6f, 0, 2.6f - i * 0.7f), "", 0.3f);
		}
		stats.smallCongrats = Program.Text("SmallCongrats", info, new Vector3(0, 0, 0.2f), "", 0.3f);
		stats.bigCongrats = Program.Text("BigCongrats", info, new Vector3(0, 0, -0.5f), "", 0.45f);
		stats.twitterLink = (TwitterLink)Program.Button("TWEET", panel, new Vector3(-1.5f, 0, -2.5f), typeof(TwitterLink)).GetComponent(typeof(TwitterLink));
		Program.Button("SHARE", panel, new Vector3(1.5f, 0, -2.5f), typeof(FbLink));
		// The shared materials of the encouragement text and the big congratulation text.
		screen.materials = new Material[] { encouragement.renderer.sharedMaterial, stats.bigCongrats.renderer.sharedMaterial };

		// The first entry covers every level, so Advance always finds one.
		screen.campaignCongrats = new GameOverCongrats[] {
			Congrats(0, 29, "WELL PLAYED", "GAME OVER"),
			Congrats(0, 4, "A FINE START", "KEEP PUSHING"),
			Congrats(5, 14, "HALFWAY THERE", "GREAT BLOOMING"),
			Congrats(15, 29, "SO CLOSE TO THE END", "MASTER GARDENER")
		};
		// Arcade uses 9999 as the upper bound, and 0-4 with 5-9999 cover the same range without
		// gaps.
		screen.arcadeCongrats = new GameOverCongrats[] {
			Congrats(0, 9999, "TIME IS UP", "WELL PLAYED"),
			Congrats(0, 4, "QUICK HANDS", "KEEP PRACTISING"),
			Congrats(5, 9999, "LIGHTNING FAST", "ARCADE MASTER")
		};
		return panel;
	}

	/// <summary>
	/// Copies the level range and both texts into a new GameOverCongrats.
	/// </summary>
	static GameOverCongrats Congrats(int minLevel, int maxLevel, string small, string big)
	{
		GameOverCongrats congrats = new GameOverCongrats();
		congrats.minLevel = minLevel;
		congrats.maxLevel = maxLevel;
		congrats.smallText = small;
		congrats.bigText = big;
		return congrats;
	}

	// ---- the tablet's loading screen and the debug score panel ----

	static GameObject LoadingPrefab()
	{
		// Its collider takes the tap that dismisses it, so nothing beneath is pressed.
		GameObject graphic = Program.Prefab("LoadingGraphic", Program.UI_LAYER, typeof(MeshRenderer), typeof(Quad), typeof(BoxCollider), typeof(LoadingGraphic));
		// Raised 2 in y over Program.UI, and the quad is sized 13.4 by 10.
		graphic.transform.position = Program.UI + new Vector3(0, 2, 0);
		graphic.GetComponent<Quad>().size = new Vector2(13.4f, 10f);
		TextMesh tap = Label("TapToContinue", graphic, new Vector3(0, 0.1f, -4f), "tap_to_continue", 0.4f);
		// The prompt gets TapToContinueLoading and an Animation whose default clip is
		// TapToContinueIn, of length 0.5.
		tap.gameObject.AddComponent(typeof(TapToContinueLoading));
		tap.gameObject.AddComponent(typeof(Animation));
		tap.animation.clip = Program.Clip("TapToContinueIn", 0.5f);
		graphic.GetComponent<LoadingGraphic>().tapToContinue = (TapToContinueLoading)tap.GetComponent(typeof(TapToContinueLoading));
		return graphic;
	}

	// Its OnGUI buttons are pressed with the console's `click LABEL`.
	static void DebugPanel()
	{
		// This is a root object of its own, outside the menu containers, so the deactivation at
		// the end of Build leaves it on.
		Program.Make("DebugPanel", null, Vector3.zero, typeof(ScoreboardTest));
	}
}
