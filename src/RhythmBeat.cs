/*
 * A ranked beat line whose default is sixteen sixteenth-note rests.
 */
using UnityEngine;

[System.Serializable]
public class RhythmBeat  {
	
	public int rank;
	public string line = "-s,-s,-s,-s,-s,-s,-s,-s,-s,-s,-s,-s,-s,-s,-s,-s";
	
}
