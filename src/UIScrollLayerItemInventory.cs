/*
 * Shows the player's items in a ten-column scrolling grid over a stretched board sprite.
 * AddItem_Inventory adds or refreshes one UILayerItem per item UID. InitLayer_ItemInventory drops
 * items whose UID is gone from the player's item list. Both then call ApplyFilter, which makes
 * every item visible, sorts the list, sizes the content and lays the items out.
 */
using System.Collections.Generic;
using LitJson;
using System;
using System.IO;
using UnityEngine;

public class UIScrollLayerItemInventory : GLUILayer
{
	GLUIScrollView m_scrollItem;
	GLUILayer m_layerItem;
	List<UILayerItem> 	m_listItem = new List<UILayerItem>();
	int m_nCountX, m_nSizeX, m_nSizeY;
	
	//필터(보유카드, 속성, 전사, 아군)
	STRUCT_FILTERDATA m_tFilterData;
	
	protected override void OnAwake()
	{
		base.OnAwake();
		
		m_nCountX = 10;
		m_nSizeX = 180;
		m_nSizeY = 230;
		m_tFilterData = new STRUCT_FILTERDATA();
		// The outer size is 1820 by 900, and the board sprite is scaled to exactly this size.
		this.SetContentSize (m_nSizeX * m_nCountX + 20, 900);

		GLUISprite sprBoard = GLUISprite.Create();
		sprBoard.SetSpriteFrame (Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "board_friend_list");
		// The two scale factors stretch the sprite frame to the layer's content size on both axes.
		sprBoard.SetScale (contentSize.x / sprBoard.contentSize.x, contentSize.y / sprBoard.contentSize.y);
		this.AddChild (sprBoard);

		// The null checks create the content layer and the scroll view only once per component.
		if(m_layerItem == null)
		{
			m_layerItem = GLUILayer.Create();
			m_layerItem.SetContentSize (m_nSizeX * m_nCountX, 880 );
		}

		if(m_scrollItem == null)
		{
			m_scrollItem = GLUIScrollView.Create();
			m_scrollItem.container = m_layerItem;
			m_scrollItem.contentSize = new Vector2(m_nSizeX * m_nCountX ,880);
			m_scrollItem.SetPosition(0, 0);
			m_scrollItem.SetAnchor(0f, 0f);
			m_scrollItem.useGUILayout = true;
			m_scrollItem.springEnabled = false;
			m_scrollItem.inertiaEnabled = true;
			this.AddChild(m_scrollItem);
		}
	}
	


	public void InitLayer_ItemInventory()
	{
		for(int i = m_listItem.Count - 1 ; i >= 0 ; i--)
		{
			if(MainApp.instance.GamePlayer.listItemData.ContainsKey(m_listItem[i].m_tItem.nItemUID) == false)
			{
				m_layerItem.RemoveChild(m_listItem[i], true);
				m_listItem.Remove(m_listItem[i]);
			}
		}
		
		ApplyFilter(m_tFilterData);
	}
	
	/// <summary>
	/// Items are keyed by nItemUID. An existing item is re-initialised only when its stored data
	/// does not compare equal to tItemData, and the method then returns without a layout pass.
	/// </summary>
	public void AddItem_Inventory(STRUCT_ITEM tItemData , EventHandler xEvent = null)
	{
		
		if(tItemData == null)
		{
			DGDEFINE.LOG(" AddItem_Inventory ERROR ");
			return;
		}
		
		for(int i = 0; i < m_listItem.Count; i++)
		{
			if(m_listItem[i].m_tItem.nItemUID == tItemData.nItemUID)
			{
				if(m_listItem[i].m_tItem != tItemData)
				{
					m_listItem[i].initLayer_Item(tItemData, false);
				}
				
				return;
			}
		}
		
		UILayerItem 	xItem = UILayerItem.Create();
		xItem.initLayer_Item(tItemData, false);

		m_listItem.Add(xItem);
		
		xItem.SetAnchor(0f, 1f);

		m_layerItem.AddChild(xItem);
		
		ApplyFilter(m_tFilterData);		
	}


	/// <summary>
	/// The argument is not consulted, and every item is shown.
	/// </summary>
	public void ApplyFilter(STRUCT_FILTERDATA tFilterData)
	{		
		int nShowStone = m_listItem.Count;

		for(int i = 0; i < m_listItem.Count; i++)
		{
			m_listItem[i].visible = true;
		}

		m_listItem.Sort((UILayerItem x, UILayerItem y) => {
			
			return x.CompareTo(y);
		});
		
		
		// Above 30 items the height is 230 per full row plus 230; for example, 35 items give 230 ×
		// 3 + 230 = 920. Otherwise the height stays at 880.
		if(nShowStone > (m_nCountX * 3) )
		{
			m_layerItem.SetContentSize(m_nSizeX * m_nCountX , (230 * (nShowStone / m_nCountX)) + 230) ;
		}
		else
		{
			m_layerItem.SetContentSize (m_nSizeX * m_nCountX, 880);
		}
		
		int nModulo = 0;
		for(int i=0; i<m_listItem.Count; ++i)
		{
			if(m_listItem[i].visible == true)
			{
				// Items run left to right, 180 apart starting at x = 20, and move down 230 per row
				// from the top edge.
				m_listItem[i].SetPosition(20f + m_nSizeX * (nModulo % m_nCountX), m_layerItem.contentSize.y - m_nSizeY * (nModulo / m_nCountX));
				++nModulo;
			}
		}
	}



	public static UIScrollLayerItemInventory Create()
	{
		return GLUtil.CreateComponent<UIScrollLayerItemInventory> ();
	}
	
	
	
}
