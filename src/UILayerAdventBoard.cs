/*
 * Lays out a row of advent panels that scrolls sideways. InitLayer_AdventBoard builds one
 * UILayerAdventBar per advent entry whose stage spec exists and adds it to the container layer.
 * ResetBarPosition then sizes that container and places the bars left to right, and the view
 * scrolls back to its origin.
 */
using UnityEngine;
using System.Collections.Generic;

public class UILayerAdventBoard : GLUILayer {
	private GLUIScrollView	m_scrollAdvent;
	private GLUILayer		m_layerAdvent;

	/// <summary>
	/// Holds only the bars built by the last InitLayer_AdventBoard call, in display order;
	/// ResetBarPosition lays them out in this order.
	/// </summary>
	private List<UILayerAdventBar>	m_listAdventBar = new List<UILayerAdventBar>();
	private float	m_fTotalSizeX = 0.0f;

	public UILayerAdventBoard() {}
	
	protected override void OnAwake() 
	{
		base.OnAwake();
		SetContentSize(1300.0f, 820.0f);

		m_layerAdvent = GLUILayer.Create();
		m_layerAdvent.SetContentSize(1300.0f, 820.0f);

		m_scrollAdvent = GLUIScrollView.Create();
		m_scrollAdvent.container = m_layerAdvent;
		// The visible window is 1300 by 820; the container's width can grow past it in
		// ResetBarPosition.
		m_scrollAdvent.contentSize = new Vector2(1300.0f, 820.0f);
		m_scrollAdvent.SetPosition(0.0f, 0.0f);
		m_scrollAdvent.useGUILayout = true;

		m_scrollAdvent.springEnabled = false;
		m_scrollAdvent.inertiaEnabled = true;
		AddChild(m_scrollAdvent);
	}

	public void InitLayer_AdventBoard(List<STRUCT_ADVENT_LIST> listAdvent)
	{
		// Clears the bar list and destroys the old children first, so calling this again replaces
		// the panels instead of adding to them.
		m_listAdventBar.Clear();
		m_layerAdvent.RemoveAllChildren(true);

		for(int i = 0; i < listAdvent.Count; ++i)
		{
			SPEC_STAGE spec = Singleton<SpecManager>.Instance.GetSpec_Stage(listAdvent[i].nAdventID);

			// Entries with no stage spec, or with stage ID 0, are skipped and leave no gap in the
			// row.
			if(spec != null && spec.nStageID != 0)
			{
				UILayerAdventBar uiAdventBar = UILayerAdventBar.Create();
				uiAdventBar.InitLayer_AdventBar(spec, listAdvent[i].nRemainHour, listAdvent[i].nRemainMinute);
				m_listAdventBar.Add(uiAdventBar);
				uiAdventBar.SetAnchor(0.0f, 0.0f);
				m_layerAdvent.AddChild(uiAdventBar);
			}
		}

		ResetBarPosition();		
		m_scrollAdvent.ScrollTo(0.0f, 0.0f);
	}

	public void ResetBarPosition()
	{
		m_fTotalSizeX = 0.0f;
		int nCount = m_listAdventBar.Count;

		for(int i = 0; i < nCount; ++i)
		{
			m_fTotalSizeX += m_listAdventBar[i].contentSize.x + 10.0f;
		}

		// The container is never narrower than the view: three 348-wide bars need 1074 and are
		// widened to 1300, while four need 1432.
		if(m_fTotalSizeX < 1300.0f)
		{
			m_fTotalSizeX = 1300.0f;
		}

		m_layerAdvent.SetContentSize(m_fTotalSizeX, 820.0f);

		float fTempX = 0.0f;
		for(int i = 0; i < nCount; ++i)
		{
			// Each bar advances x by its width plus a 10-unit gap, giving 0, 358, 716 for 348-wide
			// bars, all at y 60.
			m_listAdventBar[i].SetPosition(fTempX, 60.0f);
			fTempX += m_listAdventBar[i].contentSize.x + 10.0f;
		}
	}
	public static UILayerAdventBoard Create() {
		return GLUtil.CreateComponent<UILayerAdventBoard>();
	}
}
