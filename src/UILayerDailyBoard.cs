/*
 * Lays out daily-reward cells in a scrollable grid of seven columns. InitLayer_DailyBoard rebuilds
 * one UILayerDailyBar per spec and records whether any of them is claimable. ResetBarPosition then
 * sizes the content to the number of rows and places each cell from the top.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UILayerDailyBoard : GLUILayer
{
    GLUIScrollView         m_scrollDaily;
    GLUILayer               m_layerDaily;
    List<UILayerDailyBar>   m_listDaily = new List<UILayerDailyBar>();

    float m_fTotalSizeY;
    /// <summary>
    /// Reset on each rebuild, then set when at least one cell is claimable.
    /// </summary>
    bool m_bDailyRewardAble;
    //=========================================================
    public bool bDailyRewardAble
    {
        get
        {
            return m_bDailyRewardAble;
        }
    }
    protected override void OnAwake()
    {
        base.OnAwake();

        this.SetContentSize(1340f, 380f);

        m_bDailyRewardAble = false;

        //=========================================================        
        m_layerDaily = GLUILayer.Create();
        m_layerDaily.SetContentSize(1340f, 380f);

        m_scrollDaily = GLUIScrollView.Create();
        m_scrollDaily.container = m_layerDaily;
        m_scrollDaily.contentSize = new Vector2(1340f, 380f);
        m_scrollDaily.SetPosition(0, 0);
        m_scrollDaily.useGUILayout = true;
        m_scrollDaily.springEnabled = false;
        m_scrollDaily.inertiaEnabled = true;
        this.AddChild(m_scrollDaily);
        //=========================================================

    }

    public void InitLayer_DailyBoard(List<SPEC_DAILY> listDaily)
    {
        m_listDaily.Clear();
        m_layerDaily.RemoveAllChildren(true);

        m_bDailyRewardAble = false;

        for (int i = 0; i < listDaily.Count; ++i)
        {            
            UILayerDailyBar layerDailyBar = UILayerDailyBar.Create();
            layerDailyBar.InitLayer_DailyBar(listDaily[i]);
            m_listDaily.Add(layerDailyBar);
            layerDailyBar.SetAnchor(0, 1);
            m_layerDaily.AddChild(layerDailyBar);
  
            if (layerDailyBar.IsClickAble())
            {
                m_bDailyRewardAble = true;
            }
        }

        ResetBarPosition();

        m_scrollDaily.ScrollTo(0, 0);

    }

    public void ResetBarPosition()
    {
        m_fTotalSizeY = 0;

        int nCount = m_listDaily.Count;

        // Rows are rounded up, and each row is 190 high. For 10 days this gives ceil(10/7) = 2
        // rows, so 380.
        m_fTotalSizeY = (int)Math.Ceiling((double)nCount / (double)7) * 190f;

        if (m_fTotalSizeY < 380f)
        {
            // The content is kept at least as tall as the 380 viewport, so a single row still sits
            // at the top.
            m_fTotalSizeY = 380f;
        }

        m_layerDaily.SetContentSize(1340f, m_fTotalSizeY);


        for (int i = 0; i < nCount; ++i)
        {
            // Cells use a 190 pitch with top-left anchors. In a 380-high content, day index 8 is
            // in column 1 and row 1, so it sits at (190, 190).
            m_listDaily[i].SetPosition((i % 7) * 190, m_fTotalSizeY - ((i / 7) * 190));
        }
    }
    
    public static UILayerDailyBoard Create()
    {
        return GLUtil.CreateComponent<UILayerDailyBoard>();
    }
}
