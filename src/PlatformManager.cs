using UnityEngine;
using System.Collections.Generic;

// Tells platform-specific objects which platform runs: once when they register, again on a change.
[System.Serializable]
public class PlatformManager : MonoBehaviour {
	public static PlatformManager instance;

	public Platform platform = Platform.DESKTOP;

	private List<IPlatformSpecific> _listeners = new List<IPlatformSpecific>();

	public virtual void Awake() {
		instance = this;
	}

	public virtual void AddSpecific(IPlatformSpecific listener) {
		_listeners.Add(listener);
		listener.OnPlatformChanged(platform);
	}

	public virtual void RemoveSpecific(IPlatformSpecific listener) {
		_listeners.Remove(listener);
	}

	public virtual void SetPlatform(Platform newPlatform) {
		platform = newPlatform;
		foreach (IPlatformSpecific listener in _listeners.ToArray()) {
			// Listeners are not always removed when destroyed.
			Object o = listener as Object;
			if (!ReferenceEquals(o, null) && !o) continue;
			listener.OnPlatformChanged(platform);
		}
	}
}
