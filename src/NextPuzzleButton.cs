using UnityEngine;

/// <summary>
/// HudPuzzleComplete.nextPuzzleBtn: starts the next puzzle (StartLevel hides the complete panel).
/// </summary>
[System.Serializable]
public class NextPuzzleButton : MonoBehaviour
{
	public virtual void OnTouchDown()
	{
		Game.instance.StartCoroutine(Game.instance.NextLevel());
	}
}
