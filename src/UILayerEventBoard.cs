/*
 * Lists events as UILayerEventBar rows in a scroll view that is 430 wide and 680 tall over a
 * 1530-wide container. InitLayer_EventBoard rebuilds every row from the given list, and
 * ResetBarPosition sizes the container and stacks the rows from the top. SetSelected then marks
 * the row whose event ID matches.
 */
using System.Collections.Generic;
using UnityEngine;

public class UILayerEventBoard : GLUILayer
{
    private GLUIScrollView m_scrollEvent;
    private GLUILayer m_layerEvent;

    private List<UILayerEventBar> m_listEvent = new List<UILayerEventBar>();
    private float m_fTotalSizeY;


    protected override void OnAwake()
    {
        base.OnAwake();

        SetContentSize(430f, 680f);

        m_layerEvent = GLUILayer.Create();
        // The container is wider than the 430-wide view, so rows up to 1530 wide fit without being
        // resized.
        m_layerEvent.SetContentSize(1530f, 680f);

        m_scrollEvent = GLUIScrollView.Create();
        m_scrollEvent.container = m_layerEvent;
        m_scrollEvent.contentSize = new Vector2(1530f, 680f);
        m_scrollEvent.SetPosition(0f, 0f);
        m_scrollEvent.useGUILayout = true;
        m_scrollEvent.springEnabled = false;
        m_scrollEvent.inertiaEnabled = true;

        AddChild(m_scrollEvent);
    }

    public void InitLayer_EventBoard(List<STRUCT_EVENT> listEvent)
    {
        m_listEvent.Clear();
        // The list and the container's children are cleared together so the list mirrors the bars
        // on screen.
        m_layerEvent.RemoveAllChildren(true);

        for (int i = 0; i < listEvent.Count; i++)
        {
            UILayerEventBar layerEventBar = UILayerEventBar.Create();
            layerEventBar.InitLayer_EventBar(listEvent[i]);
            m_listEvent.Add(layerEventBar);

            layerEventBar.SetAnchor(0f, 1f);
            m_layerEvent.AddChild(layerEventBar);
        }

        ResetBarPosition();
        m_scrollEvent.ScrollTo(0f, 0f);
    }

    public void ResetBarPosition()
    {
        // 모든 Bar의 높이를 더한다.
        m_fTotalSizeY = 0;
        int nBarCount = m_listEvent.Count;

        for (int i = 0; i < nBarCount; i++)
        {
            // Unlike the equip board, the 10-unit gap after the last bar is kept; for example, 3
            // bars of 200 give 630, which is then raised to 680.
            m_fTotalSizeY += m_listEvent[i].contentSize.y + 10f;
        }

        if (m_fTotalSizeY < 680f)
        {
            m_fTotalSizeY = 680f;
        }

        m_layerEvent.SetContentSize(1530f, m_fTotalSizeY);
        // The first bar's top sits exactly at the container top, with no extra margin.
        float fCurrentHeight = 0f;

        for (int i = 0; i < nBarCount; i++)
        {
            m_listEvent[i].SetPosition(0f, m_fTotalSizeY - fCurrentHeight);
            fCurrentHeight += m_listEvent[i].contentSize.y + 10f;
        }
    }

    /// <summary>
    /// Every row whose ID matches is selected and all others are deselected, so an ID that matches
    /// nothing clears the selection.
    /// </summary>
    public void SetSelected(int nEventID)
    {
        for (int i = 0; i < m_listEvent.Count; i++)
        {
            if (m_listEvent[i].GetEventID() == nEventID)
            {
                m_listEvent[i].EventSelected(true);
            }
            else
            {
                m_listEvent[i].EventSelected(false);
            }
        }
    }

    // static method
    public static UILayerEventBoard Create()
    {
        return GLUtil.CreateComponent<UILayerEventBoard>();
    }
}
