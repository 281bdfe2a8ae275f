/*
 * Component whose Update and Main methods are both empty.
 */
using UnityEngine;

[System.Serializable]
public class Triad : MonoBehaviour
{
	public Triad() {}

	public virtual void Update() {}

	public virtual void Main() {}
}
