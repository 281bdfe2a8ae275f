/*
 * Animates a warning quad that grows from initialSize to maxSize while fading from opaque to clear
 * over duration seconds, then returns it to the object pool, destroying it if pooling fails.
 */
using UnityEngine;
using System.Collections;

public class TouchWarning : MonoBehaviour {
	private Quad _quad;
	
	public float initialSize;
	public float maxSize;
	public float duration;
	
	public virtual void Awake()
	{
		_quad = GetComponent<Quad>();
	}
	
	// Warn by expand and fade out, then put back into object pool
	public virtual IEnumerator Warn()
	{
		updateSize(initialSize);
		updateAlpha(1);
		
		// iTween calls updateSize and updateAlpha by name with each tweened value, so those method
		// names must stay as they are.
		iTween.ValueTo(gameObject, new Hashtable { {"to", maxSize}, {"from", initialSize}, {"onupdate", "updateSize"}, {"time", duration} });
		iTween.ValueTo(gameObject, new Hashtable { {"to", 0}, {"from", 1}, {"onupdate", "updateAlpha"}, {"time", duration} });
		
		yield return new WaitForSeconds(duration);
		iTween.Stop(gameObject);
		PutBackIntoPool();
	}
	
	public virtual void updateSize(float size)
	{
		_quad.SetSize(new Vector2(size, size));
	}
	
	public virtual void updateAlpha(float alpha)
	{
		var color = _quad.color;
		color.a = alpha;
		
		_quad.SetColor(color);
	}
	
	public virtual void PutBackIntoPool()
	{
		var pooled = ObjectPool.instance.PoolObject (gameObject);
			
		if(!pooled)
		{
			Destroy(gameObject);
		}
	}
}
