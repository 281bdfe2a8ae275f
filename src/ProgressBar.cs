/*
 * Renders a progress bar as a sprite-sheet frame on a Quad named "Bar". Progress from 0 to 1 picks
 * one of 63 cells in an 8×8 UV grid. AnimateProgress tweens the progress through UpdateProgress
 * and flashes the bar's colour to black and back. Because of ExecuteInEditMode, Awake also runs in
 * the editor.
 */
using System;
using UnityEngine;
using System.Collections;
using Boo.Lang;
using UnityScript.Lang;

[ExecuteInEditMode]
[Serializable]
public partial class ProgressBar : MonoBehaviour {
	private     Quad _bar;
	private     float _progress;
	private     UnityEngine.Color _color;
	public virtual void Awake (){
		// Searches the whole scene by name and takes the first "Bar" found.
		_bar = (Quad)GameObject.Find("Bar").GetComponent(typeof(Quad));

		_color = _bar.color;

		UpdateProgress(0f);
		
	}
	
	public  virtual  void UpdateProgress (float value){
		// Goes through the property so that the UV frame updates too.
		progress = value;
		
	}
	
	public  virtual  IEnumerator AnimateProgress (float value, float time){
		iTween.Stop(gameObject);
		iTween.Stop(_bar.gameObject);
		yield return null;
		// animateValue
		iTween.ValueTo(gameObject, new Hashtable { {"name", "AnimateToValue"}, {"from", _progress}, {"to", value}, {"time", time}, {"onupdate", "UpdateProgress"} });

		// The first half fades to black; the second tween starts after time/2 and restores the
		// cached colour.
		iTween.ValueTo(_bar.gameObject, new Hashtable { {"name", "SetColor"}, {"from", _color}, {"to", Color.black}, {"time", time / 2}, {"onupdate", "SetColor"} });
		iTween.ValueTo(_bar.gameObject, new Hashtable { {"name", "SetColor"}, {"from", Color.black}, {"to", _color}, {"delay", time / 2}, {"time", time / 2}, {"onupdate", "SetColor"} });
	}
	
	private  void  _updateFrame (){
		// Progress 0.5 gives frame 31, which is row 3, column 7, offset (0.875, 0.5). Rows are
		// counted from the texture's top, and values outside 0–1 clamp to the first or last frame.
		var frame = (int) Mathf.Clamp(_progress * 62, 0, 62);
		var row = frame / 8;
		var column = frame - 8 * row;
		var offsetX = column * 0.125f;
		var offsetY = 1 - row * 0.125f - 0.125f;

		_bar.uvOffset = new Vector2(offsetX, offsetY);
	}
	public virtual  float  progress
	{		get
		{
			return _progress;
		}
		set
		{
			_progress = value;
			_updateFrame();
		}
	}
}
