using UnityEngine;


/// <summary>
/// The virtual screen the UI is laid out on, 1920x1080, origin bottom-left.
/// </summary>
public static class GLScreen
{
	public static readonly Vector2 virtualSize = new Vector2(1920.0f, 1080.0f);

	public static Vector2 PhysicalToVirtual(Vector2 tPhysical)
	{
		return new Vector2(tPhysical.x * virtualSize.x / Screen.width, tPhysical.y * virtualSize.y / Screen.height);
	}
}
