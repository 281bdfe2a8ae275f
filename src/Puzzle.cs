using UnityEngine;
using System.Xml;
using System.Collections.Generic;

// A puzzle: a <level> (boardRadius, holes, decos as in Level) with placed gems, ordered pushes
// and goals, e.g.
// <level boardRadius="2">
//   <gems><gem u="0" v="0" color="3"/></gems>  <pushes><push color="3"/></pushes>
//   <goals seeds="1" cascades="0" combo="0" boardClear="false"><colorClear color="4" name="Blue"/></goals>
// </level>
[System.Serializable]
public class Puzzle : Level {
	public GemLevelData[] gems;
	public QueueData[] pushes;

	public int goal_seeds;
	public int goal_cascades;
	public int goal_combo;
	public bool goal_boardClear;
	public Dictionary<int, string> goal_colorClears = new Dictionary<int, string>();

	public int remaining_seeds;
	public int remaining_cascades;
	public bool comboAchieved;
	public bool boardClear;
	public List<int> colorsCleared = new List<int>();

	public Puzzle(XmlElement xml) : base(xml) {
		// Puzzles end only through their goals: no drops, no powerups, a threshold never reached.
		threshold = 100000;
		returnRatio = 0;
		powerups.Clear();

		gems = ReadGems(xml, "gems/gem");
		List<QueueData> list = new List<QueueData>();
		foreach (XmlElement e in xml.SelectNodes("pushes/push")) {
			list.Add(new QueueData(ReadType(e), ReadInt(e, "color", 3), ReadBool(e, "bonus")));
		}
		pushes = list.ToArray();

		XmlElement goals = (XmlElement)xml.SelectSingleNode("goals");
		if (goals != null) {
			goal_seeds = ReadInt(goals, "seeds", 0);
			goal_cascades = ReadInt(goals, "cascades", 0);
			goal_combo = ReadInt(goals, "combo", 0);
			goal_boardClear = ReadBool(goals, "boardClear");
			foreach (XmlElement e in goals.SelectNodes("colorClear")) goal_colorClears[ReadInt(e, "color", 3)] = e.GetAttribute("name");
		}

		// The level colours are the puzzle's own, for powerup gems cycling through them.
		foreach (GemLevelData gem in gems) if (gem.color_id >= 0) colors.Add(gem.color_id, 1);
		foreach (QueueData push in pushes) if (push.color >= 0) colors.Add(push.color, 1);
		Reset();
	}

	public override void Reset() {
		remaining_seeds = goal_seeds;
		remaining_cascades = goal_cascades;
		comboAchieved = false;
		boardClear = false;
		colorsCleared.Clear();
		base.Reset();
	}

	public virtual void ScoreSeeds(int blooms) {
		remaining_seeds = Mathf.Max(0, remaining_seeds - blooms);
	}

	public virtual void ScoreCascades(int n) {
		remaining_cascades = Mathf.Max(0, remaining_cascades - n);
	}

	public virtual void ScoreCombo(int largestCluster) {
		if (goal_combo > 0 && largestCluster >= goal_combo) comboAchieved = true;
	}

	// Keeps goal colours only, once each.
	public virtual void ScoreColorsCleared(int color) {
		if (goal_colorClears.ContainsKey(color) && !colorsCleared.Contains(color)) colorsCleared.Add(color);
	}
}
