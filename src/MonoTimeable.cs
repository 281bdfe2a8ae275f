/*
 * Empty beat and downbeat hooks that MonoBehaviour subclasses can override.
 */
using UnityEngine;

[System.Serializable]
public class MonoTimeable : MonoBehaviour
{
	public MonoTimeable () {}

	public virtual void Beat (int delta) {}

	public virtual void DownBeat () {}
}
