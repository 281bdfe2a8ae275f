/// <summary>
/// Beat timing of a GameAction: CURRENT by default, set with GameAction.Beat.
/// </summary>
public enum BeatPosition {
	CURRENT, AFTER
}
