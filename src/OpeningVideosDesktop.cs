/*
 * Once StartLoader is called, the quad fades from transparent white to opaque over half a second,
 * holds for a second, fades back out, and then the next scene loads.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class OpeningVideosDesktop : MonoBehaviour
{
	public Quad quad;
	public string nextScene;
	private bool loaded;
	
	public void StartLoader () {
		loaded = false;
		StartCoroutine("DoAnimation");
	}
	
	public IEnumerator DoAnimation () {
		Color trans = Color.white;
		trans.a = 0;
		quad.color = trans;
		yield return new WaitForSeconds(.5f);
		for (float t = 0.0f; t < 0.5f; t += Time.deltaTime)
		{
			quad.color = Color.Lerp(trans, Color.white, t / 0.5f);
			yield return null;
		}
		yield return new WaitForSeconds(1);
		for (float t = 0.0f; t < 0.5f; t += Time.deltaTime)
		{
			quad.color = Color.Lerp(Color.white, trans, t / 0.5f);
			yield return null;
		}
		
		LoadGame();
	}
	
	public void LoadGame() {
		// Only StartLoader clears this flag, so a second call here cannot load the scene twice.
		if (loaded) return;
		loaded = true;
		Application.LoadLevel(nextScene);
	}
}
