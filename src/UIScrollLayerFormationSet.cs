/*
 * Shows the player's hero cards as a four-column scrolling grid of thumbnails for choosing
 * formation members, in either a normal (type 1) or league (type 2) formation mode. The Init
 * methods record the formation index and mode, drop thumbnails for cards the player no longer
 * owns, and refresh target flags. The Add methods create or refresh one thumbnail per card UID.
 * ApplyFilter refreshes each thumbnail's order index for the current mode, hides cards the stored
 * filter rejects, sorts the list, resizes the scroll content and lays the visible thumbnails out
 * row by row. Selection is a toggle kept on the thumbnails themselves and read back through
 * GetSelectCardUID or GetSelectCardData.
 */
using System.Collections.Generic;
using LitJson;
using System;
using System.IO;
using UnityEngine;

public class UIScrollLayerFormationSet : GLUILayer
{
	/// <summary>
	/// Scroll view wrapping m_layerHero; it is the only direct child OnAwake adds to this layer.
	/// </summary>
	GLUIScrollView m_scrollHero;
	GLUILayer m_layerHero;
	/// <summary>
	/// Thumbnails in display order. ApplyFilter re-sorts this list and positions entries by their
	/// index, so it must stay in step with m_layerHero's children.
	/// </summary>
	List<UIlayerHeroThumbnail> 	m_listHero = new List<UIlayerHeroThumbnail>();
	/// <summary>
	/// Grid column count and cell width and height in pixels, all fixed in OnAwake.
	/// </summary>
	int m_nCountX, m_nSizeX, m_nSizeY;

//필터(보유카드, 속성, 전사, 아군)
	STRUCT_FILTERDATA m_tFilterData;
	/// <summary>
	/// Formation being edited. It is passed to the player's order-index lookups, and the value 99
	/// enables the extra pruning rule in the Init methods.
	/// </summary>
	int m_nFormationIndex;
	/// <summary>
	/// The value 1 makes ApplyFilter use the normal formation order lookup; the value 2 makes it
	/// use the league lookup.
	/// </summary>
	int m_nFormationType;


	protected override void OnAwake()
	{
		base.OnAwake();
		m_tFilterData = new STRUCT_FILTERDATA();
		m_nFormationType = 1;
		m_nFormationIndex = 0;
		m_nCountX = 4;
		m_nSizeX = 180;
		m_nSizeY = 230;

		// Outer width is 4 × 180 + 20 = 740, which leaves room for the 20-pixel left margin
		// ApplyFilter adds to every column.
		this.SetContentSize (m_nSizeX * m_nCountX + 20, 670);

		m_layerHero = GLUILayer.Create();
		m_layerHero.SetContentSize (m_nSizeX * m_nCountX, 670);

		m_scrollHero = GLUIScrollView.Create();
		m_scrollHero.container = m_layerHero;
		// Scroll content matches the hero layer's starting size of 720 by 670; ApplyFilter later
		// changes only the layer's height.
		m_scrollHero.contentSize = new Vector2(m_nSizeX * m_nCountX ,670);
		m_scrollHero.SetAnchor(0f, 0f);
		m_scrollHero.useGUILayout = true;
		m_scrollHero.springEnabled = false;
		m_scrollHero.inertiaEnabled = true;
		this.AddChild(m_scrollHero);
	}

	/// <summary>
	/// Pruning and refiltering run only when more than one thumbnail exists. With one or none, the
	/// call just records the index and resets the mode to normal.
	/// </summary>
	public void InitFormationSet(STRUCT_CARDDATA xTargetHero, int nFormationIndex)
	{
		m_nFormationIndex = nFormationIndex;
		m_nFormationType = 1;

		if (m_listHero.Count > 1)
		{
			// Walks backwards so removing an entry never shifts one that has not been visited yet.
			for(int i = m_listHero.Count - 1 ; i >= 0 ; i--)
			{
				if(MainApp.instance.GamePlayer.IsUserCard(m_listHero[i].m_tCardData.nCardUID) == false)
				{
					m_layerHero.RemoveChild(m_listHero[i], true);
					m_listHero.Remove(m_listHero[i]);						
				}
				else if(xTargetHero != null  && m_nFormationIndex == 99 &&  MainApp.instance.GamePlayer.listCardData.ContainsKey(xTargetHero.nCardUID) == false &&  MainApp.instance.GamePlayer.IsFormationCard(m_listHero[i].m_tCardData.nCardUID,  m_nFormationIndex) == false)
				{
						m_layerHero.RemoveChild(m_listHero[i], true);
						m_listHero.Remove(m_listHero[i]);
				}
				else
				{
					// Sets the flag only on the thumbnail whose card matches the target; every
					// other thumbnail gets it cleared.
					bool bTargetCard = (xTargetHero != null ) && (xTargetHero.nCardUID == m_listHero[i].m_tCardData.nCardUID);
					m_listHero[i].InitTargetFlag(bTargetCard);
				}


			}
			// Reuses the stored filter, so the remaining thumbnails are re-laid out without
			// changing the user's filter choice.
			ApplyFilter(m_tFilterData);
		}
	}



