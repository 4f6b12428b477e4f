using UnityEngine;


public static class GLUtil
{
	/// <summary>
	/// Makes a GameObject named after T and adds a T to it.
	/// </summary>
	public static T CreateComponent<T>() where T : Component
	{
		GameObject go = new GameObject(typeof(T).Name);
		return go.AddComponent<T>();
	}
}
