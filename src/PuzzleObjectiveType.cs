/// <summary>
/// Five objective kinds, numbered 0 to 4 in declared order.
/// </summary>
public enum PuzzleObjectiveType {
	BLOOMS, CASCADE, CLUSTER, BOARD_CLEAR, COLOR_CLEAR
}
