/*
 * A menu entry for one puzzle. Its setters write an uppercased name and a one-based, two-digit
 * number into text meshes, and the selection flag tints both meshes. Hovering highlights the name
 * and plays a sound. Touching sends the stored zero-based number to the menu controller's
 * SetPuzzleMode. Setting completed to true recolors the star.
 */
using UnityEngine;

[System.Serializable]
public class PuzzleModeButton : MonoBehaviour {
	
	string _name;
	int _number;
	
	public TextMesh nameMesh;
	public TextMesh numberMesh;
	public GameObject star;
	public Color selectedColor;
	public Color unselectedColor;
	
	private bool _isSelected;
	
	// awake
	public virtual void Awake () 
	{
		isSelected = false;
	}
	
	public virtual void OnMouseEnter () 
	{
		nameMesh.renderer.material.color = selectedColor;
		SfxManager.instance.PlaySound("MenuSubSelect"); 
	}
	
	public virtual void OnMouseExit () 
	{
		// A selected button keeps its highlight when the pointer leaves; otherwise the name goes
		// back to the unselected color.
		if (!_isSelected) nameMesh.renderer.material.color = unselectedColor;
	}
	
	public virtual void OnTouchDown () 
	{
		MenuController.instance.SendMessage("SetPuzzleMode",_number);
		SfxManager.instance.PlaySound("MenuSelect");
	}
	
	public virtual string puzzleName {
		get {return _name;}
		set {nameMesh.text = _name = value.ToUpper();}
	}
	
	public virtual int puzzleNumber {
		get {return _number;}
		set 
		{
			_number = value;
			// The number is stored zero-based but shown one-based, so 0 displays as "01." and 11
			// as "12.".
			numberMesh.text = string.Format("{0:00}.", value + 1);
		}
	}
	
	public virtual bool isSelected {
		get { return _isSelected; }
		set 
		{
			_isSelected = value;
			if (value) 
			{ 
				nameMesh.renderer.material.color = selectedColor;
				numberMesh.renderer.material.color = selectedColor;
			}
			else 
			{ 
				nameMesh.renderer.material.color = unselectedColor;
				numberMesh.renderer.material.color = unselectedColor;
			}
		}
	}
	
	public virtual object completed {
		set 
		{
			// Equals compares the boxed value, so only a boolean true recolors the star; false or
			// any other object leaves it unchanged.
			if (Equals(value, true)) star.SendMessage("SetColor",unselectedColor);
		}
	}
	
}
