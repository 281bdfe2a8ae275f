/*
 * An arcade mode in which a countdown clock ends play instead of a move count, and each level's
 * threshold, pushback chances and powerup weights are read from difficulty curves indexed by level
 * number. StartFromLevel sets the order: it loads the shared arcade template and builds the curves
 * and per-style template for the current arcadeGameStyle. It then starts level 0, seeds the board
 * and runs Tick until the game is over. Tick adds elapsed time to _gameTime while the timer is on,
 * and pushes and new levels subtract from it, so the time remaining is _timeLimit minus _gameTime.
 * At game over, total elapsed time becomes a bonus added to the score.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// DDA and score based Arcade Game
[Serializable]
public class ArcadeGame : Game
{
	/// <summary>
	/// Static and shared by every instance. SetMode, LoadLevelData, LevelComplete,
	/// PopulateInitialGems and CalculateGameOverStats all branch on it, so it has to be set before
	/// StartFromLevel runs.
	/// </summary>
	[NonSerialized]
	public static ArcadeGameStyle arcadeGameStyle = ArcadeGameStyle.AGILITY;

	// member variables
	public float initialDelayTime;
	/// <summary>
	/// Seconds given back for each push in GivePushes; for example, 3 pushes take 6 seconds off
	/// _gameTime.
	/// </summary>
	public float timePerPushback = 2f;
	
	// Pseudo-random algorithm generator variables
	private Dictionary<string, Dictionary<string, Parameter>> _ddaParameters = new Dictionary<string, Dictionary<string, Parameter>>();
	private float _timePerFrame = 0.04f;
	private bool _timeOn;
	/// <summary>
	/// Grows on every Tick frame, even while the timer is off, and drives the end-of-game time
	/// bonus.
	/// </summary>
	private float _totalTime;
	/// <summary>
	/// Grows only while _timeOn is true. Reset starts it at 40 against a limit of 60, so play opens
	/// with 20 seconds remaining.
	/// </summary>
	private float _gameTime;
	private float _timeLimit;
	private bool _ticking = false;

	/// <summary>
	/// The level loaded from DataProvider. Each InitDDAParameters_* method clones it into a
	/// per-style template, and GenerateLevel clones that template again for each level.
	/// </summary>
	private Level _templateLevel;
	private Level _arcadeTemplateLevel;

	private bool _isPaused;

	// Game over controllers
	private bool _gameOverAllowed = false;

	/// <summary>
	/// Clears the curves. LoadLevelData or LevelComplete must rebuild them before GenerateLevel
	/// runs, or every lookup returns 0.
	/// </summary>
	public override void Reset()
	{
		_scriptLevelOne = false;
		_palettes.SendMessage("SetPaletteType", PaletteType.ARCADE);
		_totalTime = 0f;
		_gameTime = 40f;
		_timeLimit = 60f;
		ResetDDAParameters();
	}

	public override void SetMode()
	{
		_mode = GameMode.ARCADE;
		switch (arcadeGameStyle)
		{
		case ArcadeGameStyle.CONFIDENCE:
			Game.lastGameMode = GameMode.ARCADE_CONFIDENCE;
			break;
		case ArcadeGameStyle.AGILITY:
			Game.lastGameMode = GameMode.ARCADE_AGILITY;
			break;
		case ArcadeGameStyle.SPEED:
			Game.lastGameMode = GameMode.ARCADE_SPEED;
			break;
		}
		Game.gameSpeed = 1.2f;
	}

	public override IEnumerator LoadLevelData(int levelNumber)
	{
		DataProvider data = DataProvider.instance;

		// Starts the load only if it has not already happened, then polls once per frame until the
		// "ArcadeLevel" load finishes.
		if (data.arcadeLevel == null)
		{
			data.LoadArcadeLevel();
		}
		while(data.isLoading("ArcadeLevel"))
		{
			yield return null;
		}

		_templateLevel = data.arcadeLevel;

		// Builds the curves and _arcadeTemplateLevel for the chosen style; GenerateLevel needs
		// both.
		switch (arcadeGameStyle)
		{
		case ArcadeGameStyle.CONFIDENCE:
			InitDDAParameters_Confidence();
			break;
		case ArcadeGameStyle.AGILITY:
			InitDDAParameters_Agility();
			break;
		case ArcadeGameStyle.SPEED:
			InitDDAParameters_Speed();
			break;
		}
	}

	public override IEnumerator StartFromLevel(int levelNumber)
	{
		_board.Reset();

		// Waits for the template and curves to exist before any level is generated.
		yield return StartCoroutine(LoadLevelData(0));

		// Not awaited. The coroutine runs up to its first yield immediately, so the level is
		// generated and loaded onto the board before PopulateInitialGems queues drops.
		StartCoroutine(StartLevel(0));
		if (levelNumber == 0) PopulateInitialGems();
		Managers.instance.SendMessage("StartAudio");

		_board.BroadcastMessage("DisableCursor");

		yield return new WaitForSeconds(1);

		new ActionPopup(PopupAlertType.INFO,
						"Timer Activated",
						"Ready? Set. Go!").Queue();
		Managers.Actions.Beat();

		yield return new WaitForSeconds(initialDelayTime);

		_board.BroadcastMessage("EnableCursor");

		// Returns only once isGameOver is true.
		yield return StartCoroutine(Tick());

		_isPaused = false;
		StartTimer();
	}

	public override void PopulateInitialGems()
	{
		int amt;

		// Starting gem counts by style: Confidence 45, Agility 35, Speed 30. The loop also stops
		// once _board.hasEmptyHexes is false.
		if (arcadeGameStyle == ArcadeGameStyle.CONFIDENCE) amt = 45;
		else if (arcadeGameStyle == ArcadeGameStyle.AGILITY) amt = 35;
		else amt = 30;
		
		while (amt-- > 0 && _board.hasEmptyHexes)
		{
			int colorType = currentLevel.dropColors.randomEntry;
			bool pushback = UnityEngine.Random.value <= currentLevel.pushBackChance;
			// Pushback gems use pushBackBonusChance and other gems use bonusChance. The gem can be
			// a bonus only if its drop color also appears in currentLevel.colors.
			bool bonus = UnityEngine.Random.value <= (pushback ? currentLevel.pushBackBonusChance : currentLevel.bonusChance) && currentLevel.colors.Contains(colorType);

			new ActionDropNewGem(GemType.NORMAL, colorType, bonus, pushback).Queue();
		}

		StartCoroutine(ProcessBoard());		
	}

	public override IEnumerator StartLevel(int levelNumber)
	{
		// Builds _currentLevel from the curves at this level number; it also sets _currentLevelId.
		GenerateLevel(levelNumber);

		_currentLevelId = levelNumber;
		Tracking.Track(Tracking.LEVEL_START + "_" + Enum.GetName(typeof(GameMode), lastGameMode), _currentLevelId);
		currentLevel.Reset();

		SetColors();
		GeneratePushes();		

		_board.LoadLevel(currentLevel);

		InitParameters();

		_dropMultiplier = 1;
		_dropCap = 10;

		if (_nextDrops != 0)
		{
			DoDrops(_nextDrops);
			_nextDrops = 0;
		}
		
		// A new song starts on levels 0, 3, 6 and so on.
		if (levelNumber % 3 == 0) Managers.instance.SendMessage("NewSong");

		Cameras.instance.SendMessage("SetBoardRadius", _board.radius);

		new ActionSetPlayCalloutSuffix("").Queue();
		// The HUD shows levels numbered from 1.
		hud.SendMessage("UpdateLevel", _currentLevelId + 1);
		UpdateClears();
		hud.SendMessage("SetClearsNeeded", currentLevel.threshold);
		UpdateSaturation();
	
		yield return new WaitForSeconds(2);

		StartCoroutine(_boardShine.ShineWave());
	}

	public override void LevelComplete()
	{
		// Records the level being entered, in 1-based numbering: finishing level id 2 records 4.
		ScoreboardController.instance.SetHighestLevel(this.mode, _currentLevelId + 2);

		// Rebuilds the curves and template before StartLevel, so each level clones a fresh
		// template.
		switch (arcadeGameStyle)
		{
		case ArcadeGameStyle.CONFIDENCE:
			InitDDAParameters_Confidence();
			break;
		case ArcadeGameStyle.AGILITY:
			InitDDAParameters_Agility();
			break;
		case ArcadeGameStyle.SPEED:
			InitDDAParameters_Speed();
			break;
		}
		
		// No new level starts after numLevels - 1; only the clock can end the game after that.
		if (this._currentLevelId < numLevels - 1) StartCoroutine(StartLevel(_currentLevelId + 1));
	}

	public override void UpdateAudio()
	{
		// Tempo cycles over three levels and progress adds up to 0.33. For example, at level 4
		// with half the threshold cleared: 1/3 + 0.165, which gives an intensity of about 49.8.
		float audioTempo = ((float)(_currentLevelId % 3)) / 3;
		float gemProgress = (0.33f * currentLevel.clears) / currentLevel.threshold;
		Managers.instance.SendMessage("SetIntensity", 100f * (audioTempo + gemProgress));
	}

	public override void SetColors()
	{
		_palettes.SendMessage("SelectPalette", _currentLevelId);
		Cameras.instance.BroadcastMessage("SetColors", _palettes.currentPalette);
		_board.UpdateColors();
	}

	public override void GivePushes(int pushes)
	{
		// Each push takes time off the elapsed clock. _gameTime is floored at 0, so no more than
		// 60 seconds can ever remain.
		float extraTime = pushes * timePerPushback;

		if (extraTime > 0) hud.SendMessage("AddTime", extraTime);
		_gameTime -= extraTime;		
		if (_gameTime < 0) _gameTime = 0;
	}

	public override void GeneratePushes()
	{
		// Only a level with a nonzero pushReward (level 0, set in GenerateLevel) gets a fresh set
		// of that size; later levels regenerate the queue.
		if (currentLevel.pushReward != 0) this._pushQueue.Generate(currentLevel.pushReward);
		else this._pushQueue.Regenerate();
	}

	public override void MoveBegin()
	{
		// While a move is in progress the clock may reach its limit, but Tick cannot end the game.
		_gameOverAllowed = false;
	}

	public override bool MoveComplete()
	{
		bool shouldProcess = base.MoveComplete();

		if (shouldProcess && !_isPaused)
		{
			// Re-allows game over and restarts the clock only after a processed move while not
			// paused. If time ran out during the move, the next Tick frame ends the game.
			_gameOverAllowed = true;
			StartTimer();
		}

		return shouldProcess;
	}

	public override IEnumerator DoPush(Hex hex)
	{
		// The base push runs as its own coroutine and is not awaited.
		StartCoroutine(base.DoPush(hex));

		_pushQueue.PushGem();
		
		yield return null;
	}

	public override void UpdateSaturation()
	{
		// Sends whole seconds; 7.9 seconds remaining shows as 7.
		hud.SendMessage("SetSaturation", (int)timeRemaining);
		UpdateBPM();
	}

	public override void UpdateBPM()
	{
		// 0 while more than 10 seconds remain, then rises linearly: 4 seconds left gives 0.6, and
		// 0 seconds gives 1.
		float overtime = (timeRemaining > 10) ? 0f : (10f - timeRemaining) / 10f;
		Managers.instance.SendMessage("UpdateBPMTime", overtime, SendMessageOptions.DontRequireReceiver);
	}

	public override void StartTimer()
	{
		_timeOn = true;
	}

	public override void StopTimer()
	{
		_timeOn = false;
	}

	public override void Pause()
	{
		StopTimer();
		_isPaused = true;
		base.Pause();
	}

	public override void Resume()
	{
		StartTimer();
		_isPaused = false;
		base.Resume();
	}

	public override IEnumerator Tick()
	{
		// Runs once per frame until the game is over.
		while (!isGameOver)
		{
			_totalTime += Time.deltaTime;

			if (_timeOn)
			{
				_gameTime += Time.deltaTime;

				// Clamping stops timeRemaining from going below zero while play waits for game
				// over to be allowed.
				if (_gameTime >= _timeLimit)
				{
					_gameTime = _timeLimit;
					
					// Game over waits until a move has completed and every animation has finished.
					if (_gameOverAllowed && !Managers.Animator.hasAnimations)
					{
						StopTimer();
						StartCoroutine(GameOver());
					}
				}
			}

			UpdateSaturation();

			yield return null;
		}
	}
	
	public override float timeRemaining { get { return _timeLimit - _gameTime; } }
	public override float totalTime { get { return _totalTime; } }

	/// <summary>
	/// Subtracting from elapsed time adds to remaining time. The floor at 0 caps remaining time at
	/// 60, while the HUD is still told the full amount: 58 seconds left plus 5 gives 60.
	/// </summary>
	public override void AddTime(float seconds)
	{
		_gameTime -= seconds;
		if (_gameTime < 0) _gameTime = 0;
		hud.SendMessage("AddTime", seconds);
	}

	public override void GenerateLevel(int levelNum) 
	{
		if (!isGameOver)
		{
			// Level 25 gives 0.5. GetDDAParameterValue clamps the ratio, so level 50 and every
			// level after it use the curves' high end.
			float timeRatio = levelNum / 50.0f;
			
			this._currentLevelId = levelNum;
			this._currentLevel = _arcadeTemplateLevel.Clone();
			// The float curve value is truncated to a whole clear count.
			this._currentLevel.threshold = (int) GetDDAParameterValue(DDAParameter.DIFFICULTY, DDAParameter.THRESHOLD, timeRatio, true);
			this._currentLevel.pushBackChance = GetDDAParameterValue(DDAParameter.DIFFICULTY, DDAParameter.PUSHBACK_CHANCE, timeRatio, true);
			this._currentLevel.pushBackBonusChance = GetDDAParameterValue(DDAParameter.DIFFICULTY, DDAParameter.PUSHBACK_BONUS_CHANCE, timeRatio, true);
			
			// Only the first level gets a push reward of 4, which GeneratePushes uses to generate
			// the queue.
			this._currentLevel.pushReward = (levelNum == 0) ? 4 : 0;
			
			// The Max(0) matters for Speed, whose electrify curve runs from 0.5 down to -1.
			float explodeWeight = Mathf.Max(0, GetDDAParameterValue(DDAParameter.DIFFICULTY, DDAParameter.EXPLODE_WEIGHT, timeRatio, true));
			float electrifyWeight = Mathf.Max(0, GetDDAParameterValue(DDAParameter.DIFFICULTY, DDAParameter.ELECTRIFY_WEIGHT, timeRatio, true));
			
			print("return ratio for " + levelNum + " = " + _currentLevel.returnRatio);
			print("return cap for " + levelNum + " = " + _currentLevel.returnCap);
			
			_currentLevel.powerups.Add("Explode", explodeWeight);
			_currentLevel.powerups.Add("Link", electrifyWeight);
			
			_currentLevel.GenerateBoard();
			
			// Levels after the first add 5 seconds. Level 0 still calls AddTime(0), which sends a
			// zero to the HUD.
			if (_currentLevelId > 0)
			{
				hud.SendMessage("LevelComplete");
				AddTime(5);
			}
			else AddTime(0);
		}
	}

	public override void CalculateGameOverStats()
	{
		Dictionary<string, int> scores = DataProvider.instance.scoreValues;

		this._score = this._scores.score;

		GameMode newMode = 0;
		// Becomes a key such as "TotalTimeAgility" in the score table.
		string modeName = "TotalTime";

		if (arcadeGameStyle == ArcadeGameStyle.SPEED) 
		{
			newMode = GameMode.ARCADE_SPEED;
			modeName += "Speed";
		}
		else if (arcadeGameStyle == ArcadeGameStyle.AGILITY) 
		{
			newMode = GameMode.ARCADE_AGILITY;
			modeName += "Agility";
		}
		else if (arcadeGameStyle == ArcadeGameStyle.CONFIDENCE) 
		{
			newMode = GameMode.ARCADE_CONFIDENCE;
			modeName += "Confidence";
		}

		// The bonus is elapsed seconds times the table value, truncated. With 95.7 seconds and a
		// value of 10 it is 957.
		int bonusTimeScore = (int) (_totalTime * scores[modeName]);		

		LevelScoreStat levelStat = new LevelScoreStat("GAME SCORE", _score);
		// Shows whole seconds, while the bonus uses the unrounded time.
		MultiplierStat timeStat = new MultiplierStat("TOTAL TIME BONUS", (int)_totalTime, scores[modeName]);
		ScoreStat totalStat = new ScoreStat("SCORE", 0, _score + bonusTimeScore);

		_score = _score + bonusTimeScore;

		// The high score records the 1-based level reached and the unrounded total time.
		ScoreboardController.instance.CheckForHighScore(new ArcadeHighScore(_score, _currentLevelId + 1, _totalTime), newMode);
		new ActionGameOver(this.mode, this._currentLevelId, levelStat, timeStat, totalStat).Queue();
		Managers.Actions.Beat();
	}
	
	public override void InitDDAParameters_Confidence()
	{
		// The last two arguments are the curve's values at ratio 0 and ratio 1; here pushback
		// chance eases down from 0.35 to 0.20 as levels rise.
		AddDDAParameter(DDAParameter.DIFFICULTY, DDAParameter.PUSHBACK_CHANCE, EaseQuad.easeOut, .35f, .20f);
		AddDDAParameter(DDAParameter.DIFFICULTY, DDAParameter.PUSHBACK_BONUS_CHANCE, EaseLinear.easeNone, .10f, .10f);
		// The clears needed ease from 50 at the first level to 300 by level 50.
		AddDDAParameter(DDAParameter.DIFFICULTY, DDAParameter.THRESHOLD, EaseQuad.easeOut, 50f, 300f);
		AddDDAParameter(DDAParameter.DIFFICULTY, DDAParameter.ELECTRIFY_WEIGHT, EaseQuad.easeOut, 1f, 1f);
		AddDDAParameter(DDAParameter.DIFFICULTY, DDAParameter.EXPLODE_WEIGHT, EaseQuad.easeOut, 5f, 1f);
		
		// Cloning the template after the curves are set leaves the loaded _templateLevel
		// untouched.
		_arcadeTemplateLevel = _templateLevel.Clone();
		
		_arcadeTemplateLevel.colors.Clear();		
		_arcadeTemplateLevel.boardRadius = 5;
		_arcadeTemplateLevel.powerupThreshold = 25;
		_arcadeTemplateLevel.powerupMax = 2;
		_arcadeTemplateLevel.returnRatio = 0.5f;
		_arcadeTemplateLevel.returnCap = 30;
		_arcadeTemplateLevel.bonusChance = 0;
		_arcadeTemplateLevel.queueBonusChance = 0.05f;

		// colors and dropColors carry separate weights; PopulateInitialGems draws drops from
		// dropColors and checks bonus eligibility against colors.
		_arcadeTemplateLevel.colors.Add(3, 2f);
		_arcadeTemplateLevel.colors.Add(4, 1f);
		
		_arcadeTemplateLevel.dropColors.Add(3, 1);
		_arcadeTemplateLevel.dropColors.Add(4, 2);
	}
	
	public override void InitDDAParameters_Agility()
	{
		AddDDAParameter(DDAParameter.DIFFICULTY, DDAParameter.PUSHBACK_CHANCE, EaseQuad.easeOut, .32f, .12f);
		AddDDAParameter(DDAParameter.DIFFICULTY, DDAParameter.PUSHBACK_BONUS_CHANCE, EaseQuad.easeOut, .05f, .10f);
		AddDDAParameter(DDAParameter.DIFFICULTY, DDAParameter.THRESHOLD, EaseQuad.easeOut, 30f, 300f);
		AddDDAParameter(DDAParameter.DIFFICULTY, DDAParameter.ELECTRIFY_WEIGHT, EaseQuad.easeOut, 1f, 1f);
		AddDDAParameter(DDAParameter.DIFFICULTY, DDAParameter.EXPLODE_WEIGHT, EaseQuad.easeOut, 3f, 2f);
		
		_arcadeTemplateLevel = _templateLevel.Clone();
		
		_arcadeTemplateLevel.colors.Clear();		
		_arcadeTemplateLevel.boardRadius = 4;
		_arcadeTemplateLevel.powerupThreshold = 20;
		_arcadeTemplateLevel.powerupMax = 1;
		_arcadeTemplateLevel.returnRatio = 1.5f;
		_arcadeTemplateLevel.returnCap = 30;
		_arcadeTemplateLevel.bonusChance = 0.1f;
		_arcadeTemplateLevel.queueBonusChance = 0f;
		
		_arcadeTemplateLevel.colors.Add(3, 10000);
		_arcadeTemplateLevel.colors.Add(4, 1f);
		
		_arcadeTemplateLevel.dropColors.Add(3, 2);
		_arcadeTemplateLevel.dropColors.Add(4, 1);
	}

	public override void InitDDAParameters_Speed()
	{
		// Speed uses a circular ease for thresholds, from 30 to 230.
		AddDDAParameter(DDAParameter.DIFFICULTY, DDAParameter.THRESHOLD, EaseCirc.easeOut, 30f, 230f);
		AddDDAParameter(DDAParameter.DIFFICULTY, DDAParameter.ELECTRIFY_WEIGHT, EaseQuad.easeOut, 0.5f, -1f);
		AddDDAParameter(DDAParameter.DIFFICULTY, DDAParameter.EXPLODE_WEIGHT, EaseQuad.easeOut, 1f, 1f);
		// Pushback chance follows a sawtooth built from two curve parameters and the two trailing
		// period values, instead of a single eased curve.
		AddSawtoothParameter(DDAParameter.DIFFICULTY, DDAParameter.PUSHBACK_CHANCE, EaseCubic.easeOut, 1,
		                     new CurveParameter(0.24f, 0.07f, null, 1),
		                     new CurveParameter(0.1f, 0.07f, null, 1),
		                     0.1f, 50f);
		// Both bounds are zero, so pushback gems get no bonus chance from the curve.
		AddDDAParameter(DDAParameter.DIFFICULTY, DDAParameter.PUSHBACK_BONUS_CHANCE, EaseLinear.easeNone, 0f, 0f);

		_arcadeTemplateLevel = _templateLevel.Clone();
		
		_arcadeTemplateLevel.colors.Clear();		
		_arcadeTemplateLevel.boardRadius = 4;
		_arcadeTemplateLevel.powerupThreshold = 25;
		_arcadeTemplateLevel.powerupMax = 1;
		_arcadeTemplateLevel.returnRatio = 1.12f;
		_arcadeTemplateLevel.returnCap = 30;
		_arcadeTemplateLevel.bonusChance = 0;
		_arcadeTemplateLevel.queueBonusChance = 0f;
		_arcadeTemplateLevel.colors.Add(3, 1f);
		_arcadeTemplateLevel.dropColors.Add(3, 1);
	}
		
	//
	// START PSEUDO-RANDOM ALGORITHM CODE
	//
	
	/// <summary>
	/// This is a convenience function to reset all the DDA parameter related data.
	/// </summary>
	public override void ResetDDAParameters()
	{
		// Also clears _ticking.
		_ddaParameters.Clear();
		this._ticking = false;
	}

	/// <summary>
	/// Replaces any existing entry for the same domain and range, so calling an InitDDAParameters_*
	/// method again overwrites its curves.
	/// </summary>
	public override void AddDDAParameter(string domain, string range, Boo.Lang.ICallable curve, float lowBound, float highBound)
	{
		DDAParameter parameter = new DDAParameter(domain, range, curve, lowBound, highBound, 1);
		if (!_ddaParameters.ContainsKey(domain))
			_ddaParameters[domain] = new Dictionary<string, Parameter>();
		_ddaParameters[domain][range] = parameter;
	}

	public override void AddSawtoothParameter(string domain, string range, Boo.Lang.ICallable curve, float curveRange, CurveParameter lowCurve, CurveParameter highCurve, float period, float periodRange)
	{
		SawtoothParameter parameter = new SawtoothParameter(curve, curveRange, lowCurve, highCurve, period, periodRange);
		if (!_ddaParameters.ContainsKey(domain))
			_ddaParameters[domain] = new Dictionary<string, Parameter>();
		_ddaParameters[domain][range] = parameter;
	}

	/// <summary>
	/// A missing domain or range is logged and yields 0.
	/// </summary>
	public override float GetDDAParameterValue(string domain, string range, float input, bool normalize)
	{
		Dictionary<string, Parameter> domainParams = null;
		Parameter parameter = null;
		
		if (!_ddaParameters.ContainsKey(domain)) {
			Debug.Log("No DDA Parameter found for domain " + domain);
			return 0;
		}
		domainParams = _ddaParameters[domain];
		
		if (!domainParams.ContainsKey(range)) {
			Debug.Log("No DDA Parameter found for range " + range + " in domain " + domain);
			return 0;
		}
		parameter = domainParams[range];
		
		// Only normalized lookups are clamped to the range 0 to 1.
		if (normalize) input = Mathf.Clamp(input, 0, 1);
		
		return parameter.getValueAt(input);
	}

	// END PSEUDO-RANDOM ALGORITHM CODE
}
