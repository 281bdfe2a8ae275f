using UnityEngine;

/// <summary>
/// Root of all cameras; its children handle the broadcasts sent through it.
/// </summary>
[System.Serializable]
public class Cameras : MonoBehaviour
{
	public static Cameras instance;

	public virtual void Awake()
	{
		instance = this;
	}

	// Sent with SendMessage, which reaches only this root.
	public virtual void SetBoardRadius(int radius)
	{
		foreach (lookat camera in GetComponentsInChildren(typeof(lookat)))
		{
			camera.SetBoardRadius(radius);
		}
	}
}
