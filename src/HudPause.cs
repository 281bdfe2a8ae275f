/*
 * The visible pause button opens the menu and pauses the game. Hide and Show toggle the renderer
 * and remove or re-add its collider.
 */
using UnityEngine;

[System.Serializable]
public class HudPause :MonoBehaviour{
	
	public virtual void OnTouchDown (){
		if (this.renderer.enabled==true){
			this.Hide ();
			Cameras.instance.BroadcastMessage ("ShowMenu");
			MenuController.instance.Show ();
			Game.instance.Pause ();
		}
	}
	
	public virtual void Hide (){
		this.renderer.enabled=false;
		Object.Destroy (this.collider);
	}
	
	public virtual void Show (){
		this.renderer.enabled=true;
		this.gameObject.AddComponent (typeof(BoxCollider));
	}
}
