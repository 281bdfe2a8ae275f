// A difficulty curve: range value over the domain input, eased from low to high.
[System.Serializable]
public class DDAParameter : CurveParameter {
	public const string DIFFICULTY = "Difficulty";
	public const string THRESHOLD = "Threshold";
	public const string PUSHBACK_CHANCE = "PushbackChance";
	public const string PUSHBACK_BONUS_CHANCE = "PushbackBonusChance";
	public const string EXPLODE_WEIGHT = "ExplodeWeight";
	public const string ELECTRIFY_WEIGHT = "ElectrifyWeight";

	public string domain;
	public string range;

	public DDAParameter(string domain, string range, Boo.Lang.ICallable curve, float low, float high, float duration) : base(low, high, curve, duration) {
		this.domain = domain;
		this.range = range;
	}
}
