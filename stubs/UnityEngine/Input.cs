// Stand-in for the Unity engine: touch, mouse and key input fed by EngineHost.Tap/Drag/Key.
namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode { None, Backspace, Escape }

	public static class Input
	{
		public static int touchCount { get { return EngineHost.s_xTouch.HasValue ? 1 : 0; } }
		/// <summary>
		/// Ignores the index and returns the single current touch; Unity indexes its touch list.
		/// </summary>
		public static Touch GetTouch(int index) { return EngineHost.s_xTouch.Value; }
		public static Vector3 mousePosition { get { return EngineHost.s_vMouse; } }
		public static bool GetMouseButton(int button)
		{
			return button == 0 && EngineHost.s_xTouch.HasValue && EngineHost.s_xTouch.Value.phase != TouchPhase.Ended;
		}
		public static bool GetKeyUp(KeyCode key) { return key != KeyCode.None && EngineHost.s_eKey == key; }
	}
}
