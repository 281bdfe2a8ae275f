/*
 * Shows queued alert popups one at a time. EventPopup adds an action to the queue and starts
 * RunPopupQueue if it is idle. DoPopup fills in the type, title and text, resizes the background
 * to fit, scales the popup in and holds it, then scales it out. Between popups the object sits at
 * z -1000, and DoPopup moves it back to the z stored in Start only while one is showing.
 * ClearQueue drops everything pending and parks the popup again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class HudPopup :MonoBehaviour{
	public GameObject center;
	public Quad alert;
	public Quad hex;
	public BorderedQuad background;
	public TextMesh title;
	public TextMesh content;
	public Quad shadow;
	public float popInTime;
	public float displayTime;
	public float popOutTime;
	/// <summary>
	/// Holds the inspector's displayTime, because DoPopup overwrites displayTime for each popup.
	/// </summary>
	private float _defaultDisplayTime;
	private float _padding=1f;
	private Dictionary<PopupAlertType, string> _typeTitles;
	private Vector3 _startScale;
	private Queue<ActionPopup> _popupQueue;
	private float _startZ;
	private bool _running;
	
	public virtual void Awake(){
		_popupQueue=new Queue<ActionPopup>();
		// SetType looks up a title here for each alert type. A type with no entry makes the lookup
		// throw.
		_typeTitles=new Dictionary<PopupAlertType, string>() { { PopupAlertType.WARNING, "WARNING:" }, { PopupAlertType.CRITICAL, "CRITICAL:" }, { PopupAlertType.INFO, "FYI:" }, { PopupAlertType.ACHIEVEMENT, "ACHIEVEMENT:" } }; ;
	}
	
	public virtual void Start(){
		_startZ=this.transform.localPosition.z;
		_startScale=this.transform.localScale;
		_defaultDisplayTime=displayTime;
		// Parks the popup out of view until the first popup runs.
		this.transform.localPosition=new Vector3(this.transform.localPosition.x,this.transform.localPosition.y,-1000);
		Managers.Actions.Listen ("hud", this);
	}
	
	public virtual void SetContent (string content){
		this.content.text=content.ToUpper ();
		this._Recenter ();
	}
	
	public virtual void SetType (PopupAlertType type){
		// Each type selects a horizontal region of the alert texture. ACHIEVEMENT, and any type
		// not listed, uses offset zero.
		Vector2 uvOffset=Vector2.zero;
		if (type == PopupAlertType.WARNING){
			uvOffset=new Vector2(0.375f,0);
		}
		else if (type == PopupAlertType.CRITICAL){
			uvOffset=new Vector2(0.125f,0);
		}
		else if (type == PopupAlertType.INFO){
			uvOffset=new Vector2(0.25f,0);
		}
		else if (type == PopupAlertType.ACHIEVEMENT){
			uvOffset=new Vector2(0,0);
		}
		alert.uvOffset=uvOffset;
		title.text=this._typeTitles [type];
	}
	
	public virtual void SetTitle (string title){
		this.title.text=title.ToUpper ();
	}
	
	public virtual void ClearQueue (){
		this._popupQueue.Clear ();
		// Coroutines started by name can only be stopped by name, so both names are stopped here.
		this.StopCoroutine ("RunPopupQueue");
		this.StopCoroutine ("DoPopup");
		iTween.Stop (this.gameObject);
		this.transform.localPosition=new Vector3(this.transform.localPosition.x,this.transform.localPosition.y,-1000);
		this._running=false;
	}
	
	public virtual void EventPopup (ActionPopup action){
		this._popupQueue.Enqueue (action);
		// _running keeps a single runner, and new actions only join the queue the runner is
		// already draining.
		if (!this._running){
			this.StartCoroutine ("RunPopupQueue");
		}
	}
	
	public virtual IEnumerator RunPopupQueue (){
		this._running=true;
		while (this._popupQueue.Count != 0){
			// Waits for each DoPopup to finish before taking the next action, so popups never
			// overlap.
			yield return this.StartCoroutine ("DoPopup", this._popupQueue.Dequeue ());
		}
		this._running=false;
	}
	
	public virtual IEnumerator DoPopup (ActionPopup action){
		this.transform.localPosition=new Vector3(this.transform.localPosition.x,this.transform.localPosition.y,-1000);
		this.transform.localScale=this._startScale;
		this.SetType (action.popupAlertType);
		this.SetContent (action.content);
		// An empty title keeps the default title that SetType just set.
		if (action.title != String.Empty){
			this.SetTitle (action.title);
		}
		// A showTime of 0 means the default display time is used.
		if (action.showTime != 0){
			this.displayTime=action.showTime;
		}
		else{
			this.displayTime=this._defaultDisplayTime;
		}
		this.transform.localPosition=new Vector3(this.transform.localPosition.x,this.transform.localPosition.y,this._startZ);
		this.transform.localScale=Vector3.one * 0.2f;
		iTween.ScaleTo(this.gameObject,iTween.Hash ("scale", this._startScale, "time", this.popInTime, "easetype", "easeOutElastic"));
		// The hold starts with the pop-in, so the popup stays fully shown for about displayTime.
		yield return new WaitForSeconds (popInTime + displayTime);
		iTween.ScaleTo(this.gameObject,iTween.Hash ("scale", Vector3.one * 0.2f, "time", this.popOutTime, "easetype", "linear"));
		yield return new WaitForSeconds (popOutTime);
		this.transform.localPosition=new Vector3(this.transform.localPosition.x,this.transform.localPosition.y,-1000);
	}
	
	public virtual void OnDestroy (){
		Managers.Actions.StopListen ("hud", this);
	}
	
	private void _Recenter (){
		// The background must reach past the content's right edge: its parent's x offset plus the
		// text width plus 1 unit of padding.
		float requiredWidth=this.content.transform.parent.localPosition.x + this.content.renderer.bounds.size.x + this._padding;
		var backgroundSize=this.background.size;
		backgroundSize.x=requiredWidth;
		this.background.size=backgroundSize;		
		// Setting the offset to half the width keeps the background's left edge fixed while it
		// grows to the right.
		var centerX=this.background.size.x / 2;
		var backgroundOffset=this.background.offset;
		backgroundOffset.x=centerX;
		this.background.offset=backgroundOffset;		
		// Shifts the center object left by half the background width, less a quarter of the hex
		// width.
		var xCenter=- (this.background.size.x / 2 - this.hex.size.x / 4);
		var centerPosition=this.center.transform.position;
		centerPosition.x=xCenter;
		this.center.transform.position=centerPosition;		
		// The shadow is kept 6 units wider than the background.
		var width=this.background.size.x + 6;
		var shadowSize=this.shadow.size;
		shadowSize.x=width;
		this.shadow.size=shadowSize;
	}
}
