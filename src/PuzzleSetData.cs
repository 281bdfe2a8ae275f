/*
 * Builds a puzzle set from an XML element: the id attribute becomes the name, and the ids of the
 * puzzles/puzzle children fill the array in document order.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

[System.Serializable]

public class PuzzleSetData {
	public string name;
	public string[] puzzles;
	
	public PuzzleSetData(XmlElement xml) {
		name = xml.GetAttribute("id");
		XmlNodeList puzzlesXml = xml.SelectNodes("puzzles/puzzle");
		var ids = new List<string>();
		foreach (XmlElement puzzleXml in puzzlesXml) {
			ids.Add(puzzleXml.GetAttribute("id"));
		}
		puzzles = ids.ToArray();
	}
}
