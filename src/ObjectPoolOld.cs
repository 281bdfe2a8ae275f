using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pool of copies of one prefab parented under a transform; the synthesizer's voices.
/// </summary>
public class ObjectPoolOld
{
	public bool autoExpand;

	private GameObject _prefab;
	private Transform _parent;
	private List<GameObject> _free = new List<GameObject>();

	public ObjectPoolOld (GameObject prefab, Transform parent, int initialCount)
	{
		_prefab = prefab;
		_parent = parent;
		for (int i = 0; i < initialCount; i++) _free.Add(Create());
	}

	/// <summary>
	/// Get takes a free object, or a new one when none is free and autoExpand is set (else null);
	/// set gives an object back.
	/// </summary>
	public virtual GameObject @object {
		get {
			if (_free.Count == 0) return autoExpand ? Create() : null;
			GameObject obj = _free[_free.Count - 1];
			_free.RemoveAt(_free.Count - 1);
			return obj;
		}
		set { _free.Add(value); }
	}

	/// <summary>
	/// Forgets every object; the owner has destroyed them.
	/// </summary>
	public virtual void Reset () { _free.Clear(); }

	private GameObject Create ()
	{
		GameObject obj = (GameObject)Object.Instantiate(_prefab);
		obj.transform.parent = _parent;
		return obj;
	}
}
