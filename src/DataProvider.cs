using UnityEngine;
using System.Xml;
using System.Collections.Generic;

// Loads the game data from Resources/Data. Every load finishes inside its Load call, so
// isLoading is false whenever a caller polls it.
[System.Serializable]
public class DataProvider : MonoBehaviour {
	public static DataProvider instance;

	public Dictionary<string, int> scoreValues = new Dictionary<string, int>();
	public PuzzleSetData[] puzzles = new PuzzleSetData[0];

	private Level[] _campaignLevels;
	private Level _arcadeLevel;
	private Dictionary<int, PuzzleSet> _puzzleSets = new Dictionary<int, PuzzleSet>();

	// Score values and the puzzle-set index are read here, before any Scores.Start or
	// PuzzleSetMenu.Start needs them.
	public virtual void Awake() {
		instance = this;
		foreach (XmlElement e in LoadXml("Data/ScoreValues").SelectNodes("score")) {
			scoreValues[e.GetAttribute("type")] = int.Parse(e.GetAttribute("value"));
		}
		List<PuzzleSetData> sets = new List<PuzzleSetData>();
		foreach (XmlElement e in LoadXml("Data/PuzzleSets").SelectNodes("puzzleset")) sets.Add(new PuzzleSetData(e));
		puzzles = sets.ToArray();
	}

	public virtual bool isLoading(string key) {
		return false;
	}

	// All campaign levels come from one file, read on the first call.
	public virtual void LoadCampaignLevel(int id) {
		if (_campaignLevels != null) return;
		List<Level> list = new List<Level>();
		foreach (XmlElement e in LoadXml("Data/Campaign").SelectNodes("level")) list.Add(new Level(e));
		_campaignLevels = list.ToArray();
	}

	public virtual Level GetCampaignLevel(int id) {
		return _campaignLevels[id];
	}

	public virtual Level arcadeLevel {
		get { return _arcadeLevel; }
	}

	public virtual void LoadArcadeLevel() {
		_arcadeLevel = new Level(LoadXml("Data/Arcade"));
	}

	public virtual void LoadPuzzleSet(int set) {
		if (!_puzzleSets.ContainsKey(set)) _puzzleSets[set] = new PuzzleSet(LoadXml("Data/PuzzleSet" + set), set);
	}

	public virtual PuzzleSet GetPuzzleSet(int set) {
		return _puzzleSets[set];
	}

	// The root element of the text asset at path.
	private XmlElement LoadXml(string path) {
		TextAsset asset = (TextAsset)Resources.Load(path);
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(asset.text);
		return doc.DocumentElement;
	}
}
