// Stand-in for the analytics component: events are printed instead of sent.
using UnityEngine;

public class Google : MonoBehaviour
{
	public virtual void logEvent(string identifier, string eventName, string parameter)
	{
		string line = ("analytics: " + eventName + " " + parameter).TrimEnd();
		Debug.Log(line);
	}
}
