using UnityEngine;

/// <summary>
/// Loads one asset of the given type from the game's loaded asset bundle (MainApp.xAssetBundle),
/// starting on the first Update after that bundle is there.
/// </summary>
public class AssetBundleLoadAssetOperationFull : AssetBundleLoadAssetOperation
{
	protected string m_AssetName;
	protected System.Type m_Type;
	protected AssetBundleRequest m_Request = null;

	public AssetBundleLoadAssetOperationFull(string bundleName, string assetName, System.Type type)
	{
		m_AssetName = assetName;
		m_Type = type;
	}

	public override T GetAsset<T>()
	{
		if (m_Request != null && m_Request.isDone)
		{
			return m_Request.asset as T;
		}
		return null;
	}

	/// <summary>
	/// True while still waiting for the bundle.
	/// </summary>
	public override bool Update()
	{
		if (m_Request != null)
		{
			return false;
		}
		LoadedAssetBundle xBundle = MainApp.instance.xAssetBundle;
		if (xBundle == null)
		{
			return true;
		}
		m_Request = xBundle.m_AssetBundle.LoadAssetAsync(m_AssetName, m_Type);
		return false;
	}

	public override bool IsDone()
	{
		return m_Request != null && m_Request.isDone;
	}
}
