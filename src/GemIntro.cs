using UnityEngine;
using System.Collections;

// On the gem intro (falling star) and powerup pulse prefabs: DoIntro(gem) flies from offset to the
// gem over time, then the effect removes itself.
[System.Serializable]
public class GemIntro : MonoBehaviour {
	public Vector3 offset = new Vector3(0, 0, 2);
	public float time = 0.3f;

	public virtual IEnumerator DoIntro(Gem gem) {
		Vector3 to = gem.transform.position;
		transform.position = to + offset;
		iTween.MoveTo(gameObject, new Hashtable {
			{"position", to},
			{"time", time},
			{"easetype", "easeInQuad"}
		});
		yield return new WaitForSeconds(time);
		Destroy(gameObject);
	}
}
