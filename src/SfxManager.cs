/*
 * Looks up audio clips by name from the inspector list and spawns a GameObject with an Sfx
 * component for each request. Awake builds the table and sets the static instance, so lookups work
 * only after it. An unknown name yields null from CreateSound and no sound from PlaySound.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SfxManager : MonoBehaviour {
	public SfxData[] sounds;

	[System.NonSerialized] public static SfxManager instance;
	
	private Hashtable _hash;

	public virtual void Awake () {
		instance = this;

		_hash = new Hashtable();

		for (int i = 0; i < sounds.Length; i++) {
			var data = sounds[i];

			// A repeated name keeps the last clip.
			_hash[data.name] = data.audio;
		}
	}
	
	public virtual Sfx CreateSound ( string name ) {
		var clip = (AudioClip)_hash[name];

		if (clip != null) {
			var soundGO = new GameObject("SFX " + name);

			// Sound objects survive scene loads; CreateSound leaves playing and cleanup to the
			// caller, since autoDestroy is off.
			DontDestroyOnLoad(soundGO);

			var sound = (Sfx)soundGO.AddComponent(typeof (Sfx));

			sound.sound = clip;
			sound.autoDestroy = false;

			return sound;
		}

		return null;
	}


	public virtual void PlaySound ( string name ) {
		PlaySound(name, Vector3.zero);
	}

	public virtual void PlaySound ( string name, Vector3 position ) {
		var clip = (AudioClip)_hash[name];

		if (clip != null) {
			var soundGO = new GameObject("SFX " + name);
			soundGO.transform.position = position;

			DontDestroyOnLoad(soundGO);

			var sound = (Sfx)soundGO.AddComponent(typeof (Sfx));

			sound.sound = clip;
		
			// The coroutine runs on the manager, so it stops if the manager is disabled or
			// destroyed.
			StartCoroutine_Auto(sound.PlaySound());
		}
	}
}

[System.Serializable]
public class SfxData {
	public AudioClip audio;
	public string name;
}
