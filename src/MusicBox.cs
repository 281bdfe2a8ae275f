using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sits on the Managers object with Metronome and Songs, receives the game's music messages and
/// conducts: on each down beat it moves to the next chord of the song's progression, one per bar.
/// </summary>
[System.Serializable]
public class MusicBox : MonoTimeable
{
	[System.NonSerialized] public static MusicBox instance;

	/// <summary>
	/// Prefabs with a Synthesizer and a Performer.
	/// </summary>
	public GameObject[] instruments;
	/// <summary>
	/// Tempo scale at UpdateBPM(0); UpdateBPM(1) is full tempo.
	/// </summary>
	public float slowestScale = 0.5f;
	/// <summary>
	/// Tempo scale added at UpdateBPMTime(1), when the arcade time runs out.
	/// </summary>
	public float rushScale = 0.5f;

	public Metronome metronome;
	public Songs songs;
	public Song song;
	/// <summary>
	/// 0 to 100; picks riff layers from the next bar on.
	/// </summary>
	public float intensity;
	/// <summary>
	/// Bars since the song started.
	/// </summary>
	public int measure;
	public Chord rootChord;
	public PentatonicScale scale;

	private List<Synthesizer> _synthesizers = new List<Synthesizer>();
	private bool _instantiated;

	public virtual void Awake ()
	{
		instance = this;
		metronome = (Metronome)GetComponent(typeof(Metronome));
		songs = (Songs)GetComponent(typeof(Songs));
		metronome.Add(this);
	}

	public virtual void Instantiate ()
	{
		if (_instantiated) return;
		_instantiated = true;
		foreach (GameObject instrument in instruments)
		{
			GameObject player = (GameObject)Instantiate(instrument);
			player.transform.parent = transform;
		}
	}

	public virtual void AddSynthesizer (Synthesizer synthesizer)
	{
		_synthesizers.Add(synthesizer);
		synthesizer.metronome = metronome;
		metronome.Add(synthesizer.input);

		Performer performer = (Performer)synthesizer.GetComponent(typeof(Performer));
		if (performer)
		{
			performer.conductor = this;
			metronome.Add(performer);
		}
	}

	public virtual void NewSong ()
	{
		song = songs.GetNewSong();
		measure = -1;
	}

	public virtual void StartAudio ()
	{
		if (song == null) NewSong();
		intensity = 0;
		metronome.Play();
		if (MenuBackground.instance) MenuBackground.instance.StopMusic();
	}

	public virtual void StopAudio ()
	{
		metronome.Stop();
		foreach (Synthesizer synthesizer in _synthesizers)
		{
			synthesizer.input.Clear();
			synthesizer.StopAllCoroutines();
			synthesizer.ClearVoices();
		}
	}

	public virtual void SetIntensity (float value) { intensity = Mathf.Clamp(value, 0, 100); }

	/// <summary>
	/// value is the fraction of full tempo: 1 plays at full tempo, less slows down.
	/// </summary>
	public virtual void UpdateBPM (float value) { metronome.SetScale(Mathf.Lerp(slowestScale, 1, value)); }

	/// <summary>
	/// overtime 0 is normal tempo, rising to 1 speeds up.
	/// </summary>
	public virtual void UpdateBPMTime (float overtime) { metronome.SetScale(1 + overtime * rushScale); }

	public override void DownBeat ()
	{
		if (song == null) return;
		measure++;
		string[] chords = song.chordProgression.chords;
		string chord = chords[measure % chords.Length];
		rootChord = new Chord(chord);
		scale = new PentatonicScale(chord);
	}
}
