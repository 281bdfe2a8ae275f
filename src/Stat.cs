/*
 * Holds a named count with a percent value; the name is stored uppercase and ToString shows the
 * count.
 */
using UnityEngine;

[System.Serializable]
public class Stat {
	public string name;
	public int num;

	private float _percent;

	public Stat (string name, int num) {
		this.name = name.ToUpper();
		this.num = num;
	}
	
	public virtual float percent {
		get { return _percent; }
		set {
			_percent = value;
		}
	}
	
	public override string ToString() {
		return num.ToString();
	}
}
