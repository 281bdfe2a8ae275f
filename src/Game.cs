/*
 * Runs the campaign mode of a hex-board puzzle game: it loads each level's data, fills the board,
 * and after every push drives a processing loop that scores clears, drops new gems and powerups,
 * and decides level completion or game over. Awake finds the board components, and Start waits for
 * allowGameToStart before running StartFromLevel, which runs StartLevel and then seeds the board.
 * From then on each push goes through DoPush and ProcessBoard, and each settled pass through
 * MoveComplete and ScoreClears, with LevelComplete and CheckGameOver ending the level. State is
 * shared through the static instance and levelToLoad fields, the Managers action queue, the HUD
 * object via SendMessage, and the push queue that backs the pushes property.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Game : MonoBehaviour, IPlatformSpecific
{
	/// <summary>
	/// Number of pushes in a row that clear nothing on the tutorial level before ScriptLevelOne
	/// shows a hint.
	/// </summary>
	private const int _TUTORIAL_PUSH_THRESHOLD = 4;

	/// <summary>
	/// Set in Awake to the most recently awoken Game; DestroyGame uses it to tear the game down.
	/// </summary>
	[NonSerialized]
	public static Game instance;

	/// <summary>
	/// Level index that Start passes to StartFromLevel; StartLevel writes each started level back
	/// here.
	/// </summary>
	[NonSerialized]
	public static int levelToLoad;

	[NonSerialized]
	public static GameMode lastGameMode;

	/// <summary>
	/// Applied to Time.timeScale in Awake; SetMode sets it to 1 first.
	/// </summary>
	[NonSerialized]
	public static float gameSpeed = 1f;

	public GameObject hud;

	public GameObject board;

	public int clears;

	public int numClears;

	public string gameWinMoviePath;

	public bool isGameOver;

	public bool isLevelComplete;

	public int numLevels = 30;

	public int totalBlooms;

	public LevelEndStats levelEndStats = new LevelEndStats();

	public Color brightPerimeter;

	public Color dimPerimeter;

	protected Board _board;

	protected Palettes _palettes;

	protected BoardShine _boardShine;

	protected PushQueue _pushQueue;

	protected GameMode _mode;

	/// <summary>
	/// Starts at -1 so the first SetColors call always selects a palette, because no level id is
	/// negative.
	/// </summary>
	protected int _currentPaletteId = -1;

	protected int _currentLevelId;

	protected Level _currentLevel;

	protected bool _scriptLevelOne = true;

	protected bool _shouldShowFlashingPerimeter;

	/// <summary>
	/// Scale applied to a move's returned gems in ScoreClears; a level's returnRatio replaces it
	/// only when that ratio is not negative.
	/// </summary>
	protected float _dropMultiplier = 1f;

	/// <summary>
	/// Upper bound on drops from one move; InitParameters sets it per level.
	/// </summary>
	protected int _dropCap = 10;

	protected float _dropOverflow;

	/// <summary>
	/// Drops earned by the move that finishes a level; they are held back and dropped at the start
	/// of the next level.
	/// </summary>
	protected int _nextDrops;

	protected int _powerupInterval;

	/// <summary>
	/// Clears left before the next powerup drops; DoDrops counts it down and refills it by
	/// _powerupInterval.
	/// </summary>
	protected int _clearsToPowerup;

	protected int _powerupMax;

	protected int _score;

	protected Scores _scores;

	/// <summary>
	/// Popup held until the board settles; MoveComplete shows it only when the level is not
	/// complete, and drops it otherwise.
	/// </summary>
	protected ActionPopup _nextWarning;

	protected string _interactionVerb = "Click";

	private int _tutorialPushCountdown = _TUTORIAL_PUSH_THRESHOLD;

	private List<int> _checkpoints = new List<int>();

	/// <summary>
	/// Set by LevelComplete when the next level's id is one of _checkpoints (9 or 19);
	/// GeneratePushes clears it.
	/// </summary>
	private bool _crossedCheckpoint;

	private Dictionary<int, string> _levelMessages = new Dictionary<int, string>();

	private List<GameObject> flashes = new List<GameObject>();

	private Platform _platform;

	private bool _startFromLevel;

	public bool allowGameToStart;

	/// <summary>
	/// Palettes.instance may not exist yet at this point, so palette setup is skipped here and
	/// retried in Start.
	/// </summary>
	public virtual void Awake()
	{
		instance = this;
		SetMode();
		Time.timeScale = gameSpeed;
		_board = (Board)board.GetComponent(typeof(Board));
		_boardShine = (BoardShine)_board.GetComponent(typeof(BoardShine));
		_scores = (Scores)gameObject.GetComponent(typeof(Scores));
		if (Palettes.instance)
		{
			_palettes = Palettes.instance;
			Reset();
			SetColors();
		}
		// Start stays suspended until some other component sets this to true.
		allowGameToStart = false;
	}

	public virtual IEnumerator Start()
	{
		// Polls once per frame, so nothing past this point runs before the game is allowed to
		// start.
		while (!allowGameToStart)
		{
			yield return null;
		}
		PlatformManager.instance.AddSpecific(this);
		Tracking.Track(Tracking.GAME_START + "_" + Enum.GetName(typeof(GameMode), lastGameMode));
		// Covers the case where Palettes.instance was missing during Awake.
		if (!_palettes)
		{
			_palettes = Palettes.instance;
			Reset();
		}
		// The push queue backs the pushes property, so nothing may read or write pushes before
		// this line.
		_pushQueue = PushQueue.GetInstance();
		Managers.instance.SendMessage("Instantiate");
		Managers.Actions.Listen("game", this);
		StartCoroutine(StartFromLevel(levelToLoad));
	}

	/// <summary>
	/// Campaign setup: normal speed and two checkpoint level ids.
	/// </summary>
	public virtual void SetMode()
	{
		_mode = GameMode.CAMPAIGN;
		lastGameMode = GameMode.CAMPAIGN;
		gameSpeed = 1f;
		_checkpoints.Clear();
		_checkpoints.Add(9);
		_checkpoints.Add(19);
	}

	/// <summary>
	/// Rebuilds the table of popups shown by StartLevel, keyed by zero-based level id.
	/// </summary>
	public virtual void Reset()
	{
		_score = 0;
		_palettes.SendMessage("SetPaletteType", PaletteType.CAMPAIGN);
		_levelMessages.Clear();
		_levelMessages[4] = "two color mode activated";
		_levelMessages[7] = "explode now available";
		_levelMessages[9] = "mind the gap";
		_levelMessages[13] = "electrify now available";
		_levelMessages[16] = "bonus fractals available";
		_levelMessages[19] = "pushbacks now available";
	}

	/// <summary>
	/// StartLevel must finish before the board is filled, so the seeding gems land on the newly
	/// loaded level; level 0 gets the scripted tutorial layout.
	/// </summary>
	public virtual IEnumerator StartFromLevel(int levelNumber)
	{
		_startFromLevel = true;
		totalBlooms = 0;
		_board.Reset();
		yield return StartCoroutine(StartLevel(levelNumber));
		_startFromLevel = false;
		if (levelNumber == 0)
		{
			PopulateTutorial();
		}
		else
		{
			PopulateInitialGems();
		}
		Managers.instance.SendMessage("StartAudio");
	}

	/// <summary>
	/// Loads the level data first, because every later step reads currentLevel.
	/// </summary>
	public virtual IEnumerator StartLevel(int levelNumber)
	{
		Game.levelToLoad = levelNumber;
		// LoadLevelData sets _currentLevel only after its loading flag clears.
		yield return StartCoroutine(LoadLevelData(levelNumber));
		isLevelComplete = false;
		_currentLevelId = levelNumber;
		Tracking.Track(Tracking.LEVEL_START + "_" + Enum.GetName(typeof(GameMode), lastGameMode), _currentLevelId);
		if (levelNumber == 0)
		{
			_tutorialPushCountdown = _TUTORIAL_PUSH_THRESHOLD;
		}
		// Completing level 0 is what reaches level 1, so the unlock popup shows the first time
		// that happens.
		if (levelNumber == 1 && !ScoreboardController.instance.GetModesUnlocked())
		{
			new ActionPopup(PopupAlertType.ACHIEVEMENT, "Arcade Mode & Puzzle Mode Unlocked", string.Empty, 1.5f).Queue();
			ScoreboardController.instance.SetModesUnlocked(true);
		}
		currentLevel.Reset();
		SetColors();
		_board.LoadLevel(currentLevel);
		// Must follow _board.LoadLevel, because the default drop cap reads _board.boardSize.
		InitParameters();
		Cameras.instance.SendMessage("SetBoardRadius", _board.radius);
		if (!(currentLevel.returnRatio < 0))
		{
			_dropMultiplier = currentLevel.returnRatio;
		}
		// Drops saved by ScoreClears when the previous level finished are dropped here, once the
		// new board exists.
		if (_nextDrops != 0)
		{
			DoDrops(_nextDrops);
			_nextDrops = 0;
		}
		// lastScore records the running score at level start; LevelComplete subtracts it to get
		// this level's score.
		levelEndStats.Reset();
		levelEndStats.lastScore = _scores.score;
		GeneratePushes();
		string message = null;
		if (_levelMessages.TryGetValue(levelNumber, out message))
		{
			new ActionPopup(PopupAlertType.INFO, message, string.Empty).Queue();
		}
		UpdateClears();
		UpdateSaturation();
		hud.SendMessage("UpdateLevel", _currentLevelId + 1, SendMessageOptions.DontRequireReceiver);
		hud.SendMessage("SetClearsNeeded", currentLevel.threshold);
		hud.SendMessage("FadePlays");
		new ActionSetPlayCalloutSuffix(string.Empty).Queue();
		Managers.instance.SendMessage("NewSong");
		_board.BroadcastMessage("EnableCursor");
		_pushQueue.UpdateColors();
		// The shine wave starts half a second after the level is set up.
		yield return new WaitForSeconds(0.5f);
		StartCoroutine(_boardShine.ShineWave());
	}

	public virtual void InitParameters()
	{
		_powerupInterval = currentLevel.powerupThreshold;
		_clearsToPowerup = _powerupInterval;
		// With no positive returnCap the cap is a third of the board size, truncated; for example
		// a board size of 30 gives 9.9, so 9.
		_dropCap = (int)((currentLevel.returnCap <= 0) ? (_board.boardSize * 0.33f) : currentLevel.returnCap);
		// A powerupMax of zero or less is treated as 1.
		_powerupMax = ((currentLevel.powerupMax > 0) ? currentLevel.powerupMax : 1);
	}

	public virtual IEnumerator LoadLevelData(int levelNumber)
	{
		DataProvider data = DataProvider.instance;
		data.LoadCampaignLevel(levelNumber);
		while (data.isLoading("CampaignLevel"))
		{
			yield return null;
		}
		_currentLevel = data.GetCampaignLevel(levelNumber);
	}

	/// <summary>
	/// Unused pushes from the previous level are paid out as score before the new count is set; for
	/// example 3 pushes left at a value of 500 each shows "500 x 3 pushes = 1,500" and adds 1,500.
	/// </summary>
	public virtual void GeneratePushes()
	{
		_crossedCheckpoint = false;
		if (pushes > 0)
		{
			int pushValue = GetScoreValueFor(ScoreType.CHECKPOINT_PUSH);
			string message = $"{pushValue:#,0} x {pushes} pushes = {pushes * pushValue:#,0}";
			new ActionPopup(PopupAlertType.ACHIEVEMENT, message, "Push Bonus").Queue();
			_scores.score += pushValue * pushes;
			hud.SendMessage("UpdateScore", _scores.score, SendMessageOptions.DontRequireReceiver);
		}
		pushes = currentLevel.pushReward;
		// Each level grants its pushReward plus 4 pushes.
		pushes += 4;
		if (pushes == 0)
		{
			pushes = 1;
		}
		else if (pushes == 10)
		{
			_nextWarning = null;
		}
	}

	public virtual void PopulateInitialGems()
	{
		int i = 0;
		GemLevelData[] initialGems = currentLevel.initialGems;
		int length = initialGems.Length;
		while (i < length)
		{
			new ActionDropNewGem(initialGems[i].type, initialGems[i].color_id, initialGems[i].isBonus, initialGems[i].isPushback).Queue();
			i++;
		}
		// After the level's own initial gems, one extra normal gem of color 3 is always queued.
		new ActionDropNewGem(GemType.NORMAL, 3, false, false).Queue();
		StartCoroutine(ProcessBoard());
	}

	public virtual int GetRandomColor()
	{
		return currentLevel.colors.randomEntry;
	}

	public virtual bool GetRandomBonus()
	{
		// True with probability queueBonusChance, since Random.value lies in [0, 1].
		return !(UnityEngine.Random.value > currentLevel.queueBonusChance);
	}

	public virtual void SetColors()
	{
		SetColors(_currentLevelId);
	}

	/// <summary>
	/// Does nothing when id is already the current palette; NextPalette uses this to switch early
	/// so that StartLevel's own call adds nothing.
	/// </summary>
	public virtual void SetColors(int id)
	{
		if (_currentPaletteId != id)
		{
			_currentPaletteId = id;
			_palettes.SendMessage("SelectPalette", _currentPaletteId);
			Cameras.instance.BroadcastMessage("FadeToColors", Palettes.instance.currentPalette);
			_board.UpdateColors();
		}
	}

	public virtual void UpdateClears()
	{
		hud.SendMessage("SetClearsCurrent", currentLevel.clears);
		if (currentLevel.hasPowerups)
		{
			hud.SendMessage("SetPowerups", _clearsToPowerup);
		}
		else
		{
			// Levels without powerups send 99 in place of the countdown.
			hud.SendMessage("SetPowerups", 99);
		}
		UpdateAudio();
	}

	public virtual void UpdateAudio()
	{
		if (_currentLevelId != 0)
		{
			// Sends intensity as a whole-number percentage of progress, for example 3 clears of 10
			// gives 30; threshold must be nonzero, and the tutorial level (id 0) sends nothing.
			Managers.instance.SendMessage("SetIntensity", 100 * currentLevel.clears / currentLevel.threshold);
		}
	}

	public virtual void ShowTouchWarning(Hex hex)
	{
		GameObject warning = ObjectPool.instance.GetObjectForType("TouchWarning", true);
		if (warning)
		{
			warning.transform.position = transform.position;
			HexPosition hexPosition = (HexPosition)warning.GetComponent(typeof(HexPosition));
			hexPosition.hex = hex;
			warning.transform.parent = transform;
			warning.SendMessage("Warn");
		}
	}

	/// <summary>
	/// Restarts the perimeter flash from scratch, so repeated warnings don't stack flash objects.
	/// </summary>
	public virtual void DoFractalTouchWarning(Hex hex)
	{
		StopFlashPerimeter();
		StartCoroutine(StartFlashPerimeter());
		ShowTouchWarning(hex);
	}

	/// <summary>
	/// The warning matches the push count when the push is made and is only queued later by
	/// MoveComplete once the board settles.
	/// </summary>
	public virtual IEnumerator DoPush(Hex hex)
	{
		QueueData nextGemParams = _pushQueue.nextGemParams;
		ActionPushFrom lastPushAction = (ActionPushFrom)new ActionPushFrom(hex, nextGemParams.color, nextGemParams.isBonus).Queue(WaitFor.COMPLETE);
		switch (pushes)
		{
		case 10:
			_nextWarning = new ActionPopup(PopupAlertType.WARNING, "10 Pushes Left", string.Empty);
			break;
		case 5:
			_nextWarning = new ActionPopup(PopupAlertType.WARNING, "5 Pushes Left", string.Empty);
			break;
		case 1:
			_nextWarning = new ActionPopup(PopupAlertType.CRITICAL, "Last Push", string.Empty);
			break;
		}
		_boardShine.StopShine();
		hud.SendMessage("FadePlays");
		UpdateSaturation();
		yield return StartCoroutine(ProcessBoard());
	}

	public virtual void UpdateSaturation()
	{
		hud.SendMessage("SetSaturation", pushes);
		UpdateBPM();
	}

	public virtual void UpdateBPM()
	{
		// Tempo scales with the remaining pushes up to 6; for example 3 pushes gives 0.5, and 6 or
		// more gives 1.
		float value = (pushes >= 6) ? 1f : pushes / 6f;
		Managers.instance.SendMessage("UpdateBPM", value, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Each pass waits for animations, then processes the board; it runs again while actions are
	/// still pending, and again when MoveComplete reports that the settled board scored. The move
	/// ends only after a pass with no clears.
	/// </summary>
	public virtual IEnumerator ProcessBoard()
	{
		StopFlashPerimeter();
		Managers.Actions.Beat();
		yield return StartCoroutine(WaitForAnimationComplete());
		board.SendMessage("Process");
		if (Managers.Actions.hasMore)
		{
			MoveBegin();
			StartCoroutine(ProcessBoard());
		}
		else if (!MoveComplete())
		{
			StartCoroutine(ProcessBoard());
		}
	}

	private IEnumerator WaitForAnimationComplete()
	{
		while (Managers.Animator.isRunning)
		{
			yield return null;
		}
	}

	public virtual void MoveBegin()
	{
	}

	public virtual void QueueLastPush()
	{
	}

	/// <summary>
	/// Returns false when this pass scored clears, which makes ProcessBoard run another pass;
	/// otherwise it closes the move and returns true.
	/// </summary>
	public virtual bool MoveComplete()
	{
		bool scored = ScoreClears();
		UpdateStats();
		bool result;
		if (scored)
		{
			result = false;
		}
		else
		{
			// Started as a coroutine so it can wait for animations without holding up the
			// end-of-move steps below.
			StartCoroutine(CheckGameOver());
			if (_nextWarning != null && !isLevelComplete)
			{
				_nextWarning.Queue(WaitFor.NONE);
				_nextWarning = null;
				Managers.Actions.Beat();
			}
			else
			{
				_nextWarning = null;
			}
			hud.SendMessage("ClearPlays");
			_boardShine.StartShine();
			new ActionClearPlayCallouts().Queue();
			_scores.resetFractalChain();
			board.SendMessage("ClearCascades");
			BroadcastMessage("PerimeterUpdated", _board.perimeter);
			result = true;
		}
		return result;
	}

	public virtual void DoDrops(int drops)
	{
		DoDrops(drops, 0);
	}

	/// <summary>
	/// clears is the number of clears this move; it feeds the powerup countdown before the ordinary
	/// drops are made.
	/// </summary>
	public virtual void DoDrops(int drops, int clears)
	{
		Level currentLevel = this.currentLevel;
		// Caps the clears counted so that at most _powerupMax powerups drop; for example with
		// interval 5, max 2, countdown 3 and 20 clears, min(20, 5+3) = 8 takes the countdown to
		// -5, which yields two powerups and ends at 5.
		int powerupClears = Mathf.Min(clears, _powerupInterval * (_powerupMax - 1) + _clearsToPowerup);
		if (!currentLevel.powerups.IsEmpty)
		{
			_clearsToPowerup -= powerupClears;
			// Each powerup uses up one of the drops, and the loop stops when drops run out even if
			// the countdown is still at or below zero.
			while (_clearsToPowerup <= 0 && drops-- != 0)
			{
				_clearsToPowerup += _powerupInterval;
				string randomEntry = currentLevel.powerups.randomEntry;
				GemType type = (randomEntry == "Explode") ? GemType.EXPLODE : GemType.ELECTRIFY;
				new ActionDropNewGem(type, -1, false, false).Queue();
			}
			// When drops ran out first, the countdown restarts at a full interval instead of
			// carrying the deficit forward.
			if (_clearsToPowerup <= 0)
			{
				_clearsToPowerup = _powerupInterval;
			}
		}
		// Ordinary drops stop early when the board has no empty hex.
		while (drops-- > 0 && _board.hasEmptyHexes)
		{
			int color = currentLevel.dropColors.randomEntry;
			bool isPushback = !(UnityEngine.Random.value > currentLevel.pushBackChance);
			// Pushback gems use their own bonus chance.
			bool isBonus = !(UnityEngine.Random.value > ((!isPushback) ? currentLevel.bonusChance : currentLevel.pushBackBonusChance));
			if (!isBonus)
			{
				// A drop color that is not among the level's queue colors is always made a bonus
				// gem.
				isBonus = !currentLevel.colors.Contains(color);
			}
			new ActionDropNewGem(GemType.NORMAL, color, isBonus, isPushback).Beat(BeatPosition.AFTER).Queue();
		}
	}

	/// <summary>
	/// Returns true when this pass scored, and consumes the board's per-move counters so that the
	/// next pass starts from zero.
	/// </summary>
	public virtual bool ScoreClears()
	{
		Level currentLevel = this.currentLevel;
		int moveClears = _board.thisMoveClears;
		int drops = _board.thisMoveReturns;
		int movePushes = _board.thisMovePushes;
		// Clears still needed to finish; finishing is decided before
		// currentLevel.ScoreClears counts this move, and overclear is the excess, e.g. 12 clears
		// against 10 needed gives overclear 2.
		int clearsNeeded = currentLevel.threshold - currentLevel.clears;
		bool finishing = moveClears >= clearsNeeded;
		int overclear = moveClears - clearsNeeded;
		_board.thisMoveClears = 0;
		_board.thisMoveReturns = 0;
		_board.thisMovePushes = 0;
		GivePushes(movePushes);
		numClears += moveClears;
		bool result;
		// The tutorial level handles its clears in ScriptLevelOne until the move that would finish
		// it, which is scored normally.
		if (_scriptLevelOne && _currentLevelId == 0 && !finishing)
		{
			ScriptLevelOne(moveClears);
			result = moveClears > 0;
		}
		else
		{
			if (moveClears == 0)
			{
				result = false;
			}
			else
			{
				// The scaled return count is floored to an int before the remainder is taken, so
				// drops % 1 is always 0 and _dropOverflow carries nothing; e.g. 3 returns * 1.5 =
				// 4.5 -> 4 drops, capped at _dropCap.
				drops = Mathf.Min((int)(drops * _dropMultiplier + _dropOverflow), _dropCap);
				_dropOverflow = drops % 1;
				drops = (int)Mathf.Floor(drops);
				// On the finishing move the drops are deferred to the next level's StartLevel, so
				// nothing drops onto a board that is about to be replaced.
				if (finishing)
				{
					_nextDrops = drops;
				}
				else
				{
					DoDrops(drops, moveClears);
				}
				if (finishing)
				{
					levelEndStats.overclear = overclear;
					new ActionSetPlayCalloutSuffix("FINISH").Queue();
				}
				hud.SendMessage("ShowCalloutForScore", _scores.moveScore, SendMessageOptions.DontRequireReceiver);
				_scores.ScoreMoveComplete(finishing, true);
				// Adds this move's clears to the level and reports whether the threshold is
				// reached, which is why finishing was worked out from the counts before this call.
				if (currentLevel.ScoreClears(moveClears))
				{
					LevelComplete();
				}
				_scores.fractalChain++;
				UpdateClears();
				Managers.Actions.Beat();
				result = true;
			}
		}
		return result;
	}

	public virtual void GivePushes(int pushes)
	{
		_pushQueue.Generate(pushes);
	}

	/// <summary>
	/// The end bonus adds the chain and cluster values, then either the remaining pushes or the
	/// last-push survival value, then either the overclear or the precision value; for example 2
	/// pushes left and overclear 0 gives 2 × POST_PUSHES + PRECISION_CLEAR on top of the first two.
	/// </summary>
	public virtual void LevelComplete()
	{
		isLevelComplete = true;
		Tracking.Track(Tracking.LEVEL_COMPLETE + "_" + Enum.GetName(typeof(GameMode), lastGameMode), currentLevelId.ToString());
		int bonus = 0;
		bonus += levelEndStats.cascades * GetScoreValueFor(ScoreType.POST_CHAIN);
		bonus += levelEndStats.largestCluster * GetScoreValueFor(ScoreType.POST_CLUSTER);
		bonus = ((pushes <= 0) ? (bonus + GetScoreValueFor(ScoreType.LAST_PUSH_SURVIVAL)) : (bonus + pushes * GetScoreValueFor(ScoreType.POST_PUSHES)));
		bonus = ((levelEndStats.overclear != 0) ? (bonus + levelEndStats.overclear * GetScoreValueFor(ScoreType.OVERCLEAR)) : (bonus + GetScoreValueFor(ScoreType.PRECISION_CLEAR)));
		_scores.score += bonus;
		int levelScore = _scores.score - levelEndStats.lastScore;
		// Level ids start at 0, so finishing id 4, shown as level 5, records 6, the one-based
		// number of the next level.
		ScoreboardController.instance.SetHighestLevel(mode, _currentLevelId + 2);
		// Every level but the last shows the level-end stats; finishing id numLevels - 1 goes to
		// GameWin instead.
		if (_currentLevelId < numLevels - 1)
		{
			Stat[] stats = new Stat[5];
			stats[0] = ((levelEndStats.overclear == 0) ? ((Stat)new MultiplierStat("precision strike bonus", 1, GetScoreValueFor(ScoreType.PRECISION_CLEAR))) : ((Stat)new MultiplierStat("overclear bonus", levelEndStats.overclear, GetScoreValueFor(ScoreType.OVERCLEAR))));
			stats[1] = ((pushes <= 0) ? ((Stat)new MultiplierStat("last push survival bonus", 1, GetScoreValueFor(ScoreType.LAST_PUSH_SURVIVAL))) : ((Stat)new MultiplierStat("pushes remaining bonus", pushes, GetScoreValueFor(ScoreType.POST_PUSHES))));
			stats[2] = new MultiplierStat("largest cluster", levelEndStats.largestCluster, GetScoreValueFor(ScoreType.POST_CLUSTER));
			stats[3] = new MultiplierStat("largest chain", levelEndStats.cascades, GetScoreValueFor(ScoreType.POST_CHAIN));
			// Both score stats count up from the value before the bonus to the value after it.
			stats[4] = new ScoreStat("level score", levelScore - bonus, levelScore);
			ScoreStat lastStat = new ScoreStat("total", _scores.score - bonus, _scores.score);
			_crossedCheckpoint = _checkpoints.Contains(currentLevelId + 1);
			_board.BroadcastMessage("DisableCursor");
			Managers.instance.SendMessage("UpdateBPM", 1f, SendMessageOptions.DontRequireReceiver);
			new ActionLevelEnd(_currentLevelId + 1, stats, lastStat).Queue();
		}
		else
		{
			StartCoroutine(GameWin());
		}
	}

	/// <summary>
	/// Starts the next level and the processing loop side by side without waiting, then returns an
	/// empty enumerator, so callers get no completion signal.
	/// </summary>
	public virtual IEnumerator NextLevel()
	{
		StartCoroutine(StartLevel(_currentLevelId + 1));
		StartCoroutine(ProcessBoard());
		return UnityRuntimeServices.EmptyEnumerator;
	}

	public virtual void NextPalette()
	{
		SetColors(_currentLevelId + 1);
	}

	public virtual void Pause()
	{
		hud.BroadcastMessage("Hide");
	}

	public virtual void Resume()
	{
		hud.BroadcastMessage("Show");
	}

	/// <summary>
	/// Places one pooled flash on each perimeter hex, shrunk to 0.6 and pulsing between the two
	/// perimeter colors; all the work happens before the empty enumerator is returned.
	/// </summary>
	public virtual IEnumerator StartFlashPerimeter()
	{
		Hex[] perimeter = _board.perimeter;
		int i = 0;
		for (int length = perimeter.Length; i < length; i++)
		{
			GameObject flash = ObjectPool.instance.GetObjectForType("FlashHex", false);
			flash.transform.position = transform.position;
			HexPosition hexPosition = (HexPosition)flash.GetComponent(typeof(HexPosition));
			hexPosition.hex = perimeter[i];
			flash.transform.parent = transform;
			flash.SendMessage("SetSize", Vector2.one * 0.6f);
			flash.SendMessage("SetColor", dimPerimeter);
			iTween.ValueTo(flash, new Boo.Lang.Hash
			{
				{
					"from",
					dimPerimeter
				},
				{
					"to",
					brightPerimeter
				},
				{ "time", 1 },
				{ "onupdate", "SetColor" },
				{ "looptype", "pingPong" }
			});
			flashes.Add(flash);
		}
		return UnityRuntimeServices.EmptyEnumerator;
	}

	/// <summary>
	/// Restores full size before pooling, and destroys any flash the pool does not take back.
	/// </summary>
	public virtual void StopFlashPerimeter()
	{
		foreach (GameObject target in flashes)
		{
			iTween.Stop(target);
			target.SendMessage("SetSize", Vector2.one);
			if (!ObjectPool.instance.PoolObject(target))
			{
				UnityEngine.Object.Destroy(target);
			}
		}
		flashes.Clear();
	}

	/// <summary>
	/// Keeps a streak count of pushes that clear nothing; at the scripted clear counts 0, 7 and 14
	/// it queues a hint when the streak reaches exactly zero, so the hint shows once per streak.
	/// </summary>
	public virtual void ScriptLevelOne(int clears)
	{
		Level currentLevel = this.currentLevel;
		if (clears == 0)
		{
			_tutorialPushCountdown--;
		}
		else
		{
			_tutorialPushCountdown = _TUTORIAL_PUSH_THRESHOLD;
			// currentLevel.clears is checked before ScoreClears below adds this move's clears, so
			// 0 means this is the first scoring move.
			if (currentLevel.clears == 0)
			{
				new ActionCreateGem(new Hex(0, 0), GemType.NORMAL, 3, false, false).Animate(GemAnimationType.DROP).Queue();
				new ActionCreateGem(new Hex(1, 0), GemType.NORMAL, 3, false, false).Animate(GemAnimationType.DROP).Queue();
				new ActionCreateGem(new Hex(-1, 1), GemType.NORMAL, 3, false, false).Animate(GemAnimationType.DROP).Queue();
				new ActionCreateGem(new Hex(1, 1), GemType.NORMAL, 3, false, false).Animate(GemAnimationType.DROP).Queue();
				new ActionCreateGem(new Hex(-1, 0), GemType.NORMAL, 3, false, false).Animate(GemAnimationType.DROP).Queue();
				_board.RemoveDeco(new Hex(-2, -1));
				_board.CreateDeco(new DecoLevelData("DashedHex", new Hex(-2, -1)));
				_nextWarning = new ActionPopup(PopupAlertType.ACHIEVEMENT, "Your First Bloom!", string.Empty);
			}
			if (currentLevel.clears == 7)
			{
				_nextWarning = new ActionPopup(PopupAlertType.ACHIEVEMENT, "Keep Going!", string.Empty);
				new ActionCreateGem(new Hex(0, 0), GemType.NORMAL, 3, false, false).Animate(GemAnimationType.DROP).Queue();
				_board.RemoveDeco(new Hex(-2, 0));
				_board.CreateDeco(new DecoLevelData("DashedHex", new Hex(-2, 0)));
			}
			// Counts the tutorial clears here, because ScoreClears skips its own counting on this
			// path.
			currentLevel.ScoreClears(clears);
			UpdateClears();
			Managers.Actions.Beat();
		}
		if (_tutorialPushCountdown == 0 && currentLevel.clears == 0)
		{
			_shouldShowFlashingPerimeter = true;
			_nextWarning = new ActionPopup(PopupAlertType.WARNING, _interactionVerb + " The Flashing Areas", "Try Again:", 1.5f);
		}
		else if (_tutorialPushCountdown == 0 && currentLevel.clears == 7)
		{
			_shouldShowFlashingPerimeter = true;
			_nextWarning = new ActionPopup(PopupAlertType.WARNING, _interactionVerb + " The Perimeter", "You've almost got it:", 1.5f);
		}
		else if (_tutorialPushCountdown == 0 && currentLevel.clears == 14)
		{
			_shouldShowFlashingPerimeter = true;
			_nextWarning = new ActionPopup(PopupAlertType.WARNING, _interactionVerb + " The Perimeter", "You've almost got it:", 1.5f);
		}
		// Once set, this stays true until PopulateTutorial resets it, so the perimeter flashes
		// again after each later scripted step.
		if (_shouldShowFlashingPerimeter)
		{
			StartCoroutine(StartFlashPerimeter());
		}
	}

	/// <summary>
	/// The verb chosen here is used in the tutorial hint popups.
	/// </summary>
	public virtual void OnPlatformChanged(Platform platform)
	{
		_platform = platform;
		if (_platform == Platform.IPAD)
		{
			_interactionVerb = "Tap";
		}
		else
		{
			_interactionVerb = "Click";
		}
	}

	/// <summary>
	/// Seeds the tutorial with six normal gems of color 3 and starts the processing loop.
	/// </summary>
	public virtual void PopulateTutorial()
	{
		_shouldShowFlashingPerimeter = false;
		new ActionCreateGem(new Hex(0, 0), GemType.NORMAL, 3, false, false).Animate(GemAnimationType.DROP).Queue();
		new ActionCreateGem(new Hex(1, 0), GemType.NORMAL, 3, false, false).Animate(GemAnimationType.DROP).Queue();
		new ActionCreateGem(new Hex(-1, 1), GemType.NORMAL, 3, false, false).Animate(GemAnimationType.DROP).Queue();
		new ActionCreateGem(new Hex(0, -1), GemType.NORMAL, 3, false, false).Animate(GemAnimationType.DROP).Queue();
		new ActionCreateGem(new Hex(0, 1), GemType.NORMAL, 3, false, false).Animate(GemAnimationType.DROP).Queue();
		new ActionCreateGem(new Hex(-1, 0), GemType.NORMAL, 3, false, false).Animate(GemAnimationType.DROP).Queue();
		StartCoroutine(ProcessBoard());
	}

	/// <summary>
	/// Static so that it can run with no game present; each step is skipped when its target does
	/// not exist.
	/// </summary>
	public static void DestroyGame()
	{
		if (Managers.instance)
		{
			Managers.instance.SendMessage("StopAudio");
		}
		if (instance)
		{
			UnityEngine.Object.Destroy(instance.gameObject);
		}
	}

	public virtual void OnDestroy()
	{
		Managers.Actions.StopListen("game", this);
	}

	/// <summary>
	/// Adds the pass's board state into the level-end stats and totals, then resets that state so
	/// the next pass starts from zero; the board-cleared and color-cleared callouts are skipped on
	/// the tutorial level.
	/// </summary>
	public virtual void UpdateStats()
	{
		if (_currentLevelId != 0 && _board.state.boardCleared)
		{
			new ActionPlayCallout(new PlayCallout(BoardAction.BOARD_CLEARED), 1).Queue();
		}
		if (_currentLevelId != 0 && _board.state.colorsCleared.Count != 0)
		{
			new ActionPlayCallout(new PlayCallout(BoardAction.COLOR_CLEARED), 1).Queue();
		}
		if (_board.state.perfectBloom)
		{
			new ActionPlayCallout(new PlayCallout(BoardAction.PERFECT_BLOOM), 1).Queue();
		}
		if (_board.state.hyperBloom)
		{
			new ActionPlayCallout(new PlayCallout(BoardAction.HYPER_BLOOM), 1).Queue();
		}
		if (_board.state.finalBloom)
		{
			new ActionPlayCallout(new PlayCallout(BoardAction.FINAL_BLOOM), 1).Queue();
		}
		hud.SendMessage("UpdateScore", _scores.score, SendMessageOptions.DontRequireReceiver);
		totalBlooms += _board.state.bloomCount;
		levelEndStats.blooms += _board.state.bloomCount;
		levelEndStats.cascades += _board.state.cascadeCount;
		// Largest cluster is the largest across the level (each pass's state is reset below).
		levelEndStats.largestCluster = Mathf.Max(levelEndStats.largestCluster, _board.state.largestCluster);
		Managers.Actions.Beat();
		_board.state.Reset();
	}

	/// <summary>
	/// Game over needs zero pushes left and an incomplete level; it waits for running animations
	/// before starting.
	/// </summary>
	public virtual IEnumerator CheckGameOver()
	{
		if (!isLevelComplete && pushes == 0)
		{
			while (Managers.Animator.hasAnimations)
			{
				yield return null;
			}
			StartCoroutine(GameOver());
		}
	}

	/// <summary>
	/// Stats are queued before DestroyGame, which destroys this object and with it this coroutine,
	/// so that call has to come last.
	/// </summary>
	public virtual IEnumerator GameOver()
	{
		isGameOver = true;
		Tracking.Track(Tracking.LEVEL_FAILED + "_" + Enum.GetName(typeof(GameMode), lastGameMode), currentLevelId.ToString());
		_board.BroadcastMessage("DisableCursor");
		yield return new WaitForSeconds(0.5f);
		MenuController.instance.ShowGameOver();
		Cameras.instance.BroadcastMessage("ShowMenu");
		yield return null;
		CalculateGameOverStats();
		DestroyGame();
	}

	public virtual IEnumerator GameWin()
	{
		_board.BroadcastMessage("DisableCursor");
		yield return new WaitForSeconds(2);
		Application.LoadLevelAdditive("GameWin");
		MenuController.instance.ReturnToDefaultMenu();
	}

	public virtual void CalculateGameOverStats()
	{
		_score = _scores.score;
		// Final score is the running score plus blooms times their value; for example 40 blooms at
		// 10 each adds 400.
		int bloomBonus = totalBlooms * GetScoreValueFor(ScoreType.TOTAL_BLOOMS);
		LevelScoreStat scoreStat = new LevelScoreStat("GAME SCORE", _score);
		MultiplierStat multiplierStat = new MultiplierStat("TOTAL BLOOM BONUS", totalBlooms, GetScoreValueFor(ScoreType.TOTAL_BLOOMS));
		ScoreStat bonusStat = new ScoreStat("SCORE", 0, _score + bloomBonus);
		_score += bloomBonus;
		// The high score records the one-based level reached.
		ScoreboardController.instance.CheckForHighScore(new HighScore(_score, _currentLevelId + 1), mode);
		new ActionGameOver(mode, _currentLevelId, scoreStat, multiplierStat, bonusStat).Queue(WaitFor.NONE);
		Managers.Actions.Beat();
	}

	// The clock, the difficulty curves and the puzzle goals belong to ArcadeGame and PuzzleGame; a
	// campaign game has no clock and no puzzle.
	public virtual void StartTimer() {}

	public virtual void StopTimer() {}

	public virtual IEnumerator Tick() { yield break; }

	public virtual float timeRemaining { get { return 0f; } }

	public virtual float totalTime { get { return 0f; } }

	public virtual void AddTime(float seconds) {}

	public virtual void GenerateLevel(int levelNum) {}

	public virtual void ResetDDAParameters() {}

	public virtual void AddDDAParameter(string domain, string range, Boo.Lang.ICallable curve, float lowBound, float highBound) {}

	public virtual void AddSawtoothParameter(string domain, string range, Boo.Lang.ICallable curve, float curveRange, CurveParameter lowCurve, CurveParameter highCurve, float period, float periodRange) {}

	public virtual float GetDDAParameterValue(string domain, string range, float input, bool normalize) { return 0f; }

	public virtual void InitDDAParameters_Confidence() {}

	public virtual void InitDDAParameters_Agility() {}

	public virtual void InitDDAParameters_Speed() {}

	public virtual void PopulateGoals() {}

	public virtual Puzzle currentPuzzle { get { return null; } }

	public virtual IEnumerator RestartLevel() { yield break; }

	public virtual void PuzzleComplete() {}

	public virtual bool finished { get { return false; } }

	/// <summary>
	/// Looks up the point value for a score type key in the loaded score table.
	/// </summary>
	public virtual int GetScoreValueFor(string type)
	{
		return DataProvider.instance.scoreValues[type];
	}

	public virtual int currentLevelId
	{
		get
		{
			return _currentLevelId;
		}
	}

	public virtual Level currentLevel
	{
		get
		{
			return _currentLevel;
		}
	}

	/// <summary>
	/// True while the chain count is positive; ScoreClears raises it on each scoring pass and
	/// MoveComplete resets it.
	/// </summary>
	public virtual bool fractalChain
	{
		get
		{
			return _scores.fractalChain > 0;
		}
	}

	public virtual GameMode mode
	{
		get
		{
			return _mode;
		}
	}

	/// <summary>
	/// Reads and writes the push queue's length, so it fails before Start has fetched the queue.
	/// </summary>
	public virtual int pushes
	{
		get
		{
			return _pushQueue.length;
		}
		set
		{
			_pushQueue.length = value;
		}
	}

	/// <summary>
	/// Returns _score, which changes only in Reset and CalculateGameOverStats; the live running
	/// score is kept in _scores.score.
	/// </summary>
	public virtual int score
	{
		get
		{
			return _score;
		}
	}
}
