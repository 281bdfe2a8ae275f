/*
 * Plays its clip through a newly added AudioSource and, when autoDestroy is set, destroys its
 * GameObject once the clip's length has passed.
 */
using System;
using System.Collections;

[Serializable]
public class Sfx : UnityEngine.MonoBehaviour
{
	public bool loop;
	public UnityEngine.AudioClip sound;
	public bool autoDestroy;
	public float volume;
	
	public Sfx ()
	{
			autoDestroy = true;
			volume = 1.0f;
	}
	
	public virtual IEnumerator PlaySound (int delta)
	{
		gameObject.AddComponent(typeof(UnityEngine.AudioSource));
		
		audio.clip = sound;
		audio.loop = loop;
		audio.volume = volume;

		audio.Play ((uint) delta);
		
		// The wait lasts only the clip's length and does not count the start delay.
		yield return new UnityEngine.WaitForSeconds (sound.length);
		
		if (autoDestroy) 
			Destroy (gameObject);
	}
	
	public virtual IEnumerator PlaySound ()
	{
		// Starts the delayed overload with no delay and returns an empty enumerator at once, so
		// callers do not wait for playback.
		StartCoroutine_Auto (PlaySound (0));
		
		return UnityScript.Lang.UnityRuntimeServices.EmptyEnumerator;
	}
}
