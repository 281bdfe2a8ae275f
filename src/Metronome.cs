using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shared music clock on real time (slow motion changes timeScale, not the music). Each sixteenth
/// step calls Beat on every listener; step 0 first calls every DownBeat, the conductor first.
/// </summary>
[System.Serializable]
public class Metronome : MonoBehaviour
{
	public float bpm = 120;
	public int steps = 16;
	/// <summary>
	/// Steps are scheduled this many seconds ahead, their delay passed on in samples at 44.1 kHz.
	/// </summary>
	public float lookahead = 0.1f;

	/// <summary>
	/// The step being played while Beat runs.
	/// </summary>
	public int cursor;
	/// <summary>
	/// Milliseconds per sixteenth step.
	/// </summary>
	public float tempo;
	public bool playing;

	private double _nextStepTime;
	private List<MonoTimeable> _monoTimeables = new List<MonoTimeable>();
	private List<Timeable> _timeables = new List<Timeable>();

	public virtual void Awake () { SetScale(1); }

	public virtual void Add (MonoTimeable timeable) { _monoTimeables.Add(timeable); }

	public virtual void Add (Timeable timeable) { _timeables.Add(timeable); }

	/// <summary>
	/// A restart begins a new bar: the inputs (cleared by MusicBox.StopAudio, so silent) step
	/// through the rest of the stopped one, as they keep their own cursors.
	/// </summary>
	public virtual void Play ()
	{
		if (!playing)
		{
			while (cursor != 0)
			{
				foreach (Timeable timeable in _timeables) timeable.Beat(0);
				cursor = (cursor + 1) % steps;
			}
		}
		// The first step lies a lookahead ahead, so it too is scheduled on the grid, not late.
		_nextStepTime = Time.realtimeSinceStartup + lookahead;
		playing = true;
	}

	public virtual void Stop () { playing = false; }

	/// <summary>
	/// Scale 1 plays at bpm quarter notes per minute.
	/// </summary>
	public virtual void SetScale (float scale) { tempo = 60000f / (bpm * scale) / 4; }

	public virtual void Update ()
	{
		double now = Time.realtimeSinceStartup;

		while (playing && _nextStepTime <= now + lookahead)
		{
			int delta = (int)System.Math.Max(0, (_nextStepTime - now) * 44100);

			if (cursor == 0)
			{
				foreach (MonoTimeable timeable in _monoTimeables) timeable.DownBeat();
				foreach (Timeable timeable in _timeables) timeable.DownBeat();
			}
			foreach (MonoTimeable timeable in _monoTimeables) timeable.Beat(delta);
			foreach (Timeable timeable in _timeables) timeable.Beat(delta);

			cursor = (cursor + 1) % steps;
			_nextStepTime += tempo / 1000.0;
		}
	}
}
