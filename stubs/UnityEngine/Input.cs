// Stand-in for UnityEngine.Input: mouse and keys that the host sets between frames; the Down/Up forms
// hold for the one frame in which the state changed.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Menu = 319 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public static class Input
	{
		static readonly bool[] s_Mouse = new bool[3], s_MousePrev = new bool[3], s_MouseFrame = new bool[3];
		static readonly HashSet<KeyCode> s_Keys = new HashSet<KeyCode>(), s_KeysPrev = new HashSet<KeyCode>(), s_KeysFrame = new HashSet<KeyCode>();

		/// <summary>Pixel position of the pointer, origin bottom-left; set by the host.</summary>
		public static Vector3 mousePosition;

		/// <summary>Host: press or release a mouse button before the next frame.</summary>
		public static void SetMouseButton(int button, bool down) { s_Mouse[button] = down; }
		/// <summary>Host: press or release a key before the next frame.</summary>
		public static void SetKey(KeyCode key, bool down) { if (down) s_Keys.Add(key); else s_Keys.Remove(key); }

		internal static void Reset()
		{
			for (int i = 0; i < 3; i++) s_Mouse[i] = s_MousePrev[i] = s_MouseFrame[i] = false;
			s_Keys.Clear(); s_KeysPrev.Clear(); s_KeysFrame.Clear();
			mousePosition = Vector3.zero;
		}
		internal static void BeginFrame()
		{
			for (int i = 0; i < 3; i++) s_MouseFrame[i] = s_Mouse[i];
			s_KeysFrame.Clear(); s_KeysFrame.UnionWith(s_Keys);
		}
		internal static void EndFrame()
		{
			for (int i = 0; i < 3; i++) s_MousePrev[i] = s_MouseFrame[i];
			s_KeysPrev.Clear(); s_KeysPrev.UnionWith(s_KeysFrame);
		}

		public static bool GetMouseButton(int button) { return s_MouseFrame[button]; }
		public static bool GetMouseButtonDown(int button) { return s_MouseFrame[button] && !s_MousePrev[button]; }
		public static bool GetMouseButtonUp(int button) { return !s_MouseFrame[button] && s_MousePrev[button]; }
		public static bool GetKey(KeyCode key) { return s_KeysFrame.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return s_KeysFrame.Contains(key) && !s_KeysPrev.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return !s_KeysFrame.Contains(key) && s_KeysPrev.Contains(key); }
		public static bool anyKeyDown { get { foreach (KeyCode k in s_KeysFrame) if (!s_KeysPrev.Contains(k)) return true; return GetMouseButtonDown(0); } }
		public static int touchCount { get { return 0; } }
		public static Touch[] touches { get { return new Touch[0]; } }
		public static Touch GetTouch(int index) { return new Touch(); }
	}
}
