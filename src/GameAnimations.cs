/*
 * Defines three game animations that take a GameAction in Initialize, play in StartAnimation and
 * report to Managers.Animator.Complete from OnComplete, which ignores any animation other than
 * itself. GASlideFrom tweens its object to a hex's board position with iTween, and the tween's
 * completion callback reaches OnComplete. GAStartFlash lays pooled flash hexes over a seed group's
 * area with staggered starts, then fades them, shakes the camera, plays sounds and pools them
 * again. GAStartLevel starts the level coroutine and completes at once.
 */
using System;
using System.Collections;
using Boo.Lang;
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class GASlideFrom : GemAnimation
{
	
	public Hex hex;
	
			/// <summary>
			/// Shared by every instance: each Initialize gives its current value to id and then
			/// advances it, so ids follow creation order from 0.
			/// </summary>
			[NonSerialized]
	public static int ID;
	
			public int id;
	
	public override void Initialize(GameAction action, Hex hex)
	{
		this.id = GASlideFrom.ID;
		GASlideFrom.ID++;
		this.hex = hex;
		Initialize(action);
	}
	
	
	public override System.Collections.IEnumerator StartAnimation()
	{
		Vector3 destination = HexMap.HexToPoint(hex);
		// Stops any tween named Intro on this object so it cannot fight the move, then waits one
		// frame before the move starts.
		iTween.Stop(this.gameObject, "Intro");
		yield return null;
		
		gem.SetGemSize(Gem.scale);
		Hash args = new Hash();
		args.Add("position", destination);
		args.Add("time", Gem.animSpeed);
		args.Add("oncomplete", "OnComplete");
		args.Add("easetype", "linear");
		// Passes this instance back to OnComplete, which returns early unless the argument is this
		// same animation.
		args.Add("oncompleteparams", this);
		args.Add("forceoncomplete", true);
		iTween.MoveTo(this.gameObject, args);
	}
	
	
	public override void OnComplete(GameAnimation anim)
	{
		if (anim != this) {
			return;
		}
		
		Managers.Animator.Complete(this);
// Removes only this component, not the GameObject it sits on.
UnityEngine.Object.Destroy(this);
	}
}

[System.Serializable]
public class GAStartFlash : GameAnimation
{
	
	public GameObject FlashPrefab;
	
	public SeedGroup seedGroup;
	
	public bool zoom;
	
	public int screenShakeAmount;
	
	public float crawlTime;
	
	private System.Collections.Generic.List<GameObject> flashes;
	
	public GAStartFlash()
	{
		this.crawlTime = 0.01f;
		this.flashes = new System.Collections.Generic.List<GameObject>();
	}
	
	
	public override void Initialize(GameAction action)
	{
		ActionStartFlash startFlash = action as ActionStartFlash;
		this.seedGroup = startFlash.seedGroup;
		this.zoom = startFlash.zoom;
		this.screenShakeAmount = ((int) startFlash.screenShakeAmount);
		base.Initialize(action);
	}
	
	
	public override System.Collections.IEnumerator StartAnimation()
	{
		GameObject parent = Game.instance.board;
		Vector3 avgPos = Vector3.zero;
		ActionStartFlash flash = action as ActionStartFlash;
		
		// Create all the hex flashes
		var area = this.seedGroup.area;
		foreach( var hex in area ) {
			// Each hex's step sets its start delay: with crawlTime 0.01, a hex at step 5 begins
			// flashing after 0.05 seconds, so flashes appear in step order.
			int step = seedGroup.areaTiming[hex];
				
			GameObject flashHex = ObjectPool.instance.GetObjectForType( "FlashHex", false );
			flashHex.transform.position = transform.position;
			HexPosition hexPos = (HexPosition) flashHex.GetComponent(typeof(HexPosition));
			hexPos.hex = hex;
			flashHex.transform.parent = this.transform;
			
			flashHex.AddComponent(typeof(GAFlashHex));
			flashHex.SendMessage("StartAnimation", step * this.crawlTime);
			this.flashes.Add(flashHex);
			avgPos += HexMap.HexToPoint(hex);
		}
		// Average of the hex positions, used as the spot for the sounds and the camera zoom.
		avgPos /= seedGroup.area.Length;
		
		// Only the ELECTRIFY case sets sfx, and the second switch destroys it only in that same
		// case.
		Sfx sfx = null;
		switch( flash.type ) {
			case GemType.BLOOM:
			case GemType.EXPLODE:
				SfxManager.instance.PlaySound("StartAction", avgPos);
				break;
			case GemType.ELECTRIFY:
				sfx = SfxManager.instance.CreateSound("Electrify");
				sfx.loop = true;
				this.StartCoroutine_Auto(sfx.PlaySound());
				break;
		}
		
		if (this.zoom) {
			Cameras.instance.BroadcastMessage("SlowMoZoom", avgPos);
		}


		// Waits out the area's delay measured in steps, so a delay of 30 steps at 0.01 gives 0.3
		// seconds.
		var timing = seedGroup.areaTimingDelay * crawlTime;
		yield return new WaitForSeconds(timing);
		
		// Fade out all the flashes.
		
		foreach( GameObject flashHex in this.flashes ) {
			flashHex.SendMessage("DoFadeOut", Gem.animSpeed * 2);
		}
		// The wait matches the fade length, so the shake and final sound come after the flashes
		// have faded.
		yield return new WaitForSeconds(Gem.animSpeed * 2);
		
		if (this.screenShakeAmount > 0) {
			Cameras.instance.BroadcastMessage("ScreenShake", this.screenShakeAmount);
		}
		
		switch (flash.type)
		{
			case GemType.BLOOM:
				SfxManager.instance.PlaySound("Bloom", avgPos);
				break;
			case GemType.ELECTRIFY:
				Destroy(sfx.gameObject);
				SfxManager.instance.PlaySound("Thunder", avgPos);
				break;
			case GemType.EXPLODE:
				SfxManager.instance.PlaySound("Explode", avgPos);
				break;
		}
		
		this.OnComplete(this);
	}
	
	
		    public override void OnComplete(GameAnimation anim)
	{
		if (anim != this) {
			return;
		}
		foreach( var flashHex in flashes ) {
			flashHex.SendMessage("ResetFlash");
			
			// A flash the pool does not take back is destroyed instead.
			if ( !ObjectPool.instance.PoolObject(flashHex) ) {
				Destroy(flashHex);
			}
		}
		flashes.Clear();
		
		Managers.Animator.Complete(this);
		// Unlike the other animations, this destroys the whole GameObject rather than just the
		// component.
		Destroy(this.gameObject);
	}
}

[System.Serializable]
public class GAStartLevel : GameAnimation
{
	
	public override void Initialize(GameAction action)
	{
		base.Initialize(action);
	}
	
	
	public override System.Collections.IEnumerator StartAnimation()
	{
		ActionStartLevel startLevel = action as ActionStartLevel;
		// Completion is reported right after the level coroutine starts, not when the level
		// finishes.
		this.StartCoroutine_Auto(Game.instance.StartLevel(startLevel.level));
		OnComplete(this);
		// Not an iterator, so the body runs as soon as StartAnimation is called and the caller
		// gets nothing to step through.
		return UnityScript.Lang.UnityRuntimeServices.EmptyEnumerator;
	}

	
	public override void OnComplete(GameAnimation anim)
	{
		if (anim != this) {
			return;
		}
		
		Managers.Animator.Complete(this);
UnityEngine.Object.Destroy(this);
	}
}