	/// <summary>
	/// Same pruning as InitFormationSet, but it switches ApplyFilter to league order indexes and
	/// checks league membership for formation 99.
	/// </summary>
	public void InitLeagueFormationSet(STRUCT_CARDDATA xTargetHero, int nFormationIndex)
	{
		m_nFormationIndex = nFormationIndex;
		m_nFormationType = 2;
		
		if (m_listHero.Count > 1)
		{
			for(int i = m_listHero.Count - 1 ; i >= 0 ; i--)
			{
				if(MainApp.instance.GamePlayer.IsUserCard(m_listHero[i].m_tCardData.nCardUID) == false)
				{
					m_layerHero.RemoveChild(m_listHero[i], true);
					m_listHero.Remove(m_listHero[i]);						
				}
				else if(xTargetHero != null  && m_nFormationIndex == 99 &&  MainApp.instance.GamePlayer.listCardData.ContainsKey(xTargetHero.nCardUID) == false &&  MainApp.instance.GamePlayer.IsLeagueFormationCard(m_listHero[i].m_tCardData.nCardUID,  m_nFormationIndex) == false)
				{
					m_layerHero.RemoveChild(m_listHero[i], true);
					m_listHero.Remove(m_listHero[i]);
				}
				else
				{
					bool bTargetCard = (xTargetHero != null ) && (xTargetHero.nCardUID == m_listHero[i].m_tCardData.nCardUID);
					m_listHero[i].InitTargetFlag(bTargetCard);
				}
				
				
			}
			ApplyFilter(m_tFilterData);
		}
	}



	/// <summary>
	/// Removes every thumbnail whose card belongs to another user, keeping only the player's own
	/// cards. The layout is not refreshed here.
	/// </summary>
	public void ClearFriendThumnail()
	{
		for(int i = m_listHero.Count - 1 ; i >= 0 ; i--)
		{
			if(m_listHero[i].m_tCardData.nUserUID != MainApp.instance.GamePlayer.GetUserUID())
			{
				m_layerHero.RemoveChild(m_listHero[i], true);
				m_listHero.Remove(m_listHero[i]);
			}
		}
	}


	/// <summary>
	/// A card that is already shown is re-initialised in league mode, and the method returns at
	/// once without refiltering. A new card gets a thumbnail, its event and a layout pass.
	/// </summary>
	public void AddHero_League_FormationSet(STRUCT_CARDDATA tCardData, EventHandler xEvent = null, bool bTargetHero = false)
	{
		
		if(tCardData == null)
		{
			Debug.Log(" AddHero_FormationSet ERROR ");
			return;
		}


		for(int i = 0; i < m_listHero.Count; i++)
		{
			if(m_listHero[i].m_tCardData.nCardUID == tCardData.nCardUID)
			{
				m_listHero[i].initLayer_HeroThumbnail(tCardData , bTargetHero , m_nFormationIndex , DGDEFINE.FORMATION_TYPE_LEAGUE);

				return;
			}
		}
		
		UIlayerHeroThumbnail xHeroThumb = UIlayerHeroThumbnail.Create();
		xHeroThumb.initLayer_HeroThumbnail(tCardData, bTargetHero , m_nFormationIndex , DGDEFINE.FORMATION_TYPE_LEAGUE);

		// Initial order index only; ApplyFilter below replaces it with the value for the current
		// mode.
		xHeroThumb.SetOrderIndex( MainApp.instance.GamePlayer.GetFormationSetOrderIndex( tCardData.nCardUID , m_nFormationIndex ) , false);
		m_listHero.Add(xHeroThumb);

		xHeroThumb.SetAnchor(0f, 1f);
		xHeroThumb.SetButtonEvent (xEvent);
		m_layerHero.AddChild(xHeroThumb);
		
		ApplyFilter(m_tFilterData);
	}



