/*
 * Shows all of the player's hero cards in a ten-column scrolling grid of thumbnails, with element
 * and fight-type filters. AddHero_Inventory adds or refreshes one thumbnail per card UID.
 * InitLayer_HeroInventory drops thumbnails for cards missing from the player's card list, then
 * calls ApplyFilter. ApplyFilter refreshes each thumbnail's order index across all formations,
 * hides filtered cards, sorts, sizes the content and places the visible thumbnails, then scrolls
 * back to the origin.
 */
using System.Collections.Generic;
using LitJson;
using System;
using System.IO;
using UnityEngine;

public class UIScrollLayerHeroInventory : GLUILayer
{
	GLUIScrollView m_scrollHero;
	GLUILayer m_layerHero;
	List<UIlayerHeroThumbnail> 	m_listHero = new List<UIlayerHeroThumbnail>();
	/// <summary>
	/// Ten columns of 180 by 230 cells, which gives a content area 1800 pixels wide.
	/// </summary>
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
		this.SetContentSize (m_nSizeX * m_nCountX, 670);
		
		m_layerHero = GLUILayer.Create();
		m_layerHero.SetContentSize (m_nSizeX * m_nCountX, 670);
		
		m_scrollHero = GLUIScrollView.Create();
		m_scrollHero.container = m_layerHero;
		m_scrollHero.contentSize = new Vector2(m_nSizeX * m_nCountX,670);
		m_scrollHero.SetPosition(0, 10);
		m_scrollHero.useGUILayout = true;
		m_scrollHero.springEnabled = false;
		m_scrollHero.inertiaEnabled = true;
		this.AddChild(m_scrollHero);
	}

	/// <summary>
	/// Iterates backwards so removals do not skip entries, then re-lays out the grid with the
	/// stored filter.
	/// </summary>
	public void InitLayer_HeroInventory()
	{
		for(int i = m_listHero.Count - 1 ; i >= 0 ; i--)
		{
			if(MainApp.instance.GamePlayer.listCardData.ContainsKey(m_listHero[i].m_tCardData.nCardUID) == false)
			{
				m_layerHero.RemoveChild(m_listHero[i], true);
				m_listHero.Remove(m_listHero[i]);
			}
		}

		ApplyFilter(m_tFilterData);
	}

	/// <summary>
	/// Cards are keyed by nCardUID. An existing thumbnail is re-initialised only when its stored
	/// data does not compare equal to tCardData, and the method then returns without a layout pass.
	/// </summary>
	public void AddHero_Inventory(STRUCT_CARDDATA tCardData, EventHandler xEvent = null)
	{
		
		if(tCardData == null)
		{
			DGDEFINE.LOG(" AddHero_Inventory ERROR ");
			return;
		}
		
		for(int i = 0; i < m_listHero.Count; i++)
		{
			if(m_listHero[i].m_tCardData.nCardUID == tCardData.nCardUID)
			{
				if(m_listHero[i].m_tCardData != tCardData)
				{
					m_listHero[i].initLayer_HeroThumbnail(tCardData);
				}
				
				return;
			}
		}
		
		UIlayerHeroThumbnail xHeroThumb = UIlayerHeroThumbnail.Create();
		xHeroThumb.initLayer_HeroThumbnail(tCardData);
		m_listHero.Add(xHeroThumb);
		
		xHeroThumb.SetAnchor(0f, 1f);
		xHeroThumb.SetButtonEvent (xEvent);
		m_layerHero.AddChild(xHeroThumb);
		
		ApplyFilter(m_tFilterData);
	}

	/// <summary>
	/// A null argument keeps the stored filter. Unlike the formation grid, there is no used-cards
	/// check here.
	/// </summary>
	public void ApplyFilter(STRUCT_FILTERDATA tFilterData)
	{
		
		if(tFilterData != null)
		{
			m_tFilterData = tFilterData;
		}
		
		
		int nShowHero = m_listHero.Count;
		
		
		if(m_tFilterData.IsChecked() == true)
		{
			nShowHero = m_listHero.Count;
			for(int i = 0; i < m_listHero.Count; i++)
			{
				m_listHero[i].visible = true;
				
				//편성순서
				m_listHero[i].SetOrderIndex( MainApp.instance.GamePlayer.GetAllFormationSetOrderIndex( m_listHero[i].m_tCardData.nCardUID , -1) , true);

				//속성
				if(m_tFilterData.IsElementChecked() == true)
				{
					// An unchecked element box hides cards of types 1 to 4. The continue moves on
					// to the next card, so each hidden card is decremented only once.
					if(m_tFilterData.nElement_1 == false && m_listHero[i].m_tCardData.specHero.nElementalType == 1)
					{						
						m_listHero[i].visible = false;
						--nShowHero;
						continue;
					}
					if(m_tFilterData.nElement_2 == false && m_listHero[i].m_tCardData.specHero.nElementalType == 2)
					{						
						m_listHero[i].visible = false;
						--nShowHero;
						continue;
					}
					if(m_tFilterData.nElement_3 == false && m_listHero[i].m_tCardData.specHero.nElementalType == 3)
					{						
						m_listHero[i].visible = false;
						--nShowHero;
						continue;
					}
					if(m_tFilterData.nElement_4 == false && m_listHero[i].m_tCardData.specHero.nElementalType == 4)
					{						
						m_listHero[i].visible = false;
						--nShowHero;
						continue;
					}
				}			
				//전사영웅
				if(m_tFilterData.IsFightTypeChecked() == true)
				{
					if(m_tFilterData.nFightType_1 == false && m_listHero[i].m_tCardData.specHero.nFightType == 1)
					{						
						m_listHero[i].visible = false;
						--nShowHero;
						continue;
					}
					if(m_tFilterData.nFightType_2 == false && m_listHero[i].m_tCardData.specHero.nFightType == 2)
					{						
						m_listHero[i].visible = false;
						--nShowHero;
						continue;
					}
					if(m_tFilterData.nFightType_3 == false && m_listHero[i].m_tCardData.specHero.nFightType == 3)
					{						
						m_listHero[i].visible = false;
						--nShowHero;
						continue;
					}
				}
			}
		}
		else
		{
			for(int i = 0; i < m_listHero.Count; i++)
			{
				m_listHero[i].visible = true;
				//편성순서
				m_listHero[i].SetOrderIndex( MainApp.instance.GamePlayer.GetAllFormationSetOrderIndex( m_listHero[i].m_tCardData.nCardUID , -1) , true);
			}
		}
		
		
		// Sorted with the thumbnails' CompareTo once all order indexes are current.
		m_listHero.Sort((UIlayerHeroThumbnail x, UIlayerHeroThumbnail y) => {
			
			return x.CompareTo(y);
		});
		
		
		// Up to 30 visible cards (three rows of ten) keep a height of 670. Beyond that the height
		// grows per row; for example, 35 cards give 230 + 230 × 3 − 20 = 900.
		if(nShowHero > (m_nCountX * 3) )
		{
			m_layerHero.SetContentSize(m_nSizeX * m_nCountX , (230 + 230 * (nShowHero / m_nCountX)) - 20) ;
		}
		else
		{
			m_layerHero.SetContentSize (m_nSizeX * m_nCountX, 670);
		}
		
		int nModulo = 0;
		for(int i=0; i<m_listHero.Count; ++i)
		{
			if(m_listHero[i].visible == true)
			{
				// Fills rows of ten from the top-left, starting 20 pixels in. The eleventh visible
				// card (nModulo 10) goes to x = 20, y = height − 230.
				m_listHero[i].SetPosition(20f + m_nSizeX * (nModulo % m_nCountX), m_layerHero.contentSize.y - m_nSizeY * (nModulo / m_nCountX));
				++nModulo;
			}
		}
		
		// Every filter or content change resets the scroll position to the origin.
		m_scrollHero.ScrollTo(0,0);
	}

	
	public static UIScrollLayerHeroInventory Create()
	{
		return GLUtil.CreateComponent<UIScrollLayerHeroInventory> ();
	}

}
