/*
 * Builds a scrolling board that lists the team buffs a nine-slot formation turns on, and stores
 * the bonuses each slot receives. OnAwake has to run first, because it creates the labels, the
 * scroll container and the nine-entry buff array that every other method uses. SetFormationState
 * clears the board and the per-slot data, then tests each team buff spec against the cards. For
 * each buff that is met it calls AddFormationStateBar, which filters duplicates, adds a bar and
 * calls ResetBarPosition to restack all bars and refresh the count label. It also adds the buff's
 * bonuses to each matching slot and sums the cards' HP, attack and speed.
 */
using UnityEngine;
using System.Collections.Generic;

public class UILayerFormationStateBoard : GLUILayer
{
    private GLUIScrollView          m_scrollFormationState;
    /// <summary>
    /// Container inside the scroll view that holds the bars; ResetBarPosition sets its height to
    /// the bars' total height.
    /// </summary>
    private GLUILayer               m_layerStateBar;
    private GLUILabel               m_labelTitle;
    private GLUILabel               m_labelBuffCount;
    /// <summary>
    /// Bars in the order they were first added; ResetBarPosition stacks them top to bottom in this
    /// order.
    /// </summary>
    private List<UILayerFormationStateBar> m_listFormationBar = new List<UILayerFormationStateBar>();
    
    /// <summary>
    /// Container height from the last ResetBarPosition: each bar's height plus a 5-unit gap, and
    /// never less than 420.
    /// </summary>
    private float m_fTotalSizeY;

    /// <summary>
    /// One entry per formation slot, with the same index as the tCardList passed to
    /// SetFormationState.
    /// </summary>
    private STRUCT_TEAMBUFFDATA[]   m_tTeamBuffData;
    /// <summary>
    /// Recomputed by SetFormationState as sums over every non-null card.
    /// </summary>
    private int m_nTotalHP;
    private int m_nTotalAttack;
    private int m_nTotalSpeed;

    /// <summary>
    /// Returns the array itself, so a caller holding it sees the values written by later
    /// SetFormationState calls.
    /// </summary>
    public STRUCT_TEAMBUFFDATA[] tTeamBuffData { get { return m_tTeamBuffData; } }


    protected override void OnAwake()
    {
        base.OnAwake();

        SetContentSize(470, 450);

        m_nTotalHP      = 0;
        m_nTotalAttack  = 0;
        m_nTotalSpeed   = 0;

        // The array is only built when missing, so the same nine entries are cleared and reused on
        // every later SetFormationState call.
        if (m_tTeamBuffData == null)
        {
            m_tTeamBuffData = new STRUCT_TEAMBUFFDATA[9];
            for (int i = 0; i < 9; i++)
                m_tTeamBuffData[i] = new STRUCT_TEAMBUFFDATA();
        }

        GLUISprite spBoard = GLUISprite.Create();
        spBoard.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "board_common_state");
        AddChild(spBoard);
        
        m_layerStateBar = GLUILayer.Create();
        m_layerStateBar.SetContentSize(470, 420f);
        
        m_scrollFormationState = GLUIScrollView.Create();
        m_scrollFormationState.container = m_layerStateBar;
        m_scrollFormationState.contentSize = new Vector2(470, 420f);
        // Anchor (0,1) with y 437 puts the scroll view below the title row, which sits at y 470.
        m_scrollFormationState.SetPosition(0, 437);
        m_scrollFormationState.SetAnchor(0, 1);
        m_scrollFormationState.useGUILayout     = true;
        m_scrollFormationState.springEnabled    = false;
        m_scrollFormationState.inertiaEnabled   = true;
        AddChild(m_scrollFormationState);

        if (m_labelTitle == null)
        {
            m_labelTitle    = GLUILabel.Create();
            m_labelTitle.SetPosition(40, 470);
            m_labelTitle.SetAnchor(0f, 0.5f);
            m_labelTitle.fontSize = 34;
            m_labelTitle.color = DGUTIL.ToColor("FFFFFF");
            m_labelTitle.text = "내 조합효과";
            AddChild(m_labelTitle);
        }

