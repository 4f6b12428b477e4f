/*
 * Keeps one registry, reached through the Singleton base, that maps string keys to tk2d sprite
 * collection data. Collections enter it in two ways: by fixed name from ResourceUtil (a default
 * set, then the full set), or from the main app's asset bundle. In the bundle case, a prefab's
 * collection is re-pointed at a texture and material found among the bundle's loaded objects.
 * GetData and IsValidSpriteName read the registry. Dictionary.Add throws on a duplicate key, so
 * each key can be registered only once.
 */
using System.Collections.Generic;
using UnityEngine;

public class TK2DSCManager : Singleton<TK2DSCManager> 
{
	Dictionary<string,tk2dSpriteCollectionData> m_listSprietCollection = new Dictionary<string,tk2dSpriteCollectionData>();
	
	/// <summary>
	/// Runs a linear search that matches both ToString and the runtime type's full name, and
	/// returns the first hit or null. UnityEngine.Object.ToString formats as "name (full type
	/// name)", so callers pass names such as strAName + " (UnityEngine.Texture2D)".
	/// </summary>
	public object FindObject(object[] object_list, string strName, string strType)
	{
        for (int i = 0; i < object_list.Length; i++)
        {
            if (object_list[i].ToString() == strName && object_list[i].GetType().ToString() == strType)
            {
                return object_list[i];
            }
        }
        return null;
    }
	
	public void AddSpriteCollectData(string strName, string strAName)
	{
		// If the bundle has no asset named strName, or the asset is not a GameObject, goScData is
		// null and the next line throws.
		GameObject goScData = MainApp.instance.xAssetBundle.m_AssetBundle.LoadAsset(strName) as GameObject;
		tk2dSpriteCollectionData specData = goScData.GetComponent<tk2dSpriteCollectionData>();
		
		Texture jTexture = FindObject(MainApp.instance.AssetBundleObject, strAName + " (UnityEngine.Texture2D)", "UnityEngine.Texture2D") as Texture;
		// Generates a temporary collection covering the whole texture, from (0,0) to its width and
		// height. It serves only as a source for the texture, main texture and shader copied into
		// slot 0 of the bundle's collection.
		tk2dSpriteCollectionData jtempSpriteCollection = tk2dRuntime.SpriteCollectionGenerator.CreateFromTexture( jTexture,tk2dSpriteCollectionSize.PixelsPerMeter (1),new Rect(0, 0, jTexture.width, jTexture.height),Vector2.zero);

		specData.textures[0] = jtempSpriteCollection.textures[0];
		specData.materials[0] = FindObject (MainApp.instance.AssetBundleObject,strAName+" material (UnityEngine.Material)","UnityEngine.Material") as Material;
		specData.materials[0].mainTexture = jtempSpriteCollection.materials[0].mainTexture;
		specData.materials[0].shader = jtempSpriteCollection.materials[0].shader;
		
		// The entry is keyed by the prefab's asset name, not strAName; a second call with the same
		// strName throws ArgumentException.
		m_listSprietCollection.Add(strName,specData);
	}

	/// <summary>
	/// Calling this a second time throws, because both keys would already be present.
	/// </summary>
	public void LoadDeafultSpriteCollection()
	{
		m_listSprietCollection.Add("SCDGCommon", ResourceUtil.LoadSpriteCollectionData("SCDGCommon"));
		m_listSprietCollection.Add("SCCommon", ResourceUtil.LoadSpriteCollectionData("SCCommon"));
	}
	
	/// <summary>
	/// Also single-use, and its keys must not overlap those already added by
	/// LoadDeafultSpriteCollection or AddSpriteCollectData.
	/// </summary>
	public void LoadAllSpriteCollection()
	{
  		m_listSprietCollection.Add("SCAdvent", ResourceUtil.LoadSpriteCollectionData("SCAdvent"));
		m_listSprietCollection.Add("SCBackground", ResourceUtil.LoadSpriteCollectionData("SCBackground"));
		m_listSprietCollection.Add("SCChallenge", ResourceUtil.LoadSpriteCollectionData("SCChallenge"));
		
		// character
		m_listSprietCollection.Add("SChero_101", ResourceUtil.LoadSpriteCollectionData("SChero_101"));
		m_listSprietCollection.Add("SChero_102", ResourceUtil.LoadSpriteCollectionData("SChero_102"));
		m_listSprietCollection.Add("SChero_103", ResourceUtil.LoadSpriteCollectionData("SChero_103"));
		m_listSprietCollection.Add("SChero_104", ResourceUtil.LoadSpriteCollectionData("SChero_104"));
		m_listSprietCollection.Add("SChero_105", ResourceUtil.LoadSpriteCollectionData("SChero_105"));
		m_listSprietCollection.Add("SChero_106", ResourceUtil.LoadSpriteCollectionData("SChero_106"));
		m_listSprietCollection.Add("SChero_107", ResourceUtil.LoadSpriteCollectionData("SChero_107"));

  		m_listSprietCollection.Add("SCEvent", ResourceUtil.LoadSpriteCollectionData("SCEvent"));
		m_listSprietCollection.Add("SCLobby", ResourceUtil.LoadSpriteCollectionData("SCLobby"));
		m_listSprietCollection.Add("SCScenario", ResourceUtil.LoadSpriteCollectionData("SCScenario"));
  		m_listSprietCollection.Add("SCStage", ResourceUtil.LoadSpriteCollectionData("SCStage"));
		
		
		m_listSprietCollection.Add("SCItem", ResourceUtil.LoadSpriteCollectionData("SCItem"));
		m_listSprietCollection.Add("SCInplay", ResourceUtil.LoadSpriteCollectionData("SCInplay"));
		m_listSprietCollection.Add("SCCharacter", ResourceUtil.LoadSpriteCollectionData("SCCharacter"));
		m_listSprietCollection.Add("SCshop", ResourceUtil.LoadSpriteCollectionData("SCshop"));
		m_listSprietCollection.Add("SCSubpage", ResourceUtil.LoadSpriteCollectionData("SCSubpage"));
		m_listSprietCollection.Add("SCtutorial", ResourceUtil.LoadSpriteCollectionData("SCtutorial"));
	}
	
	public tk2dSpriteCollectionData GetData(string strName)
	{
		// The indexer throws KeyNotFoundException for an unregistered name, so the collection must
		// be loaded before any sprite frame asks for it.
		return m_listSprietCollection[strName];
	}
	public bool IsValidSpriteName(string strSCName, string strSpriteName)
	{
		// -1 is passed as the fallback id, so a sprite name missing from the collection yields
		// false. The collection key itself must already be registered, or GetData throws.
		int nSprite = Singleton<TK2DSCManager>.Instance.GetData(strSCName).inst.GetSpriteIdByName(strSpriteName, -1);
		if(nSprite == -1)
		{
			return false;
		}
		
		return true;
	}
}
