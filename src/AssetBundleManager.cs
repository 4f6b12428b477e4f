using UnityEngine;

/// <summary>
/// Holds the manifest of the game's asset bundles once it is loaded.
/// </summary>
public class AssetBundleManager
{
	public static AssetBundleManifest AssetBundleManifestObject = null;
}
