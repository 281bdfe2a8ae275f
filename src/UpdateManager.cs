/*
 * Reacts to each platform notification: on CPSTORE the update dialog appears once, and on any
 * other platform StartLoader is broadcast to this object and its children.
 */
using UnityEngine;

[System.Serializable]


public class UpdateManager : MonoBehaviour, IPlatformSpecific {
	public GameObject dialog;
	private bool waitForUpdate = false;
	private Platform platform;
	private bool initialized = false;
	
	public void Start() {
		PlatformManager.instance.AddSpecific(this);	
	}
	
	public void OnPlatformChanged(Platform platform) {
		this.platform = platform;
		if (platform == Platform.CPSTORE) {
			if (!initialized) {
				initialized = true;	
				// The store's update check stood here: the dialog offers the upgrade.
				dialog.SetActiveRecursively(true);
			}
		}
		else {
			BroadcastMessage("StartLoader");
		}
	}
	
	public void ButtonClicked(string type) {
		switch (type) {
			case "Skip":
				waitForUpdate = false;
				BroadcastMessage("StartLoader");
				break;
			case "Upgrade":
				Application.OpenURL("https://store.example/");
				Application.Quit();
				break;
		}
		// The dialog closes after any button, even an unknown type, which then starts nothing.
		dialog.SetActiveRecursively(false);
	}
	
	public void OnDestroy() {
		PlatformManager.instance.RemoveSpecific(this);
	}
}
