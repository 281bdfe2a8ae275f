/// <summary>
/// Gem animation style: NORMAL or DROP.
/// </summary>
public enum GemAnimationType {
	NORMAL, DROP
}
