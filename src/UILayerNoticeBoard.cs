/*
 * Builds a vertically scrolling 1650×680 board of UILayerNoticeBar banners, each tied to its own
 * link through userData. Banners go into a posting layer that serves as the scroll view's
 * container. Every AddNoticeBar call re-stacks all bars and resizes that layer to fit them.
 */
using System.Collections.Generic;
using UnityEngine;

public class UILayerNoticeBoard : GLUILayer
{
	private System.Collections.Generic.List<UILayerNoticeBar> 	m_listNoticeFriendBar	= new System.Collections.Generic.List<UILayerNoticeBar>();

	private GLUIScrollView 										m_scrollFriend			= null;
    private GLUILayer 											m_layerPosting			= null;
	
	private float												m_fTotalSizeY	 		= 0.0f;

	public UILayerNoticeBoard()
	{
	}
		
	protected override void OnAwake()
	{
		base.OnAwake();
	
		SetContentSize(1650, 680);
		
        m_layerPosting = GLUILayer.Create();
		m_layerPosting.SetContentSize(1650, 680);
		
		m_scrollFriend = GLUIScrollView.Create();
		// The scroll view moves m_layerPosting, so bars are added to that layer and not to this
		// one.
		m_scrollFriend.container = m_layerPosting;
		m_scrollFriend.contentSize = new Vector2(1650, 680);
		m_scrollFriend.SetAnchor(0f, 0f);
		m_scrollFriend.SetPosition(0, 0);
		m_scrollFriend.useGUILayout = true;
		m_scrollFriend.springEnabled = false;
		m_scrollFriend.inertiaEnabled = true;
		AddChild(m_scrollFriend);
		
		// Each bar gets its link before its sprite; the link is read only when the bar is clicked.
		UILayerNoticeBar noticeBar_1 = UILayerNoticeBar.Create();
		noticeBar_1.userData = "http://community.example/board?menu=7&type=list";
		noticeBar_1.InitNoticeBar("sprite_notice_baner_1");
		UILayerNoticeBar noticeBar_2 = UILayerNoticeBar.Create();
		noticeBar_2.userData = "http://community.example/board/438";
		noticeBar_2.InitNoticeBar("sprite_notice_baner_2");
		UILayerNoticeBar noticeBar_3 = UILayerNoticeBar.Create();
		noticeBar_3.userData = "http://community.example/board/409";
		noticeBar_3.InitNoticeBar("sprite_notice_baner_3");
		UILayerNoticeBar noticeBar_4 = UILayerNoticeBar.Create();
		noticeBar_4.userData = "http://community.example/board/409";
		noticeBar_4.InitNoticeBar("sprite_notice_baner_4");
		
		AddNoticeBar(noticeBar_1);
		AddNoticeBar(noticeBar_2);
		AddNoticeBar(noticeBar_3);
		AddNoticeBar(noticeBar_4);
	}
	
	public void AddNoticeBar(UILayerNoticeBar layerNoticebar)
	{	
		m_listNoticeFriendBar.Add(layerNoticebar);
		
		// The top-left anchor lets ResetBarPosition place each bar by its top edge.
		layerNoticebar.SetAnchor(0f, 1f);	
		m_layerPosting.AddChild(layerNoticebar);	
		
		ResetBarPosition();
	}
	
	/// <summary>
	/// Stacks the bars top-down with a 10-pixel gap, raising the container to at least the 680
	/// viewport height, so short lists start at the top.
	/// </summary>
	public void ResetBarPosition()
	{
		m_listNoticeFriendBar.Sort((UILayerNoticeBar x, UILayerNoticeBar y)=>
		{
			return 0;		
		});
		
		m_fTotalSizeY = 0f;
		
		int iCnt = m_listNoticeFriendBar.Count;
		
		for( int i = 0; i < iCnt; ++i )
		{		
			// Each bar adds its height plus the gap: four 260-high bars give 4 × 270 = 1080.
			m_fTotalSizeY += m_listNoticeFriendBar[i].contentSize.y + 10;
		}
		
		if( m_fTotalSizeY < 680  )
		{
			// Two bars total 540 and are raised to 680, so they sit at y 680 and 410 with empty
			// space below.
			m_fTotalSizeY = 680;
		}
		
		m_layerPosting.SetContentSize(1650, m_fTotalSizeY);
		float tempPosY = 0;
		
		for( int i = 0; i < iCnt; ++i )
		{		
			// The first bar's top edge is at the container's top, and each later bar is placed 270
			// lower for 260-high bars.
			m_listNoticeFriendBar[i].SetPosition(0 , m_fTotalSizeY - tempPosY);

 			tempPosY += m_listNoticeFriendBar[i].contentSize.y + 10;
		}
	}

	public static UILayerNoticeBoard Create()
	{
		return GLUtil.CreateComponent<UILayerNoticeBoard>();
	}
}
