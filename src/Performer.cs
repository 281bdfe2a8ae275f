using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Writes one bar into its synthesizer's sequencer on each down beat: the riffs of the song's
/// pattern for patternType that fit the intensity and bar, with hex degrees counted up the scale
/// from the root in octave. A patternType the song has no pattern for plays the song's rhythm
/// instead, with degrees as semitones above C in octave.
/// </summary>
[System.Serializable]
[RequireComponent(typeof(Synthesizer))]
public class Performer : MonoTimeable
{
	public MusicBox conductor;
	public Chord scale;
	public string patternType;
	public int octave = 4;

	protected Synthesizer _synthesizer;
	protected List<Riff> _riffs;
	private Dictionary<RhythmBeat, Riff> _rhythmRiffs;

	public Performer () {}

	public virtual void Awake ()
	{
		_synthesizer = (Synthesizer)GetComponent(typeof(Synthesizer));
		_riffs = new List<Riff>();
		_rhythmRiffs = new Dictionary<RhythmBeat, Riff>();
	}

	/// <summary>
	/// Takes the conductor's pentatonic scale and picks this bar's riffs. A riff with a
	/// measureIndex plays only on that bar of a cycle of count bars (the progression's length
	/// when count is not set). Rhythm rank is the bar of the progression, 1-based.
	/// </summary>
	public virtual void PatternAdvanced ()
	{
		scale = conductor.scale;
		_riffs.Clear();

		Song song = conductor.song;
		int bars = song.chordProgression.chords.Length;

		if (song.patterns.ContainsKey(patternType))
		{
			foreach (Riff riff in song.patterns[patternType].riffs)
			{
				if (riff.minIntensity <= conductor.intensity && conductor.intensity <= riff.maxIntensity &&
					(riff.measureIndex < 0 || conductor.measure % (riff.count > 0 ? riff.count : bars) == riff.measureIndex))
					_riffs.Add(riff);
			}
		}
		else
		{
			RhythmBeat beat = song.rhythm.GetBeat(conductor.measure % bars + 1);
			if (!_rhythmRiffs.ContainsKey(beat)) _rhythmRiffs[beat] = new Riff(beat.line);
			_riffs.Add(_rhythmRiffs[beat]);
		}
	}

	public override void DownBeat ()
	{
		if (conductor.song == null) return;

		PatternAdvanced();
		bool rhythm = !conductor.song.patterns.ContainsKey(patternType);
		MidiInput input = _synthesizer.input;
		input.Clear();

		foreach (Riff riff in _riffs)
		{
			for (int i = 0; i < riff.measure.Length; i++)
			{
				RiffInstruction instruction = riff.measure[i];
				if (instruction == null) continue;
				foreach (int degree in instruction.notes)
				{
					int midi = rhythm ? MidiNumber.midi("C" + octave) + degree : Midi(degree);
					input.AddNote(new Note(midi, instruction.duration), i);
				}
			}
		}
	}

	/// <summary>
	/// Degree 0 is the scale's root in octave; each full pass over the scale's notes adds an octave.
	/// </summary>
	public virtual int Midi (int degree)
	{
		int count = scale.notes.Length;
		int semitones = (Array.IndexOf(Chord.NOTES, scale.notes[degree % count]) - Array.IndexOf(Chord.NOTES, scale.root) + 12) % 12;
		return MidiNumber.midi(scale.root + octave) + semitones + 12 * (degree / count);
	}
}
