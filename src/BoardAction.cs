/*
 * Gathers the string names that identify board actions and, in a second group, UI events, as
 * public static fields so code can use a name instead of repeating the literal. Every field is a
 * static string marked NonSerialized, so an instance of this serializable class carries no data of
 * its own.
 */
using System;

[System.Serializable]
public class BoardAction {
	/// <summary>
	/// Values are matched as exact, case-sensitive strings, so changing a value changes what it
	/// identifies even though the field name stays the same.
	/// </summary>
	[NonSerialized]
	public static string PUSH_GEMS = "PushGems";
	[NonSerialized]
	public static string START_ACTION = "StartAction";
	[NonSerialized]
	public static string BLOOM_ACTION = "BloomAction";
	[NonSerialized]
	public static string SET_BOARD_RADIUS = "SetBoardRadius";

	[NonSerialized]
	public static string SCORE_POINTS = "ScorePoints";
	
	[NonSerialized]
	public static string CREATE_GEM = "CreateGem";
	
	[NonSerialized]
	public static string REMOVE_GEM = "RemoveGem";
	
	[NonSerialized]
	public static string BLOOM_REMOVE_GEM = "BloomRemoveGem";
	
	[NonSerialized]
	public static string UPDATE_GEM = "UpdateGem";
	
	[NonSerialized]
	public static string UPDATE_COLOR = "UpdateColor";
	
	/// <summary>
	/// The value differs from the field name by ending in At, so code keyed on the value must use
	/// ShoveGemAt.
	/// </summary>
	[NonSerialized]
	public static string SHOVE_GEM = "ShoveGemAt";
	
	[NonSerialized]
	public static string DROP_GEM = "DropGem";
	
	[NonSerialized]
	public static string CLEAR_GEM = "ClearGem";
	
	[NonSerialized]
	public static string PUSH_BACK = "PushBack";
	
	[NonSerialized]
	public static string CLEAR_SEED = "ClearSeed";
	
	[NonSerialized]
	public static string EXPAND_GEM = "ExpandGem";
	
	[NonSerialized]
	public static string SET_GEM_BONUS = "SetGemBonus";
	
	[NonSerialized]
	public static string SET_GEM_PUSHBACK = "SetGemPushBack";
	
	[NonSerialized]
	public static string SHINE_GEM = "ShineGem";
	
	[NonSerialized]
	public static string START_AMBIENT_SHINE = "StartAmbientShine";
	
	[NonSerialized]
	public static string STOP_AMBIENT_SHINE = "StopAmbientShine";

	/// <summary>
	/// The value reverses the words of the field name.
	/// </summary>
	[NonSerialized]
	public static string SHINE_WAVE = "WaveShine";
	
	[NonSerialized]
	public static string ACTIVATE_POWERUP = "ActivatePowerup";
	
	[NonSerialized]
	public static string UPDATE_AVAILABLE_COLORS = "UpdateAvailableColors";
	
	/// <summary>
	/// Unlike the other board action values, this one contains a space.
	/// </summary>
	[NonSerialized]
	public static string COLOR_BLOOM = "Color Bloom";
	
	[NonSerialized]
	public static string ADD_CELL = "AddCell";
	
	[NonSerialized]
	public static string REMOVE_CELL = "RemoveCell";
	
	[NonSerialized]
	public static string CREATE_CELL = "CreateCell";
	
	[NonSerialized]
	public static string ACTIVATE_CELL = "ActivateCell";
	
	[NonSerialized]
	public static string ADD_PLAYABLE_HEX = "AddPlayableHex";
	
	[NonSerialized]
	public static string REMOVE_PLAYABLE_HEX = "RemovePlayableHex";
	
	//UI Events
	
	[NonSerialized]
	public static string MULTI_BLOOM = "MultiBloom";
	
	/// <summary>
	/// Several event values below are spaced phrases rather than joined words, such as Bonus Blitz.
	/// </summary>
	[NonSerialized]
	public static string COMBO = "Combo";
	
	[NonSerialized]
	public static string CASCADE = "Cascade";
	
	[NonSerialized]
	public static string CHAIN = "Chain";
	
	[NonSerialized]
	public static string BONUS_BLITZ = "Bonus Blitz";
	
	[NonSerialized]
	public static string BONUS_CLEAR = "Bonus Clear";

	[NonSerialized]
	public static string BOARD_CLEARED = "Board Cleared";
	
	[NonSerialized]
	public static string COLOR_CLEARED = "Color Cleared";

	/// <summary>
	/// The value Nice Grab shares no words with the field name, so search by value when tracing
	/// this event.
	/// </summary>
	[NonSerialized]
	public static string LUCKY_CATCH = "Nice Grab";
	
	[NonSerialized]
	public static string TRICK_SHOT = "Trick Shot";
	
	/// <summary>
	/// As with LUCKY_CATCH, the value Detonation differs from the field name.
	/// </summary>
	[NonSerialized]
	public static string CHAIN_EXPLOSION = "Detonation";
	
	[NonSerialized]
	public static string LAST_PUSH_SURVIVAL = "Last Push Survival";
	
	[NonSerialized]
	public static string PERFECT_BLOOM = "Perfect Bloom";
	
	[NonSerialized]
	public static string HYPER_BLOOM = "Hyper Bloom";
	
	[NonSerialized]
	public static string FINAL_BLOOM = "Final Bloom";
	
	/// <summary>
	/// No other field shares this value, so it stays distinct from every other action name.
	/// </summary>
	[NonSerialized]
	public static string NULL_ACTION = "NullAction";
	
}
