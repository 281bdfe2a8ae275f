/// <summary>
/// Chord subclass that also keeps a triad parsed from the same chord name.
/// </summary>
[System.Serializable]
public class Scale : Chord{
	
	public Chord triad;
	
	public Scale(string chord) : base(chord){
		
		triad = new Chord(chord);
		
	}
	
}
