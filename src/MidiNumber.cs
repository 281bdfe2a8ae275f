/*
 * Converts note names such as "C#4" to MIDI numbers, caching each result, and converts MIDI
 * numbers to frequencies in hertz, with A4 at 440.
 */
using UnityScript.Lang;

[System.Serializable]
public class MidiNumber
{
	public MidiNumber () {}

	[System.NonSerialized]
	public static string[] NOTES = new string[] { "C", "C#", "D", "D#", "E", "F", "F#", "G", "G#", "A", "A#", "B" };
	
	[System.NonSerialized]
	private static System.Collections.Generic.Dictionary<string, int> midiCache = new System.Collections.Generic.Dictionary<string, int>();
	
	public static int midi (string note)
	{
		if (!midiCache.ContainsKey(note))
		{
			string noteName   = note.Substring(0, note.Length - 1);
			// The last character is the octave digit. For "A4", the index is 9 and the octave 4,
			// giving 69; "C4" gives 60.
			float octave      = (float)char.GetNumericValue(note[note.Length - 1]);
			int noteIndex     = System.Array.IndexOf(NOTES, noteName);
			float semitoneDif = noteIndex - 9 + 12 * (octave - 4);
			int midiNumber    = (int)(69 + semitoneDif);
			midiCache[note]   = midiNumber;
		}
		return midiCache[note];
	}
	
	public static float frequency (int midiNumber)
	{
		int semitoneDif = midiNumber - 69;
		// Each semitone multiplies the frequency by about 2^(1/12), so 81 yields about 880.
		return UnityEngine.Mathf.Pow(2, semitoneDif * 0.0833333f) * 440;
	}
}
