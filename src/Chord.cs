using System;

[Serializable]
public class Chord
{
	public static string[] NOTES = new string[] { "C", "C#", "D", "D#", "E", "F", "F#", "G", "G#", "A", "A#", "B" };

	public static string MINOR = "m";
	public static string DIMINISHED = "dim";
	public static string AUGMENTED = "aug";
	public static string SUSPENDED = "sus";

	public string root;
	/// <summary>
	/// The suffix of the chord name, so root + type rebuilds the name.
	/// </summary>
	public string type;
	/// <summary>
	/// Root, third (the fourth for sus) and fifth, in that order.
	/// </summary>
	public string[] notes;

	/// <summary>
	/// Parses names like "C", "F#m", "Bbdim", "Eaug", "Dsus"; flats are spelled as sharps.
	/// </summary>
	public Chord (string chord)
	{
		int rootLength = (chord.Length > 1 && (chord[1] == '#' || chord[1] == 'b')) ? 2 : 1;
		int rootIndex = Array.IndexOf(NOTES, chord.Substring(0, 1));
		if (rootLength == 2) rootIndex += (chord[1] == '#') ? 1 : -1;
		rootIndex = (rootIndex + 12) % 12;

		root = NOTES[rootIndex];
		type = chord.Substring(rootLength);

		int third = 4;
		int fifth = 7;
		if (type == MINOR) third = 3;
		else if (type == DIMINISHED) { third = 3; fifth = 6; }
		else if (type == AUGMENTED) fifth = 8;
		else if (type == SUSPENDED) third = 5;

		notes = new string[] { root, NOTES[(rootIndex + third) % 12], NOTES[(rootIndex + fifth) % 12] };
	}
}
