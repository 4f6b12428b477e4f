using UnityEngine;

/// <summary>
/// One component of type T for the whole game, on a kept GameObject named after T, made on first use.
/// The static is cleared when that object is destroyed, so a later use makes a fresh one.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T s_xInstance = null;

	public static T Instance
	{
		get
		{
			if (s_xInstance == null)
			{
				GameObject xObject = GameObject.Find(typeof(T).Name);
				if (xObject != null)
				{
					s_xInstance = xObject.GetComponent<T>();
				}
				if (s_xInstance == null)
				{
					xObject = new GameObject(typeof(T).Name);
					DontDestroyOnLoad(xObject);
					s_xInstance = xObject.AddComponent<T>();
				}
			}
			return s_xInstance;
		}
	}

	public static T GetInstance()
	{
		return Instance;
	}

	protected virtual void OnDestroy()
	{
		if (s_xInstance == (this as T))
		{
			s_xInstance = null;
		}
	}
}
