/*
 * Lays out the player's stones in a ten-column scrolling grid, built like the item grid but
 * without a background board. Each entry is initialised through initLayer_Item with true.
 * AddStone_Inventory adds or refreshes entries by item UID, and InitLayer_StoneInventory removes
 * entries missing from the player's item list. ApplyFilter then shows all entries, sorts them and
 * lays them out.
 */
using System.Collections.Generic;
using LitJson;
using System;
using System.IO;
using UnityEngine;

public class UIScrollLayerStoneInventory : GLUILayer
{
	GLUIScrollView m_scrollItem;
	GLUILayer m_layerItem;
	List<UILayerItem> 	m_listItem = new List<UILayerItem>();
	int m_nCountX, m_nSizeX, m_nSizeY;
	GLUILabel m_labelNotice;

	//필터(보유카드, 속성, 전사, 아군)
	STRUCT_FILTERDATA m_tFilterData;

	protected override void OnAwake()
	{
		base.OnAwake();

		m_nCountX = 10;
		m_nSizeX = 180;
		m_nSizeY = 230;
		m_tFilterData = new STRUCT_FILTERDATA();
		this.SetContentSize (m_nSizeX * m_nCountX + 20, 900);

		// The content layer and scroll view are created only when still null.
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



	public void InitLayer_StoneInventory()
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
	/// An existing stone is always re-initialised, even with unchanged data, and the method then
	/// returns without re-laying out. New stones get no click event.
	/// </summary>
	public void AddStone_Inventory(STRUCT_ITEM tItemData)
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
				m_listItem[i].initLayer_Item(tItemData , true);
				return;
			}
		}
		
		UILayerItem 	xItem = UILayerItem.Create();
		xItem.initLayer_Item(tItemData , true);
		m_listItem.Add(xItem);

		xItem.SetAnchor(0f, 1f);
		m_layerItem.AddChild(xItem);
		
		ApplyFilter(m_tFilterData);		
	}


	/// <summary>
	/// Ignores its argument, so all stones stay visible.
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
		
		
		// Up to 30 stones use a height of 880. More stones make it grow; for example, 41 give 230
		// × 4 + 230 = 1150.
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
				// Positions run left to right, 180 apart starting at x = 20, and move down 230 per
				// row from the top edge.
				m_listItem[i].SetPosition(20f + m_nSizeX * (nModulo % m_nCountX), m_layerItem.contentSize.y - m_nSizeY * (nModulo / m_nCountX));
				++nModulo;
			}
		}
	}



	public static UIScrollLayerStoneInventory Create()
	{
		return GLUtil.CreateComponent<UIScrollLayerStoneInventory> ();
	}
	
	
	
}
