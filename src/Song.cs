/*
 * Holds a song's chord progression, rhythm, and patterns keyed by pattern-type name.
 */
using System.Collections.Generic;

[System.Serializable]
public class Song  {
	
	public ChordProgression chordProgression;
	public Dictionary<string,Pattern> patterns;
	public Rhythm rhythm;
	
	public Song(){
		patterns = new Dictionary<string,Pattern>();
		
	}

	
}
