// Stand-in for the Unity engine's Input: the host sets the mouse and the keys frame by frame, and
// one touch follows the mouse. Not Unity's code: written from what the game's scripts call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		static bool held, wasHeld, nextHeld;
		static Vector3 nextPosition, lastPosition;
		static readonly HashSet<KeyCode> nextKeys = new HashSet<KeyCode>(), keys = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get; private set; }

		/// <summary>For the host: where the pointer is, and whether the button is held, from the next frame on.</summary>
		public static void SetMouse(Vector3 position, bool buttonHeld)
		{
			nextPosition = position;
			nextHeld = buttonHeld;
		}

		/// <summary>For the host: the key is pressed during the next frame.</summary>
		public static void PressKey(KeyCode key) { nextKeys.Add(key); }

		internal static void BeginFrame()
		{
			lastPosition = mousePosition;
			mousePosition = nextPosition;
			wasHeld = held;
			held = nextHeld;
			keys.Clear();
			keys.UnionWith(nextKeys);
			nextKeys.Clear();
		}

		internal static void Reset()
		{
			held = wasHeld = nextHeld = false;
			mousePosition = nextPosition = lastPosition = Vector3.zero;
			keys.Clear();
			nextKeys.Clear();
		}

		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && held && !wasHeld; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !held && wasHeld; }

		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyDown(string name) { return Enum.TryParse(name, true, out KeyCode key) && keys.Contains(key); }
		public static bool anyKeyDown { get { return keys.Count > 0 || GetMouseButtonDown(0); } }

		public static int touchCount { get { return held || wasHeld ? 1 : 0; } }

		public static Touch GetTouch(int index)
		{
			TouchPhase phase = !held ? TouchPhase.Ended : !wasHeld ? TouchPhase.Began : mousePosition.x != lastPosition.x || mousePosition.y != lastPosition.y ? TouchPhase.Moved : TouchPhase.Stationary;
			return new Touch { position = mousePosition, phase = phase };
		}
	}
}
