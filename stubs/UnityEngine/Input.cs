// A stand-in for the Unity engine: the frame's time and the input, whose state the host sets each frame.
using System.Collections.Generic;

namespace UnityEngine {

	public static class Time {
		public static float timeScale = 1;
		internal static float time;

		// The frame's length times the time scale.
		public static float deltaTime { get; internal set; }
	}

	public static class Input {
		// Set by the host: the keys held, the left mouse button held, the pointer and the wheel.
		public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static bool mouseHeld;
		public static Vector3 mousePosition;
		public static Vector2 mouseScrollDelta;
		internal static bool mouseWasHeld;

		// There is no touch screen here.
		public static int touchCount {
			get { return 0; }
		}

		public static Touch GetTouch(int index) {
			throw new System.ArgumentOutOfRangeException("index", "no touch screen");
		}

		public static bool GetKey(KeyCode key) {
			return keys.Contains(key);
		}

		public static bool GetMouseButton(int button) {
			return button == 0 && mouseHeld;
		}

		public static bool GetMouseButtonDown(int button) {
			return button == 0 && mouseHeld && !mouseWasHeld;
		}

		public static bool GetMouseButtonUp(int button) {
			return button == 0 && !mouseHeld && mouseWasHeld;
		}
	}

	public enum KeyCode {
		A, D, S, W, X, Z,
		LeftArrow, RightArrow, UpArrow, DownArrow
	}

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
		public int fingerId;
	}

	public enum TouchPhase {
		Began, Moved, Ended
	}
}
