/// <summary>
/// Two shift commands; UNSHIFT is 0, the default value.
/// </summary>
public enum ShiftCommandType {
	UNSHIFT, SHIFT
}
