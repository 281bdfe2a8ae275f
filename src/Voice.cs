/*
 * Plays one note on the attached AudioSource using the nearest recorded sample. When
 * interpolating, it repitches and loops that sample. The note is held for length real seconds, or
 * the clip's full length, then faded over release seconds, stopped, and returned to the
 * synthesizer. Samples are keyed by a midi number taken from each clip name and cached per voice
 * type. midiNumber and length need to be set before Play starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

[System.Serializable]
[RequireComponent(typeof(AudioSource))]
public class Voice : MonoBehaviour {
	
	public string type;
	public bool interpolate = true;
	public bool fullRelease = false;
	public AudioClip[] samples;
	
	public Synthesizer synthesizer;
	public float volume;
	
	[System.NonSerialized]
	public static Dictionary<string, SortedDictionary<int,AudioClip>> cachedVoices = new Dictionary<string, SortedDictionary<int,AudioClip>>();
	
	[System.NonSerialized]
	public int midiNumber;
	[System.NonSerialized]
	public float length;
	
	[System.NonSerialized]
	public float release = 1;
	
	private float _rStart;
	
	private SortedDictionary<int,AudioClip> _samples;
	
	
	public virtual void Awake(){
		
		if(cachedVoices.ContainsKey(type)){
			
			_samples = cachedVoices[type];
			
		}else{
			
			_samples = new SortedDictionary<int, AudioClip>();
			
			
			for(int i=0; i < samples.Length; i++){
				
				// The note name is the text after the last underscore, e.g. "C4" from "piano_C4".
				string noteName = samples[i].name.Substring(samples[i].name.LastIndexOf("_"[0])+1);
				int midi = MidiNumber.midi(noteName);
				
				_samples[midi] = samples[i];
				
			}
			
			cachedVoices[type] = _samples;
			
		}
		
		// The starting volume is saved so each Play can restore it after the previous release
		// faded it out.
		volume = audio.volume;
	}
	
	public virtual IEnumerator Play(int delta){
		
		int sampleMidi = GetClosestSample(midiNumber);
		AudioClip clip = _samples[sampleMidi];
		_rStart = 0;
		if(interpolate){
			
			// Repitching from sample 60 to midi 62 gives 2^(2/12), about 1.122.
			float pitchRatio = frequency(midiNumber)/frequency(sampleMidi);
			audio.pitch = pitchRatio;
			audio.loop = true;
			
		}
		
		audio.volume = volume;
		
		audio.clip = clip; 
		
		audio.Play((uint)delta);
		
		// Real time is measured, so the hold ignores Time.timeScale.
		yield return StartCoroutine(WaitForRealSeconds(fullRelease ? audio.clip.length : length));
		yield return StartCoroutine(DoRelease());
		audio.Stop();
		
		synthesizer.ReleaseVoice(this);
		
	}
	
	public virtual IEnumerator WaitForRealSeconds(float seconds)
	{
		float currentTime = Time.realtimeSinceStartup;
	
		while(Time.realtimeSinceStartup - currentTime <= seconds)
		{
			yield return null;
		}
	}
	
	public virtual int GetClosestSample(int midi){
		
		// The keys ascend, so differences fall and then rise, and the first non-improvement ends
		// the search. With samples 48, 60, 72 and midi 66, it returns 60; ties keep the lower key,
		// and an empty map gives 0.
		int closest = 1000;
		int closestMidi = 0;
		
		foreach(int m in _samples.Keys){
			
			int diff = Mathf.Abs(midi - m);
			
			if(diff < closest){
				
				closest = diff;
				closestMidi = m;
				
			}else{
				
				break;
			}
			
		}
		
		return closestMidi;
		
	}
	
	public virtual IEnumerator DoRelease(){
		
		while(_rStart < release){
			
			// Each frame takes deltaTime/release off the volume, so a volume of 1 reaches 0 after
			// release seconds.
			audio.volume -= (Time.deltaTime/release);
			_rStart += Time.deltaTime;
			
			yield return null;
		}
		
	}
	
	public static float frequency(int midiNumber) {
		
		int distFromA4 = midiNumber - 69;
		
		// Equal temperament with A4 (midi 69) at 440 Hz; midi 81 gives 880.
		return Mathf.Pow(2, distFromA4 * (1/12f))*440f;
		
	}
	
}
