/// <summary>
/// Four alert categories, numbered 0 to 3 in declared order.
/// </summary>
public enum PopupAlertType {
	WARNING, CRITICAL, INFO, ACHIEVEMENT
}
