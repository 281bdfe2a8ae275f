/*
 * A Stat whose text counts from num toward dest as percent is set.
 */
using UnityEngine;

[System.Serializable]
public class ScoreStat : Stat {
	public int dest;
	
	private string _currentString;
	
	public ScoreStat (string name, int num, int dest) : base(name, num) {
		this.dest = dest;
	}
	
	public override float percent {
		set {
			base.percent = value;
			
			// Interpolates and formats with group separators: num 0, dest 2000 and percent 0.5
			// give "1,000". ToString returns null until percent is first set.
			_currentString = string.Format("{0:#,0}", (percent * (dest - num) + num));
		}
	}
	
	public override string ToString() {
		return _currentString;
	}
}
