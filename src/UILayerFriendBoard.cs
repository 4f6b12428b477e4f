/*
 * Shows a vertically scrolling list of friend bars, one per user UID, inside an inner layer hosted
 * by the scroll view built in OnAwake. Callers pick a board type with InitFriendBoard, which
 * prunes existing bars by friendship status or clears them all, then feed entries through
 * AddFriendBar. A newly created bar also sends a request whose successful result is stored in the
 * user image data manager. Each removal path drops a bar from both the list and the inner layer's
 * children, and ResetBarPosition re-sorts and restacks the bars after every accepted add.
 */
using UnityEngine;
using System.Collections.Generic;

public class UILayerFriendBoard : GLUILayer
{
	/// <summary>
	/// Bars in display order once ResetBarPosition has run; each entry is also a child of
	/// m_layerFriend.
	/// </summary>
	private List< UILayerFriendBar >		m_listStageFriendBar				= new List<UILayerFriendBar>();
	
	private GLUIScrollView					m_scrollFriend;
	private GLUILayer						m_layerFriend;
	/// <summary>
	/// Height of the inner layer: the sum of bar heights plus 10 spacing per bar, but never below
	/// the 760 viewport height.
	/// </summary>
	private float							m_fTotalSizeY;
	/// <summary>
	/// 3 keeps only bars whose UID IsFriend reports true, 1 keeps only those it reports false, and
	/// any other value clears the board; the value is also passed to each bar and gates refreshing
	/// in AddFriendBar.
	/// </summary>
	private int								m_nBoardType;
	
	public UILayerFriendBoard()
	{
		
	}
		
	protected override void OnAwake()
	{
		base.OnAwake();
		
		SetContentSize(1440 , 760);
		
		m_layerFriend = GLUILayer.Create();
		m_layerFriend.SetContentSize(1440, 760);
		
		m_scrollFriend = GLUIScrollView.Create(); 
		m_scrollFriend.container = m_layerFriend;
		m_scrollFriend.contentSize = new Vector2(1440, 760);
		m_scrollFriend.SetPosition(0, 0);
		m_scrollFriend.useGUILayout = true;
		m_scrollFriend.springEnabled = false;
		m_scrollFriend.inertiaEnabled = true;
		AddChild(m_scrollFriend);
	}
	
	public int GetFriendBarCount()
	{
		return m_listStageFriendBar.Count;	
	}
	
	public void DeleteFriendUserBar(int nUserUID)
	{
		// Walks backward so RemoveAt does not skip the next entry; every bar with a matching UID
		// is removed, not just the first.
		for(int i = m_listStageFriendBar.Count -1 ; i >= 0 ; --i)
		{
			if(m_listStageFriendBar[i].tBattleFriend.tUserData.nUserUID == nUserUID)
			{
				m_layerFriend.RemoveChild(m_listStageFriendBar[i] , true);
				m_listStageFriendBar.RemoveAt(i);	
			}
		}
	}
	
	public void ScrollToBar(int nUserUID)
	{
		for(int i = m_listStageFriendBar.Count -1 ; i >= 0 ; --i)
		{
			if(m_listStageFriendBar[i].tBattleFriend.tUserData.nUserUID == nUserUID)
			{
				// Bars are anchored at their top and y counts up from the layer's bottom, so total
				// height minus y is the bar's distance from the top; with height 1000, a bar at y
				// 1000 scrolls to 0.
				m_scrollFriend.ScrollTo(0 , (m_layerFriend.contentSize.y - m_listStageFriendBar[i].position.y) );
				break;	
			}
		}
	}
	
	public void CheckDeleteFriend(STRUCT_BATTLEFRIEND[] tBattleFriend)
	{
		// Drops every bar whose UID is absent from the given array, so an empty array removes all
		// bars.
		for(int i = m_listStageFriendBar.Count -1 ; i >= 0 ; --i)
		{
			bool				bFindFlag = false;
			for(int j = 0 ; j < tBattleFriend.Length ; ++j)
			{
				if(m_listStageFriendBar[i].tBattleFriend.tUserData.nUserUID == tBattleFriend[j].tUserData.nUserUID)
				{
					bFindFlag = true;	
					break;
				}	
			}
			
			if(bFindFlag == false)
			{
				m_layerFriend.RemoveChild(m_listStageFriendBar[i] , true);
				m_listStageFriendBar.RemoveAt(i);	
			}
		}
	}
	
	public void InitFriendBoard(int nBoardType)
	{
		m_nBoardType = nBoardType;
		
		if(m_nBoardType == 3)
		{
			for(int i = m_listStageFriendBar.Count - 1 ; i >= 0 ; i--)
			{
				if(MainApp.instance.GamePlayer.IsFriend(m_listStageFriendBar[i].tBattleFriend.tUserData.nUserUID) == false)
				{
					m_layerFriend.RemoveChild(m_listStageFriendBar[i] , true);
					m_listStageFriendBar.RemoveAt(i);	
				}
			}
		}
		else if(m_nBoardType == 1)
		{
			for(int i = m_listStageFriendBar.Count - 1 ; i >= 0 ; i--)
			{
				if(MainApp.instance.GamePlayer.IsFriend(m_listStageFriendBar[i].tBattleFriend.tUserData.nUserUID ) == true)
				{
					m_layerFriend.RemoveChild(m_listStageFriendBar[i] , true);
					m_listStageFriendBar.RemoveAt(i);	
				}
			}
		}
		else
		{
			m_listStageFriendBar.Clear();
			m_layerFriend.RemoveAllChildren(true);	
		}
		
		// Resets the scroll offset after pruning, whichever board type was chosen.
		m_scrollFriend.ScrollTo(0 , 0);
	}
	
