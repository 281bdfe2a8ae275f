/*
 * Component that assembles songs. It picks a random pattern per type and takes chord progressions
 * in shuffled order, reshuffling after each full pass. Each progression is transposed randomly,
 * and the rhythm differs from the previous song's whenever more than one exists.
 */
using UnityEngine;

[System.Serializable]
public class Songs : MonoBehaviour {
	
	
	public PatternType[] patternTypes;
	public ChordProgression[] chordProgressions;
	public Rhythm[] rhythms;
	
	private int _lastRhythmId = -1;
	private int _currentChordIndex;
	
	public virtual void Awake() {
		_shuffle();
	}
	
	public virtual Song GetNewSong() {
		
		Song song = new Song();
		
		for(int i=0; i < patternTypes.Length; i++){
			
			song.patterns[patternTypes[i].name] = patternTypes[i].patterns[Random.Range(0, patternTypes[i].patterns.Length)];
			
		}
		
		// Random.value*12-6 spans -6 to 6, and the cast truncates toward zero. For example, 0.1
		// gives -4.8, which becomes -4, so 0 is the most likely shift.
		int transpose = (int)((Random.value * 12) - 6);
		
		song.chordProgression = chordProgressions[_currentChordIndex];
		song.chordProgression.Transpose(transpose);
		
		// Starting at the previous id forces at least one draw on the first call, when it is -1.
		int rhythmIndex = _lastRhythmId;
		
		// A new rhythm each song, unless there is only one.
		while(rhythmIndex < 0 || rhythmIndex == _lastRhythmId && rhythms.Length > 1) rhythmIndex = Random.Range(0, rhythms.Length);
		
		song.rhythm = rhythms[rhythmIndex];
		_lastRhythmId = rhythmIndex;
		
		_currentChordIndex++;
		
		// Once every progression has been used, the order is reshuffled and the pass restarts.
		if(_currentChordIndex >= chordProgressions.Length){
			
			_shuffle();
			
			_currentChordIndex = 0;
			
		}
		
		return song;
		
	}
	
	
	/// <summary>
	/// Fisher-Yates shuffle; j ranges over 0 to i-1.
	/// </summary>
	private void _shuffle(){
		
		// Walking i down from the length, each step swaps element i-1 with a random position at or
		// before it.
		int i = chordProgressions.Length;
		
		
		for(;i != 0; i--){
			
			int j = Random.Range(0, i);
			
			ChordProgression t = chordProgressions[i - 1];
			chordProgressions[i - 1] = chordProgressions[j];
			chordProgressions[j] = t;
			
		}
		
		
	}
	
}
