/*
 * Gives each game mode a list of colour palettes and serves one of them as the current palette.
 * Awake fills any empty list with generated palettes and starts on the campaign list, so it must
 * run before the other members. SetPaletteType switches the list that is read, and SelectPalette
 * stores a raw index that currentPalette wraps into that list.
 */
using UnityEngine;

// The colour palettes of each mode. Each palette: [0] centre, [1] outer, [2] environment,
// [3..7] gem colours (red, blue, green, yellow, purple). Empty lists get default palettes.
[System.Serializable]
public class Palettes : MonoBehaviour {
	public static Palettes instance;

	public Palette[] campaign = new Palette[0];
	public Palette[] arcade = new Palette[0];
	public Palette[] puzzle = new Palette[0];

	private Palette[] _list;
	private int _index;

	public virtual void Awake() {
		instance = this;
		if (campaign.Length == 0) campaign = MakeDefaults(30, 0.55f);
		if (arcade.Length == 0) arcade = MakeDefaults(8, 0.05f);
		if (puzzle.Length == 0) puzzle = MakeDefaults(4, 0.75f);
		_list = campaign;
	}

	public virtual void SetPaletteType(PaletteType type) {
		if (type == PaletteType.ARCADE) _list = arcade;
		else if (type == PaletteType.PUZZLE) _list = puzzle;
		else _list = campaign;
	}

	public virtual void SelectPalette(int index) {
		_index = index;
	}

	public virtual Palette currentPalette {
		get {
			// C# keeps the sign in %, so with 8 palettes an index of 10 gives 2, while -3 gives -3
			// and is moved up to 5.
			int i = _index % _list.Length;
			return _list[(i < 0) ? i + _list.Length : i];
		}
	}

	// count palettes whose background hues step around the wheel from hueStart.
	private static Palette[] MakeDefaults(int count, float hueStart) {
		Palette[] list = new Palette[count];
		for (int i = 0; i < count; i++) {
			// Hues step evenly: with 8 arcade palettes starting at 0.05, palette 2 gets 0.05 + 2/8
			// = 0.3, and Hsv wraps anything past 1.
			float h = hueStart + (float)i / count;
			Palette p = new Palette();
			// The environment colour takes the opposite hue, and every generated palette shares
			// the same five gem colours.
			p.colors = new Color[] {
				Hsv(h, 0.45f, 0.35f),
				Hsv(h, 0.55f, 0.12f),
				Hsv(h + 0.5f, 0.3f, 0.6f),
				new Color(0.92f, 0.26f, 0.24f),
				new Color(0.24f, 0.5f, 0.95f),
				new Color(0.3f, 0.8f, 0.35f),
				new Color(0.96f, 0.84f, 0.24f),
				new Color(0.66f, 0.36f, 0.9f)
			};
			list[i] = p;
		}
		return list;
	}

	private static Color Hsv(float h, float s, float v) {
		// Keeps only the fractional part, so 1.3 and -0.7 both become 0.3, then scales it to six
		// 60-degree sectors.
		h = (h - Mathf.Floor(h)) * 6;
		int sector = (int)h;
		float f = h - sector;
		float p = v * (1 - s), q = v * (1 - s * f), t = v * (1 - s * (1 - f));
		switch (sector) {
			case 0: return new Color(v, t, p);
			case 1: return new Color(q, v, p);
			case 2: return new Color(p, v, t);
			case 3: return new Color(p, q, v);
			case 4: return new Color(t, p, v);
			default: return new Color(v, p, q);
		}
	}
}
