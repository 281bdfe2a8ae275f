using UnityEngine;

[System.Serializable]
public class ScrollerButton : MonoBehaviour {
	public Scroller scroller;
	
	/// <summary>
	/// Fires only if the touch was a tap and not a scroll.
	/// </summary>
	public virtual void OnTouchUp () {
		if (scroller.IsPressPossible()) OnTouch();
	}
	
	/// <summary>
	/// Override to handle a confirmed tap.
	/// </summary>
	public virtual void OnTouch () {
	
	}

	/// <summary>
	/// Override to show whether this button is the selected one.
	/// </summary>
	public virtual void SetEnabled (bool enabled) {
	}
}
