/*
 * Lists VIP reward rows in a vertical scroll view. OnAwake creates the scroll view and its
 * container layer once. InitLayer_EventVipBoard resizes both and clears the old rows. It then
 * creates a row for each spec of grade 15 or less, passing the same event to each, and
 * ResetBarPosition stacks the rows from the top before the view scrolls back to the origin.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class UIEventPageVipRewardBoard : GLUILayer
{
	private GLUIScrollView m_scrollVipReward;
	private GLUILayer m_layerVipReward;

	List<UIEventPageVipRewardBar> m_listVipRewardBar = new List<UIEventPageVipRewardBar>();
	float m_fTotalSizeY;
	private STRUCT_EVENT m_tEvent;
	
	public UIEventPageVipRewardBoard()
	{
	
	}

	protected override void OnAwake()
	{
		base.OnAwake();
		SetContentSize(1200,900);
		
		m_layerVipReward = GLUILayer.Create();

		m_scrollVipReward = GLUIScrollView.Create();
		m_scrollVipReward.container = m_layerVipReward;
		m_scrollVipReward.SetPosition(0, 0);
		m_scrollVipReward.useGUILayout = true;
		m_scrollVipReward.springEnabled = false;
		m_scrollVipReward.inertiaEnabled = true;
		AddChild(m_scrollVipReward);
	}
	
	public void InitLayer_EventVipBoard(STRUCT_EVENT tEvent, float fContentSizeX,float fContenSizeY)
	{
		SetContentSize(fContentSizeX,fContenSizeY);
		m_layerVipReward.SetContentSize(this.contentSize.x,this.contentSize.y);
		m_scrollVipReward.contentSize = new Vector2(this.contentSize.x,this.contentSize.y);

		m_tEvent = tEvent;
		
		SortedList<int,SPEC_EVENT_VIP> listSpecVipReward = Singleton<SpecManager>.Instance.GetSpecList_EventVip ();
		
		// Both the list and the container's children are cleared, so repeated init calls do not
		// pile up old rows.
		m_listVipRewardBar.Clear();
		m_layerVipReward.RemoveAllChildren(true);
		
		for(int i=0;i<listSpecVipReward.Count;i++)
		{
			// Specs with a grade above 15 get no row.
			if (listSpecVipReward.Values[i].nVipGrade <= 15)
			{
				UIEventPageVipRewardBar layerVipRewardBar = UIEventPageVipRewardBar.Create();
				layerVipRewardBar.InitLayer_EventBar(listSpecVipReward.Values[i], m_tEvent);
				m_listVipRewardBar.Add(layerVipRewardBar);
				
				layerVipRewardBar.SetAnchor(0, 1);
				m_layerVipReward.AddChild(layerVipRewardBar);
			}
		}
		
		ResetBarPosition();
		m_scrollVipReward.ScrollTo(0,0);
	}
	
	/// <summary>
	/// Totals each row's height plus a 10-unit gap, raised to at least the board height so a short
	/// list still fills it. Each row is placed at the total minus the space taken above it; rows
	/// are anchored at the top via SetAnchor(0,1). For example, three 180-high rows need 570, so on
	/// a 900-high board the total is 900 and the rows sit at y 900, 710 and 520.
	/// </summary>
	public void ResetBarPosition()
	{
		m_fTotalSizeY = 0;
		int count = m_listVipRewardBar.Count;
		for(int i=0;i<count;i++)
		{
			m_fTotalSizeY = m_fTotalSizeY + m_listVipRewardBar[i].contentSize.y +10;
		}
		
		if(m_fTotalSizeY < this.contentSize.y)
		{
			m_fTotalSizeY = this.contentSize.y;
		}
	
		m_layerVipReward.SetContentSize(this.contentSize.x,m_fTotalSizeY);
	
		float idxY = 0;
		for(int i=0;i<count;i++)
		{
			m_listVipRewardBar[i].SetPosition(0, m_fTotalSizeY-idxY);
			
			idxY = idxY + m_listVipRewardBar[i].contentSize.y+10;
		}
	}
	
	public static UIEventPageVipRewardBoard Create()
	{
		return	GLUtil.CreateComponent< UIEventPageVipRewardBoard > ();
	}
}