	/// <summary>
	/// An existing thumbnail is rebuilt only when the card's compose count or grade has changed.
	/// Either way the method then returns without refiltering.
	/// </summary>
	public void AddHero_FormationSet(STRUCT_CARDDATA tCardData, EventHandler xEvent = null, bool bTargetHero = false)
	{
		
		if(tCardData == null)
		{
			Debug.Log(" AddHero_FormationSet ERROR ");
			return;
		}


		for(int i = 0; i < m_listHero.Count; i++)
		{
			if(m_listHero[i].m_tCardData.nCardUID == tCardData.nCardUID)
			{
				if(	m_listHero[i].m_tCardData.nCardComposeCount != tCardData.nCardComposeCount
				   || m_listHero[i].m_tCardData.nCardGrade != tCardData.nCardGrade )
				{
					m_listHero[i].initLayer_HeroThumbnail(tCardData , bTargetHero , m_nFormationIndex , 98);
				}
				return;
			}
		}
		
		UIlayerHeroThumbnail xHeroThumb = UIlayerHeroThumbnail.Create();
		xHeroThumb.initLayer_HeroThumbnail(tCardData, bTargetHero , m_nFormationIndex , 98);

		xHeroThumb.SetOrderIndex( MainApp.instance.GamePlayer.GetFormationSetOrderIndex( tCardData.nCardUID , m_nFormationIndex ) , false);
		m_listHero.Add(xHeroThumb);

		xHeroThumb.SetAnchor(0f, 1f);
		xHeroThumb.SetButtonEvent (xEvent);
		m_layerHero.AddChild(xHeroThumb);
		
		ApplyFilter(m_tFilterData);
	}

	/// <summary>
	/// Works as a toggle: clicking the selected thumbnail clears it, and clicking another selects
	/// it and clears all the others. This path therefore leaves at most one thumbnail selected.
	/// </summary>
	public void SetSelectHeroThumbnail(UIlayerHeroThumbnail xSelectHeroThumbnail)
	{
		if(xSelectHeroThumbnail.IsSelectedHero())
		{
			xSelectHeroThumbnail.SelectHero(false);
		}
		else
		{
			for(int i = 0; i < m_listHero.Count; i++)
			{
				if(m_listHero[i] == xSelectHeroThumbnail)
				{
					m_listHero[i].SelectHero(true);
				}
				else
				{
					m_listHero[i].SelectHero(false);
				}
			}
		}
	}

	public void ClearSelectHero ()
	{
		for (int i = 0; i < m_listHero.Count; i++)
		{
			m_listHero[i].SelectHero(false);
		}
	}

	/// <summary>
	/// Returns the UID of the last selected thumbnail in list order, or -1 when none is selected.
	/// </summary>
	public int GetSelectCardUID ()
	{
		int nSelectHero = -1;

		for (int i = 0; i < m_listHero.Count; i++)
		{
			if(m_listHero[i].IsSelectedHero())
			{
				nSelectHero = m_listHero[i].m_tCardData.nCardUID;
			}
		}

		return nSelectHero;
	}
	
	/// <summary>
	/// Returns the first selected thumbnail's card data, or null when none is selected.
	/// </summary>
	public STRUCT_CARDDATA GetSelectCardData ()
	{
		STRUCT_CARDDATA xCardData = null;
		
		for (int i = 0; i < m_listHero.Count; i++)
		{
			if(m_listHero[i].IsSelectedHero())
			{
				xCardData = m_listHero[i].m_tCardData;
				return xCardData;
			}
		}
		
		return xCardData;
	}

