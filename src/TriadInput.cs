/*
 * Component whose Update and Main methods both do nothing.
 */
using UnityEngine;

[System.Serializable]
public class TriadInput : MonoBehaviour
{
	public TriadInput() {}

	public virtual void Update() {}

	public virtual void Main () {}
}
