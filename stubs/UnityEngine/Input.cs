// Stand-in for the game engine: a touch screen of 1024 x 768 that the host taps.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input
	{
		static readonly Queue<Vector2> taps = new Queue<Vector2>();
		static Touch[] _touches = new Touch[0];
		public static Touch[] touches => (Touch[])_touches.Clone();
		public static int touchCount => _touches.Length;
		public static Vector3 mousePosition { get; private set; }
		public static Vector3 acceleration => Vector3.zero;

		internal static void Tap(float x, float y) => taps.Enqueue(new Vector2(x, y));

		// A tap begins in one frame and ends in the next at the same point.
		internal static void Advance()
		{
			if (_touches.Length > 0 && _touches[0].phase == TouchPhase.Began)
				_touches = new[] { new Touch { phase = TouchPhase.Ended, position = _touches[0].position } };
			else if (taps.Count > 0)
			{
				Vector2 p = taps.Dequeue();
				mousePosition = p;
				_touches = new[] { new Touch { phase = TouchPhase.Began, position = p } };
			}
			else _touches = new Touch[0];
		}

		internal static void Reset()
		{
			taps.Clear();
			_touches = new Touch[0];
			mousePosition = Vector3.zero;
		}
	}

	public static class Screen
	{
		public static int width => 1024;
		public static int height => 768;
	}
}
