/*
 * Switches every MeshRenderer on this object and its children off or on together, so the whole HUD
 * element hides or shows as one.
 */
using UnityEngine;

[System.Serializable]
public class HudElement :MonoBehaviour{
	
	public virtual void Hide (){
		var components=this.GetComponentsInChildren(typeof(MeshRenderer));		
		foreach (MeshRenderer meshRenderer in components){			
			meshRenderer.enabled=false;
		}		
	}
	
	public virtual void Show (){
		var components=this.GetComponentsInChildren(typeof(MeshRenderer));
		foreach (MeshRenderer meshRenderer in components){
			meshRenderer.enabled=true;
		}
	}
}
