using UnityEngine;
using System.Collections;

/// <summary>
/// The tablet (IPAD) loading screen: the mode's texture on this object's renderer, then a
/// tap-to-continue prompt once the scene has loaded.
/// </summary>
[System.Serializable]
public class LoadingGraphic : MonoBehaviour
{
	public float loadingFadeTime = 0.5f;
	public TapToContinueLoading tapToContinue;

	public virtual IEnumerator Show(Texture2D texture)
	{
		ShowInstantly(texture);
		for (float t = 0; t < loadingFadeTime; t += Time.deltaTime)
		{
			_setAlpha(t / loadingFadeTime);
			yield return null;
		}
		_setAlpha(1);
	}

	public virtual void ShowInstantly(Texture2D texture)
	{
		renderer.material.mainTexture = texture;
		_setAlpha(1);
		tapToContinue.PlayOut();
	}

	public virtual IEnumerator GameLoaded()
	{
		yield return StartCoroutine(tapToContinue.PlayIn());
	}

	public virtual IEnumerator WaitForTap()
	{
		while (!(Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Began)) yield return null;
		tapToContinue.PlayOut();
	}

	private void _setAlpha(float alpha)
	{
		var color = renderer.material.color;
		color.a = alpha;
		renderer.material.color = color;
	}
}
