/*
 * Builds a game mode's object tree in code. Build makes the root holding the chosen Game type and
 * Scores and fills in the game's fields. It then builds the HUD before the board, because the
 * board's clear paths take the HUD's push counter and, in arcade, its timer as targets. Only an
 * exact Game type also gets the level-end screen. Panel, QuadPrefab and Animated remove repeated
 * setup, and objects from Program.Prefab are kept as templates on the components that hold them.
 */
using System;
using UnityEngine;

/// <summary>
/// The mode scenes "Campaign", "Arcade" and "Puzzle", loaded additively into the menu scene:
/// everything sits under the root "Game" (PushQueue finds "/Game", Game.DestroyGame removes it).
/// The board lies at the origin on the board layer; the HUD around Program.UI on the UI layer;
/// the campaign's level-end panel on a layer of its own, seen by the level-end camera.
/// </summary>
public static class GameScene
{
	/// <summary>
	/// These are separate layers for the level-end panel and the "+N" indicator, and each layer is
	/// given to a TopCamera of its own.
	/// </summary>
	const int LEVEL_END_LAYER = 11;
	const int PLUS_LAYER = 12;
	const float PLUS_X = -16.731f;
	/// <summary>
	/// The panel sits 30 units along z from Program.UI, away from the HUD, and the level-end camera
	/// is placed 10 above this point.
	/// </summary>
	static readonly Vector3 LEVEL_END = Program.UI + new Vector3(0, 0, 30);

	/// <summary>
	/// gameType must be Game or derive from it, because the component added for it is cast to Game.
	/// </summary>
	public static void Build(Type gameType)
	{
		GameObject root = Program.Make("Game", null, Vector3.zero, gameType, typeof(Scores));
		Game game = (Game)root.GetComponent(gameType);
		((Scores)root.GetComponent(typeof(Scores))).bonusTypes.Add(ScoreType.CASCADED);
		// PuzzleGame gets ten levels per entry of DataProvider.instance.puzzles, so 4 entries give
		// 40; every other mode gets 30.
		game.numLevels = gameType == typeof(PuzzleGame) ? DataProvider.instance.puzzles.Length * 10 : 30;
		game.brightPerimeter = Color.white;
		game.dimPerimeter = new Color(0.3f, 0.3f, 0.3f, 1);
		// The test uses is, so any ArcadeGame subclass also gets initialDelayTime 2.
		if (game is ArcadeGame) ((ArcadeGame)game).initialDelayTime = 2;
		// The HUD must exist first, because the board's clear-path targets are looked up inside
		// it.
		Hud hud = HudRoot(root, gameType);
		game.hud = hud.gameObject;
		// This depends on the names PushQueueObject gives: a "PushQueue" child holding a "Pushes"
		// text. Renaming either makes Find return null, and then this line throws.
		Transform pushes = hud.transform.Find("PushQueue").Find("Pushes");
		// HudRoot adds an ArcadeHud when gameType is ArcadeGame, and this cast depends on it.
		// Other modes pass a null timer, so their board gets no TimeBackPath.
		ArcadeTimer timer = game is ArcadeGame ? ((ArcadeHud)hud).timer : null;
		game.board = BoardObject(root, pushes, timer ? timer.transform : null);
		// The comparison is on the exact type, so ArcadeGame and PuzzleGame get no level-end
		// screen.
		if (gameType == typeof(Game)) LevelEnd(root);
	}

	/// <summary>
	/// Makes a child object with a BorderedQuad of the given size, used for HUD background panels.
	/// </summary>
	static BorderedQuad Panel(string name, GameObject parent, Vector3 position, Vector2 size)
	{
		GameObject go = Program.Make(name, parent, position, typeof(MeshRenderer), typeof(BorderedQuad));
		BorderedQuad quad = (BorderedQuad)go.GetComponent(typeof(BorderedQuad));
		quad.size = size;
		return quad;
	}

	/// <summary>
	/// Makes a template on the given layer with MeshRenderer and Quad; the extra components are
	/// added before the Quad size is set.
	/// </summary>
	static GameObject QuadPrefab(string name, int layer, Vector2 size, params Type[] components)
	{
		GameObject go = Program.Prefab(name, layer, typeof(MeshRenderer), typeof(Quad));
		foreach (Type type in components) go.AddComponent(type);
		((Quad)go.GetComponent(typeof(Quad))).size = size;
		return go;
	}