	public void AddFriendBar(STRUCT_BATTLEFRIEND tStageFriendData)
	{	
		// Null entries and UID 0 are ignored entirely, and no repositioning happens for them.
		if(tStageFriendData != null && tStageFriendData.tUserData.nUserUID != 0)
		{
			bool				bFindFlag = false;
			for(int i = 0 ; i < m_listStageFriendBar.Count ; ++i)
			{
				if(m_listStageFriendBar[i].tBattleFriend.tUserData.nUserUID == tStageFriendData.tUserData.nUserUID)
				{
					// A bar that already exists is never duplicated; it is only re-initialised on
					// board type 3 and only when one of its three hero UIDs, its attendance or
					// ruby-send times, or its ready flag has changed.
					if(m_nBoardType == 3)
					{
						if(m_listStageFriendBar[i].tBattleFriend.tUserData.nUserHeroUID[0] != tStageFriendData.tUserData.nUserHeroUID[0] || 
							m_listStageFriendBar[i].tBattleFriend.tUserData.nUserHeroUID[1] != tStageFriendData.tUserData.nUserHeroUID[1] || 
							m_listStageFriendBar[i].tBattleFriend.tUserData.nUserHeroUID[2] != tStageFriendData.tUserData.nUserHeroUID[2] || 
							m_listStageFriendBar[i].tBattleFriend.nAttendDatetime != tStageFriendData.nAttendDatetime || 
							m_listStageFriendBar[i].tBattleFriend.nSendRubyDatetime != tStageFriendData.nSendRubyDatetime ||
							m_listStageFriendBar[i].tBattleFriend.nReadyFlag != tStageFriendData.nReadyFlag)
						{
							m_listStageFriendBar[i].InitFriendBar(tStageFriendData , m_nBoardType );
						}
					}
					bFindFlag = true;	
					break;
				}
			}
			
			if(bFindFlag == false)
			{
				UILayerFriendBar	uiFriendBar = UILayerFriendBar.Create();
				uiFriendBar.InitFriendBar(tStageFriendData , m_nBoardType);
				m_listStageFriendBar.Add(uiFriendBar);
				
				// Top-left anchor makes the position set in ResetBarPosition the bar's top edge.
				uiFriendBar.SetAnchor(0f , 1f);
				m_layerFriend.AddChild(uiFriendBar);
				
				// One request goes out per newly created bar; the reply is handled by
				// OnUserOtherInfo_Completed.
				HEROUserOtherViewInfoCommand	cmd = new HEROUserOtherViewInfoCommand();
				cmd.nOtherUserUID = tStageFriendData.tUserData.nUserUID;
				cmd.Completed += OnUserOtherInfo_Completed;
				cmd.Send();
			}

			ResetBarPosition();
		}
	}

	void OnUserOtherInfo_Completed( object sender, System.EventArgs e)
	{
		HEROUserOtherViewInfoCommand	cmd = (HEROUserOtherViewInfoCommand)sender;
		
		Response tRes = cmd.response;
		
		HEROUserOtherViewInfoResponse	tRes1 = tRes as HEROUserOtherViewInfoResponse;
		// Only the exact string "true" counts as success; anything else leaves the image data
		// unchanged.
		if(tRes1.strSuccess == "true")
		{
			Singleton<DGUserImageDataManager>.Instance.AddUserImageData(tRes1.tUserViewData);
		}
	}

	public void ResetBarPosition()
	{
		// Ascending UID order makes the layout independent of the order bars were added.
		m_listStageFriendBar.Sort((UILayerFriendBar x, UILayerFriendBar y ) => 
		{	return x.tBattleFriend.tUserData.nUserUID.CompareTo( y.tBattleFriend.tUserData.nUserUID ); } );
		
		m_fTotalSizeY = 0;
		int					nTotal = m_listStageFriendBar.Count;
		for(int i = 0 ; i < nTotal ; ++i)
		{
			m_fTotalSizeY = m_fTotalSizeY + m_listStageFriendBar[i].contentSize.y + 10;
		}
		
		if(m_fTotalSizeY < 760)
		{
			m_fTotalSizeY = 760;	
		}
		m_layerFriend.SetContentSize(1440 , m_fTotalSizeY );
		
		float	fSizeY = 0;
		for(int i = 0 ; i < nTotal ; ++i)
		{
			// Stacks bars downward from the top; two 100-tall bars give 220, raised to 760, so the
			// first sits at 760 and the second at 650.
			m_listStageFriendBar[i].SetPosition(0 , m_fTotalSizeY - fSizeY );
			fSizeY = fSizeY + m_listStageFriendBar[i].contentSize.y + 10;
		}
		
	}
	
	public static UILayerFriendBoard Create()
	{
		return GLUtil.CreateComponent< UILayerFriendBoard>();
	}
}
