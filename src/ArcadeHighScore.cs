/*
 * A high-score entry that adds an elapsed time to the base score and level, and prints that time
 * with one decimal place.
 */
using UnityEngine;

[System.Serializable]
public class ArcadeHighScore : HighScore {
	
	public float time;
	
	public ArcadeHighScore (int score, int level, float time) : base(score,level) 
	{
		// constructor
		this.time = time;
	}
	
	public override string ToString () 
	{
		return string.Format("Score:{0} Level:{1} Time:{2:0.0}",score,level,time);
	}
	
}