	/// <summary>
	/// Reuses the object's Animation component if it has one. The default clip is named after the
	/// object, and every added clip has the same length.
	/// </summary>
	static Animation Animated(GameObject go, float length, params string[] clips)
	{
		Animation animation = (Animation)(go.animation ? go.animation : go.AddComponent(typeof(Animation)));
		animation.clip = Program.Clip(go.name, length);
		foreach (string clip in clips) animation.AddClip(Program.Clip(clip, length), clip);
		return animation;
	}

	// ---- board ----

	static GameObject BoardObject(GameObject root, Transform pushTarget, Transform timeTarget)
	{
		// The Board and the effect components share one object.
		GameObject go = Program.Make("Board", root, Vector3.zero, typeof(Board), typeof(BoardShine), typeof(BoardCursor),
			typeof(BloomEffect), typeof(ExplodeEffect), typeof(ElectrifyEffect), typeof(PushGemClearPath));
		Board board = (Board)go.GetComponent(typeof(Board));
		((GemClearPath)go.GetComponent(typeof(PushGemClearPath))).target = pushTarget;
		if (timeTarget) ((GemClearPath)go.AddComponent(typeof(TimeBackPath))).target = timeTarget;

		// One falling-star intro template is shared by the gem and the powerup templates.
		GameObject intro = QuadPrefab("FallingStar", Program.BOARD_LAYER, new Vector2(0.3f, 0.3f), typeof(GemIntro));
		GameObject pulse = QuadPrefab("PowerupPulse", Program.BOARD_LAYER, Gem.scale, typeof(GemIntro));
		((GemIntro)pulse.GetComponent(typeof(GemIntro))).offset = Vector3.zero;

		board.gemPrefab = QuadPrefab("gem", Program.BOARD_LAYER, Gem.scale, typeof(Gem));
		((Gem)board.gemPrefab.GetComponent(typeof(Gem))).introEffect = intro;
		// Powerups are gems with an extra Powerup component, so they keep the gem's scale and
		// intro.
		board.powerupPrefab = QuadPrefab("powerup", Program.BOARD_LAYER, Gem.scale, typeof(Gem), typeof(Powerup));
		((Gem)board.powerupPrefab.GetComponent(typeof(Gem))).introEffect = intro;
		Powerup powerup = (Powerup)board.powerupPrefab.GetComponent(typeof(Powerup));
		powerup.fadeTime = 0.5f;
		powerup.cycleTime = 1f;
		powerup.pulseEffect = pulse;

		// Cells are narrower than the row spacing, so neighbouring colliders never overlap.
		board.cellPrefab = QuadPrefab("hex", Program.BOARD_LAYER, new Vector2(1.6f, 1.4f), typeof(BoxCollider), typeof(BoardCell));
		// Two decoration templates in a fixed order, PerimeterHex first.
		board.decoPrefabs = new GameObject[] {
			QuadPrefab("PerimeterHex", Program.BOARD_LAYER, new Vector2(1.2f, 1.2f)),
			QuadPrefab("DashedHex", Program.BOARD_LAYER, new Vector2(1.2f, 1.2f))
		};
		board.flashPrefab = Program.Prefab("StartFlash", Program.BOARD_LAYER, typeof(GAStartFlash));
		return go;
	}

	// ---- HUD ----

