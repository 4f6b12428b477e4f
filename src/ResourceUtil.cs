using UnityEngine;

/// <summary>
/// Loads game assets from Resources by name.
/// </summary>
public class ResourceUtil
{
	public static tk2dSpriteCollectionData LoadSpriteCollectionData(string strName)
	{
		return Resources.Load<tk2dSpriteCollectionData>("SpriteCollection/" + strName);
	}
}
