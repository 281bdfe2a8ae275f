/*
 * Listens on the "playbyplay" channel for callout, clear and suffix actions. It keeps one callout
 * per type and redraws the text as the sorted callouts joined by " + ", followed by the suffix,
 * wrapped at 40 and uppercased. The fade methods end in ShowPlayByPlay(false), which hides the
 * renderer and empties the text.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityScript.Lang;
using System.Collections.Generic;

[RequireComponent (typeof(TextMesh))]
[Serializable]
public partial class PlayByPlay : HudElement {
	private Dictionary<string, PlayCallout> plays = new Dictionary<string, PlayCallout>();
	private List<PlayCallout> playList = new List<PlayCallout>();
	
	private TextMesh _text;
	private String _suffix;

	public virtual void Awake (){
		_text = (TextMesh)GetComponent(typeof(TextMesh));
		_text.text = string.Empty;
		
	}
	
	public virtual void Start (){
		Managers.Actions.Listen("playbyplay", this);
	}
	
	public virtual void EventPlayCallout (ActionPlayCallout action){
		AddPlay(action.play, action.count);
	}
	
	public virtual void EventClearPlayCallouts (ActionClearPlayCallouts action){
		// Only the stored plays are dropped; the text already shown is not changed here.
		plays.Clear();
	}
	
	public virtual void EventSetPlayCalloutSuffix (ActionSetPlayCalloutSuffix action){
		SetSuffix(action.suffix);
	}
	
	public virtual void AddPlay (PlayCallout play, int count){
		play.count = count;
		// A repeat of one type adds to its count (2 then 3 gives 5), while BOARD_CLEARED replaces
		// the stored entry.
		if( plays.ContainsKey(play.type) && play.type != BoardAction.BOARD_CLEARED ) {
			plays[play.type].count += play.count;
		} else {
			plays[play.type] = play;
		}
		// This type always shows a count of 1, whatever was passed or accumulated.
		if( play.type == BoardAction.LAST_PUSH_SURVIVAL ) {
			plays[play.type].count = 1;
		}
		plays[play.type].rank = 0;
		StartCoroutine (_redraw());
	}
	
	public virtual void ClearPlays (){
		// iTween calls ShowPlayByPlay by name once the 0.2s fade after a 1s delay ends, so
		// renaming that method breaks the hide.
		iTween.FadeTo(gameObject, new Hashtable { {"alpha", 0}, {"time", 0.2f}, {"delay", 1}, {"oncomplete", "ShowPlayByPlay"}, {"oncompleteparams", false} });
	}
	
	public virtual void FadePlays (){
		iTween.FadeTo(gameObject, new Hashtable { {"alpha", 0}, {"time", 0.2f}, {"oncomplete", "ShowPlayByPlay"}, {"oncompleteparams", false} });
		
	}
	
	public virtual void ShowPlayByPlay (bool show){
		renderer.enabled = show;
		if( !show ) {
			_text.text = string.Empty;
		}
		
	}
	
	public virtual void SetSuffix (String suffix){
		_suffix = suffix;
		StartCoroutine (_redraw());
	}
	
	public virtual void OnDestroy (){
		Managers.Actions.StopListen("playbyplay", this);
	}
	
	private  IEnumerator _redraw (){
		// Cancels any pending fade-out so it cannot blank the text drawn below.
		iTween.Stop(gameObject);
		yield return null;
		ShowPlayByPlay(true);
		iTween.FadeTo(gameObject, 1f, 0f);

		playList.Clear();
		foreach( PlayCallout play in plays.Values ) {
			playList.Add(play);
		}
		String text = string.Empty;
		if( playList.Count == 0 ) {
			// With no plays, the previous text is left in place.
			yield break;
		}

		// Uses PlayCallout's own default ordering.
		playList.Sort();
		// Plays A, B and C give "A + B + C suffix".
		while( playList.Count > 1 ) {
			var play = playList[0];
			playList.RemoveAt(0);
			text += play + " + ";
		}
		text += playList[0];
		text += " " + _suffix;

		text = Utils.WordWrap(text, 40);
		_text.text = text.ToUpper();
	}
}