	/// <summary>
	/// A null argument keeps the previously stored filter, so callers can re-run the layout without
	/// changing the filter.
	/// </summary>
	public void ApplyFilter(STRUCT_FILTERDATA tFilterData)
	{
		
		if(tFilterData != null)
		{
			m_tFilterData = tFilterData;
		}
		
		
		// Starts at the total count and is decremented once per hidden card; it drives the content
		// height below.
		int nShowHero = m_listHero.Count;
		
		
		if(m_tFilterData.IsChecked() == true)
		{
			nShowHero = m_listHero.Count;
			for(int i = 0; i < m_listHero.Count; i++)
			{
				m_listHero[i].visible = true;
				// Order indexes are refreshed for every thumbnail, hidden or not, before sorting.
				if(m_nFormationType == 2)
				{
					m_listHero[i].SetOrderIndex( MainApp.instance.GamePlayer.GetLeagueFormationSetOrderIndex( m_listHero[i].m_tCardData.nCardUID , m_nFormationIndex ) , true);
				}
				else
				{
					m_listHero[i].SetOrderIndex( MainApp.instance.GamePlayer.GetFormationSetOrderIndex( m_listHero[i].m_tCardData.nCardUID , m_nFormationIndex ) , true);
				}

				//속성
				if(m_tFilterData.IsElementChecked() == true)
				{
					// Element types 1 to 4 are hidden when their box is unchecked; a card of any
					// other type passes this check. The continue skips the later checks, so each
					// hidden card is counted only once.
					if(m_tFilterData.nElement_1 == false && m_listHero[i].m_tCardData.specHero.nElementalType == 1 )
					{						
						m_listHero[i].visible = false;
						--nShowHero;
						continue;
					}
					if(m_tFilterData.nElement_2 == false && m_listHero[i].m_tCardData.specHero.nElementalType == 2 )
					{						
						m_listHero[i].visible = false;
						--nShowHero;
						continue;
					}
					if(m_tFilterData.nElement_3 == false && m_listHero[i].m_tCardData.specHero.nElementalType == 3 )
					{						
						m_listHero[i].visible = false;
						--nShowHero;
						continue;
					}
					if(m_tFilterData.nElement_4 == false && m_listHero[i].m_tCardData.specHero.nElementalType == 4 )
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
				
				// The used-cards filter hides thumbnails whose refreshed order index is zero or
				// less.
				if(m_tFilterData.IsUsedChecked() == true && m_listHero[i].GetOrderIndex() <= 0)
				{					
					m_listHero[i].visible = false;
					--nShowHero;
				}

				
			}
		}
		else
		{
			for(int i = 0; i < m_listHero.Count; i++)
			{
				m_listHero[i].visible = true;
				if(m_nFormationType == 2)
				{
					m_listHero[i].SetOrderIndex( MainApp.instance.GamePlayer.GetLeagueFormationSetOrderIndex( m_listHero[i].m_tCardData.nCardUID , m_nFormationIndex ) , true);
				}
				else
				{
					m_listHero[i].SetOrderIndex( MainApp.instance.GamePlayer.GetFormationSetOrderIndex( m_listHero[i].m_tCardData.nCardUID , m_nFormationIndex ) , true);
				}


			}
		}
		

		
		// Sorts with the thumbnails' own CompareTo, after all order indexes above are current.
		m_listHero.Sort((UIlayerHeroThumbnail x, UIlayerHeroThumbnail y) => {
			
			return x.CompareTo(y);
		});
		
		
		// Up to 12 visible cards (three rows of four) keep the fixed height of 670. Beyond that
		// the height grows per row; for example, 13 cards give 230 × 3 + 230 − 20 = 900.
		if(nShowHero > (m_nCountX * 3) )
		{
			m_layerHero.SetContentSize(m_nSizeX * m_nCountX , (230 * (nShowHero / m_nCountX)) + 230 - 20) ;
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
				// Visible thumbnails fill rows left to right from the top and are anchored
				// top-left. For example, the sixth one (nModulo 5) on a 670-high layer sits at x =
				// 20 + 180 = 200, y = 670 − 230 = 440. Hidden thumbnails take no cell.
				m_listHero[i].SetPosition(20f + m_nSizeX * (nModulo % m_nCountX), m_layerHero.contentSize.y - m_nSizeY * (nModulo / m_nCountX));
				++nModulo;
			}
		}
	}





	public static UIScrollLayerFormationSet Create()
	{
		return GLUtil.CreateComponent<UIScrollLayerFormationSet> ();
	}
	
	

}
