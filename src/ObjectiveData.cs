[System.Serializable]
public class ObjectiveData {
	public PuzzleObjectiveType type;
	// The goal (AddObjective), the boxes to tick (ClearObjective), or the colour id for COLOR_CLEAR.
	public int target;
	// Colour name of a COLOR_CLEAR objective; empty otherwise.
	public string name;

	public ObjectiveData(PuzzleObjectiveType type, int target) : this(type, target, string.Empty) {
	}

	public ObjectiveData(PuzzleObjectiveType type, int target, string name) {
		this.type = type;
		this.target = target;
		this.name = name;
	}
}
