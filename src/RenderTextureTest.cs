/*
 * On Start, sends three broadcasts to Cameras.instance in order. It sets colors to white, blue and
 * blue, then takes a snapshot, then fades to white.
 */
using UnityEngine;

[System.Serializable]
public class RenderTextureTest : MonoBehaviour{
	
	public RenderTextureTest(){}
	
	public virtual void Start(){
		Cameras.instance.BroadcastMessage("SetColors", new Color[]{ Color.white, Color.blue, Color.blue });
		Cameras.instance.BroadcastMessage("TakeSnapshot");
		Cameras.instance.BroadcastMessage("FadeToWhite");
	}
	
	public virtual void Main(){}
}
