using System;

// A group of touching seeds, e.g. "3 Seed Combo"; "Nice Grab" when the bloom came on a chain pass.
[Serializable]
public class ComboCallout : PlayCallout {
	protected int seedCount;
	protected bool lucky;

	public ComboCallout(int seedCount, bool lucky) : base(BoardAction.COMBO) {
		this.seedCount = seedCount;
		this.lucky = lucky;
	}

	public override string ToString() {
		return (count <= 1 ? string.Empty : count.ToString() + "x ") + (seedCount > 1 ? seedCount.ToString() + " Seed " : string.Empty) + type;
	}

	public override string type {
		get { return lucky ? BoardAction.LUCKY_CATCH : base.type; }
	}

	public override int rank {
		get { return 120 + seedCount + (lucky ? 500 : 0); }
	}
}
