/*
 * Parses a comma-separated line into a measure. Each entry's last letter is a duration, and the
 * rest is its notes or "-" for a rest. Each instruction is stored at its starting offset in
 * sixteenths.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Riff  {
	
	public float minIntensity;
	public float maxIntensity;
	public int measureIndex = -1;
	public int count = -1;
	public RiffInstruction[] measure;
	
	[System.NonSerialized]
	private static Hashtable INCREMENTS = new Hashtable {{"s",1},{"S",1.5f},{"e",2},{"E",3},{"q",4},{"Q",6},{"h",8},{"H",12},{"w",16}};

	public Riff(string line){
		
		Debug.Log(line);
		
		int idx = 0;
		string[] instructions = line.Split(","[0]);
		UnityScript.Lang.Array m = new UnityScript.Lang.Array();
		
		
		foreach(string instruction in instructions){
			
			string increment = instruction[instruction.Length-1] + "";
			string notes = instruction.Substring(0,instruction.Length-1);
			double dur = System.Convert.ToDouble(INCREMENTS[increment]);
			
			if(notes != "-") m[idx] = new RiffInstruction(notes, (float)dur);

			// The offset is truncated, so "3e,-q,5s" puts instructions at 0 and 6, and a dotted
			// sixteenth advances by 1.
			idx = (int)(idx + dur);
			
		}
		
        
		
		measure = (RiffInstruction[])m.ToBuiltin(typeof(RiffInstruction));
		
	}
	
}
