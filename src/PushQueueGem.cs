using UnityEngine;
using System.Collections;

// One clip of the push queue HUD: shows a queued gem's colour and slides between the queue's anchors.
// A clip sent to an edge anchor leaves the visible queue and goes back to the pool when it gets there.
[System.Serializable]
public class PushQueueGem : MonoBehaviour {
	public PushQueue queue;
	public bool isBlurred;
	public bool isMovingLeft;

	private QueueData _data;

	public virtual void SetQueueData(QueueData data){
		_data = data;
		UpdateColor();
	}

	// Colourless gems (powerups, colour -1) show white.
	public virtual void UpdateColor(){
		Color color = _data.color >= 0 ? Palettes.instance.currentPalette.colors[_data.color] : Color.white;
		((Quad)GetComponent(typeof(Quad))).color = color;
	}

	public virtual void SetAnchor(GenericAnchor anchor, bool snap){
		if(snap){
			iTween.Stop(gameObject);
			transform.position = anchor.transform.position;
		} else {
			GoToAnchor(anchor, false);
		}
	}

	public virtual void GoToAnchor(GenericAnchor anchor, bool isEdge){
		iTween.Stop(gameObject);
		Hashtable args = new Hashtable();
		args.Add("position", anchor.transform.position);
		args.Add("time", queue.ratchetSpeed);
		args.Add("easetype", "easeOutQuad");
		if(isEdge) args.Add("oncomplete", "ReturnToPool");
		iTween.MoveTo(gameObject, args);
	}

	public virtual void ReturnToPool(){
		if(!ObjectPool.instance.PoolObject(gameObject)) Destroy(gameObject);
	}
}
