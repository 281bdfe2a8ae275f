/*
 * Links the group to every gem of its colour and clears them all. GetArea starts from the group's
 * area, or from the seeds' hexes when area is null. It adds each matching gem and its hex once,
 * passes the hexes to AddWave and replaces seeds with the linked gems, so DoAction removes and
 * scores exactly those.
 */
using UnityEngine;
using System.Collections.Generic;

// Electrify: every gem of the group's colour on the board is linked and cleared with the group.
[System.Serializable]
public class ElectrifyEffect : Effect {
	public override void Awake() {
		type = GemType.ELECTRIFY;
		base.Awake();
	}

	public override Hex[] GetArea(SeedGroup seedGroup) {
		List<Hex> hexes = new List<Hex>(seedGroup.area ?? board.GetHexes(seedGroup.seeds));
		List<Gem> linked = new List<Gem>(seedGroup.seeds);
		foreach (Gem gem in board.gems) {
			// A color_id of -1 links nothing extra, leaving the seeds and hexes as they were.
			if (seedGroup.color_id == -1 || gem.color_id != seedGroup.color_id) continue;
			if (!linked.Contains(gem)) linked.Add(gem);
			if (!hexes.Contains(gem.hex)) hexes.Add(gem.hex);
		}
		AddWave(seedGroup, hexes);
		seedGroup.seeds = linked.ToArray();
		return seedGroup.area;
	}

	public override void DoAction(SeedGroup seedGroup) {
		foreach (Gem gem in seedGroup.seeds) {
			TestGemSpecialProperties(gem);
			new ActionRemoveGem(gem, true).Queue();
			_scores.AddScore(ScoreType.LINK_GEM, gem, 1);
		}
		ScoreSpecialProperties();
	}
}
