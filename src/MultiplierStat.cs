using UnityEngine;

// A count times a value each, e.g. "3 x 50 = 150"; the total rolls up with percent.
[System.Serializable]
public class MultiplierStat : Stat {
	public int valueEach;

	private string _currentString;

	public MultiplierStat(string name, int count, int valueEach) : base(name, count) {
		this.valueEach = valueEach;
	}

	public virtual int total {
		get { return num * valueEach; }
	}

	public override float percent {
		set {
			base.percent = value;
			_currentString = string.Format("{0:#,0} x {1:#,0} = {2:#,0}", num, valueEach, (int)(percent * total));
		}
	}

	public override string ToString() {
		return _currentString;
	}
}
