/// <summary>
/// Two waiting modes; NONE is 0, the default value.
/// </summary>
public enum WaitFor {
	NONE, COMPLETE
}
