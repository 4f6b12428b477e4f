/*
 * Lists one UIEventPageLevelUpRewardBar per level-up reward spec inside a vertical scroll view.
 * InitLayer_EventVipBoard resizes the board to the given page size and clears the previous bars.
 * It then creates a bar for each spec in the sorted list's key order, calls ResetBarPosition to
 * stack them top-down and scrolls back to the start.
 */
using System.Collections.Generic;
using UnityEngine;

// UIEvent : 레벨업 보상 보드.
public class UIEventPageLevelUpRewardBoard : GLUILayer
{
	private GLUIScrollView m_scrollVipReward;	// vip 보상 스크롤 뷰.
	private GLUILayer      m_layerVipReward;   // vip 이벤트를 생성해줄 레이어.

	private List<UIEventPageLevelUpRewardBar> m_listVipRewardBar = new List<UIEventPageLevelUpRewardBar>();	// 이벤트 바 객체 리스트.

	private float m_fTotalSizeY;      // 전체 이벤트 바의 현재 사이즈.
	private STRUCT_EVENT m_tEvent;

	protected override void OnAwake()
	{
		base.OnAwake();
		
		SetContentSize(1200.0f, 900.0f);

		m_layerVipReward = GLUILayer.Create();
		m_scrollVipReward = GLUIScrollView.Create();
		// The layer is the scroll view's container, so bars are added to it rather than to the
		// board.
		m_scrollVipReward.container = m_layerVipReward;
		m_scrollVipReward.SetPosition(0.0f, 0.0f);
		m_scrollVipReward.useGUILayout = true;
		m_scrollVipReward.springEnabled = false;
		m_scrollVipReward.inertiaEnabled = true;
		AddChild(m_scrollVipReward);
	}

	public void InitLayer_EventVipBoard(STRUCT_EVENT tEvent, float fContentSizeX, float fContenSizeY)
	{
		SetContentSize(fContentSizeX, fContenSizeY);
		m_layerVipReward.SetContentSize(contentSize.x, contentSize.y);
		m_scrollVipReward.contentSize = new Vector2(contentSize.x, contentSize.y);

		m_tEvent = tEvent;

		SortedList<int, SPEC_EVENT_LEVEL_UP> specEventLevelUpReward = Singleton<SpecManager>.Instance.GetSpecList_EventLevelUP();

		// Clearing the list and the container's children first lets repeated calls rebuild the
		// rows without duplicates.
		m_listVipRewardBar.Clear();
		m_layerVipReward.RemoveAllChildren(true);
		for(int i = 0; i < specEventLevelUpReward.Count; i++)
		{
			UIEventPageLevelUpRewardBar layerBar = UIEventPageLevelUpRewardBar.Create();
			layerBar.InitLayer_EventBar(specEventLevelUpReward.Values[i], m_tEvent);
			m_listVipRewardBar.Add(layerBar);
			layerBar.SetAnchor(0.0f, 1.0f);
			m_layerVipReward.AddChild(layerBar);
		}
		ResetBarPosition();
		m_scrollVipReward.ScrollTo(0.0f, 0.0f);
	}

	// 이벤트 리스트 재배치 함수.
	public void ResetBarPosition()
	{
		// Each bar takes its height plus a 10-unit gap, and the container is never shorter than
		// the board. For example, three 180-high bars total 570; in a 700-high board that becomes
		// 700, and the top-anchored bars sit at y 700, 510 and 320.
		m_fTotalSizeY = 0.0f;
		int nSize = m_listVipRewardBar.Count;
		for(int i = 0; i	< nSize; i++)
		{
			m_fTotalSizeY += m_listVipRewardBar[i].contentSize.y + 10.0f;
		}

		if(m_fTotalSizeY < contentSize.y)
		{
			m_fTotalSizeY = contentSize.y;
		}
		m_layerVipReward.SetContentSize(contentSize.x, m_fTotalSizeY);

		float fPosY = 0.0f;
		for(int i = 0; i < nSize; i++)
		{
			m_listVipRewardBar[i].SetPosition(0.0f, m_fTotalSizeY - fPosY);
			fPosY += m_listVipRewardBar[i].contentSize.y + 10.0f;
		}	
	}



	public static UIEventPageLevelUpRewardBoard Create()
	{
		return GLUtil.CreateComponent<UIEventPageLevelUpRewardBoard>();
	}
}
