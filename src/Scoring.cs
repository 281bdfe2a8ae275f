/*
 * Turns game events into points. Scores builds a Score for each event from the value table that
 * DataProvider supplies. It compounds multipliers from the caller, blooms, cascades and fractal
 * chains, then keeps the Score in a pending list. Reading the score property folds that list into
 * the running total, so each HUD update both reports and commits pending points. Start must run
 * before any scoring call, because it creates the list and fetches the table and the Game
 * component.
 */
using System;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class ScoreType
{
	[NonSerialized]
	public static string CREATED_SEED = "CreatedSeed";
	[NonSerialized]
	public static string CREATED_BONUS_SEED = "CreatedBonusSeed";
	[NonSerialized]
	public static string ACTIVATED_POWERUP = "ActivatedPowerup";
	[NonSerialized]
	public static string CLEARED_GEM = "ClearedGem";
	[NonSerialized]
	public static string CLEARED_BONUS_GEM = "ClearedBonusGem";
	[NonSerialized]
	public static string CRUSHED_GEM = "CrushedGem";
	[NonSerialized]
	public static string CASCADED = "Cascaded";
	[NonSerialized]
	public static string TRICK_SHOT = "TrickShot";
	[NonSerialized]
	public static string LUCKY_CATCH = "LuckyCatch";
	[NonSerialized]
	public static string WILDCARD_GEM = "WildCard";
	[NonSerialized]
	public static string EXPLODE_GEM = "Kaboom!";
	[NonSerialized]
	public static string LINK_GEM = "Linked";
	[NonSerialized]
	public static string CONVERT_GEM = "Colorize";
	[NonSerialized]
	public static string GEM_TO_PUSH = "GemToPush";
	[NonSerialized]
	public static string BURST_GEM = "Burst";
	[NonSerialized]
	public static string BURST_CRUSH = "BurstCrushed";
	[NonSerialized]
	public static string FENCE_CONTRACTED = "FenceContracted";
	[NonSerialized]
	public static string PILLBOX_EXPLOSION = "PillboxExplosion";
	[NonSerialized]
	public static string CLEARED_BOARD = "ClearedBoard";
	[NonSerialized]
	public static string CLEARED_COLOR = "ClearedColor";
	[NonSerialized]
	public static string LAST_PUSH_SURVIVAL = "LastPushSurvival";
	[NonSerialized]
	public static string POST_CHAIN = "PostChain";
	[NonSerialized]
	public static string POST_CLUSTER = "PostCluster";
	[NonSerialized]
	public static string POST_PUSHES = "PostPushes";
	[NonSerialized]
	public static string OVERCLEAR = "OverClear";
	[NonSerialized]
	public static string PRECISION_CLEAR = "PrecisionClear";
	[NonSerialized]
	public static string LEVELS_COMPLETE = "LevelsComplete";
	[NonSerialized]
	public static string CHECKPOINT_PUSH = "CheckpointPush";
	[NonSerialized]
	public static string PERFECT_BLOOM = "PerfectBloom";
	[NonSerialized]
	public static string HYPER_BLOOM = "HyperBloom";
	[NonSerialized]
	public static string FINAL_BLOOM = "FinalBloom";
	[NonSerialized]
	public static string TOTAL_BLOOMS = "TotalBlooms";
	
	[NonSerialized]
	public static string[] BONUS_TYPES = new String[]
	{
		LAST_PUSH_SURVIVAL, 
		FENCE_CONTRACTED, 
		CLEARED_BOARD, 
		CLEARED_COLOR, 
		OVERCLEAR, 
		PRECISION_CLEAR
	};
}