	static Hud HudRoot(GameObject root, Type gameType)
	{
		// This exact-type test decides both the Hud subclass and whether a timer is built.
		bool arcade = gameType == typeof(ArcadeGame);
		// The HUD is rooted at Program.UI on the UI layer, with its parts laid out in x and z.
		GameObject go = Program.Make("Hud", root, Program.UI);
		go.layer = Program.UI_LAYER;
		Hud hud = (Hud)go.AddComponent(arcade ? typeof(ArcadeHud) : typeof(Hud));
		hud.hudScore = HudScoreObject(go);
		hud.levelProgress = LevelProgressObject(go);
		hud.playByPlay = (PlayByPlay)Program.Text("PlayByPlay", go, new Vector3(0, 0, -3.4f), "", 0.4f, typeof(PlayByPlay)).GetComponent(typeof(PlayByPlay));
		// Must keep the PushQueue and Pushes names that Build looks up.
		PushQueueObject(go);
		Program.Button("PAUSE", go, new Vector3(0, 0, 4.6f), typeof(HudPause));
		PopupObject(go);
		// The edge burn covers 14 by 10.5 and starts as fully transparent black.
		hud.edgeBurn = (EdgeBurn)Program.Quad("EdgeBurn", go, new Vector3(0, -1, 0), new Vector2(14, 10.5f), typeof(EdgeBurn)).GetComponent(typeof(EdgeBurn));
		hud.edgeBurn.GetComponent<Quad>().color = new Color(0, 0, 0, 0);
		// The callout template is turned 90 degrees about x so its text lies in the XZ plane,
		// centred, with a default clip of length 1.2.
		hud.calloutPrefab = Program.Prefab("Callout", Program.UI_LAYER, typeof(TextMesh), typeof(Callout));
		hud.calloutPrefab.transform.localPosition = new Vector3(0, 1, 2.5f);
		hud.calloutPrefab.transform.localRotation = Quaternion.Euler(90, 0, 0);
		((TextMesh)hud.calloutPrefab.GetComponent(typeof(TextMesh))).characterSize = 0.8f;
		((TextMesh)hud.calloutPrefab.GetComponent(typeof(TextMesh))).anchor = TextAnchor.MiddleCenter;
		Animated(hud.calloutPrefab, 1.2f);
		if (arcade) ((ArcadeHud)hud).timer = TimerObject(go);
		// Puzzle-only parts are added last, after the parts every mode shares.
		if (gameType == typeof(PuzzleGame)) PuzzleParts(go, hud);
		return hud;
	}

	static HudScore HudScoreObject(GameObject hud)
	{
		// The score and level texts sit over a 3 by 0.8 panel, with the running total below them.
		GameObject go = Program.Make("HudScore", hud, new Vector3(5.2f, 0, 4.5f), typeof(HudScore));
		Program.Text("Score", go, Vector3.zero, "0", 0.5f);
		Program.Text("CurrentLevel", go, new Vector3(-2, 0, 0), "LVL01", 0.5f);
		Panel("BackgroundPanel", go, new Vector3(0, -0.5f, 0), new Vector2(3, 0.8f));
		Program.Text("ScoreTotal", go, new Vector3(0, 0, -0.6f), "", 0.35f);
		HudScore score = (HudScore)go.GetComponent(typeof(HudScore));
		score.distance = 0.3f;
		score.borderOffset = 0.8f;
		return score;
	}

	static LevelProgress LevelProgressObject(GameObject hud)
	{
		GameObject go = Program.Make("LevelProgress", hud, new Vector3(-5, 0, 4.3f), typeof(LevelProgress));
		LevelProgress progress = (LevelProgress)go.GetComponent(typeof(LevelProgress));
		GameObject clears = Program.Make("Clears", go, new Vector3(-0.6f, 0, 0.3f));
		// The current clears sit in a "Clears" object of their own, to the left of the needed
		// count.
		progress.clearsCurrent = (LevelTextUpdate)Program.Text("ClearsCurrent", clears, Vector3.zero, "0", 0.5f, typeof(LevelTextUpdate)).GetComponent(typeof(LevelTextUpdate));
		progress.clearsNeeded = (LevelTextUpdate)Program.Text("ClearsNeeded", go, new Vector3(0.6f, 0, 0.3f), "", 0.5f, typeof(LevelTextUpdate)).GetComponent(typeof(LevelTextUpdate));
		// The needed count is shown through this format, so 12 reads "OF 12".
		progress.clearsNeeded.numberFormat = "OF {0}";
		GameObject bar = Program.Make("ProgressBar", go, new Vector3(0, 0, -0.3f), typeof(ProgressBar));
		Program.Quad("Bar", bar, Vector3.zero, new Vector2(3, 0.25f)).color = Color.white;
		progress.progressBar = (ProgressBar)bar.GetComponent(typeof(ProgressBar));
		progress.powerupIndicator = (LevelTextUpdate)Program.Text("PowerupIndicator", go, new Vector3(0, 0, -0.8f), "", 0.3f, typeof(LevelTextUpdate)).GetComponent(typeof(LevelTextUpdate));
		progress.plusIndicator = Program.Text("PlusIndicator", go, new Vector3(1.6f, 0, 0.3f), "", 0.4f);
		// LevelProgress.Awake pins the "+N" at world x PLUS_X (the HUD's place in the original
		// scene); a camera of its own, shifted as far from the UI camera, shows it here by the clears.
		progress.plusIndicator.gameObject.layer = PLUS_LAYER;
		// Measured from the indicator's world x after it has been parented and placed; at world x
		// -3.4 the shift is -16.731 + 3.4 = -13.331.
		float shift = PLUS_X - progress.plusIndicator.transform.position.x;
		Program.TopCamera("PlusCamera", hud, new Vector3(shift, 10, 0), PLUS_LAYER, 1);
		return progress;
	}

