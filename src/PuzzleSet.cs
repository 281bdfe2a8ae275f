/*
 * Builds one puzzle set from an XML element by reading its name child, then making a Puzzle for
 * each levels/level node in document order.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;

[System.Serializable]
public class PuzzleSet {
	
	public List<Puzzle> puzzles;
	public string name;
	
	public int id;
	
	public PuzzleSet(XmlElement xml, int setId)
	{
		puzzles = new List<Puzzle>();
		id = setId;
		
		// parse puzzles
		name = xml.SelectSingleNode("name").InnerText;
		
		// for each puzzle
		XmlNodeList nodeList = xml.SelectNodes("levels/level");
		for (var i = 0; i < nodeList.Count; i++)
		{
			Puzzle puzzle = new Puzzle((XmlElement)nodeList[i]);
			// The id packs set and position together: in set 2, the level at i = 2 gets 22, and
			// PuzzleSetMenu divides by 10 to recover the set.
			puzzle.id = this.id * 10 + i;
			puzzles.Add(puzzle);
		}
	}
	
}
