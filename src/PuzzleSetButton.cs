/*
 * A button for one puzzle set that forwards touches to its PuzzleSetMenu, which decides whether it
 * becomes active. The hover tint and sound apply only while the set is available and not
 * activated. Activate and ResetButton switch between white and the original color. SetAvailable
 * adds or removes the collider and fades locked sets, but leaves an activated button untouched.
 */
using UnityEngine;

[System.Serializable]
public class PuzzleSetButton : MonoBehaviour {
	
	public int puzzleSetId;
	public PuzzleSetMenu puzzleSetMenuReference;
	public Material activeMaterial;
	
	private Material _origMaterial;
	private Color _origColor;
	private bool _isActivated;
	private bool _isAvailable;
	
	// Use this for initialization
	public virtual void Awake () 
	{
		// This is read from the shared material before any per-instance color change, so the
		// original color survives later tinting.
		_origColor = renderer.sharedMaterial.color;
	}
	
	// contact through mouse or touch
	public virtual void OnTouchDown () 
	{
		puzzleSetMenuReference.SendMessage("ButtonPressed",this);
	}
	
	public virtual void OnMouseEnter () 
	{
		if (_isAvailable && !_isActivated) 
		{
			renderer.material.color = Color.gray;
			SfxManager.instance.PlaySound("MenuSubSelect"); 
		}
	}
	
	public virtual void OnMouseExit () 
	{
		if (_isAvailable && !_isActivated) renderer.material.color = _origColor;
	}
	
	public virtual void Activate () 
	{
		_isActivated = true;
		renderer.material.color = Color.white;
		SfxManager.instance.PlaySound("MenuActivate");
	}
	
	public virtual void ResetButton () 
	{
		_isActivated = false;
		renderer.material.color = _origColor;
	}
	
	public virtual void SetName (string value) 
	{
		TextMesh mesh = null;
		// The label is the first TextMesh found on this object or its children.
		mesh = (TextMesh)gameObject.GetComponentInChildren(typeof(TextMesh));
		mesh.text = value.ToUpper();
	}
	
	public virtual void SetAvailable (bool value) 
	{
		_isAvailable = value;
		// An activated button keeps its white color and collider whatever availability is set.
		if (!_isActivated) 
		{
			if (value) 
			{
				// Adding or destroying the collider decides whether Unity's mouse enter and exit
				// events can reach this object.
				if (!collider) gameObject.AddComponent(typeof(BoxCollider));
				renderer.material.color = _origColor;
			} 
			else 
			{
				if (collider) Destroy(collider);
				// A locked set keeps its current color at alpha 0.2 instead of returning to the
				// original color.
				var color = renderer.material.color;
				color.a = 0.2f;
				renderer.material.color = color;
			}
		}
	}
	
}
