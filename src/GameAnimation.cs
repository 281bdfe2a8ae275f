using UnityEngine;
using System.Collections;

// Base of the GA* animations. Managers.Animator.Run starts StartAnimation() as a coroutine on the
// component; the animation reports back through OnComplete, which iTween reaches on every GA
// component of the object, hence the anim != this check.
[System.Serializable]
public class GameAnimation : MonoBehaviour {
	public GameAction action;

	public virtual void Initialize(GameAction action){
		this.action = action;
	}

	public virtual void Start(){
	}

	// Nothing to animate: completes at once.
	public virtual IEnumerator StartAnimation(){
		OnComplete(this);
		yield break;
	}

	public virtual IEnumerator StartAnimation(float delay){
		yield return new WaitForSeconds(delay);
		yield return StartCoroutine(StartAnimation());
	}

	public virtual void DoFadeOut(float time){
	}

	public virtual void ResetFlash(){
	}

	public virtual void OnComplete(GameAnimation anim){
		if(anim != this) return;
		Managers.Animator.Complete(this);
		Destroy(this);
	}
}