[Serializable]
public class Scores : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Scores created but not yet added to _score; the score getter empties this list in order.
	/// </summary>
	private List<Score> _scores;
	private Dictionary<string, int> _scoreValues;
	public List<String> bonusTypes;
	
	private int _cascadeCount;
	private int _score;
	private int _fractalChain;
	private int _chainScore;
	private int _moveScore;
	
	public int bloomCount = 1;
	
	private Game _game;
	
	public Scores ()
	{
		bonusTypes = new List<string>();
	}
		
	public virtual void Start ()
	{
		_scores = new List<Score>();
		_scoreValues = DataProvider.instance.scoreValues;
		_game = (Game) gameObject.GetComponent(typeof(Game));
	}
	
	public virtual void AddScore (string type, Gem gem, int multiplier)
	{
		Score score = CreateScore (type);
		
		// Multipliers compound: value 10, multiplier 2, bloomCount 3 and an active fractal chain
		// give 1 × 2 × 3 × 2 = 12, for a total of 120.
		score.multiplier = score.multiplier * multiplier;
		
		if (bloomCount > 0) 
		{
			score.multiplier = score.multiplier * bloomCount;
		}
		
		if (_fractalChain > 0) 
		{
			score.multiplier = score.multiplier * 2;
			// The chain tally adds the base value, not the multiplied total.
			_chainScore += score.value;
		}
		
		_moveScore += score.total;
		
		if (gem) 
		{
			new ActionScoreCallout (score, gem).Queue ();
		} 
		else 
		{
			// With no gem, no callout is queued, and reading score here commits every pending
			// score before the HUD receives it.
			_game.hud.BroadcastMessage ("UpdateScore", this.score);
		}
	}
	
	public virtual void ScoreMoveComplete (bool levelEnd, bool allowCallout)
	{
		// Both flags are ignored; only the move tally and the cascade count are cleared.
		_moveScore = 0;
		ResetCascade ();
	}
	
	public virtual void DisplayScore (Score score, Gem gem)
	{
		_game.hud.BroadcastMessage ("UpdateScore", this.score);
	}
	
	public virtual Score CreateScore (string type)
	{
		// A type missing from the value table throws KeyNotFoundException here.
		Score score = new Score (_scoreValues[type], type);
		
		// Bonus types scale by the cascade count, so a bonus created with no cascades totals zero.
		if (bonusTypes.Contains(type)) 
		{
			score.multiplier = score.multiplier * _cascadeCount;
		}
		
		_scores.Add (score);
		
		return score;
	}
	
	public virtual void AddScoreCascade ()
	{
		_cascadeCount++;
	}
	
	public virtual void ResetCascade ()
	{
		_cascadeCount = 0;
	}
	
	public virtual void ResetScore ()
	{
		_score = 0;
		_cascadeCount = 0;
		_scores.Clear ();
		// With the list cleared and _score at zero, the HUD is sent 0.
		_game.hud.BroadcastMessage ("UpdateScore", score);
	}
	
	public virtual int moveScore
	{
		get
		{
			return _moveScore;
		}
	}
	
	/// <summary>
	/// Reading this property has a side effect: it drains _scores into _score, so each Score is
	/// counted only once.
	/// </summary>
	public virtual int score
	{
		get
		{
			while (_scores.Count != 0) 
			{
				var pending = _scores[0];
				
				_scores.RemoveAt (0);
				_score += pending.total;
			}

			return _score;
		}
		
		set 
		{
			// Setting discards pending scores instead of adding them.
			_scores.Clear();
			_score = value;
		}
	}
	
	public virtual void resetFractalChain ()
	{
		fractalChain = 0;
	}
	
	public virtual int fractalChain 
	{
		get
		{
			return _fractalChain;
		}
		
		set 
		{
			_fractalChain = value;
			
			// Only values above one reset the chain tally; setting 1 or 0, including through
			// resetFractalChain, leaves _chainScore unchanged.
			if (_fractalChain > 1) 
			{
				_chainScore = 0;
			}
		}
	}
}

[Serializable]
public class Score
{
	public int value;
	public string type;
	
	private float _multiplier;
	
	public Score (int value, string type)
	{
		_multiplier = 1.0f;
		this.value = value;
		this.type = type;
	}
	
	public virtual int total
	{
		get
		{
			// The cast truncates toward zero: multiplier 1.5 on value 7 gives 10.
			return (int) (_multiplier * value);
		}
	}
	
	public virtual float multiplier
	{
		get
		{
			return _multiplier;
		}
		
		set
		{
			_multiplier = value;
		}
	}
	
	public override string ToString ()
	{
		// For example, "Cascaded 10 x2 = 20".
		return type + " " + value + " x" + multiplier + " = " + total;
	}
}
