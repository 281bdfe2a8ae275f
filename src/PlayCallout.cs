using System;

// One play of the play-by-play line, e.g. "2x Cascade"; plays sort by rank, highest first.
[Serializable]
public class PlayCallout : IComparable {
	public int count = 1;

	protected string _type;
	protected int _rank;

	public PlayCallout(string type) {
		_type = type;
	}

	public virtual string type {
		get { return _type; }
	}

	public virtual int rank {
		get { return _rank; }
		set { _rank = value; }
	}

	public override string ToString() {
		return (count <= 1 ? string.Empty : count.ToString() + "x ") + type;
	}

	public virtual int CompareTo(object other) {
		return ((PlayCallout)other).rank.CompareTo(rank);
	}
}
