using UnityEngine;
using System.Collections;

/// <summary>
/// The "GameWin" scene: its win text stays up for displayTime, then the menu camera view returns
/// and the scene removes itself.
/// </summary>
[System.Serializable]
public class GameWin : MonoBehaviour
{
	public float displayTime = 5f;

	public virtual IEnumerator Start()
	{
		yield return new WaitForSeconds(displayTime);
		Cameras.instance.BroadcastMessage("ShowMenu");
		Destroy(transform.root.gameObject);
	}
}
