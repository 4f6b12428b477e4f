/*
 * Builds a scrollable shop board whose items are shop bars laid out in a three-column grid.
 * OnAwake must run first, because it creates the inner layer that holds the bars and wraps that
 * layer in a scroll view added to this board. AddStoreItem then either refreshes an existing bar
 * with the same shop ID or creates a new one. After a new bar it grows the inner layer once more
 * than six bars exist and repositions every bar from the top of that layer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UILayerStoreBoard : GLUILayer
{
    /// <summary>
    /// Bars in insertion order; a bar's index decides its grid cell.
    /// </summary>
    private List<UILayerStoreBar> m_listStoreItem = new List<UILayerStoreBar>();

    private GLUIScrollView m_scrollShopList = null;
    private GLUILayer m_layerUserInfo = null;
    /// <summary>
    /// Counts only newly created bars, not refreshes of existing ones.
    /// </summary>
    private int m_nShopItemCount = 0;
 

    public UILayerStoreBoard()
    {
    }

    protected override void OnAwake()
    {
        base.OnAwake();

        m_nShopItemCount = 0;

        SetContentSize(1240, 820);

        m_layerUserInfo = GLUILayer.Create();
        m_layerUserInfo.SetContentSize(1240, 820);

        m_scrollShopList = GLUIScrollView.Create();

        m_scrollShopList.container = m_layerUserInfo;
        m_scrollShopList.contentSize = new Vector2(1240, 820);
        m_scrollShopList.SetAnchor(0, 0);

        m_scrollShopList.useGUILayout = true;

        m_scrollShopList.springEnabled = false;
        m_scrollShopList.inertiaEnabled = true;

        AddChild(m_scrollShopList);

    }

    //골드 상품 리스트 추가
    public void AddStoreItem(SPEC_SHOP tShopData)
    {
        if(tShopData == null)
        {
            DGDEFINE.LOG(" AddStoreItem ERROR ");
            return;
        }

        for(int i=0; i<m_listStoreItem.Count; i++)
        {
            // A duplicate ID re-initialises the existing bar and returns, so the count and layout
            // stay unchanged.
            if(tShopData.nShopID == m_listStoreItem[i].specShop.nShopID)
            {
                m_listStoreItem[i].InitStoreItem(tShopData);
                return;
            }
        }

        UILayerStoreBar uiStoreBar = UILayerStoreBar.Create();
        uiStoreBar.InitStoreItem(tShopData);

        m_nShopItemCount++;
        if(m_nShopItemCount >6)
        {
            // Example: with 7 bars, 7 / 3 + 1 = 3 rows of 400 plus 40 gives a height of 1240.
            m_layerUserInfo.SetContentSize(1240, 400 * (m_nShopItemCount / 3 + 1) + 40);
        }

        m_listStoreItem.Add(uiStoreBar);

        uiStoreBar.SetAnchor(0, 1);

        m_layerUserInfo.AddChild(uiStoreBar);

        // Every bar is repositioned because the content height may just have changed, and
        // positions are measured from its top.
        for (int i = m_listStoreItem.Count, j=0; j < i; j++)
        {
            if(j == 0)
            {
                m_listStoreItem[j].SetPosition(0, m_layerUserInfo.contentSize.y);
            }
            else
            {
                // Example: j = 4 sits in column 1 and row 1, at x 420 and y contentSize.y - 400.
                m_listStoreItem[j].SetPosition(420 * (j%3), m_layerUserInfo.contentSize.y - ((j / 3) * 400));
            }                       
        }

    }

    public static UILayerStoreBoard Create()
    {
        return GLUtil.CreateComponent<UILayerStoreBoard>();
    }



}
