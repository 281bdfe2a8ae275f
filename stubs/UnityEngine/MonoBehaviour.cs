// Stand-in for the game engine: scripts and their coroutines.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, enabledCalled, started;

		internal override void AfterCopy() => awoken = enabledCalled = started = false;

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine, null);
		public Coroutine StartCoroutine_Auto(IEnumerator routine) => Engine.StartCoroutine(this, routine, null);
		public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);

		public Coroutine StartCoroutine(string methodName, object value)
		{
			var (method, args) = Engine.Pick(GetType(), methodName, value);
			if (method == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return Engine.Finished();
			}
			return Engine.StartCoroutine(this, Engine.Call(this, method, args) as IEnumerator, methodName);
		}

		public void StopCoroutine(string methodName) => Engine.StopCoroutines(c => ReferenceEquals(c.owner, this) && c.method == methodName);
		public void StopAllCoroutines() => Engine.StopCoroutines(c => ReferenceEquals(c.owner, this));

		public static void print(object message) => Debug.Log(message);
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string method;
		internal bool done;
		internal int frame;
		internal double until = -1;
		internal AsyncOperation waitOp;
		internal Coroutine waitFor;
		internal readonly List<Coroutine> waiters = new List<Coroutine>();
		internal Coroutine() { }
	}

	/// <summary>
	/// This stub has only isDone; Unity's AsyncOperation also has progress, priority and
	/// allowSceneActivation.
	/// </summary>
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		internal AsyncOperation() { }
	}
}