	static void PushQueueObject(GameObject hud)
	{
		GameObject go = Program.Make("PushQueue", hud, new Vector3(-3.6f, 0, -4.4f), typeof(PushQueue), typeof(LowPushPulse));
		PushQueue queue = (PushQueue)go.GetComponent(typeof(PushQueue));
		// The "Pushes" name is what the Find in Build looks for.
		queue.pushesText = Program.Text("Pushes", go, new Vector3(-2, 0, 0), "", 0.4f).gameObject;
		// The first and last anchors are the entry and exit points of the visible queue.
		queue.queueAnchors = new GameObject[7];
		// The anchors sit 0.6 apart, from x -0.6 to 3.0; the seventh is at -0.6 + 0.6 * 6.
		for (int i = 0; i < 7; i++) queue.queueAnchors[i] = Program.Make("Anchor" + i, go, new Vector3(-0.6f + 0.6f * i, 0, 0), typeof(GenericAnchor));
	}

	static void PopupObject(GameObject hud)
	{
		// Icon quads sit in PopupCenter, left-anchored texts start at x 1, and a panel and a wider
		// shadow lie behind them.
		GameObject go = Program.Make("Popup", hud, new Vector3(-4, 2, 1.5f), typeof(HudPopup));
		HudPopup popup = (HudPopup)go.GetComponent(typeof(HudPopup));
		popup.center = Program.Make("PopupCenter", go, Vector3.zero);
		popup.alert = Program.Quad("PopupAlert", popup.center, new Vector3(0, 0.1f, 0), new Vector2(1, 1));
		popup.hex = Program.Quad("PopupHex", popup.center, Vector3.zero, new Vector2(1.4f, 1.4f));
		popup.background = Panel("PopupBackground", go, new Vector3(0, -0.1f, 0), new Vector2(8, 1.8f));
		popup.shadow = Program.Quad("PopupShadow", go, new Vector3(0, -0.2f, 0), new Vector2(14, 2.2f));
		popup.title = Program.Text("PopupTitle", go, new Vector3(1, 0, 0.4f), "", 0.35f);
		popup.title.anchor = TextAnchor.MiddleLeft;
		GameObject text = Program.Make("PopupText", go, new Vector3(1, 0, -0.3f));
		popup.content = Program.Text("PopupContent", text, Vector3.zero, "", 0.4f);
		popup.content.anchor = TextAnchor.MiddleLeft;
		popup.popInTime = 0.4f;
		popup.displayTime = 2f;
		popup.popOutTime = 0.3f;
	}

	// ---- arcade ----

	static ArcadeTimer TimerObject(GameObject hud)
	{
		// ArcadeTimer and its Wedge share this object, so the wedge is fetched from it.
		GameObject go = Program.Make("Timer", hud, new Vector3(0, 0, 3.7f), typeof(ArcadeTimer), typeof(Wedge));
		ArcadeTimer timer = (ArcadeTimer)go.GetComponent(typeof(ArcadeTimer));
		timer.wedge = (Wedge)go.GetComponent(typeof(Wedge));
		timer.textMesh = Program.Text("Clock", go, Vector3.zero, "", 0.5f);
		timer.timerUpdate = (ArcadeTimerUpdate)Program.Text("TimeBonus", go, new Vector3(1.8f, 0, 0), "", 0.4f, typeof(ArcadeTimerUpdate)).GetComponent(typeof(ArcadeTimerUpdate));
		timer.timerUpdate.levelCompleteText = Program.Text("LevelCompleteText", go, new Vector3(0, 0, -0.7f), "LEVEL COMPLETE", 0.4f);
		timer.flasher = (ArcadeTimerFlash)Program.Quad("TimerFlash", go, new Vector3(0, -0.1f, 0), new Vector2(2, 0.8f), typeof(ArcadeTimerFlash)).GetComponent(typeof(ArcadeTimerFlash));
		// Both flash colours are red and differ only in alpha; the quad starts on the transparent
		// one.
		timer.flasher.transparent = new Color(1, 0, 0, 0);
		timer.flasher.semiTransparent = new Color(1, 0, 0, 0.5f);
		timer.flasher.GetComponent<Quad>().color = timer.flasher.transparent;
		return timer;
	}

