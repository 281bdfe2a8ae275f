/*
 * Drives a selectable gem marker. Select tweens the object to 1.5x scale and Deselect tweens it
 * back to unit scale, both on every call. The gray overlay fades only on a real change of
 * _selected, which starts true. width reads the x size of the gem's Quad.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PuzzlePush : MonoBehaviour{
	public GameObject gem; // is quad object
	public GameObject gray; // quad object
	public Color grayColor;

	private bool _selected;

	public PuzzlePush(){ _selected = true; }
	
	public virtual void Awake(){
	}
	
	public virtual void  SetGemColor( Color value  ){
		gem.SendMessage("SetColor", value);
	}
	
	public virtual void Select(){
		iTween.ScaleTo(gameObject, new Vector3(1.5f, 1.5f, 1.5f), 0.3f);
		
		if(!_selected){
			// The "onupdate" key makes iTween call SetColor on the gray object with each
			// interpolated color.
			iTween.ValueTo(gray, new Hashtable{ {"from", grayColor}, {"to", Color.clear}, {"time", 0.3f}, {"onupdate", "SetColor"} });
		}
		
		_selected = true;
	}
	
	public virtual void Deselect(){
		iTween.ScaleTo(gameObject, Vector3.one, 0.3f);
		
		if(_selected){	
			iTween.ValueTo(gray, new Hashtable{ {"from", Color.clear}, {"to", grayColor}, {"time", 0.3f}, {"onupdate", "SetColor"} });
		}
		
		_selected = false;
	}
	
	public virtual float width{
		get{
			var quad = (gem.GetComponent(typeof(Quad)) as Quad);
			return quad.size.x;
		}
	}
}
