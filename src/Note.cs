[System.Serializable]
public class Note
{
	public int midiNumber;
	/// <summary>
	/// In sixteenth steps.
	/// </summary>
	public float duration;

	public Note (int midiNumber, float duration)
	{
		this.midiNumber = midiNumber;
		this.duration = duration;
	}

	// Equal notes count as duplicates in SequencerInput, so layered riffs do not double a note.
	public override bool Equals (object obj)
	{
		Note other = obj as Note;
		return other != null && other.midiNumber == midiNumber && other.duration == duration;
	}

	public override int GetHashCode () { return midiNumber * 397 ^ duration.GetHashCode(); }
}
