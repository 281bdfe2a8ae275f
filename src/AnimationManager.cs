using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// Tracks running GameAnimations and the coroutines of action handlers. An animation whose action was
// queued with WaitFor.NONE (or a handler coroutine of such an action) does not block isRunning;
// everything else does (an animation without an action blocks too).
public class AnimationManager {
	private class Routine {
		public MonoBehaviour owner;
		public bool blocking;
		public bool done;
	}

	private List<GameAnimation> _animations = new List<GameAnimation>();
	private List<Routine> _routines = new List<Routine>();

	public virtual void Run(GameAnimation anim){
		if(!_animations.Contains(anim)) _animations.Add(anim);
		anim.StartCoroutine(anim.StartAnimation());
	}

	public virtual void Complete(GameAnimation anim){
		_animations.Remove(anim);
	}

	public virtual void RunRoutine(MonoBehaviour owner, IEnumerator routine, bool blocking){
		Routine r = new Routine();
		r.owner = owner;
		r.blocking = blocking;
		_routines.Add(r);
		owner.StartCoroutine(Track(r, routine));
	}

	private IEnumerator Track(Routine r, IEnumerator routine){
		yield return r.owner.StartCoroutine(routine);
		r.done = true;
	}

	// Destroyed animations and finished or orphaned routines are dropped here.
	private void Prune(){
		_animations.RemoveAll(a => !a);
		_routines.RemoveAll(r => r.done || !r.owner);
	}

	public virtual bool isRunning {
		get {
			Prune();
			foreach(GameAnimation a in _animations) if(a.action == null || a.action.waitFor == WaitFor.COMPLETE) return true;
			foreach(Routine r in _routines) if(r.blocking) return true;
			return false;
		}
	}

	public virtual bool hasAnimations {
		get {
			Prune();
			return _animations.Count > 0 || _routines.Count > 0;
		}
	}

	public virtual void Clear(){
		_animations.Clear();
		_routines.Clear();
	}
}
