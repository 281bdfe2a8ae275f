/// <summary>
/// Turns a string of note characters into numbers, one per character, and pairs them with a
/// duration.
/// </summary>
[System.Serializable]
public class RiffInstruction  {
	
	public int[] notes;
	public float duration;
	
	public RiffInstruction(string notes, float duration){
		
		UnityScript.Lang.Array n = new UnityScript.Lang.Array();
		
		
		
		for(int i=0; i < notes.Length; i++){
			
			string digit = notes.Substring(i,1);
			
			
			// Each character is read as hex, so "a" gives 10.
			int note = int.Parse(digit, System.Globalization.NumberStyles.HexNumber);
			
			n.Push(note);
			
		}
		
		this.notes = (int[])n.ToBuiltin(typeof(int));
		this.duration = duration;
		
	}
		
}
