/*
 * Builds a scrollable column of reward bars inside a 780x580 scroll view, one bar for each kakao
 * spec entry whose nFriendKakaoType is 2. InitKakaoFriend reads the spec list and hands each match
 * to AddKakaoRewardBoard. That method creates the bar, adds it to the scroll container and lays
 * out the whole column again through ResetBarPosition. ReCheckAbleReward passes a give count on to
 * every bar so each bar can update its own reward state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;



[AddComponentMenu("Game/UILayer/UILayerKakaoFriendRewardBoard")]
public class UILayerKakaoFriendRewardBoard : GLUILayer
{
    GLUIScrollView      m_scrollChallengeRank;
    GLUILayer           m_layerChallengeRank;
    /// <summary>
    /// Height of the scroll container as last computed by ResetBarPosition; it is never below 580.
    /// </summary>
    float               m_fTotalSizeY;

    /// <summary>
    /// Bars in top-to-bottom order; ResetBarPosition stacks them in exactly this order.
    /// </summary>
    List<UILayerKakaoFriendRewardBar> m_listKakaoBar = new List<UILayerKakaoFriendRewardBar>();

    //---------------------------------------------------------------------------------------------------
    // awake
    protected override void OnAwake()
    {
        base.OnAwake();
        this.SetContentSize(780f, 580f);

        m_layerChallengeRank = GLUILayer.Create();
        m_layerChallengeRank.SetContentSize(780f, 580f);

        m_scrollChallengeRank = GLUIScrollView.Create();
        m_scrollChallengeRank.container = m_layerChallengeRank;
        m_scrollChallengeRank.contentSize = new Vector2(780f, 580f);
        m_scrollChallengeRank.SetAnchor(0f, 0f);
        m_scrollChallengeRank.useGUILayout = true;
        m_scrollChallengeRank.springEnabled = false;
        m_scrollChallengeRank.inertiaEnabled = true;
        this.AddChild(m_scrollChallengeRank);
    }

    /// <summary>
    /// Forwards the same count to each bar; with no bars it does nothing.
    /// </summary>
    public void ReCheckAbleReward(int nCount)
    {
        for (int i = 0; i < m_listKakaoBar.Count; i++ )
        {
            m_listKakaoBar[i].ReCheckAbleReward(nCount);
        }
    }

    //---------------------------------------------------------------------------------------------------
    // init kakao Board
    public void  InitKakaoFriend()
    {
        SortedList<int, SPEC_KAKAO> specKakao = Singleton<SpecManager>.Instance.GetSpecList_Kakao();
        for ( int i = 0; i < specKakao.Count; i++ )
        {
            // SortedList.Values is ordered by key, so the bars appear in ascending spec key order.
            if ( specKakao.Values[i].nFriendKakaoType == 2 )
            {
                AddKakaoRewardBoard(specKakao.Values[i]);
            }
        }
    }

    public void AddKakaoRewardBoard(SPEC_KAKAO specKakao)
    {
        UILayerKakaoFriendRewardBar kakaoFriendBar = UILayerKakaoFriendRewardBar.Create();
        kakaoFriendBar.InitKakao_FriendRewardBar(specKakao);
        m_listKakaoBar.Add(kakaoFriendBar);

        kakaoFriendBar.SetAnchor(0, 1);
        m_layerChallengeRank.AddChild(kakaoFriendBar);

        // Every addition lays out all bars again and scrolls back to the origin, so the last call
        // leaves the final layout.
        ResetBarPosition();

        m_scrollChallengeRank.ScrollTo(0f,0f);
    }

    public void ResetBarPosition()
    {
        m_fTotalSizeY = 0f;
        int nSize = m_listKakaoBar.Count;
        for (int i = 0; i < nSize; i++)
        {
            // Each bar contributes its height plus a 10 gap, and one more 10 is added below.
            // Example: two bars 100 high give 220+10=230, which the 580 floor then raises to 580.
            m_fTotalSizeY += m_listKakaoBar[i].contentSize.y + 10f;
        }
        m_fTotalSizeY += 10f;

        if (m_fTotalSizeY < 580f)
        {
            m_fTotalSizeY = 580f;
        }

        m_layerChallengeRank.SetContentSize(780f, m_fTotalSizeY);

        float fSizeY = 10;
        for (int i = 0; i < nSize; i++)
        {
            // Bars are anchored at their top-left, so y counts down from the container's top. With
            // a total of 580 and bars 100 high, bar 0 sits at 570 and bar 1 at 460.
            m_listKakaoBar[i].SetPosition(5f, m_fTotalSizeY - fSizeY);
            fSizeY += m_listKakaoBar[i].contentSize.y + 10f;
        }
    }


    //---------------------------------------------------------------------------------------------------
    // create function
    public static UILayerKakaoFriendRewardBoard Create()
    {
        return GLUtil.CreateComponent<UILayerKakaoFriendRewardBoard>();
    }
}
