/*
 * Shows a text callout: SetHeading sets its TextMesh text, and Activate plays the animation, waits
 * one clip length, then notifies parentGo and destroys itself.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Callout : MonoBehaviour {
  public GameObject parentGo;

  public virtual void SetHeading(string heading) {
    TextMesh tm = GetComponent("TextMesh") as TextMesh;
    tm.text = heading;
  }
  
  public virtual IEnumerator Activate() {
    animation.Play();
    yield return new WaitForSeconds(animation.clip.length);
    _animationComplete();
  }

  private void _animationComplete() {
    parentGo.SendMessage("CalloutAnimationComplete");
    Destroy(gameObject);
  }
}
