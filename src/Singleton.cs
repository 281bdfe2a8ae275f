/*
 * Keeps one live object for the assigned behaviour's type through that type's public static
 * instance field, found by reflection. The first such object sets the field and can persist across
 * scenes. A later object finds the field already set and destroys its whole GameObject.
 */
using UnityEngine;
using System.Reflection;

[System.Serializable]
public class Singleton : MonoBehaviour {
	public bool dontDestroyOnLoad;
	public MonoBehaviour behaviour;
	
	private Singleton _instance;
	
	public virtual void Awake () {
		if (behaviour) {
			var type = behaviour.GetType();
			// FindObjectOfType may return a component on another object, and that object, not
			// behaviour, is what gets stored.
			var existingBehaviourInstance = FindObjectOfType(type);
			var instanceField = type.GetField("instance");
			
			if (instanceField != null) {
				// For a static field the target argument is ignored, and a destroyed Unity object
				// counts as unset.
				if (!(instanceField.GetValue(existingBehaviourInstance) as Object)) {
					instanceField.SetValue(existingBehaviourInstance, existingBehaviourInstance);
					gameObject.name = "Singleton_" + gameObject.name;
				
					if (dontDestroyOnLoad) {
						// DontDestroyOnLoad only applies to root objects, so the object is
						// unparented first.
						gameObject.transform.parent = null;
						DontDestroyOnLoad(gameObject);
					}
				} else {
					print ("Duplicate Singleton Object \"" + gameObject.name + "\" was created and is now being destroyed.");
					Object.Destroy(gameObject);
				}
			} else {
				print ("Singleton Object \"" + gameObject.name + "\" was set with a behaviour of type \"" + type + "\", but has no static instance property");
			}
		} else {
			print ("Property \"behaviour\" not set on Singleton Object \"" + gameObject.name + "\".");
		}
	}
}
