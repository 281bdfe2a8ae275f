using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

// Holds queued GameActions by beat and dispatches a beat's actions to the listeners of their channel as
// "Event" + (type name without "Action"), e.g. ActionPushFrom -> EventPushFrom(ActionPushFrom).
// A plain Queue() lands in the next Beat() (a beat leaves the list before it is dispatched, so actions
// its handlers queue wait for the following Beat()); BeatPosition.AFTER lands one beat later.
public class ActionManager {
	private Dictionary<string, List<Component>> _listeners = new Dictionary<string, List<Component>>();
	private List<List<GameAction>> _beats = new List<List<GameAction>>();
	private List<GameAction> _dispatching = new List<GameAction>();

	public virtual void Listen(string channel, Component listener){
		List<Component> list;
		if(!_listeners.TryGetValue(channel, out list)){
			list = new List<Component>();
			_listeners[channel] = list;
		}
		if(!list.Contains(listener)) list.Add(listener);
	}

	public virtual void StopListen(string channel, Component listener){
		List<Component> list;
		if(_listeners.TryGetValue(channel, out list)) list.Remove(listener);
	}

	public virtual void Queue(GameAction action){
		BeatList((action.beat == BeatPosition.AFTER ? 1 : 0)).Add(action);
	}

	public virtual bool hasMore {
		get {
			if(_dispatching.Count > 0) return true;
			foreach(List<GameAction> beat in _beats) if(beat.Count > 0) return true;
			return false;
		}
	}

	public virtual void Beat(){
		if(_beats.Count == 0) return;
		// The beat leaves the list before dispatch, so handlers queue into the following beats.
		List<GameAction> beat = _beats[0];
		_beats.RemoveAt(0);
		_dispatching.InsertRange(0, beat);
		while(_dispatching.Count > 0){
			GameAction action = _dispatching[0];
			_dispatching.RemoveAt(0);
			Dispatch(action);
		}
	}

	// n is a beat offset counted like Queue: 0 = the beat a plain Queue() would land in (plus the
	// not yet dispatched rest of the beat being dispatched), 1 = the AFTER beat.
	public virtual void RemoveAction(int index, int n){
		if(n == 0) _dispatching.RemoveAll(a => a.index == index);
		BeatList(n).RemoveAll(a => a.index == index);
	}

	public virtual void Clear(){
		_beats.Clear();
		_dispatching.Clear();
		_listeners.Clear();
	}

	private List<GameAction> BeatList(int offset){
		while(_beats.Count <= offset) _beats.Add(new List<GameAction>());
		return _beats[offset];
	}

	protected virtual void Dispatch(GameAction action){
		List<Component> list;
		if(!_listeners.TryGetValue(action.channel, out list)) return;
		string name = action.GetType().Name;
		if(name.StartsWith("Action")) name = name.Substring(6);
		name = "Event" + name;
		foreach(Component listener in list.ToArray()){
			if(!listener) continue;
			MethodInfo method = FindHandler(listener.GetType(), name, action.GetType());
			if(method == null) continue;
			object result;
			try {
				result = method.Invoke(listener, new object[]{ action });
			} catch(TargetInvocationException e){
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
			if(result is IEnumerator) Managers.Animator.RunRoutine((MonoBehaviour)listener, (IEnumerator)result, action.waitFor == WaitFor.COMPLETE);
		}
	}

	private static MethodInfo FindHandler(System.Type type, string name, System.Type actionType){
		for(; type != null; type = type.BaseType){
			foreach(MethodInfo m in type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)){
				if(m.Name != name) continue;
				ParameterInfo[] p = m.GetParameters();
				if(p.Length == 1 && p[0].ParameterType.IsAssignableFrom(actionType)) return m;
			}
		}
		return null;
	}
}
