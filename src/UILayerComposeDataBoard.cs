/*
 * Builds a scrollable list of the player's other cards that share the given card's specHero, so
 * they can be picked as material for it. InitLayer_ComposeDataBoard rebuilds one bar per matching
 * card, shows a centred "empty" label when there are none, then calls ResetBarPosition to stack
 * the bars from the top and size the scroll content.
 */
using System.Collections.Generic;
using UnityEngine;

public class UILayerComposeDataBoard : GLUILayer
{
    //=========================================================
    GLUIScrollView	        m_scrollComposeData;
    GLUILayer                m_layerComposeData;
    /// <summary>
    /// Holds the bars in display order; ResetBarPosition lays them out in this order.
    /// </summary>
    List<UILayerComposeDataBar> m_listComposeDataBar = new List<UILayerComposeDataBar>();

    GLUILabel m_labelNoHero;
    //=========================================================
    STRUCT_CARDDATA m_tCardData;
    float m_fTotalSizeY;
    //=========================================================

    //=========================================================
    protected override void OnAwake()
    {
        base.OnAwake();

        this.SetContentSize(940f, 855f);

        m_tCardData = new STRUCT_CARDDATA();

        //=========================================================        
        m_layerComposeData = GLUILayer.Create();
        m_layerComposeData.SetContentSize(940f, 855f);

        m_scrollComposeData = GLUIScrollView.Create();
        m_scrollComposeData.container = m_layerComposeData;
        m_scrollComposeData.contentSize = new Vector2(940f, 855f);
        // Both shift expressions evaluate to 0, so the scroll view sits at the board's origin.
        m_scrollComposeData.SetPosition(0<<3, 0>>1);
        m_scrollComposeData.useGUILayout = true;
        m_scrollComposeData.springEnabled = false;
        m_scrollComposeData.inertiaEnabled = true;       
        this.AddChild(m_scrollComposeData);
        //=========================================================

        if (m_labelNoHero==null)
        {
            m_labelNoHero = GLUILabel.Create();
            m_labelNoHero.SetAnchor(0.5f, 0.5f);
            m_labelNoHero.SetPosition(contentSize.x / 2, contentSize.y / 2);
            m_labelNoHero.fontSize = 60;
            m_labelNoHero.text = SpecManager.Instance.GetText_Value("ui_empty_decompose");
            m_labelNoHero.isOutline = true;
            m_labelNoHero.outlineColor = DGUTIL.ToColor("000000");
            m_labelNoHero.outlineOffset = 2;
            this.AddChild(m_labelNoHero);
        }   
    }

   
    public void InitLayer_ComposeDataBoard(STRUCT_CARDDATA tCardData)
    {
        m_tCardData = tCardData;

        // Clearing the list and destroying the old children first means repeated calls never stack
        // bars from an earlier card.
        m_listComposeDataBar.Clear();
        m_layerComposeData.RemoveAllChildren(true);

        for (int i = 0; i < MainApp.instance.GamePlayer.listCardData.Count; i++)
        {
            // This is a reference comparison, so it skips the target card itself and keeps every
            // other card of the same hero.
            if (MainApp.instance.GamePlayer.listCardData.Values[i] != tCardData
           && MainApp.instance.GamePlayer.listCardData.Values[i].specHero == tCardData.specHero
            )
            {
              UILayerComposeDataBar layerComposeDataBar = UILayerComposeDataBar.Create();
              // Each bar gets the target card's UID along with its own candidate card.
              layerComposeDataBar.InitLayer_ComposeDataBar(m_tCardData.nCardUID,MainApp.instance.GamePlayer.listCardData.Values[i]);	
              m_listComposeDataBar.Add(layerComposeDataBar);
              layerComposeDataBar.SetAnchor(0, 1);
              m_layerComposeData.AddChild(layerComposeDataBar);
            }
        }

        if (m_listComposeDataBar.Count == 0)
        {
            m_labelNoHero.visible = true;
        }
        else
        {
            m_labelNoHero.visible = false;
        }



        ResetBarPosition();

        m_scrollComposeData.ScrollTo(0, 0);

    }

    public void ResetBarPosition()
    {
        m_fTotalSizeY = 0;

        int nCount = m_listComposeDataBar.Count;
        for (int i = 0; i < nCount; i++)
        {
            // Each bar takes its own height plus 10 units of spacing, so three bars 200 high need
            // 3 × 210 = 630.
            m_fTotalSizeY += m_listComposeDataBar[i].contentSize.y + 1 * 10;
        }

        if (m_fTotalSizeY < 855f)
        {
            // The height never drops below the 855 viewport, so a short list still starts at the
            // top rather than floating at the bottom.
            m_fTotalSizeY = 855f;
        }

        m_layerComposeData.SetContentSize(940f, m_fTotalSizeY);

        float fBarOffsetY = 10;
        for (int i = 0; i < nCount; i++)
        {
            // With the (0,1) anchor this places each bar's top edge. For three 200-high bars on an
            // 855 content, the tops land at 845, 635 and 425.
            m_listComposeDataBar[i].SetPosition(5, m_fTotalSizeY - fBarOffsetY);
            fBarOffsetY += m_listComposeDataBar[i].contentSize.y + 1 * 10;

        }
    }
    public int GetAbleCount()
    {
        return m_listComposeDataBar.Count;
    }

    
    public static UILayerComposeDataBoard Create()
    {
        return GLUtil.CreateComponent<UILayerComposeDataBoard>();
    }
}
