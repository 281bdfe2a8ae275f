/*
 * Hands out a random beat of a requested rank. The beats are grouped by rank on the first request.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Rhythm  {
	
	public RhythmBeat[] beats;
	
	private Dictionary<int,List<RhythmBeat>> beatsByRank;
	
	public virtual RhythmBeat GetBeat(int rank) {
		
		// The grouping is built lazily, so edits to beats after the first call are not seen until
		// SortBeats runs again.
		if(beatsByRank == null) SortBeats();
		
		List<RhythmBeat> list = null;
		
		if( beatsByRank.ContainsKey(rank)) list = beatsByRank[rank];
		else{
			
			// Rank 1 is the fallback for any rank that has no beats.
			list = beatsByRank[1];
		}
		
		
		return list[Random.Range(0, list.Count)];
		
	}
	
	public virtual void SortBeats() {
		
		beatsByRank = new Dictionary<int,List<RhythmBeat>>();
		
		for(int i=0; i< beats.Length; i++){
			
			if(!beatsByRank.ContainsKey(beats[i].rank)) beatsByRank[beats[i].rank] = new List<RhythmBeat>();
			
			beatsByRank[beats[i].rank].Add(beats[i]);
			
		}
		
	}
	
}
