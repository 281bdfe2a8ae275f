using UnityEngine;

// The MusicBox (music area) sits on the same GameObject and takes the audio messages.
[System.Serializable]
public class Managers : MonoBehaviour {
	public static Managers instance;
	public static ActionManager Actions = new ActionManager();
	public static AnimationManager Animator = new AnimationManager();

	public virtual void Awake(){
		instance = this;
	}
}
