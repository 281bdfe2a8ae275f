using System.Collections.Generic;

// What one move did on the board; Game reads it at the end of the move, then resets it.
[System.Serializable]
public class BoardState {
	// The move's clears emptied the board.
	public bool boardCleared;
	// Colour ids with no gem left after a clear of this move.
	public List<int> colorsCleared = new List<int>();
	// Every gem the push moved bloomed on the push pass.
	public bool perfectBloom;
	// A group held a seed whose six neighbours were seeds too.
	public bool hyperBloom;
	// A bloom was made by the last push.
	public bool finalBloom;
	// Seeds bloomed this move.
	public int bloomCount;
	// Blooms with a gem the push knocked along (a cascaded gem).
	public int cascadeCount;
	// Seeds in the largest group of the move.
	public int largestCluster;

	public virtual void Reset() {
		boardCleared = false;
		colorsCleared.Clear();
		perfectBloom = false;
		hyperBloom = false;
		finalBloom = false;
		bloomCount = 0;
		cascadeCount = 0;
		largestCluster = 0;
	}
}
