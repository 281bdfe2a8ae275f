using UnityEngine;
using System.Collections.Generic;

// Keeps inactive objects by type name (the name of their template in prefabs) for reuse. In Awake each
// type is filled with amountToBuffer[i] copies, so callers that only take pooled objects (onlyPooled)
// find some.
[System.Serializable]
public class ObjectPool : MonoBehaviour {
	public static ObjectPool instance;

	public GameObject[] prefabs;
	public int[] amountToBuffer;

	private Dictionary<string, List<GameObject>> _pooled = new Dictionary<string, List<GameObject>>();

	public virtual void Awake(){
		instance = this;
		for(int i = 0; i < prefabs.Length; i++){
			for(int n = 0; n < amountToBuffer[i]; n++) PoolObject(Create(prefabs[i]));
		}
	}

	public virtual GameObject GetObjectForType(string type, bool onlyPooled){
		List<GameObject> list;
		if(_pooled.TryGetValue(type, out list)){
			while(list.Count > 0){
				GameObject obj = list[list.Count - 1];
				list.RemoveAt(list.Count - 1);
				if(!obj) continue;
				obj.transform.parent = null;
				obj.SetActive(true);
				return obj;
			}
		}
		if(onlyPooled) return null;
		GameObject prefab = GetPrefab(type);
		return prefab ? Create(prefab) : null;
	}

	// false: not a pooled type, the caller destroys the object.
	public virtual bool PoolObject(GameObject obj){
		if(!GetPrefab(obj.name)) return false;
		List<GameObject> list;
		if(!_pooled.TryGetValue(obj.name, out list)){
			list = new List<GameObject>();
			_pooled[obj.name] = list;
		}
		obj.SetActive(false);
		obj.transform.parent = transform;
		if(!list.Contains(obj)) list.Add(obj);
		return true;
	}

	protected virtual GameObject GetPrefab(string type){
		foreach(GameObject prefab in prefabs){
			if(prefab.name == type) return prefab;
		}
		return null;
	}

	protected virtual GameObject Create(GameObject prefab){
		GameObject obj = (GameObject)Instantiate(prefab);
		obj.name = prefab.name;
		return obj;
	}
}
