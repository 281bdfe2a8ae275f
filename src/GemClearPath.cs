using UnityEngine;
using System.Collections;

// A spark that flies from a cleared gem to target (the push queue in campaign, the timer in
// arcade); the subclasses decide which gems get one. A component on the board object.
[System.Serializable]
public class GemClearPath : MonoBehaviour {
	public Transform target;
	public float time = 0.5f;

	public virtual void AnimateGemClear(GameObject gem) {
		GameObject spark = new GameObject("clear path");
		Quad quad = (Quad)spark.AddComponent(typeof(Quad));
		quad.SetSize(Gem.scale * 0.5f);
		quad.SetColor(((Quad)gem.GetComponent(typeof(Quad))).color);
		spark.transform.position = gem.transform.position;
		iTween.MoveTo(spark, new Hashtable {
			{"position", target.position},
			{"time", time},
			{"easetype", "easeInQuad"}
		});
		StartCoroutine(_Remove(spark));
	}

	private IEnumerator _Remove(GameObject spark) {
		yield return new WaitForSeconds(time);
		Destroy(spark);
	}
}
