using UnityEngine;
using System.Collections.Generic;

// Keys with weights; randomEntry picks a key with chance proportional to its weight.
[System.Serializable]
public class WeightedSet<T> {
	public List<T> keys = new List<T>();
	public List<float> weights = new List<float>();

	// Adding an existing key replaces its weight.
	public virtual void Add(T key, float weight) {
		int i = keys.IndexOf(key);
		if (i >= 0) {
			weights[i] = weight;
		} else {
			keys.Add(key);
			weights.Add(weight);
		}
	}

	public virtual void Clear() {
		keys.Clear();
		weights.Clear();
	}

	public virtual bool Contains(T key) {
		return keys.Contains(key);
	}

	// True when no key has a weight above 0.
	public virtual bool IsEmpty {
		get {
			foreach (float w in weights) if (w > 0) return false;
			return true;
		}
	}

	// A new weighted pick on every read; keys of weight 0 or less are never picked.
	public virtual T randomEntry {
		get {
			float total = 0;
			foreach (float w in weights) if (w > 0) total += w;
			float r = Random.value * total;
			T last = default(T);
			for (int i = 0; i < keys.Count; i++) {
				if (!(weights[i] > 0)) continue;
				last = keys[i];
				if (r < weights[i]) return last;
				r -= weights[i];
			}
			return last;
		}
	}

	public virtual WeightedSet<T> Clone() {
		WeightedSet<T> copy = new WeightedSet<T>();
		copy.keys.AddRange(keys);
		copy.weights.AddRange(weights);
		return copy;
	}
}
