/*
 * Main sets this object and all its children active through SetActiveRecursively(true).
 */
using UnityEngine;

[System.Serializable]
public class deactivateObject : MonoBehaviour{
	public deactivateObject(){}
        
    public virtual void Main(){
       gameObject.SetActiveRecursively(true);
    }
}
