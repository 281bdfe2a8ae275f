/*
 * Clears the seeds together with their perimeter hexes. GetArea hands both to AddWave and returns
 * seedGroup.area; DoAction then removes every gem in that area, scoring seeds apart from the other
 * cleared gems.
 */
using UnityEngine;
using System.Collections.Generic;

// A bloom: the seeds and their six petals are cleared.
[System.Serializable]
public class BloomEffect : Effect {
	public override void Awake() {
		type = GemType.BLOOM;
		base.Awake();
	}

	public override Hex[] GetArea(SeedGroup seedGroup) {
		List<Hex> hexes = new List<Hex>(board.GetHexes(seedGroup.seeds));
		hexes.AddRange(board.GetPerimeterHexes(seedGroup.seeds, 1));
		AddWave(seedGroup, hexes);
		return seedGroup.area;
	}

	public override void DoAction(SeedGroup seedGroup) {
		foreach (Gem gem in board.GetGems(seedGroup.area)) {
			TestGemSpecialProperties(gem);
			new ActionRemoveGem(gem, true).Queue();
			// A gem found in seeds scores as a created seed, and any other gem as a cleared gem;
			// isBonus picks the bonus variant of either.
			if (System.Array.IndexOf(seedGroup.seeds, gem) >= 0) _scores.AddScore(gem.isBonus ? ScoreType.CREATED_BONUS_SEED : ScoreType.CREATED_SEED, gem, 1);
			else _scores.AddScore(gem.isBonus ? ScoreType.CLEARED_BONUS_GEM : ScoreType.CLEARED_GEM, gem, 1);
		}
		ScoreSpecialProperties();
	}
}
