/*
 * Creates its MIDI input by reflection from a type name, pools voices from the output prefab and
 * starts one voice per played note. Awake must run before notes are played, Start registers with
 * MusicBox, and ReleaseVoice hands voices back to the pool.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityScript.Lang;
using Object = UnityEngine.Object;
using Component = UnityEngine.Component;

[System.Serializable]
public class Synthesizer : MonoBehaviour
{
	
	public string InputType;
	public GameObject OutputType;
	public MidiInput input;
	public int maxVoices;
	
	public ObjectPoolOld voices;
	public Metronome metronome;

	public Synthesizer () { this.maxVoices = 8; }

	public virtual void Awake ()
	{
		var inputType = System.Type.GetType(InputType);
		
		// The named type needs a public constructor that takes a Synthesizer, as SequencerInput
		// has.
		var constructor = inputType.GetConstructor(new Type[] {typeof(Synthesizer)});
		this.input = constructor.Invoke(new object[] {this}) as MidiInput;
		
		this.voices = new ObjectPoolOld(this.OutputType, transform, 1);
		this.voices.autoExpand = true;
	}

	public virtual void Start () { MusicBox.instance.AddSynthesizer(this); }

	public virtual void PlayNotes (List<Note> notes, int delta)
	{
		foreach (Note note in notes)
		{
			GameObject voiceObject = this.voices.@object;
			Voice voiceScript      = (Voice)voiceObject.GetComponent(typeof(Voice));
	
			voiceScript.midiNumber   = note.midiNumber;
			voiceScript.length       = note.duration * (this.metronome.tempo / 1000);
			voiceScript.synthesizer  = this;
			
			// Each voice plays as a coroutine on this component and receives the beat delta.
			base.StartCoroutine_Auto(voiceScript.Play(delta));
		}
	}

	public virtual void ClearVoices ()
	{
		// Every child voice is destroyed before the pool is reset.
		foreach (Transform child in transform) Object.Destroy(child.gameObject);
		this.voices.Reset();
	}

	public virtual void ReleaseVoice (Voice voice) { this.voices.@object = voice.gameObject; }
}
