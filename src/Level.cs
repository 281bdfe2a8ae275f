using UnityEngine;
using System.Xml;
using System.Collections.Generic;

// One level's settings and board layout, read from a <level> element: scalar settings are
// attributes, the rest child elements, e.g.
// <level threshold="14" pushReward="12" returnRatio="1" boardRadius="2">
//   <colors><entry key="3" weight="1"/></colors> <dropColors>..</dropColors> <powerups>..</powerups>
//   <initialGems><gem color="3"/></initialGems> <holes><hex u="0" v="0"/></holes>
//   <decos><deco type="DashedHex" u="-2" v="1"/></decos>
// </level>
[System.Serializable]
public class Level {
	public int id;
	public int threshold;
	public int clears;
	public int pushReward;
	// Below 0 keeps the previous level's drop multiplier.
	public float returnRatio = -1;
	public int returnCap;
	public int powerupThreshold;
	public int powerupMax;
	public float bonusChance;
	public float pushBackChance;
	public float pushBackBonusChance;
	public float queueBonusChance;
	public WeightedSet<int> colors = new WeightedSet<int>();
	public WeightedSet<int> dropColors = new WeightedSet<int>();
	public WeightedSet<string> powerups = new WeightedSet<string>();
	public GemLevelData[] initialGems;

	public int boardRadius;
	public Hex[] holes;
	public DecoLevelData[] decos;
	public Hex[] cells;

	public Level(XmlElement xml) {
		id = ReadInt(xml, "id", 0);
		threshold = ReadInt(xml, "threshold", 0);
		pushReward = ReadInt(xml, "pushReward", 0);
		returnRatio = ReadFloat(xml, "returnRatio", -1);
		returnCap = ReadInt(xml, "returnCap", 0);
		powerupThreshold = ReadInt(xml, "powerupThreshold", 0);
		powerupMax = ReadInt(xml, "powerupMax", 0);
		bonusChance = ReadFloat(xml, "bonusChance", 0);
		pushBackChance = ReadFloat(xml, "pushBackChance", 0);
		pushBackBonusChance = ReadFloat(xml, "pushBackBonusChance", 0);
		queueBonusChance = ReadFloat(xml, "queueBonusChance", 0);
		boardRadius = ReadInt(xml, "boardRadius", 0);

		foreach (XmlElement e in xml.SelectNodes("colors/entry")) colors.Add(ReadInt(e, "key", 0), ReadFloat(e, "weight", 1));
		foreach (XmlElement e in xml.SelectNodes("dropColors/entry")) dropColors.Add(ReadInt(e, "key", 0), ReadFloat(e, "weight", 1));
		foreach (XmlElement e in xml.SelectNodes("powerups/entry")) powerups.Add(e.GetAttribute("key"), ReadFloat(e, "weight", 1));
		initialGems = ReadGems(xml, "initialGems/gem");

		List<Hex> holeList = new List<Hex>();
		foreach (XmlElement e in xml.SelectNodes("holes/hex")) holeList.Add(ReadHex(e));
		holes = holeList.ToArray();

		List<DecoLevelData> decoList = new List<DecoLevelData>();
		foreach (XmlElement e in xml.SelectNodes("decos/deco")) decoList.Add(new DecoLevelData(e.GetAttribute("type"), ReadHex(e)));
		decos = decoList.ToArray();

		GenerateBoard();
	}

	// Clears the run-time counters only; the settings stay.
	public virtual void Reset() {
		clears = 0;
	}

	// Counts clears toward the threshold; true once it is reached.
	public virtual bool ScoreClears(int n) {
		clears += n;
		return clears >= threshold;
	}

	// The cells: every hex within boardRadius of (0,0) except the holes.
	public virtual void GenerateBoard() {
		List<Hex> list = new List<Hex>();
		List<Hex> holeList = new List<Hex>(holes);
		foreach (Hex h in HexMap.GetArea(0, 0, boardRadius)) {
			if (!holeList.Contains(h)) list.Add(h);
		}
		cells = list.ToArray();
	}

	// The weighted sets are copied (callers change their weights); the layout arrays are only ever
	// replaced, never changed in place, so the copy shares them.
	public virtual Level Clone() {
		Level copy = (Level)MemberwiseClone();
		copy.colors = colors.Clone();
		copy.dropColors = dropColors.Clone();
		copy.powerups = powerups.Clone();
		return copy;
	}

	public virtual bool hasPowerups {
		get { return !powerups.IsEmpty; }
	}

	// Distinct colour ids of colors and dropColors with weight above 0; colour 3 if there are none.
	public virtual int[] availableColorIds {
		get {
			List<int> ids = new List<int>();
			foreach (WeightedSet<int> set in new WeightedSet<int>[] { colors, dropColors }) {
				for (int i = 0; i < set.keys.Count; i++) {
					if (set.weights[i] > 0 && !ids.Contains(set.keys[i])) ids.Add(set.keys[i]);
				}
			}
			if (ids.Count == 0) ids.Add(3);
			return ids.ToArray();
		}
	}

	protected static GemLevelData[] ReadGems(XmlElement xml, string path) {
		List<GemLevelData> list = new List<GemLevelData>();
		foreach (XmlElement e in xml.SelectNodes(path)) {
			GemLevelData gem = new GemLevelData();
			gem.hex = ReadHex(e);
			gem.type = ReadType(e);
			gem.color_id = ReadInt(e, "color", 3);
			gem.isBonus = ReadBool(e, "bonus");
			gem.isPushback = ReadBool(e, "pushback");
			list.Add(gem);
		}
		return list.ToArray();
	}

	protected static GemType ReadType(XmlElement e) {
		return e.HasAttribute("type") ? (GemType)System.Enum.Parse(typeof(GemType), e.GetAttribute("type")) : GemType.NORMAL;
	}

	protected static Hex ReadHex(XmlElement e) {
		return new Hex(ReadInt(e, "u", 0), ReadInt(e, "v", 0));
	}

	protected static int ReadInt(XmlElement e, string name, int fallback) {
		return e.HasAttribute(name) ? int.Parse(e.GetAttribute(name), System.Globalization.CultureInfo.InvariantCulture) : fallback;
	}

	protected static float ReadFloat(XmlElement e, string name, float fallback) {
		return e.HasAttribute(name) ? float.Parse(e.GetAttribute(name), System.Globalization.CultureInfo.InvariantCulture) : fallback;
	}

	protected static bool ReadBool(XmlElement e, string name) {
		return e.HasAttribute(name) && bool.Parse(e.GetAttribute(name));
	}
}
