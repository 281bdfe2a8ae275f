// A difficulty curve eased from low to high; the game keys it by domain and range.
[System.Serializable]
public class DDAParameter : CurveParameter {
	public const string DIFFICULTY = "Difficulty";
	public const string THRESHOLD = "Threshold";
	public const string PUSHBACK_CHANCE = "PushbackChance";
	public const string PUSHBACK_BONUS_CHANCE = "PushbackBonusChance";
	public const string EXPLODE_WEIGHT = "ExplodeWeight";
	public const string ELECTRIFY_WEIGHT = "ElectrifyWeight";

	public DDAParameter(string domain, string range, Boo.Lang.ICallable curve, float low, float high, float duration) : base(low, high, curve, duration) {
	}
}
