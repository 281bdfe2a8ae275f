/*
 * Cell coordinate (u, v) that compares and hashes by value.
 */
using UnityEngine;

[System.Serializable]
public class Hex {
	public int u;
	public int v;

	public Hex(int u, int v){
		this.u = u;
		this.v = v;
	}

	public override bool Equals(object obj){
		Hex h = obj as Hex;
		return !ReferenceEquals(h, null) && h.u == u && h.v == v;
	}

	public override int GetHashCode(){
		// For example, (1, 2) hashes to 65536 ^ 2 = 65538; v keeps only its low 16 bits, so v -1
		// adds 65535.
		return (u << 16) ^ (v & 0xFFFF);
	}

	public override string ToString(){
		return "(" + u + "," + v + ")";
	}
}
