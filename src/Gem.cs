using UnityEngine;
using System.Collections;

// A gem on the board: a Quad coloured from the palette, its GemShine (the shine frames of the
// gem's own sprite sheet) and a blur child (a glow shown on bonus, pushback and powerup gems).
// Named "gem <colour> (u,v)" for the console.
[System.Serializable]
public class Gem : MonoBehaviour {
	public static Vector2 scale = new Vector2(0.9f, 0.9f);
	public static float animSpeed = 0.15f;

	public int id;
	public Hex hex;
	public GemType type;
	public int color_id;
	public bool isBonus;
	public bool isPushback;
	public bool isActivated;
	public bool isCascaded;
	public bool isTrickShot;
	public GemShine shine;
	public GameObject blur;
	public GameObject introEffect;

	private Quad _quad;

	public virtual void Awake() {
		_quad = (Quad)GetComponent(typeof(Quad));
		if (!shine) shine = (GemShine)GetComponent(typeof(GemShine));
		if (!shine) shine = (GemShine)gameObject.AddComponent(typeof(GemShine));
		if (!blur) {
			blur = new GameObject("glow");
			blur.AddComponent(typeof(Quad));
			blur.transform.parent = transform;
			blur.transform.localPosition = Vector3.zero;
		}
	}

	public virtual bool isPowerup {
		get { return type == GemType.EXPLODE || type == GemType.ELECTRIFY; }
	}

	public virtual void SetGemSize(Vector2 size) {
		_quad.SetSize(size);
		blur.SendMessage("SetSize", size * 1.3f);
	}

	// Palette colour, or the powerup colour cycle restarted for the level's colours.
	public virtual void UpdateColor() {
		if (isPowerup) {
			Powerup powerup = (Powerup)GetComponent(typeof(Powerup));
			powerup.UpdateColors();
			powerup.FadeToNext();
		} else {
			Color color = Palettes.instance.currentPalette.colors[color_id];
			_quad.SetColor(color);
			blur.SendMessage("SetColor", color);
		}
		blur.renderer.enabled = isBonus || isPushback || isPowerup;
		UpdateName();
	}

	public virtual void UpdateName() {
		name = "gem " + (isPowerup ? type.ToString().ToLower() : color_id.ToString()) + (isBonus ? " bonus" : "") + (isPushback ? " pushback" : "") + " " + hex;
	}

	// Off the board: shrinks away, then destroys itself.
	public virtual void Remove() {
		shine.StopShine();
		iTween.Stop(gameObject);
		iTween.ValueTo(gameObject, new Hashtable {
			{"from", scale},
			{"to", Vector2.zero},
			{"time", animSpeed * 2},
			{"onupdate", "SetGemSize"},
			{"oncomplete", "DestroyGem"}
		});
	}

	public virtual void DestroyGem() {
		Destroy(gameObject);
	}
}
