using UnityEngine;

// A locale's font with the size it was imported at.
[System.Serializable]
public class FontEntry {
	public Font font;
	public Material material;
	public float importedSize;
}
