/*
 * A step sequencer input that keeps one note list per step, sixteen steps to start. Each Beat
 * plays the notes at the cursor through the synthesizer and then advances the cursor, wrapping at
 * length. Add, remove and clear wrap any time index into the step range.
 */
using System;
using System.Collections.Generic;

[System.Serializable]
public class SequencerInput : MidiInput
{
	private List<List<Note>> _notes;
	private int _cursor;
	
	public SequencerInput ( Synthesizer synthesizer) : base(synthesizer)
	{
		this._notes  = new List<List<Note>>();
		this._cursor = -1;
		this.length  = 16;
	}

	public override void Beat ( int delta)
	{
		// On the first beat, the cursor takes the metronome's current position.
		if (this._cursor == -1) this._cursor = synthesizer.metronome.cursor;
		var notes = this._notes[this._cursor];
		synthesizer.PlayNotes(notes, delta);
		if ((this._cursor += 1) == this.length) this._cursor = 0;
	}

	public override void AddNote ( Note note, int time)
	{
		if (time == -1) time = this._cursor;
		time %= this.notes.Count;
		// The C# remainder keeps its sign, so with 16 steps, -1 stays -1 and is shifted to 15.
		if (time < 0) time += this.notes.Count;
		if (!this._notes[time].Contains(note)) this._notes[time].Add(note);
	}

	public override void RemoveNote ( Note note, int time)
	{
		time %= this.notes.Count;
		if (time < 0) time += this.notes.Count;
		if (this._notes[time].Contains(note)) this._notes[time].Remove(note);
	}

	public virtual void ClearAt ( int time)
	{
		time %= this.notes.Count;
		if (time < 0) time += this.notes.Count;
		this._notes[time].Clear();
	}

	public override void Clear ()
	{
		foreach (List<Note> section in this._notes) section.Clear();
	}
	
	public virtual List<List<Note>> notes {
		get { return this._notes; }
	}

	public virtual int length {
		get { return this._notes.Count; }
		// Growing appends empty steps, and shrinking discards the trailing steps along with their
		// notes.
		set {
			while (this._notes.Count < value) this._notes.Add(new List<Note>());
			if (this._notes.Count > value) this._notes.RemoveRange(value, this._notes.Count - value);
		}
	}
}