	// ---- puzzle ----

	static void PuzzleParts(GameObject hud, Hud hudComponent)
	{
		hudComponent.objectives = ObjectivesObject(hud);
		hudComponent.pushIndicator = PushIndicatorObject(hud);
		hudComponent.puzzleComplete = PuzzleCompleteObject(hud);
		hudComponent.resetPuzzle = (HudResetPuzzle)Program.Button("RESET", hud, new Vector3(-5.5f, 0, -3.4f), typeof(HudResetPuzzle)).GetComponent(typeof(HudResetPuzzle));
	}

	static PuzzleObjectives ObjectivesObject(GameObject hud)
	{
		GameObject go = Program.Make("Objectives", hud, new Vector3(-6.5f, 0, 3), typeof(PuzzleObjectives));
		PuzzleObjectives objectives = (PuzzleObjectives)go.GetComponent(typeof(PuzzleObjectives));
		objectives.headerText = Program.Text("ObjectivesHeader", go, new Vector3(2, 0, -0.5f), "OBJECTIVES", 0.35f);
		objectives.bkgQuad = Panel("ObjectivesPanel", go, new Vector3(0, -0.1f, 0), new Vector2(4, 3));
		objectives.objectives = Program.Make("ObjectiveRows", go, new Vector3(0.3f, 0, -1.2f));

		// The Check mark in this checkbox template starts at alpha 0, and each objective row
		// template carries the checkbox for PuzzleObjective.
		GameObject box = QuadPrefab("Checkbox", Program.UI_LAYER, new Vector2(0.4f, 0.4f), typeof(PuzzleCheckbox));
		Quad check = Program.Quad("Check", box, new Vector3(0, 0.05f, 0), new Vector2(0.3f, 0.3f));
		check.color = new Color(1, 1, 1, 0);
		GameObject row = Program.Prefab("Objective", Program.UI_LAYER, typeof(PuzzleObjective));
		((PuzzleObjective)row.GetComponent(typeof(PuzzleObjective))).checkboxPrefab = box;
		// Row text is left-anchored, so objectives line up at the row origin.
		Program.Text("Text", row, Vector3.zero, "", 0.3f).anchor = TextAnchor.MiddleLeft;
		objectives.objectivePrefab = row;
		return objectives;
	}

	static PuzzlePushIndicator PushIndicatorObject(GameObject hud)
	{
		GameObject go = Program.Make("PushIndicator", hud, new Vector3(2.5f, 0, -4.2f), typeof(PuzzlePushIndicator));
		PuzzlePushIndicator indicator = (PuzzlePushIndicator)go.GetComponent(typeof(PuzzlePushIndicator));
		indicator.background = Panel("PushIndicatorPanel", go, new Vector3(0, -0.1f, 0), new Vector2(3, 0.9f)).gameObject;

		GameObject push = Program.Prefab("PuzzlePush", Program.UI_LAYER, typeof(PuzzlePush));
		PuzzlePush pushComponent = (PuzzlePush)push.GetComponent(typeof(PuzzlePush));
		pushComponent.gem = Program.Quad("PushGem", push, Vector3.zero, new Vector2(0.5f, 0.5f)).gameObject;
		// The grey overlay lies 0.05 above the gem and starts clear; grayColor is the tint handed
		// to PuzzlePush.
		pushComponent.gray = Program.Quad("PushGray", push, new Vector3(0, 0.05f, 0), new Vector2(0.5f, 0.5f)).gameObject;
		pushComponent.gray.GetComponent<Quad>().color = Color.clear;
		pushComponent.grayColor = new Color(0.3f, 0.3f, 0.3f, 0.8f);
		indicator.PuzzlePushPrefab = push;
		return indicator;
	}

