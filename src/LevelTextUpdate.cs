using UnityEngine;

/// <summary>
/// Counts a TextMesh number from the value shown to a new one.
/// </summary>
[System.Serializable]
public class LevelTextUpdate : MonoBehaviour
{
	public string numberFormat = "{0}";
	private TextMesh _txt;
	private int _value;

	public virtual TextMesh txt
	{
		get
		{
			if (!_txt) _txt = (TextMesh)GetComponent(typeof(TextMesh));
			return _txt;
		}
	}

	public virtual void AnimateToValue(int value, float time)
	{
		// An inactive object (clearsNeeded in puzzle mode) can run no tween, so it is set at once.
		if (!gameObject.activeInHierarchy)
		{
			UpdateValue(value);
			return;
		}
		iTween.Stop(gameObject);
		iTween.ValueTo(gameObject, iTween.Hash("from", _value, "to", value, "time", time, "onupdate", "UpdateValue"));
	}

	public virtual void UpdateValue(int value)
	{
		_value = value;
		txt.text = string.Format(numberFormat, value);
	}
}
