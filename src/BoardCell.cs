using UnityEngine;

// A tappable hex of the board or of its perimeter (from Board.cellPrefab, named "hex (u,v)");
// hands its touches to the BoardCursor on the board.
[System.Serializable]
public class BoardCell : MonoBehaviour {
	public Hex hex;
	public bool isPerimeter;

	public virtual void OnTouchDown() {
		((BoardCursor)transform.parent.GetComponent(typeof(BoardCursor))).Touch(this);
	}
}
