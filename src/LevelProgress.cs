/*
 * Drives a HUD panel that shows clears achieved against clears needed, a progress bar, a floating
 * "+N" label and a powerup countdown. SetClearsCurrent animates the counter and calls UpdateBar,
 * which starts ProgressBar.AnimateProgress with the current-to-needed ratio. On a gain it also
 * slides the plus label back to a cached rest position and then hides it. Awake must run before
 * SetClearsCurrent so that the rest position exists. SetToPuzzleMode moves the text objects and
 * sets a flag that makes SetPowerups ignore every later call.
 */
using System;
using UnityEngine;
using System.Collections;
using Boo.Lang;
using UnityScript.Lang;
using System.Collections.Generic;

[Serializable]
public partial class LevelProgress : HudElement {
	public LevelTextUpdate clearsCurrent;
	public LevelTextUpdate clearsNeeded;
	public ProgressBar progressBar;
	public TextMesh plusIndicator;
	public LevelTextUpdate powerupIndicator;
	private     int _clearsNeeded;
	private     int _clearsCurrent;
	private     Vector3 _plusIndicatorPosition;
	private     bool _isPuzzleMode = false;
	
	public virtual void Awake (){
		var plusIndicatorPos = plusIndicator.transform.position;
		plusIndicatorPos.x = -16.731f;
		plusIndicator.transform.position = plusIndicatorPos;
		// Cached after x is forced, so each plus animation slides back to this exact point.
		_plusIndicatorPosition = plusIndicator.transform.position;
	}
	
	public virtual void Start (){
		ShowPlusIndicator(false);
		
	}
	
	public  virtual void  SetToPuzzleMode (){
		        // hacky
        #region TextMesh
        Transform transform = powerupIndicator.transform;
        Vector3 localPosition = transform.localPosition;
        localPosition.x = 0.362f;
        transform.localPosition = localPosition;

        localPosition = transform.localPosition;
        localPosition.z = 0.25f;
        transform.localPosition = localPosition;

        powerupIndicator.txt.text = "CLEARED";
        powerupIndicator.txt.characterSize = 0.25f;

        transform = clearsCurrent.transform.parent;
        localPosition = transform.localPosition;
        localPosition.x=0.4075f;
        transform.localPosition = localPosition;

        localPosition = transform.localPosition;
        localPosition.z = 0.5528f;
        transform.localPosition = localPosition;

        clearsNeeded.gameObject.active = false;
        #endregion
        
        // Re-captures the label's current world position as the new slide target.
        _plusIndicatorPosition = plusIndicator.transform.position;
        // From here on SetPowerups returns without changes, so the "CLEARED" label is never
        // overwritten.
        _isPuzzleMode = true;
	}
	
	/// <summary>
	/// This is an iterator, so it only runs when the caller passes it to StartCoroutine.
	/// </summary>
	public  virtual  IEnumerator SetClearsCurrent (int value){
		// The delta can be zero or negative; only a positive gain shows the plus label.
		var delta = value - _clearsCurrent;
		_clearsCurrent = value;

		// Each clear adds 0.1s, clamped to 0.6–0.78s: a delta of 3 gives 0.3 → 0.6, 7 gives 0.7,
		// and 10 gives 1.0 → 0.78.
		float time = Mathf.Clamp(0.1f * Mathf.Abs(delta), 0.6f, 0.78f);
		clearsCurrent.AnimateToValue(_clearsCurrent, time);
		UpdateBar(time);
		if( delta > 0 ) {
			// A literal backslash followed by the gain, so a delta of 2 shows "\2".
			plusIndicator.text = @"\" + delta;
			plusIndicator.transform.position = _plusIndicatorPosition;
			// Starts one unit lower in z than the rest position, then tweens back to it in half
			// the animation time.
			float z = plusIndicator.transform.position.z - 1;

			Vector3 position = plusIndicator.transform.position;
			position.z = z;
			plusIndicator.transform.position = position;

			ShowPlusIndicator(true);
			iTween.MoveTo(plusIndicator.gameObject, _plusIndicatorPosition, time / 2);

			
			// Keeps the label visible for 1.25 × time, e.g. 0.75s when time is 0.6.
			yield return new WaitForSeconds(1.25f * time);
			
			ShowPlusIndicator(false);
		}
	}
	
	public  virtual  void Show (){
		base.Show();
		ShowPlusIndicator(false);
		
	}
	
	public virtual void ShowPlusIndicator (bool show){
		plusIndicator.renderer.enabled = show;
		
	}
	
	public virtual void SetClearsNeeded (int value){
		_clearsNeeded = value;
		clearsNeeded.AnimateToValue(_clearsNeeded, 1f);
		ShowPlusIndicator(false);
		
	}
	
	public  virtual  void  SetPowerups (int value){
		if( !_isPuzzleMode ) {
			// Both 99 and 0 show the fixed text instead of a countdown.
			if( value == 99 || value == 0 ) {
				powerupIndicator.txt.text = "NO POWERUPS";
			} else {
				// The format is set before animating so that each tweened number renders with the
				// prefix.
				powerupIndicator.numberFormat = "POWERUP IN {0}";
				powerupIndicator.AnimateToValue(value, 0.2f);
			}
		}
	}
	
	public  virtual  void  UpdateBar (float time){
		// Uses 0 when nothing is needed, to avoid dividing by zero; 3 of 12 gives 0.25. A ratio
		// above 1 ends on ProgressBar's last frame.
		var val = _clearsNeeded != 0 ? (float)_clearsCurrent / (float)_clearsNeeded : 0;
		StartCoroutine (progressBar.AnimateProgress(val, time));
	}
}
