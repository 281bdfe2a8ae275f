/*
 * Shows the score and level on a background panel that resizes to fit them. A score change counts
 * the displayed number up to the new value over 1.3 seconds. It also fades in a label with the
 * gain, then fades it out. Each text update repositions the level text and resizes the panel
 * through _resizeContainer.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class HudScore :HudElement{
	private TextMesh _scoreText;
	private TextMesh _lvlText;
	private BorderedQuad _bgQuad;
	private GameObject _scoreTotal;
	private TextMesh _scoreTotalText;
	private int _score;
	public float distance;
	public float borderOffset;
	/// <summary>
	/// The last target passed to UpdateScore. _score is the value currently displayed while the
	/// tween runs.
	/// </summary>
	private int _lastScore;
	
	public virtual void Awake(){
		_scoreText=(TextMesh)this.transform.Find ("Score").gameObject.GetComponent (typeof(TextMesh));
		_lvlText=(TextMesh)this.transform.Find ("CurrentLevel").gameObject.GetComponent (typeof(TextMesh));
		_bgQuad=(BorderedQuad)this.transform.Find ("BackgroundPanel").gameObject.GetComponent (typeof(BorderedQuad));
		_scoreTotal=this.transform.Find ("ScoreTotal").gameObject;
		_scoreTotalText=(TextMesh)_scoreTotal.GetComponent (typeof(TextMesh));
		// Starts the gain label fully transparent.
		_scoreTotal.renderer.material.SetColor ("_Color", new Color(1,1,1,0));
		this.UpdateScoreValue (0);
	}
	
	public virtual void UpdateLevel (int level){
		// For example, level 7 is shown as "LVL07".
		this._lvlText.text=string.Format ("LVL{0:00}", level);
		this._resizeContainer ();
	}
	
	public virtual IEnumerator UpdateScore (int score){
		if (score == this._lastScore){
			yield break;
		}
		iTween.Stop (this.gameObject);
		iTween.Stop (this._scoreTotal);
		yield return null;
		// iTween calls UpdateScoreValue on each frame, so the counter starts from whatever value
		// is showing.
		iTween.ValueTo(this.gameObject,iTween.Hash ("onupdate", "UpdateScoreValue", "from", this._score, "to", score, "time", 1.3f));
		// For example, a score going from 1500 to 2300 shows "800".
		int delta=score - this._lastScore;
		this._scoreTotalText.text=string.Format ("{0:#,0}", delta);
		// Fades the label in over 0.6 seconds, and its completion callback fades it back out.
		iTween.FadeTo(this._scoreTotal,iTween.Hash ("oncomplete", "FadeOutScoreTotal", "oncompletetarget", this.gameObject, "time", 0.6f, "amount", 1));
		this._lastScore=score;
	}
	
	public virtual void FadeOutScoreTotal (){
		iTween.FadeTo(this._scoreTotal,iTween.Hash ("time", 0.6f, "amount", 0));
	}
	
	public virtual void UpdateScoreValue (int value){
		// "#,0" adds group separators, so 12345 shows as 12,345 in cultures that use commas.
		this._scoreText.text=string.Format ("{0:#,0}", value);
		this._score=value;
		this._resizeContainer ();
	}
	
	private void _resizeContainer (){
		var scoreBounds=this._scoreText.renderer.bounds;
		var lvlBounds=this._lvlText.renderer.bounds;
		// Places the level text to the left of the score: the score's x, minus both text widths,
		// minus the gap given by distance.
		var xDist=this._scoreText.transform.position.x - scoreBounds.size.x - lvlBounds.size.x - distance;
		var lvlPos=this._lvlText.transform.position;
		lvlPos.x=xDist;
		this._lvlText.transform.position=lvlPos;
		float lvlX=Mathf.Abs (this._lvlText.transform.localPosition.x);
		// The panel width follows the level text's distance from the parent, plus borderOffset.
		float newWidth=lvlX + borderOffset;
		var bgSize=this._bgQuad.size;
		bgSize.x=newWidth;
		this._bgQuad.size=bgSize;
		// A negative half-offset keeps the panel's right edge fixed as it grows left.
		float offsetX=- 0.5f * lvlX;
		var offset=this._bgQuad.offset;
		offset.x=offsetX;
		this._bgQuad.offset=offset;
	}
}
