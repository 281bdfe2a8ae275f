using UnityEngine;
using System.Collections.Generic;

// Offset layout, parity on u (the row, north is -u); v runs along the row and odd rows sit half a hex toward -v.
public static class HexMap {
	public const float SIZE = 1f;
	private static readonly float SQRT3 = Mathf.Sqrt(3f);

	public static Vector3 HexToPoint(Hex h){
		return new Vector3(SQRT3 * SIZE * (h.v - 0.5f * (h.u & 1)), 0f, -1.5f * SIZE * h.u);
	}

	public static Hex GetDirection(int u, int v, HexDirection d){
		int p = u & 1;
		switch(d){
			case HexDirection.E: return new Hex(u, v + 1);
			case HexDirection.NE: return new Hex(u - 1, v + 1 - p);
			case HexDirection.NW: return new Hex(u - 1, v - p);
			case HexDirection.W: return new Hex(u, v - 1);
			case HexDirection.SW: return new Hex(u + 1, v - p);
			default: return new Hex(u + 1, v + 1 - p);
		}
	}

	public static Hex[] GetNeighbours(Hex h){
		Hex[] result = new Hex[6];
		for(int i = 0; i < 6; i++) result[i] = GetDirection(h.u, h.v, (HexDirection)i);
		return result;
	}

	// The ring at exactly r, walked from the hex r steps E of the centre, counter-clockwise.
	public static Hex[] GetRadius(int u, int v, int r){
		if(r <= 0) return new Hex[]{ new Hex(u, v) };
		List<Hex> ring = new List<Hex>();
		Hex h = new Hex(u, v);
		for(int i = 0; i < r; i++) h = GetDirection(h.u, h.v, HexDirection.E);
		HexDirection[] walk = { HexDirection.NW, HexDirection.W, HexDirection.SW, HexDirection.SE, HexDirection.E, HexDirection.NE };
		foreach(HexDirection d in walk){
			for(int i = 0; i < r; i++){
				ring.Add(h);
				h = GetDirection(h.u, h.v, d);
			}
		}
		return ring.ToArray();
	}

	public static Hex[] GetArea(int u, int v, int r){
		List<Hex> area = new List<Hex>();
		for(int i = 0; i <= r; i++) area.AddRange(GetRadius(u, v, i));
		return area.ToArray();
	}
}
