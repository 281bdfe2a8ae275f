using UnityEngine;

/// <summary>
/// A button of the update dialog: tells the UpdateManager at its root which one was clicked.
/// </summary>
[System.Serializable]
public class UpdateButton : MonoBehaviour
{
	public string type;

	public virtual void OnTouchDown()
	{
		transform.root.SendMessage("ButtonClicked", type);
	}
}
