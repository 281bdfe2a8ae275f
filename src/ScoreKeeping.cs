/*
 * Holds small visual helpers for legacy particles and score popups. OrientParticlesToCenter turns
 * each particle to follow its velocity, attract pulls particles within range toward this object,
 * and particleEmit moves itself to a point and fires its emitter. ScoreCallout writes a Score's
 * total into a TextMesh, scales the text by tier, and slides it with two iTween moves before
 * pooling or destroying itself.
 */
using System;

[Serializable]
public class Palette 
{
	public UnityEngine.Color[] colors;
}

[Serializable]
[UnityEngine.ExecuteInEditMode]
public class OrientParticlesToCenter : UnityEngine.MonoBehaviour
{
	public virtual void LateUpdate ()
	{
		UnityEngine.Particle[] particles = particleEmitter.particles;
		
		for (int i = 0; i < particles.Length; i++) 
		{
			UnityEngine.Vector3 v = particles[i].velocity;
			
			// The angle comes from Atan2(x, y), so it is measured from the y axis rather than the
			// x axis.
			particles[i].rotation = 57.32484f * UnityEngine.Mathf.Atan2(v.x, v.y);
		}
		
		particleEmitter.particles = particles;
	}
}

[Serializable]
public class attract : UnityEngine.MonoBehaviour
{
	public float range = 30.0f;
	public float attractPercentage = 0.003f;
	public UnityEngine.ParticleEmitter emitter;
	public UnityEngine.Particle[] particles;
	
	public virtual void OnDrawGizmos ()
	{
		UnityEngine.Gizmos.color = UnityEngine.Color.red;
		UnityEngine.Gizmos.DrawWireSphere(transform.position, range);
	}
	
	public virtual void Update ()
	{
		particles = emitter.particles;
		
		for (int i = 0; i <= particles.GetUpperBound(0); i++) 
		{
			var distance = UnityEngine.Vector3.Distance(particles[i].position, transform.position);

			if (distance <= range) 
			{
				// Each frame a particle in range covers attractPercentage of its remaining
				// distance: at the default 0.003, a particle 20 units away moves 0.06 units
				// closer.
				particles[i].position = UnityEngine.Vector3.Lerp(particles[i].position, transform.position, attractPercentage);
			}
		}
		
		emitter.particles = particles;
	}
}

[Serializable]
public class particleEmit : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject emitter;
	
	private UnityEngine.ParticleEmitter _particleEmitter;
	private UnityEngine.Transform _transform;
	
	public virtual void Awake ()
	{
		// Awake caches the emitter object's particle emitter, so DoBurst must not run before
		// Awake.
		_particleEmitter = emitter.particleEmitter;
		_transform = gameObject.transform;
	}
	
	public virtual void DoBurst (UnityEngine.Vector3 position)
	{
		_transform.position = position;
		_particleEmitter.Emit();
	}
}

[Serializable]
public class ScoreCallout : UnityEngine.MonoBehaviour
{
	[NonSerialized]
	public static float defaultCharacterSize = -1;
	
	public virtual void Awake ()
	{
		renderer.sharedMaterial.renderQueue = 3510;
	}
	
	public virtual void Display (Score score)
	{
		var textMesh = (UnityEngine.TextMesh) GetComponent(typeof(UnityEngine.TextMesh));

		textMesh.text = score.total.ToString();
		
		if (defaultCharacterSize < 0) 
		{
			defaultCharacterSize = textMesh.characterSize;
		}
		
		double characterSize;
		
		// Tiers pick a scale that is then halved: a total of 450 gives 1.11, then 0.555 times the
		// base size; exactly 500 falls in the 400 tier, and totals under 5 get size zero.
		if (score.total > 500)
			characterSize = 1.15f;
		else if (score.total >= 400)
			characterSize = 1.11f;
		else if (score.total >= 300)
			characterSize = 1.07f;
		else if (score.total >= 200)
			characterSize = 1.03f;
		else if (score.total >= 100)
			characterSize = 1.0f;
		else if (score.total >= 5)
			characterSize = 0.9f;
		else
			characterSize = 0;
		
		characterSize = characterSize * 0.5f;
		
		double delay = .14f * UnityEngine.Random.value;
		// Before the second move it waits a random 0 to 0.14 seconds, plus 0.4 for totals below
		// 100 or 0.6 otherwise.
		double pause = score.total < 100 ? .4f : .6f;
		double time = delay + pause;
		
		textMesh.characterSize = (float) (defaultCharacterSize * characterSize);
		
		UnityEngine.Vector3 moveToPosition = transform.localPosition;
		moveToPosition.z += 0.1f;
		
		UnityEngine.Vector3 constantPosition = moveToPosition;
		constantPosition.z += 0.2f;

		// The callout starts 0.3 behind its resting z, moves to 0.1 past it in 0.2 seconds, then
		// drifts to 0.3 past it before DestroyMe runs.
		UnityEngine.Vector3 startPosition = transform.localPosition;
		startPosition.z = transform.localPosition.z - 0.3f;
		transform.localPosition = startPosition;
		
		iTween.MoveTo (gameObject, iTween.Hash (new object[]
		{
			"position", moveToPosition, 
			"time", 0.2f, 
			"easetype", "linear"
		}
		));
		// Both tweens start at once, so this delay counts from now and includes the first
		// 0.2-second move.
		iTween.MoveTo (gameObject, iTween.Hash(new object[]
		{
			"position", constantPosition, 
			"oncomplete", "DestroyMe",
			"time", 0.2f, 
			"delay", time
		}
		));
	}
	
	public virtual void DestroyMe ()
	{
		// Pooling is tried first; the object is destroyed only when PoolObject returns false.
		if (!ObjectPool.instance.PoolObject(gameObject))
			Destroy(gameObject);
	}
}
