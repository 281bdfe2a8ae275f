/*
 * Supplies format arguments to LocalizedText: the base filter gives an empty string and the year
 * filter gives the current local year.
 */
using UnityEngine;

[System.Serializable]
public class CurrentYearTextFilter : TextFilter {
	public override string ToString () {
		return System.DateTime.Now.Year.ToString();
	}
}

[System.Serializable]
public class TextFilter : MonoBehaviour {
	public int index;
	
	public override string ToString () {
		return string.Empty;
	}
}
