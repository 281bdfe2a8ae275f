/*
 * Paints the background quad with two palette colours, either at once or as an iTween fade. Awake
 * reads the material's current _Color and _SecondColor into _center and _outer. Every later change
 * goes through _apply, which keeps those fields equal to what is on screen, so FadeToColors can
 * start a new fade from wherever the last one stopped.
 */
using UnityEngine;

/// <summary>
/// The background under Cameras: palette colour 0 (centre) and 1 (outer) on its material's
/// _Color and _SecondColor.
/// </summary>
[System.Serializable]
public class BackgroundColors : MonoBehaviour
{
	public float fadeTime = 1f;
	private Color _center;
	private Color _outer;
	private Color _fromCenter;
	private Color _fromOuter;
	private Color _toCenter;
	private Color _toOuter;

	public virtual void Awake()
	{
		_center = renderer.material.GetColor("_Color");
		_outer = renderer.material.GetColor("_SecondColor");
	}

	public virtual void SetColors(Palette palette)
	{
		// Stopping any running tween first keeps an earlier fade's UpdateFade calls from
		// overwriting these colours.
		iTween.Stop(gameObject);
		_apply(palette.colors[0], palette.colors[1]);
	}

	public virtual void FadeToColors(Palette palette)
	{
		iTween.Stop(gameObject);
		_fromCenter = _center;
		_fromOuter = _outer;
		_toCenter = palette.colors[0];
		_toOuter = palette.colors[1];
		// iTween drives t from 0 to 1 over fadeTime and calls UpdateFade by name on every update;
		// at t 0.5 each colour is halfway between its from and to value.
		iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "time", fadeTime, "onupdate", "UpdateFade"));
	}

	public virtual void UpdateFade(float t)
	{
		_apply(Color.Lerp(_fromCenter, _toCenter, t), Color.Lerp(_fromOuter, _toOuter, t));
	}

	private void _apply(Color center, Color outer)
	{
		_center = center;
		_outer = outer;
		renderer.material.SetColor("_Color", center);
		renderer.material.SetColor("_SecondColor", outer);
	}
}
