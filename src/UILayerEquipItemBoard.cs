/*
 * Shows one card's equipment as a vertically scrolling list of UILayerEquipItemBar rows inside a
 * 940x855 view. InitLayer_EquipItemBoard throws away the old rows and creates one per entry in the
 * card's nItemID array. ResetBarPosition then sizes the scrolled container to fit the rows and
 * stacks them from the top, and the view scrolls back to its origin.
 */
using System.Collections.Generic;
using UnityEngine;

public class UILayerEquipItemBoard : GLUILayer
{
    private GLUIScrollView m_scrollEquipItem;
    private GLUILayer m_layerEquipItem;

    private List<UILayerEquipItemBar> m_listEquipItemBar = new List<UILayerEquipItemBar>();
    private float m_fTotalSizeY;

    // main instance
    private STRUCT_CARDDATA m_tCardData;

    protected override void OnAwake()
    {
        base.OnAwake();

        SetContentSize(940f, 855f);

        // An empty card is stored until InitLayer_EquipItemBoard supplies real data.
        m_tCardData = new STRUCT_CARDDATA();

        m_layerEquipItem = GLUILayer.Create();
        m_layerEquipItem.SetContentSize(940f, 855f);

        m_scrollEquipItem = GLUIScrollView.Create();
        m_scrollEquipItem.container = m_layerEquipItem;
        m_scrollEquipItem.contentSize = new Vector2(940f, 855f);
        m_scrollEquipItem.SetPosition(0f, 0f);
        m_scrollEquipItem.useGUILayout = true;
        // Spring bounce is off while inertia stays on.
        m_scrollEquipItem.springEnabled = false;
        m_scrollEquipItem.inertiaEnabled = true;

        AddChild(m_scrollEquipItem);
    }

    public void InitLayer_EquipItemBoard(STRUCT_CARDDATA tCardData)
    {
        m_tCardData = tCardData;
        // The list and the container's children are cleared together so the list always mirrors
        // exactly the bars on screen.
        m_listEquipItemBar.Clear();
        m_layerEquipItem.RemoveAllChildren(true);

        for (int i = 0; i < m_tCardData.nItemID.Length; i++)
        {
            UILayerEquipItemBar layerItemBar = UILayerEquipItemBar.Create();
            // Slot indexes passed to the bar start at 1, one more than the array position.
            layerItemBar.InitLayer_EquipItemBar(m_tCardData.nCardUID, (i + 1), m_tCardData.nItemID[i]);
            m_listEquipItemBar.Add(layerItemBar);

            // The top-left anchor makes each bar's y position its top edge, which ResetBarPosition
            // relies on.
            layerItemBar.SetAnchor(0f, 1f);
            m_layerEquipItem.AddChild(layerItemBar);
        }

        ResetBarPosition();
        m_scrollEquipItem.ScrollTo(0f, 0f);
    }

    public void ResetBarPosition()
    {
        // 모든 Bar의 높이를 더한다.
        m_fTotalSizeY = 0;
        int nBarCount = m_listEquipItemBar.Count;

        for (int i = 0; i < nBarCount; i++)
        {
            // Each bar adds its height plus a 3-unit gap, and the trailing gap is removed
            // afterward; for example, 8 bars of 140 give 8 × 143 − 3 = 1141.
            m_fTotalSizeY += m_listEquipItemBar[i].contentSize.y + 3f;
        }
        m_fTotalSizeY -= 3f;

        // The container is never shorter than the 855 view; with no bars the total is −3, so it
        // becomes 855.
        if (m_fTotalSizeY < 855f)
        {
            m_fTotalSizeY = 855f;
        }

        m_layerEquipItem.SetContentSize(940f, m_fTotalSizeY);
        // The first bar starts 10 below the container top; with a total of 1141, bars begin at y
        // 1131, 988, 845 and so on.
        float fCurrentHeight = 10f;

        for (int i = 0; i < nBarCount; i++)
        {
            m_listEquipItemBar[i].SetPosition(15f, m_fTotalSizeY - fCurrentHeight);
            fCurrentHeight += m_listEquipItemBar[i].contentSize.y + 3f;
        }
    }

    // static method
    public static UILayerEquipItemBoard Create()
    {
        return GLUtil.CreateComponent<UILayerEquipItemBoard>();
    }
}
