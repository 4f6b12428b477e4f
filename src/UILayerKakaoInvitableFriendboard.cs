/*
 * Pages through invitable friends and pairs the list with a reward board. The left side holds the
 * reward board and title labels. The right side has a scroll view of friend rows, left/right
 * paging buttons and a page label. InitKakaoInvitable fetches page 1 only on its first call, and
 * every call refreshes the invite count and reward state. The paging buttons move m_nPageIndex and
 * request that page. Each successful reply rebuilds every row through OnSetKakaoBoard, which
 * ResetBarPosition then stacks, and resets the total, page label and button states. Ten rows per
 * page is built into the paging arithmetic.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using LitJson;

public class UILayerKakaoInvitableFriendboard : GLUILayer
{
    private GLUIScrollView m_scrollChallengeRank;
    private GLUILayer m_layerChallengeRank;
    private GLUISprite m_sprMainBG;
    private UILayerKakaoFriendInvitableRewardBoard m_xKakaRewardBoard;
    private List<UILayerKakaoInvitableFriendbar> m_listKakaoBar = new List<UILayerKakaoInvitableFriendbar>();
    /// <summary>
    /// Height of the scroll container, recomputed by ResetBarPosition and never below the 560
    /// viewport.
    /// </summary>
    private float m_fTotalSizeY;
    /// <summary>
    /// 1-based page last requested; 0 means nothing has been requested yet, which
    /// InitKakaoInvitable treats as its first-load flag.
    /// </summary>
    private int m_nPageIndex;
    /// <summary>
    /// Total from the last successful reply; it stays 0 until then, so the paging checks treat the
    /// list as empty.
    /// </summary>
    private int m_nTotalCount;

    public int nPageIndex
    {
        get { return m_nPageIndex; }
    }

    public int nTotalCount
    {
        get { return m_nTotalCount; }
    }

    private GLUILabel m_labelTitle;
    private GLUILabel m_labelDes;
    private GLUILabel m_labelFriendListTitle;
    private GLUILabel m_labelPageIndex;
    private GLUIButton m_btnLeft;
    private GLUIButton m_btnRight;

    protected override void OnAwake()
    {
        base.OnAwake();

        SetContentSize(1450.0f, 730.0f);

        // Zeroed so the first InitKakaoInvitable call fetches page 1.
        m_nPageIndex = 0;
        m_nTotalCount = 0;

        if (m_sprMainBG == null)
        {
            m_sprMainBG = GLUISprite.Create();
            m_sprMainBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "board_friend_kakao");
            m_sprMainBG.SetAnchor(0.0f, 0.0f);
            m_sprMainBG.SetScale(1450.0f / m_sprMainBG.contentSize.x, 730.0f / m_sprMainBG.contentSize.y);
            AddChild(m_sprMainBG);
        }

        //----------------- Boards --------------------------------------------------------------------------------------------------//
        m_layerChallengeRank = GLUILayer.Create();
        // Container and scroll view start with the same 630x560 viewport; the container grows
        // later to fit the rows.
        m_layerChallengeRank.SetContentSize(630.0f, 560.0f);
        m_scrollChallengeRank = GLUIScrollView.Create();
        m_scrollChallengeRank.container = m_layerChallengeRank;
        m_scrollChallengeRank.contentSize = new UnityEngine.Vector2(630.0f, 560.0f);
        // Anchor (0,1) hangs the view down from y 670, so its bottom sits at 670 - 560 = 110,
        // above the paging buttons at y 10.
        m_scrollChallengeRank.SetPosition(810.0f, 670.0f);
        m_scrollChallengeRank.SetAnchor(0f, 1f);
        m_scrollChallengeRank.useGUILayout = true;
        m_scrollChallengeRank.springEnabled = false;
        m_scrollChallengeRank.inertiaEnabled = true;
        AddChild(m_scrollChallengeRank);

        //-----카카 보상 보드-----------------------------------------------------------------//
        if (m_xKakaRewardBoard == null)
        {
            m_xKakaRewardBoard = UILayerKakaoFriendInvitableRewardBoard.Create();
            // Set up here because InitKakaoInvitable later calls ReCheckAbleReward on it.
            m_xKakaRewardBoard.InitKakaoFriend();
            m_xKakaRewardBoard.SetPosition(5.0f, 10.0f);
            m_xKakaRewardBoard.SetAnchor(0.0f, 0.0f);
            AddChild(m_xKakaRewardBoard);
        }


        if (m_labelTitle == null)
        {
            m_labelTitle = GLUILabel.Create();
            m_labelTitle.fontSize = 40;
            m_labelTitle.color = DGUTIL.ToColor("d3edff");
            m_labelTitle.SetAnchor(0.0f, 0.5f);
            m_labelTitle.SetPosition(28.0f, 650.0f);
            m_labelTitle.isOutline = true;
            m_labelTitle.outlineOffset = 2.0f;
            m_labelTitle.outlineColor = DGUTIL.ToColor("245480");
            m_labelTitle.text = "누적보상";
            AddChild(m_labelTitle);
        }

       
        if (m_labelDes == null)
        {
            m_labelDes = GLUILabel.Create();
            m_labelDes.fontSize = 32;
            m_labelDes.color = DGUTIL.ToColor("ffffff");
            m_labelDes.SetAnchor(0.0f, 0.5f);
            m_labelDes.SetPosition(200.0f, 650.0f);
            m_labelDes.isOutline = true;
            m_labelDes.outlineOffset = 2.0f;
            m_labelDes.outlineColor = DGUTIL.ToColor("000000");
            // InitKakaoInvitable replaces this text with a variant that appends the invite count
            // in parentheses.
            m_labelDes.text = "친구 초대시 많은 보상을 드립니다.";
            AddChild(m_labelDes);
        }

        if (m_labelFriendListTitle == null)
        {
            m_labelFriendListTitle = GLUILabel.Create();
            m_labelFriendListTitle.fontSize = 30;
            m_labelFriendListTitle.color = DGUTIL.ToColor("fef6e3");
            m_labelFriendListTitle.SetAnchor(0.0f, 0.5f);
            m_labelFriendListTitle.SetPosition(824.0f, 696.0f);
            m_labelFriendListTitle.isOutline = true;
            m_labelFriendListTitle.outlineOffset = 2.0f;
            m_labelFriendListTitle.outlineColor = DGUTIL.ToColor("85623c");
            m_labelFriendListTitle.text = "카카오톡 친구들";
            AddChild(m_labelFriendListTitle);
        }

        if (m_labelPageIndex == null)
        {
            m_labelPageIndex = GLUILabel.Create();
            m_labelPageIndex.fontSize = 30;
            m_labelPageIndex.color = DGUTIL.ToColor("b08a58");
            m_labelPageIndex.SetAnchor(0.5f, 0.5f);
            m_labelPageIndex.SetPosition(1124.0f, 54.0f);
            // Shown until the first successful reply sets the real page label.
            m_labelPageIndex.text = "0/0";
            AddChild(m_labelPageIndex);
        }


        if (m_btnLeft == null)
        {
            m_btnLeft = GLUIButton.Create();
            m_btnLeft.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCChallenge"), "button_challenge_list_left_normal");
            m_btnLeft.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCChallenge"), "button_challenge_list_left_press");
            m_btnLeft.SetRegularSpriteFrame(2, Singleton<TK2DSCManager>.Instance.GetData("SCChallenge"), "button_challenge_list_left_disable");
            m_btnLeft.SetPosition(810.0f, 10.0f);
            m_btnLeft.SetScale(190.0f / m_btnLeft.contentSize.x, 86.0f / m_btnLeft.contentSize.y);
            m_btnLeft.Clicked += new System.EventHandler(OnLeftClicked);
            // Left starts disabled because the first page is 1; right starts enabled and is
            // corrected when the first reply arrives.
            m_btnLeft.touchEnabled = false;
            AddChild(m_btnLeft);
        }

        if (m_btnRight == null)
        {
            m_btnRight = GLUIButton.Create();
            m_btnRight.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCChallenge"), "button_challenge_list_right_normal");
            m_btnRight.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCChallenge"), "button_challenge_list_right_press");
            m_btnRight.SetRegularSpriteFrame(2, Singleton<TK2DSCManager>.Instance.GetData("SCChallenge"), "button_challenge_list_right_disable");
            m_btnRight.SetPosition(1250.0f, 10.0f);
            m_btnRight.SetScale(190.0f / m_btnRight.contentSize.x, 86.0f / m_btnRight.contentSize.y);
            m_btnRight.Clicked += new System.EventHandler(OnRightClicked);
            AddChild(m_btnRight);
        }
    }

    public void InitKakaoInvitable()
    {
        // Only the first call sends a request. Later calls, such as from a row after an invite,
        // just refresh the count and rewards and leave the current rows as they are.
        if (m_nPageIndex == 0)
        {
            m_nPageIndex = 1;
            HEROFriendKakaoInvitableCommand kComm = new HEROFriendKakaoInvitableCommand();
            kComm.SetPageIndex(m_nPageIndex);
            kComm.Completed += KakaoInvitableCommandCompleted;
            kComm.Send();
        }

        // Read from local player data; a count of 3, for example, makes the description end with
        // "(3)".
        int nInviteCount = MainApp.instance.GamePlayer.GetKakaoInviteCount();
        m_labelDes.text = string.Format("친구 초대시 많은 보상을 드립니다. ({0})", nInviteCount);
        m_xKakaRewardBoard.ReCheckAbleReward(nInviteCount);
    }
    private void OnLeftClicked(object sender, System.EventArgs e)
    {
        // Keeps the page index from dropping below 1.
        if (m_nPageIndex <= 1)
            return;
        // The index moves before the reply arrives; KakaoInvitableCommandCompleted reads it when
        // it writes the page label.
        m_nPageIndex--;
        HEROFriendKakaoInvitableCommand kCommand = new HEROFriendKakaoInvitableCommand();
        kCommand.SetPageIndex(m_nPageIndex);
        kCommand.Completed += KakaoInvitableCommandCompleted;
        kCommand.Send();

        // Button state is set here right away and set again from the total when the reply
        // completes.
        if (m_nPageIndex <= 1)
            m_btnLeft.touchEnabled = false;
        else
            m_btnLeft.touchEnabled = true;
    }

    private void OnRightClicked(object sender, System.EventArgs e)
    {
        // Page p covers entries up to p*10. With a total of 25, page 2 gives 20 > 25, false, so
        // the view steps to page 3. There 30 > 25 blocks any further step.
        if (m_nPageIndex * 10 > m_nTotalCount)
            return;

        m_nPageIndex++;
        HEROFriendKakaoInvitableCommand kCommand = new HEROFriendKakaoInvitableCommand();
        kCommand.SetPageIndex(m_nPageIndex);
        kCommand.Completed += KakaoInvitableCommandCompleted;
        kCommand.Send();

        if (m_nPageIndex * 10 > m_nTotalCount)
            m_btnRight.touchEnabled = false;
        else
            m_btnRight.touchEnabled = true;
    }

    private void KakaoInvitableCommandCompleted(object sender, System.EventArgs e)
    {
        HEROFriendKakaoInvitableCommand kComm = sender as HEROFriendKakaoInvitableCommand;
        Response kResponse = kComm.response;
        HEROFriendKakaoInvitableResponse kHResponse = kResponse as HEROFriendKakaoInvitableResponse;
        // A reply whose success string is not "true" leaves the rows, total, label and buttons
        // unchanged.
        if (kHResponse.strSuccess == "true")
        {
            OnSetKakaoBoard(kHResponse.tKakaoFriend);
            m_nTotalCount = kHResponse.nTotalInvitalbleCount;
            // The page count uses integer division plus one. A total of 25 gives 3 pages, and a
            // total of 0 shows "1/1".
            m_labelPageIndex.text = string.Format("{0}/{1}", m_nPageIndex, m_nTotalCount / 10 + 1);

            if (m_nPageIndex * 10 > m_nTotalCount)
                m_btnRight.touchEnabled = false;
            else
                m_btnRight.touchEnabled = true;

            if (m_nPageIndex <= 1)
                m_btnLeft.touchEnabled = false;
            else
                m_btnLeft.touchEnabled = true;
        }
    }

    public void InitLayer_ChallengeRankBoard(int nPageIndex)
    {
        // Clears the rows without sending a request; passing 0 makes the next InitKakaoInvitable
        // fetch page 1 again.
        m_nPageIndex = nPageIndex;

        m_listKakaoBar.Clear();
        // List and container are cleared together so ResetBarPosition never measures rows that are
        // no longer shown.
        m_layerChallengeRank.RemoveAllChildren(true);
    }

    public void OnSetKakaoBoard(STRUCT_KAKAO_FRIEND[] tKakaoFriend)
    {
        m_listKakaoBar.Clear();
        // Shrinks the container back to the viewport before rebuilding, so a shorter page does not
        // keep the old height.
        m_layerChallengeRank.SetContentSize(630.0f, 560.0f);
        m_layerChallengeRank.RemoveAllChildren(true);

        for (int i = 0; i < tKakaoFriend.Length; i++)
        {
            // A null entry ends the list; no rows are created for entries after the first null.
            if (tKakaoFriend[i] == null)
                break;

            // Rows are created fresh for every page rather than reused.
            UILayerKakaoInvitableFriendbar kKakaoBar = UILayerKakaoInvitableFriendbar.Create();
            kKakaoBar.InitLayer_KakaoFriend(tKakaoFriend[i]);
            m_listKakaoBar.Add(kKakaoBar);

            // Anchor (0,1) makes the position set in ResetBarPosition the row's top-left corner.
            kKakaoBar.SetAnchor(0.0f, 1.0f);
            m_layerChallengeRank.AddChild(kKakaoBar);

            // Local 데이터 넣어준다.
            DGUserImageData kUIData = Singleton<DGUserImageDataManager>.Instance.GetUserImageData(tKakaoFriend[i].strUUID);
            // Adds the name and thumbnail to the shared image cache only when the UUID has no
            // entry yet; each row's Update polls this cache for its avatar.
            if (kUIData == null)
            {
                Singleton<DGUserImageDataManager>.Instance.AddUserImageData
                (
                    tKakaoFriend[i].strUUID,
                    tKakaoFriend[i].strProfileNickname,
                    tKakaoFriend[i].strProfileThumbnailImage,
                    1
                );
            }
        }

        ResetBarPosition();
        // Every rebuild scrolls back to the start of the list.
        m_scrollChallengeRank.ScrollTo(0.0f, 0.0f);
    }
    public void ResetBarPosition()
    {
        // Height is each row plus a 4-pixel gap, plus one trailing gap. Three 134-pixel rows give
        // 3*138 + 4 = 418, raised to 560; five give 694.
        m_fTotalSizeY = 0.0f;
        int nSize = m_listKakaoBar.Count;

        for (int i = 0; i < nSize; i++)
        {
            m_fTotalSizeY += m_listKakaoBar[i].contentSize.y + 4.0f;
        }

        m_fTotalSizeY += 4.0f;

        if (m_fTotalSizeY < 560.0f)
            m_fTotalSizeY = 560.0f;

        m_layerChallengeRank.SetContentSize(630.0f, m_fTotalSizeY);

        float fAdjustY = 4.0f;

        for (int i = 0; i < nSize; i++)
        {
            // Rows are placed top-down from the container's top edge. With a height of 694, their
            // tops land at 690, 552, 414 and so on.
            m_listKakaoBar[i].SetPosition(6.0f, m_fTotalSizeY - fAdjustY);
            fAdjustY += m_listKakaoBar[i].contentSize.y + 4.0f;
        }
    }

    public static UILayerKakaoInvitableFriendboard Create()
    {
        return GLUtil.CreateComponent<UILayerKakaoInvitableFriendboard>();
    }
}
