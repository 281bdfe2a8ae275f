using UnityEngine;

[System.Serializable]
public class HexPosition : MonoBehaviour {
	private Hex _hex;

	public virtual Hex hex {
		get { return _hex; }
		set {
			_hex = value;
			if(_hex != null) transform.position = HexMap.HexToPoint(_hex);
		}
	}

	// The parent is often reassigned after the hex is set, so the world position is kept here.
	public virtual void LateUpdate(){
		if(_hex != null) transform.position = HexMap.HexToPoint(_hex);
	}
}
