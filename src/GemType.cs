/// <summary>
/// Gem kind: NORMAL, or the kind each Effect sets in Awake.
/// </summary>
public enum GemType {
	NORMAL, BLOOM, EXPLODE, ELECTRIFY
}
