/*
 * Builds a five-note scale from a chord's triad. The root, third and fifth are found by their
 * positions in Chord.NOTES, and a second and sixth are added at fixed offsets from the root. The
 * triad type shifts those offsets. Each index is then wrapped and mapped back to a note name.
 */
using System;


[Serializable]
public class PentatonicScale : Scale{

	public PentatonicScale(string chord) : base(chord){
		
		this.root = triad.root;
		this.type = triad.type;
		
		
		// The triad's notes are read in the order root, third, fifth.
		int rootIndex = Array.IndexOf(Chord.NOTES, triad.notes[0]);
		int thirdIndex = Array.IndexOf(Chord.NOTES, triad.notes[1]);
		int fifthIndex = Array.IndexOf(Chord.NOTES, triad.notes[2]);
		
		int firstIndex = rootIndex + 5;
		int fourthIndex = rootIndex + 11;
		int secondIndex = rootIndex + 2;
		int sixthIndex = rootIndex + 9;

		string triadType = triad.type;
		
		// For a minor triad the sixth moves from root+9 to root+10.
		if(triadType == Chord.MINOR){ fourthIndex--; sixthIndex++; }
		else if(triadType == Chord.DIMINISHED){ firstIndex -= 2; fourthIndex -= 2; }
		else if(triadType == Chord.AUGMENTED){ firstIndex++; }
		else if(triadType == Chord.SUSPENDED){ fourthIndex--; }
		
		UnityScript.Lang.Array scaleNotes = new UnityScript.Lang.Array();
		
		int[] indices = new int[]{rootIndex,secondIndex,thirdIndex,fifthIndex,sixthIndex};
		
		for(int i=0; i < indices.Length; i++){
			
			// Subtracting the array length once brings an index that ran past the end back toward
			// the start.
			if(indices[i] >= Chord.NOTES.Length) indices[i] -= Chord.NOTES.Length;
			scaleNotes.push(Chord.NOTES[indices[i]]);
			
		}
		notes = (string[])scaleNotes.ToBuiltin(typeof(string));
		
	}
	
}
