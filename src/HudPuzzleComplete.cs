/*
 * Shows and hides the puzzle-complete panel with iTween tweens. Showing sets the next-puzzle
 * button, restores the widget's saved depth, grows it from 0.2 scale with an elastic ease and
 * fades the shadow in. Hiding moves the widget to z -1000 and fades the shadow to transparent.
 * Awake records the widget's starting scale and depth, which Show relies on. Start hides the panel
 * one frame after it begins.
 */
using System;
using UnityEngine;
using System.Collections;
using Boo.Lang;

[Serializable]
public class HudPuzzleComplete : MonoBehaviour {
	
	public Quad shadow;

	public GameObject widget;
	
	public GameObject nextPuzzleBtn;
	
	public Color transparent;
	
	public Color shadowColor;
	
	protected Vector3 _widgetStart;
	
	protected float _startZ;
	
	public virtual void Awake() {
		_widgetStart = widget.transform.localScale;
		_startZ = widget.transform.localPosition.z;
	}
	
	public virtual IEnumerator Start() {
		yield return null;	

		HidePuzzleComplete();
	}
	
	public virtual void ShowPuzzleComplete(bool showNextBtn) {
		if (showNextBtn) {
			nextPuzzleBtn.active = true;}
		else {
			nextPuzzleBtn.active = false;}
		{
			Vector3 position = widget.transform.localPosition;
			position.z = _startZ;
			widget.transform.localPosition = position;
		}
		// The widget starts at 0.2 of unit scale, not of the saved scale, and then grows back to
		// the Awake scale over one second.
		widget.transform.localScale = Vector3.one*0.2f;
		var scaleArgs = new Hash();
		scaleArgs.Add("scale", _widgetStart);
		scaleArgs.Add("time", 1);
		scaleArgs.Add("easetype", "easeOutElastic");
		iTween.ScaleTo(widget, scaleArgs);
		var fadeArgs = new Hash();
		fadeArgs.Add("from", transparent);
		fadeArgs.Add("to", shadowColor);
		fadeArgs.Add("time", 0.2f);
		// iTween calls SetColor on the shadow's object with each interpolated colour.
		fadeArgs.Add("onupdate", "SetColor");
		iTween.ValueTo(shadow.gameObject, fadeArgs);
	}
	
	public virtual void HidePuzzleComplete() {
		{
			Vector3 position = widget.transform.localPosition;
			// Show restores the saved z, so this offset only lasts until the next Show.
			position.z = -1000;
			widget.transform.localPosition = position;
		}
		var fadeArgs = new Hash();
		// The fade starts from the shadow's current colour, so a hide that begins in the middle of
		// a fade-in does not jump.
		fadeArgs.Add("from", shadow.color);
		fadeArgs.Add("to", transparent);
		fadeArgs.Add("time", 0.2f);
		fadeArgs.Add("onupdate", "SetColor");
		iTween.ValueTo(shadow.gameObject, fadeArgs);
	}

	public virtual void Main() {
	}
}
