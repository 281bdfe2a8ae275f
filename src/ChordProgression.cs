[System.Serializable]
public class ChordProgression
{
	public string[] chords;

	/// <summary>
	/// Moves every root by semitones in place (negative allowed) and keeps each chord's type.
	/// </summary>
	public virtual void Transpose (int semitones)
	{
		for (int i = 0; i < chords.Length; i++)
		{
			Chord chord = new Chord(chords[i]);
			int index = (System.Array.IndexOf(Chord.NOTES, chord.root) + semitones) % 12;
			if (index < 0) index += 12;
			chords[i] = Chord.NOTES[index] + chord.type;
		}
	}
}
