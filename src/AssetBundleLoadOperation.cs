/*
 * Defines load operations that a coroutine can yield on: MoveNext returns true while IsDone is
 * false, so the waiting coroutine resumes each frame until the subclass reports completion. Update
 * returns true while per-frame work remains and false once finished. Both simulation variants
 * report done at once. The manifest operation publishes the loaded manifest to
 * AssetBundleManager.AssetBundleManifestObject once its request is done.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public abstract class AssetBundleLoadOperation : IEnumerator
{
	public object Current
	{
		get
		{
			return null;
		}
	}
	
	/// <summary>
	/// Keeps the enumerator alive exactly as long as the operation is unfinished.
	/// </summary>
	public bool MoveNext()
	{
		return !IsDone();
	}
	
	
	public void Reset()
	{
	}
	
	public abstract bool Update();
	
	public abstract bool IsDone();
}


// Operation that does nothing and just simulates the loading
public class AssetBundleLoadLevelSimulationOperation : AssetBundleLoadOperation
{
	public AssetBundleLoadLevelSimulationOperation ()
	{
	}

	public override bool Update ()
	{
		return false;
	}

	public override bool IsDone ()
	{
		return true;
	}
}

public abstract class AssetBundleLoadAssetOperation : AssetBundleLoadOperation
{
	public abstract T GetAsset<T>() where T : UnityEngine.Object;
}

public class AssetBundleLoadAssetOperationSimulation : AssetBundleLoadAssetOperation
{
	Object m_SimulatedObject;
	
	public AssetBundleLoadAssetOperationSimulation(Object simulatedObject)
	{
		m_SimulatedObject = simulatedObject;
	}
	
	public override T GetAsset<T>()
	{
		// The as cast yields null when the stored object is not a T.
		return m_SimulatedObject as T;
	}
	
	public override bool Update()
	{
		return false;
	}
	
	public override bool IsDone()
	{
		return true;
	}
}

public class AssetBundleLoadManifestOperation : AssetBundleLoadAssetOperationFull
{
	public AssetBundleLoadManifestOperation (string bundleName, string assetName, System.Type type)
		: base(bundleName, assetName, type)
	{
		
	}
	
	public override bool Update()
	{
		// Returns false once m_Request is done and the manifest has been stored, and true while
		// the request is still pending or null.
		base.Update();
		if (m_Request != null && m_Request.isDone)
		{
			AssetBundleManager.AssetBundleManifestObject = GetAsset<AssetBundleManifest>();
			return false;
		}
			return true;
	}
}
