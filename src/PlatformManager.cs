using UnityEngine;

// Tells platform-specific objects which platform runs when they register. The platform is set once
// at boot and never changes, so no listener is kept.
[System.Serializable]
public class PlatformManager : MonoBehaviour {
	public static PlatformManager instance;

	public Platform platform = Platform.DESKTOP;

	public virtual void Awake() {
		instance = this;
	}

	public virtual void AddSpecific(IPlatformSpecific listener) {
		listener.OnPlatformChanged(platform);
	}

	public virtual void RemoveSpecific(IPlatformSpecific listener) {
	}
}
