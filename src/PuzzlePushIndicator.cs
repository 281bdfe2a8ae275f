/*
 * Shows a row of gem icons, one per puzzle colour, and highlights the one for the current push.
 * Awake creates a Pushes container 0.2 above the background and hides the background.
 * SetPuzzleColors rebuilds the row, centres it, sizes the background to it and selects the first
 * item. SetPushesRemaining moves the highlight as pushes are used. It indexes the array that
 * SetPuzzleColors builds, so it needs an earlier call with at least one colour.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class PuzzlePushIndicator : MonoBehaviour {

	public GameObject PuzzlePushPrefab;
	
	public GameObject background;

	protected GameObject[] _queueItems;
	
	protected int _currentPush;

	protected GameObject _pushContainer;
	
	protected float _itemPadding = 0.05f;
	
	public virtual void Awake() {
		_pushContainer = new GameObject("Pushes");
		_pushContainer.transform.parent = transform;
		_pushContainer.transform.position = background.transform.position;
		{
			Vector3 position = _pushContainer.transform.position;
			position.y = _pushContainer.transform.position.y+0.2f;
			_pushContainer.transform.position = position;
		}
		background.renderer.enabled = false;
	}
	
	public virtual void SetPuzzleColors(Color[] colors) {
		_reset();
		background.renderer.enabled = true;
		if (colors.Length == 0) {return;}
		var items = new UnityScript.Lang.Array();
		var first = true;
		var x = 0f;
		var width = 0f;
		var itemWidth = 0f;
		// The colours are walked from last to first, so the last colour is placed leftmost and
		// becomes item 0.
		var i = colors.Length;
		while ((i - 1) >= 0) {
			var color = colors[--i];
			var go = (GameObject) UnityEngine.Object.Instantiate(PuzzlePushPrefab, _pushContainer.transform.position, _pushContainer.transform.rotation);
			go.transform.parent = _pushContainer.transform;
			go.BroadcastMessage("SetGemColor", color);
			if (first) {
				var ppu = (PuzzlePush)go.GetComponent(typeof(PuzzlePush));
				// Only the first item's width is read, and it sets the spacing for every item.
				itemWidth = ppu.width;
				// Width is measured between the first and last item centres, so the row is centred
				// on the container; e.g. 3 items of width 1 give 2.1.
				width = itemWidth*(colors.Length-1) + _itemPadding*(colors.Length-1);
				x = -width/2;
				first = false;}
			{
				Vector3 localPosition = go.transform.localPosition;
				localPosition.x = x;
				go.transform.localPosition = localPosition;
			}
			x += itemWidth + _itemPadding;
			items.Push(go);
		}
		var quad = (BorderedQuad) background.GetComponent(typeof(BorderedQuad));
		{
			// The background spans the centre-to-centre width plus one item width, which covers
			// the outer halves of the end items; for example, 2.1 + 1 gives 3.1.
			float quadWidth = width + itemWidth;
			Vector2 size = quad.size;
			size.x = quadWidth;
			quad.size = size;
		}
		_queueItems = (GameObject[])items.ToBuiltin(typeof(GameObject));
		// Item 0 is the leftmost item and holds the last colour in the array.
		_queueItems[0].SendMessage("Select");
	}
	
	public virtual void SetPushesRemaining(int pushes) {
		// This converts pushes remaining into pushes used; for example, 5 items with 3 remaining
		// gives index 2.
		pushes = _queueItems.Length - pushes;
		var oldPusher = _queueItems[_currentPush];
		oldPusher.SendMessage("Deselect");
		// With no pushes left the index equals the length, so the old item is deselected and
		// nothing new is selected.
		if (pushes < _queueItems.Length) {
			var newPusher = _queueItems[pushes];
			newPusher.SendMessage("Select");}
		_currentPush = pushes;
	}
	
	private void _reset() {
		if (_queueItems != null) {
			foreach (GameObject go in _queueItems) {
				UnityEngine.Object.Destroy(go);
			}
		}
		_queueItems = null;
		// Resetting the index stops SetPushesRemaining from deselecting a slot from the previous
		// row.
		_currentPush = 0;
	}

	public virtual void Main() {
	}
}
