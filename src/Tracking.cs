/*
 * Forwards named analytics events to every analytics component on analyticsObject, tagged with a
 * fixed identifier. Start registers the static instance and fills googles, then logs a first-run
 * event once, as recorded in PlayerPrefs, and an open event. Quitting logs a close event. All the
 * static Track overloads route to the string version and need Start to have run first.
 */
using UnityEngine;

[System.Serializable]
public class Tracking : MonoBehaviour {
	[System.NonSerialized] private static Tracking instance;

	public GameObject analyticsObject;

	[System.NonSerialized] public static string APPLICATION_FIRST_RUN = "ApplicationFirstRun";
	[System.NonSerialized] public static string APPLICATION_OPEN = "ApplicationOpen";
	[System.NonSerialized] public static string APPLICATION_CLOSE = "ApplicationClose";
	[System.NonSerialized] public static string GAME_START = "GameStart";
	[System.NonSerialized] public static string LEVEL_START = "LevelStart";
	[System.NonSerialized] public static string LEVEL_RESTART = "LevelRestart";
	[System.NonSerialized] public static string LEVEL_COMPLETE = "LevelComplete";
	[System.NonSerialized] public static string LEVEL_FAILED = "LevelFailed";
	[System.NonSerialized] public static string TWITTER = "Twitter";
	[System.NonSerialized] public static string FACEBOOK = "Facebook";

	[System.NonSerialized] public static string IDENTIFIER = "fractal_ipad";

	public Google[] googles;

	public virtual void Start () {
		instance = this;

		var comps = analyticsObject.GetComponents(typeof(Google));
		
		var data = new UnityScript.Lang.Array();

		foreach (var google in comps) {
			data.push(google);
		}

		// Replaces whatever googles held in the inspector.
		googles = (Google[])data.ToBuiltin(typeof(Google));
		
		// GetInt returns 0 for a missing key, so the run counts as first until the flag is stored
		// as 1.
		if (PlayerPrefs.GetInt(APPLICATION_FIRST_RUN) == 0) {
			Tracking.Track(APPLICATION_FIRST_RUN);

			PlayerPrefs.SetInt(APPLICATION_FIRST_RUN, 1);
		}
		
		Tracking.Track(APPLICATION_OPEN);
	}

	public virtual void OnApplicationQuit () {
		Tracking.Track(APPLICATION_CLOSE);
	}
	
	public static void Track (string eventName) {
		// Events without a parameter send an empty string; the int overload sends its decimal
		// text.
		Track(eventName, string.Empty);
	}
	
	public static void Track (string eventName, int parameter) {
		Track(eventName, parameter.ToString());
	}

	public static void Track ( string eventName, string parameter ) {
		foreach (var google in instance.googles) {
			google.logEvent(IDENTIFIER, eventName, parameter);
		}
	}
}
