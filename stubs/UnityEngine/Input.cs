// Stand-in for the game engine: a touch screen of 1024 x 768 that the host taps and drags on; the pointer follows the touch.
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
		static readonly Queue<Touch> queued = new Queue<Touch>();
		static Touch[] _touches = new Touch[0];
		public static Touch[] touches => (Touch[])_touches.Clone();
		public static int touchCount => _touches.Length;
		public static Vector3 mousePosition { get; private set; }
		public static Vector3 acceleration => Vector3.zero;

		// A tap begins in one frame and ends in the next at the same point.
		internal static void Tap(float x, float y) => Drag(x, y, x, y, 0);

		// A touch begins at the first point, moves to the second in that many frames and ends there.
		internal static void Drag(float x1, float y1, float x2, float y2, int steps)
		{
			queued.Enqueue(new Touch { phase = TouchPhase.Began, position = new Vector2(x1, y1) });
			for (int i = 1; i <= steps; i++)
				queued.Enqueue(new Touch { phase = TouchPhase.Moved, position = new Vector2(Mathf.Lerp(x1, x2, (float)i / steps), Mathf.Lerp(y1, y2, (float)i / steps)) });
			queued.Enqueue(new Touch { phase = TouchPhase.Ended, position = new Vector2(x2, y2) });
		}

		// One queued touch a frame.
		internal static void Advance()
		{
			_touches = queued.Count > 0 ? new[] { queued.Dequeue() } : new Touch[0];
			if (_touches.Length > 0) mousePosition = _touches[0].position;
		}

		internal static void Reset()
		{
			queued.Clear();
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
