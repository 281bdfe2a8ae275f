using UnityEngine;

// On the board object: turns a touched perimeter cell into Game.DoPush and any other cell into
// Game.DoFractalTouchWarning. Taps count only while enabled, with the game camera on (no menu over
// the game), with pushes left, while no move is being processed and no animation runs. (The action
// queue is not asked: Game leaves actions such as ActionClearPlayCallouts queued between moves.)
[System.Serializable]
public class BoardCursor : MonoBehaviour {
	private bool _enabled;
	private Board _board;

	public virtual void Awake() {
		_board = (Board)GetComponent(typeof(Board));
	}

	public virtual void EnableCursor() {
		_enabled = true;
	}

	public virtual void DisableCursor() {
		_enabled = false;
	}

	public virtual void Touch(BoardCell cell) {
		MainCamera main = (MainCamera)FindObjectOfType(typeof(MainCamera));
		if (!_enabled || (main && !main.camera.enabled)) return;
		if (_board.isMoving || Managers.Animator.isRunning) return;
		if (!cell.isPerimeter) {
			Game.instance.DoFractalTouchWarning(cell.hex);
			return;
		}
		if (Game.instance.pushes <= 0) return;
		// The touched side of the hex picks the push direction.
		Vector3 point = cell.transform.position;
		RaycastHit hit;
		if (main && Physics.Raycast(main.camera.ScreenPointToRay(Input.mousePosition), out hit, Mathf.Infinity, 1 << cell.gameObject.layer) && hit.transform == cell.transform) point = hit.point;
		_board.pushDirection = _board.GetPushDirection(cell.hex, point - cell.transform.position);
		StartCoroutine(Game.instance.DoPush(cell.hex));
	}
}
