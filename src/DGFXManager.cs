using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays effects by name at a point of the screen. An effect object stays under this manager for
/// kFXTime seconds; a looping one stays until DeleteLoopFX.
/// </summary>
public class DGFXManager : Singleton<DGFXManager>
{
	public const float kFXTime = 1f;

	private static readonly string[] s_strFXName = { "ui_hero_enhance_1", "ui_hero_enhance_2", "ui_item_enhance_1", "ui_hero_get_1", "ui_hero_decompose_1", "ui_hero_decompose_2", "ui_stage_clear_1", "tutorial_9" };

	private Dictionary<string, GameObject> m_dicFXObject = new Dictionary<string, GameObject>();
	private Dictionary<string, GameObject> m_dicLoopFX = new Dictionary<string, GameObject>();
	private List<GameObject> m_listPlayFX = new List<GameObject>();
	private List<float> m_listEndTime = new List<float>();

	/// <summary>
	/// Loads the effects that the screens name; the skill and tutorial effects of the tables load on
	/// first use.
	/// </summary>
	public void LoadAllFXObject()
	{
		for (int i = 0; i < s_strFXName.Length; i++)
		{
			GetFXObject(s_strFXName[i]);
		}
	}

	private GameObject GetFXObject(string strName)
	{
		GameObject xObject;
		if (m_dicFXObject.TryGetValue(strName, out xObject) == false)
		{
			xObject = Resources.Load<GameObject>("FX/" + strName);
			m_dicFXObject[strName] = xObject;
		}
		return xObject;
	}

	private GameObject CreateFX(string strName, Vector2 vPosition, bool bRotate)
	{
		GameObject xFX = GameObject.Instantiate(GetFXObject(strName)) as GameObject;
		xFX.name = strName;
		xFX.transform.parent = transform;
		xFX.transform.position = new Vector3(vPosition.x, vPosition.y, 0f);
		if (bRotate)
		{
			xFX.transform.localScale = new Vector3(-1f, 1f, 1f);
		}
		return xFX;
	}

	/// <summary>
	/// bRotate mirrors the effect, for effects played toward the other side.
	/// </summary>
	public void PlayFX(string strName, Vector2 vPosition, bool bRotate)
	{
		m_listPlayFX.Add(CreateFX(strName, vPosition, bRotate));
		m_listEndTime.Add(Time.time + kFXTime);
	}

	public void PlayLoopFX(string strName, Vector2 vPosition, bool isLoop)
	{
		if (isLoop == false)
		{
			PlayFX(strName, vPosition, false);
			return;
		}
		DeleteLoopFX(strName);
		m_dicLoopFX[strName] = CreateFX(strName, vPosition, false);
	}

	public void DeleteLoopFX(string strName)
	{
		GameObject xFX;
		if (m_dicLoopFX.TryGetValue(strName, out xFX))
		{
			Destroy(xFX);
			m_dicLoopFX.Remove(strName);
		}
	}

	void Update()
	{
		for (int i = m_listPlayFX.Count - 1; i >= 0; i--)
		{
			if (m_listEndTime[i] <= Time.time)
			{
				Destroy(m_listPlayFX[i]);
				m_listPlayFX.RemoveAt(i);
				m_listEndTime.RemoveAt(i);
			}
		}
	}
}
