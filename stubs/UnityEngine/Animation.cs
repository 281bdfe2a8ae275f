// Stand-in for the game engine: animations have clips with lengths; nothing moves.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class AnimationClip : Object
	{
		public float length;
	}

	public sealed class AnimationState
	{
		public AnimationClip clip { get; internal set; }
		public string name { get; internal set; }
	}

	public sealed class Animation : Behaviour
	{
		public AnimationClip clip;
		List<AnimationState> _states = new List<AnimationState>();

		public AnimationState this[string name] => _states.Find(s => s.name == name);

		public void AddClip(AnimationClip clip, string newName)
		{
			_states.RemoveAll(s => s.name == newName);
			_states.Add(new AnimationState { clip = clip, name = newName });
		}

		/// <summary>
		/// Only reports whether a clip is set and moves nothing, while Unity starts playing the
		/// default clip.
		/// </summary>
		public bool Play() => clip;

		public bool Play(string name)
		{
			AnimationState s = this[name];
			if (s == null)
			{
				Debug.Log("The animation state " + name + " could not be played because it couldn't be found!");
				return false;
			}
			return s.clip;
		}

		/// <summary>
		/// Does nothing, unlike Unity, which stops the playing animations.
		/// </summary>
		public void Stop() { }
	}

	public struct Particle
	{
		public Vector3 position, velocity;
		public float rotation;
		internal double end;
	}

	// Emit makes a burst of still particles at the emitter that live for a second.
	public sealed class ParticleEmitter : Component
	{
		Particle[] _particles = new Particle[0];

		public Particle[] particles
		{
			get => System.Array.FindAll(_particles, p => p.end > Time.now);
			set => _particles = (Particle[])value.Clone();
		}

		public void Emit()
		{
			var all = new List<Particle>(particles);
			for (int i = 0; i < 10; i++) all.Add(new Particle { position = transform.position, end = Time.now + 1 });
			_particles = all.ToArray();
		}
	}
}