        if (m_labelBuffCount == null)
        {
            m_labelBuffCount = GLUILabel.Create();
            m_labelBuffCount.SetAnchor(1f, 0.5f);
            m_labelBuffCount.SetPosition(440, 470);
            m_labelBuffCount.fontSize = 25;
            m_labelBuffCount.color = DGUTIL.ToColor("FFFFFF");
            m_labelBuffCount.text = "0개 적용중";
            AddChild(m_labelBuffCount);
        }
    }

    /// <summary>
    /// Adds a bar for a buff spec that is met. A null spec is logged and ignored.
    /// </summary>
    public void AddFormationStateBar(SPEC_TEAMBUFF specTeambuff)
    {
        if( specTeambuff == null)
        {
            Debug.Log(" AddFormationStateBar ERROR ");
            return;
        }

        // Keeps one bar per (nBuffType, nTypeValue). A repeated buff ID or a lower or equal level
        // is ignored, and a higher level replaces the lower one in place.
        for (int i = 0; i < m_listFormationBar.Count; i++)
        {
            if ( m_listFormationBar[i].specTeamBuff.nTeamBuffID == specTeambuff.nTeamBuffID )
                return;
            
            if ( m_listFormationBar[i].specTeamBuff.nBuffType == specTeambuff.nBuffType && m_listFormationBar[i].specTeamBuff.nTypeValue == specTeambuff.nTypeValue )
            {
                if( m_listFormationBar[i].specTeamBuff.nBuffLevel < specTeambuff.nBuffLevel )
                {
                    m_listFormationBar[i].InitFormationStateBar( specTeambuff );
                }
                return;
            }
        }
        
        // A new bar goes to the end of the list, so it is drawn below the existing bars.
        UILayerFormationStateBar bar    = UILayerFormationStateBar.Create();
        bar.InitFormationStateBar( specTeambuff );
        bar.SetAnchor(0f, 0f);
        m_layerStateBar.AddChild(bar);
        m_listFormationBar.Add(bar);

        ResetBarPosition();
    }

    /// <summary>
    /// Two passes over the bars. The first sums their heights and gaps and raises the sum to at
    /// least 420 so a short list still fills the view. The second anchors each bar by its top and
    /// places it that far below the container's top. For example, two 100-high bars give 210, which
    /// is raised to 420, so the bars are placed at y 420 and y 315.
    /// </summary>
    public void ResetBarPosition()
    {
        m_labelBuffCount.text = string.Format("{0}개 적용중", m_listFormationBar.Count);
        m_fTotalSizeY   = 0f;
        int nBarCount = m_listFormationBar.Count;
        for( int i = 0; i < nBarCount; i++ )
        {
            m_fTotalSizeY = m_fTotalSizeY + m_listFormationBar[i].contentSize.y + 5f;
        }
        
        if (m_fTotalSizeY < 420f)
            m_fTotalSizeY = 420f;

        m_layerStateBar.SetContentSize(470, m_fTotalSizeY);
        
        float fCtrSizeY     = 0f;
        for( int i = 0 ; i < nBarCount ; i++ )
        {
            m_listFormationBar[i].SetAnchor(0f, 1f);
            m_listFormationBar[i].SetPosition(m_layerStateBar.position.x, m_fTotalSizeY - fCtrSizeY);
            fCtrSizeY   = fCtrSizeY + m_listFormationBar[i].contentSize.y + 5f;
        }
    }

    /// <summary>
    /// Removes every bar and resets the count label. The per-slot buff data is not changed here.
    /// </summary>
    public void ClearFormationBoard()
    {
        m_layerStateBar.SetContentSize(470, 400f);
        for( int i = 0; i < m_listFormationBar.Count; i++ )
            m_layerStateBar.RemoveChild(m_listFormationBar[i], true);
        
        m_listFormationBar.Clear();

        m_labelBuffCount.text = string.Format("0개 적용중");
    }

    /// <summary>
    /// Works only on a full nine-slot formation; any other input returns with the board and data
    /// unchanged. On success, the bars and per-slot bonuses are rebuilt from scratch.
    /// </summary>
    public void SetFormationState(STRUCT_CARDDATA[] tCardList)
    {
        if (tCardList == null || tCardList.Length != 9)
            return;

        ClearFormationBoard();

        for (int i = 0; i < m_tTeamBuffData.Length; i++)
            m_tTeamBuffData[i].ClearData();

        bool[] arrBuffActive    = new bool[9];
        for (int i = 0; i < arrBuffActive.Length; i++)
            arrBuffActive[i]    = false;
            
        int    nTeamBuffCnt     = 0;
        bool   isExistTypeCard  = false;
        // Specs are read by index in the SortedList's key order, which sets the order in which
        // bars are first added.
        SortedList<int, SPEC_TEAMBUFF> dicTCardList = Singleton<SpecManager>.Instance.GetSpec_TeamBuffList();
        for (int i = 0; i < dicTCardList.Count; i++)
        {
            // The count and the per-slot active flags are rebuilt for each spec.
            nTeamBuffCnt    = 0;
            isExistTypeCard = false;

            for (int j = 0; j < 9; j++)
            {
                arrBuffActive[j]    = false;
                // Empty slots and cards with UID 0 neither count nor receive the buff.
                if (tCardList[j] != null && tCardList[j].nCardUID != 0)  // 카드가 있다면
                {
                    isExistTypeCard = false;
                    // Looks back at earlier slots for the same hero ID on the same side, judged by
                    // IsUserCard. A repeated hero still gets the buff but adds nothing to the
                    // count. For example, the same matching hero in slots 0 and 3 gives a count of
                    // 1, and both slots are active.
                    for (int k = j - 1; k >= 0; k--)
                    {
                        if (tCardList[k] != null && tCardList[k].specHero.nHeroID == tCardList[j].specHero.nHeroID
                        && MainApp.instance.GamePlayer.IsUserCard(tCardList[k].nCardUID) == MainApp.instance.GamePlayer.IsUserCard(tCardList[j].nCardUID))
                        {
                            isExistTypeCard = true;
                            break;
                        }
                    }

                    if( dicTCardList.Values[i].nBuffType == 1 )  // 시나리오별 
                    {
                        if (dicTCardList.Values[i].nTypeValue == tCardList[j].specHero.nScenarioID )
                        {
                            if (!isExistTypeCard)
                                nTeamBuffCnt++;
                            arrBuffActive[j]    = true;
                        }
                    }
                    else if (dicTCardList.Values[i].nBuffType == 2)  // 등급별
                    {
                        if (dicTCardList.Values[i].nTypeValue == tCardList[j].specHero.nHeroGrade)
                        {
                            if (!isExistTypeCard)
                                nTeamBuffCnt++;
                            arrBuffActive[j]    = true;
                        }
                    }
                    else if (dicTCardList.Values[i].nBuffType == 3)  // 속성별 - 전투타입
                    {
                        if (dicTCardList.Values[i].nTypeValue == tCardList[j].specHero.nFightType)
                        {
                            if (!isExistTypeCard)
                                nTeamBuffCnt++;
                            arrBuffActive[j]    = true;
                        }
                    }
                    else if (dicTCardList.Values[i].nBuffType == 4)  // 얼티메이트 속성별
                    {
                        if (dicTCardList.Values[i].nTypeValue == tCardList[j].specHero.nElementalType)
                        {
                            if (!isExistTypeCard)
                                nTeamBuffCnt++;
                            arrBuffActive[j]    = true;
                        }
                    }
                    else if (dicTCardList.Values[i].nBuffType == 5)  // 성별 
                    {
                        if (dicTCardList.Values[i].nTypeValue == tCardList[j].specHero.nSex)
                        {
                            if (!isExistTypeCard)
                                nTeamBuffCnt++;
                            arrBuffActive[j]    = true;
                        }
                    }
                }
            }

            // The nonzero check means a spec needs at least one matching card even when its
            // nTypeCount is 0 or below.
            if (nTeamBuffCnt != 0 && nTeamBuffCnt >= dicTCardList.Values[i].nTypeCount)
            {
                // AddFormationStateBar may decide not to show a bar, for a repeated ID or a level
                // that is not higher. The bonus loop below still runs, so two met specs with the
                // same type and value both add to the slots, while only one bar is shown.
                AddFormationStateBar(dicTCardList.Values[i]);

                for (int k = 0; k < 9; k++)
                {
                    if( arrBuffActive[k] )
                    {
                        m_tTeamBuffData[k].nAttackUP           = m_tTeamBuffData[k].nAttackUP            + dicTCardList.Values[i].nAttackUP;
                        m_tTeamBuffData[k].nHPUP               = m_tTeamBuffData[k].nHPUP                + dicTCardList.Values[i].nHPUP;
                        m_tTeamBuffData[k].nFightTypeAttackUP  = m_tTeamBuffData[k].nFightTypeAttackUP   + dicTCardList.Values[i].nFightTypeAttackUP;
                        m_tTeamBuffData[k].nFightTypeDefenseUP = m_tTeamBuffData[k].nFightTypeDefenseUP  + dicTCardList.Values[i].nFightTypeDefenseUP;
                        m_tTeamBuffData[k].nElementAttackUP    = m_tTeamBuffData[k].nElementAttackUP     + dicTCardList.Values[i].nElementAttackUP;
                        m_tTeamBuffData[k].nElementDefenseUP   = m_tTeamBuffData[k].nElementDefenseUP    + dicTCardList.Values[i].nElementDefenseUP;
                    }
                }
            }
        }

        // Cards with UID 0 are still included here, because only null slots are skipped.
        m_nTotalHP      = 0;
        m_nTotalAttack  = 0;
        m_nTotalSpeed   = 0;
        for (int i = 0; i < tCardList.Length; i++)
        {
            if (tCardList[i] != null)
            {
                m_nTotalHP      = m_nTotalHP        + tCardList[i].nCardHP;
                m_nTotalAttack  = m_nTotalAttack    + tCardList[i].nCardAttack;
                m_nTotalSpeed   = m_nTotalSpeed     + tCardList[i].nCardSpeed;
            }
        }
    }


    /// <summary>
    /// Creates the board through the shared component helper, which is how OnAwake comes to run.
    /// </summary>
    public static UILayerFormationStateBoard Create()
    {
        return GLUtil.CreateComponent<UILayerFormationStateBoard>();
    }
}
