// Stand-in for the Unity engine: touch, mouse and key input fed by EngineHost.Tap/Drag/Key.
namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127, KeypadEnter = 271, UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
		Menu = 319, Mouse0 = 323, Mouse1, Mouse2
	}

	public static class Input
	{
		public static bool multiTouchEnabled = true;
		public static int touchCount { get { return EngineHost.s_xTouch.HasValue ? 1 : 0; } }
		public static Touch GetTouch(int index) { return EngineHost.s_xTouch.Value; }
		public static Touch[] touches { get { return EngineHost.s_xTouch.HasValue ? new Touch[] { EngineHost.s_xTouch.Value } : new Touch[0]; } }
		public static Vector3 mousePosition { get { return EngineHost.s_vMouse; } }
		static bool Phase(int button, params TouchPhase[] phases)
		{
			return button == 0 && EngineHost.s_xTouch.HasValue && System.Array.IndexOf(phases, EngineHost.s_xTouch.Value.phase) >= 0;
		}
		public static bool GetMouseButtonDown(int button) { return Phase(button, TouchPhase.Began); }
		public static bool GetMouseButton(int button) { return Phase(button, TouchPhase.Began, TouchPhase.Moved, TouchPhase.Stationary); }
		public static bool GetMouseButtonUp(int button) { return Phase(button, TouchPhase.Ended, TouchPhase.Canceled); }
		public static bool GetKeyDown(KeyCode key) { return key != KeyCode.None && EngineHost.s_eKey == key; }
		public static bool GetKey(KeyCode key) { return key != KeyCode.None && EngineHost.s_eKey == key; }
		public static bool GetKeyUp(KeyCode key) { return key != KeyCode.None && EngineHost.s_eKey == key; }
		public static bool anyKeyDown { get { return EngineHost.s_eKey != KeyCode.None || GetMouseButtonDown(0); } }
	}
}
