using UnityEngine;

// Base of the bloom and powerup effects; a component on the board object, registered with the
// Board by its type. GetArea widens the group's area (one timing wave per call), DoAction queues
// the removals and scores.
[System.Serializable]
public abstract class Effect : MonoBehaviour {
	protected GemType type;
	protected Board board;
	protected int cleared;
	protected float shakeAmount;

	private int _bonusCount;
	private bool _cascaded;
	private bool _trickShot;

	public virtual void Awake() {
		board = (Board)GetComponent(typeof(Board));
		board.RegisterEffect(type, this);
	}

	protected virtual Scores _scores {
		get { return (Scores)Game.instance.GetComponent(typeof(Scores)); }
	}

	public virtual float screenShake {
		get { return shakeAmount; }
	}

	public abstract Hex[] GetArea(SeedGroup seedGroup);

	public abstract void DoAction(SeedGroup seedGroup);

	// Adds one wave: the hexes not yet in the area get the next timing step.
	protected virtual void AddWave(SeedGroup seedGroup, System.Collections.Generic.List<Hex> hexes) {
		seedGroup.areaTimingDelay++;
		foreach (Hex hex in hexes) {
			if (!seedGroup.areaTiming.ContainsKey(hex)) seedGroup.areaTiming[hex] = seedGroup.areaTimingDelay;
		}
		seedGroup.area = hexes.ToArray();
	}

	protected void TestGemSpecialProperties(Gem gem) {
		if (gem.isBonus) _bonusCount++;
		if (gem.isCascaded) _cascaded = true;
		if (gem.isTrickShot) _trickShot = true;
	}

	// Scores and calls out what TestGemSpecialProperties found since the last call.
	protected void ScoreSpecialProperties() {
		if (_bonusCount > 0) new ActionPlayCallout(new BonusCallout(), _bonusCount).Queue();
		if (_cascaded) {
			board.state.cascadeCount++;
			_scores.AddScoreCascade();
			_scores.AddScore(ScoreType.CASCADED, null, 1);
			new ActionPlayCallout(new PlayCallout(BoardAction.CASCADE), 1).Queue();
		}
		if (_trickShot) {
			_scores.AddScore(ScoreType.TRICK_SHOT, null, 1);
			new ActionPlayCallout(new PlayCallout(BoardAction.TRICK_SHOT), 1).Queue();
		}
		_bonusCount = 0;
		_cascaded = false;
		_trickShot = false;
	}
}
