// Stand-in for the 2D Toolkit plug-in (sprites, sliced sprites, sprite collections, camera, runtime collection generator).
using System;
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteDefinition
{
	public string name;
	// [0] centre, [1] size (width, height) in world units.
	public Vector3[] boundsData = new Vector3[] { Vector3.zero, new Vector3(64.0f, 64.0f, 0.0f) };
	public Material materialInst;
}

public class tk2dSpriteCollectionSize
{
	public float pixelsPerMeter = 1.0f;

	public static tk2dSpriteCollectionSize PixelsPerMeter(float fPixelsPerMeter)
	{
		tk2dSpriteCollectionSize xSize = new tk2dSpriteCollectionSize();
		xSize.pixelsPerMeter = fPixelsPerMeter;
		return xSize;
	}
}

// Art is missing: every sprite name asked for is answered with a blank 64x64 sprite, added on the first ask.
public class tk2dSpriteCollectionData : MonoBehaviour
{
	public tk2dSpriteDefinition[] spriteDefinitions = new tk2dSpriteDefinition[0];
	public Texture[] textures = new Texture[1];
	public Material[] materials = new Material[1];
	Dictionary<string, int> m_dicSpriteId = new Dictionary<string, int>();

	public tk2dSpriteCollectionData inst
	{
		get
		{
			return this;
		}
	}

	internal int AddSpriteDefinition(tk2dSpriteDefinition xDef)
	{
		int n = spriteDefinitions.Length;
		Array.Resize(ref spriteDefinitions, n + 1);
		spriteDefinitions[n] = xDef;
		if (xDef.name != null && m_dicSpriteId.ContainsKey(xDef.name) == false)
		{
			m_dicSpriteId[xDef.name] = n;
		}
		return n;
	}

	/// <summary>
	/// The defaultValue argument is ignored here: an unknown name gets a new definition's id,
	/// whereas 2D Toolkit returns defaultValue for a name it does not know.
	/// </summary>
	public int GetSpriteIdByName(string name, int defaultValue)
	{
		int n;
		if (name != null && m_dicSpriteId.TryGetValue(name, out n))
		{
			return n;
		}
		tk2dSpriteDefinition xDef = new tk2dSpriteDefinition();
		xDef.name = name;
		xDef.materialInst = materials.Length > 0 ? materials[0] : null;
		return AddSpriteDefinition(xDef);
	}
}

public class tk2dBaseSprite : MonoBehaviour, IScreenItem
{
	tk2dSpriteCollectionData m_xCollection;
	int m_nSpriteId = -1;
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;

	public tk2dSpriteDefinition CurrentSprite
	{
		get
		{
			if (m_xCollection == null || m_nSpriteId < 0 || m_nSpriteId >= m_xCollection.spriteDefinitions.Length)
			{
				return null;
			}
			return m_xCollection.spriteDefinitions[m_nSpriteId];
		}
	}

	public void SetSprite(tk2dSpriteCollectionData xCollection, int nSpriteId)
	{
		bool bNewCollection = xCollection != m_xCollection;
		m_xCollection = xCollection;
		m_nSpriteId = nSpriteId;
		if (bNewCollection)
		{
			UpdateMaterial();
		}
	}

	/// <summary>
	/// Empty body here; in 2D Toolkit each sprite type sets its renderer's material from the
	/// current sprite definition.
	/// </summary>
	protected virtual void UpdateMaterial()
	{
	}

	bool IScreenItem.screenVisible
	{
		get
		{
			return CurrentSprite != null && color.a > 0.0f;
		}
	}

	string IScreenItem.screenKind
	{
		get
		{
			return "sprite";
		}
	}

	string IScreenItem.screenText
	{
		get
		{
			tk2dSpriteDefinition xDef = CurrentSprite;
			return xDef != null ? xDef.name : string.Empty;
		}
	}

	Rect IScreenItem.screenRect
	{
		get
		{
			tk2dSpriteDefinition xDef = CurrentSprite;
			if (xDef == null)
			{
				return new Rect(0.0f, 0.0f, 0.0f, 0.0f);
			}
			Vector3 vCenter = xDef.boundsData[0];
			Vector3 vSize = xDef.boundsData[1];
			Rect tRect = new Rect(vCenter.x - vSize.x * 0.5f, vCenter.y - vSize.y * 0.5f, vSize.x, vSize.y);
			Vector3 vPos = transform.position;
			Vector3 vScale = transform.lossyScale;
			float fX = scale.x * vScale.x;
			float fY = scale.y * vScale.y;
			float x1 = vPos.x + tRect.xMin * fX, x2 = vPos.x + tRect.xMax * fX;
			float y1 = vPos.y + tRect.yMin * fY, y2 = vPos.y + tRect.yMax * fY;
			return new Rect(Mathf.Min(x1, x2), Mathf.Min(y1, y2), Mathf.Abs(x2 - x1), Mathf.Abs(y2 - y1));
		}
	}
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dSlicedSprite : tk2dBaseSprite
{
}

public class tk2dCamera : MonoBehaviour
{
	static tk2dCamera s_xInstance;

	// Unity's scene would hold the camera; the stand-in makes one on first use.
	public static tk2dCamera Instance
	{
		get
		{
			if (s_xInstance == null)
			{
				GameObject go = new GameObject("tk2dCamera");
				go.AddComponent<Camera>();
				s_xInstance = go.AddComponent<tk2dCamera>();
			}
			return s_xInstance;
		}
	}

	public tk2dCamera SettingsRoot
	{
		get
		{
			return this;
		}
	}
}

namespace tk2dRuntime
{
	public static class SpriteCollectionGenerator
	{
		// One sprite covering the region, of the region's size in pixels; anchor is its offset from the lower-left corner.
		public static tk2dSpriteCollectionData CreateFromTexture(Texture texture, tk2dSpriteCollectionSize size, Rect region, Vector2 anchor)
		{
			GameObject go = new GameObject("SpriteFromTexture");
			tk2dSpriteCollectionData xData = go.AddComponent<tk2dSpriteCollectionData>();
			xData.textures[0] = texture;
			float fScale = 1.0f / size.pixelsPerMeter;
			tk2dSpriteDefinition xDef = new tk2dSpriteDefinition();
			xDef.name = texture != null ? texture.name : "sprite";
			xDef.boundsData[0] = new Vector3((region.width * 0.5f - anchor.x) * fScale, (region.height * 0.5f - anchor.y) * fScale, 0.0f);
			xDef.boundsData[1] = new Vector3(region.width * fScale, region.height * fScale, 0.0f);
			xData.AddSpriteDefinition(xDef);
			return xData;
		}
	}
}
