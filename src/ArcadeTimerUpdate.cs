using UnityEngine;
using System.Collections;

/// <summary>
/// The "+N" bonus next to the arcade clock (a TextMesh on this object), with an optional
/// level-complete line; it pops in, stays a moment and hides.
/// </summary>
[System.Serializable]
public class ArcadeTimerUpdate : MonoBehaviour
{
	public TextMesh levelCompleteText;
	public float displayTime = 1.5f;
	private Vector3 _scale;
	private int _shown;

	public virtual void Awake()
	{
		_scale = transform.localScale;
		_show(false, false);
	}

	public virtual IEnumerator AddTime(float seconds, bool showLevelComplete)
	{
		// AddTime(0) at level 0 only refreshes the HUD.
		if (seconds <= 0 && !showLevelComplete) yield break;
		var shown = ++_shown;
		((TextMesh)GetComponent(typeof(TextMesh))).text = seconds > 0 ? string.Format("+{0:0}", seconds) : string.Empty;
		_show(true, showLevelComplete);
		iTween.Stop(gameObject);
		transform.localScale = _scale * 0.2f;
		iTween.ScaleTo(gameObject, iTween.Hash("scale", _scale, "time", 0.5f, "easetype", "easeOutElastic"));
		yield return new WaitForSeconds(displayTime);
		// A later bonus that arrived meanwhile keeps the display.
		if (shown == _shown) _show(false, false);
	}

	private void _show(bool bonus, bool levelComplete)
	{
		renderer.enabled = bonus;
		if (levelCompleteText) levelCompleteText.renderer.enabled = levelComplete;
	}
}