	static HudPuzzleComplete PuzzleCompleteObject(GameObject hud)
	{
		GameObject go = Program.Make("PuzzleComplete", hud, new Vector3(0, 3, 0), typeof(HudPuzzleComplete));
		HudPuzzleComplete complete = (HudPuzzleComplete)go.GetComponent(typeof(HudPuzzleComplete));
		complete.transparent = new Color(0, 0, 0, 0);
		complete.shadowColor = new Color(0, 0, 0, 0.5f);
		// The shadow covers the same 14 by 10.5 as the edge burn and starts transparent.
		complete.shadow = Program.Quad("CompleteShadow", go, new Vector3(0, -0.5f, 0), new Vector2(14, 10.5f));
		complete.shadow.color = complete.transparent;
		// Off to the right of the board, so a tap on NEXT never lands on a hex.
		complete.widget = Program.Make("CompleteWidget", go, new Vector3(4.8f, 0, -1.5f));
		Program.Text("CompleteTitle", complete.widget, new Vector3(0, 0, 0.6f), "PUZZLE COMPLETE!", 0.4f);
		complete.nextPuzzleBtn = Program.Button("NEXT", complete.widget, new Vector3(0, 0, -0.4f), typeof(NextPuzzleButton));
		return complete;
	}

	// ---- campaign level end ----

	static void LevelEnd(GameObject root)
	{
		GameObject go = Program.Make("LevelEnd", root, Vector3.zero, typeof(LevelEndScreen));
		LevelEndScreen screen = (LevelEndScreen)go.GetComponent(typeof(LevelEndScreen));
		screen.panel = Program.Make("LevelEndPanel", go, LEVEL_END);
		// Only the panel object itself is set to LEVEL_END_LAYER here.
		screen.panel.layer = LEVEL_END_LAYER;
		screen.title = Program.Text("LevelEndTitle", screen.panel, new Vector3(0, 0, 4), "", 0.6f);
		screen.rows = new StatData[5];
		// Five stat rows 0.8 apart, from z 2.8 down to -0.4, followed by the total at -1.6.
		for (int i = 0; i < 5; i++) screen.rows[i] = StatRow("Stat" + i, screen.panel, 2.8f - 0.8f * i);
		screen.totalRow = StatRow("StatTotal", screen.panel, -1.6f);
		screen.checkpointLine = Program.Text("Checkpoint", screen.panel, new Vector3(0, 0, -2.6f), "CHECKPOINT REACHED", 0.4f).gameObject;
		GameObject tap = Program.Text("CONTINUE", screen.panel, new Vector3(0, 0, -3.8f), "CLICK TO CONTINUE", 0.4f, typeof(TapToContinue)).gameObject;
		// The prompt's default clip is named after its object, CONTINUE, and tapToContinueIn and
		// tapToContinueOut clips of length 0.3 are added.
		Animated(tap, 0.3f, "tapToContinueIn", "tapToContinueOut");
		screen.tapToContinue = (TapToContinue)tap.GetComponent(typeof(TapToContinue));

		// Off until the screen shows; any touch continues, so it needs no touch support.
		Camera camera = Program.TopCamera("LevelEndCamera", go, LEVEL_END + new Vector3(0, 10, 0), LEVEL_END_LAYER, 2, typeof(LevelEndCamera));
		camera.enabled = false;
		screen.levelEndCamera = (LevelEndCamera)camera.GetComponent(typeof(LevelEndCamera));
	}

	static StatData StatRow(string name, GameObject panel, float z)
	{
		GameObject go = Program.Make(name, panel, new Vector3(0, 0, z), typeof(StatData));
		StatData row = (StatData)go.GetComponent(typeof(StatData));
		// The heading is anchored left at x -5 and the value right at x 5, so both columns keep
		// straight outer edges whatever the text length.
		row.heading = Program.Text(name + "Heading", go, new Vector3(-5, 0, 0), "", 0.35f);
		row.heading.anchor = TextAnchor.MiddleLeft;
		row.score = Program.Text(name + "Value", go, new Vector3(5, 0, 0), "", 0.35f);
		row.score.anchor = TextAnchor.MiddleRight;
		// The clip names come from the row's own inName and outName.
		Animated(go, 0.3f, row.inName, row.outName);
		return row;
	}
}
