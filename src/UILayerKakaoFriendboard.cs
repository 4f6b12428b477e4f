/*
 * Builds the kakao friend panel: a daily reward board on the left and a paged, scrollable list of
 * friend rows on the right, ten per page. InitKakaoFriend requests the first page only while the
 * page index is still 0. On every call it also refreshes the daily give count text and passes that
 * count to the reward board. Each page request ends in KakaoRegisteredCommandCompleted, which
 * rebuilds the rows through OnSetKakaoBoard, stores the total and updates the page label and right
 * button. The left and right buttons change the page index before their request is sent.
 */
using UnityEngine;
using System;
using System.Collections.Generic;



[AddComponentMenu("Game/UILayer/UILayerKakaoFriendboard")]
public class UILayerKakaoFriendboard : GLUILayer
{
    GLUIScrollView      m_scrollChallengeRank;
    GLUILayer           m_layerChallengeRank;
    GLUISprite          m_sprMainBG;

    UILayerKakaoFriendRewardBoard m_xKakaRewardBoard;
    /// <summary>
    /// Height of the row container from the last ResetBarPosition; it is always at least 560.
    /// </summary>
    float               m_fTotalSizeY;


    List<UILayerKakaoFriendbar> m_listKakaoBar = new List<UILayerKakaoFriendbar>();

    // 페이지
    int                 m_nPageIndex    = 0;
    /// <summary>
    /// Total registered friends from the last successful response; it drives the page count and the
    /// right-button limit.
    /// </summary>
    int                 m_nTotalCount   = 0;

    GLUILabel           m_labelTitle;
    GLUILabel           m_labelDes;

    GLUILabel           m_labelFriendListTitle;
    
    GLUILabel           m_labelPageIndex;
    
    GLUIButton          m_btnLeft;
    GLUIButton          m_btnRight;

    public int nPageIndex { get { return m_nPageIndex; } }
    public int nTotalCount { get { return m_nTotalCount; } }

    //---------------------------------------------------------------------------------------------------
    // awake
    protected override void OnAwake()
	{
		base.OnAwake();
        SetContentSize(1450f, 730f);

        m_nPageIndex = 0;
        m_nTotalCount = 0;

        if (m_sprMainBG == null)
        {
            m_sprMainBG = GLUISprite.Create();
            m_sprMainBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "board_friend_kakao");
            m_sprMainBG.SetAnchor(0.0f, 0.0f);
            m_sprMainBG.SetScale(1450f / m_sprMainBG.contentSize.x, 730f / m_sprMainBG.contentSize.y);
            AddChild(m_sprMainBG);
        }

        // (1) 챌린지 랭킹 보드
        m_layerChallengeRank = GLUILayer.Create();
        // The scroll view shows a 630x560 window. Its container grows taller in ResetBarPosition
        // as rows are added.
        m_layerChallengeRank.SetContentSize(630f, 560f);

        m_scrollChallengeRank = GLUIScrollView.Create();
        m_scrollChallengeRank.container = m_layerChallengeRank;
        m_scrollChallengeRank.contentSize = new Vector2(630f, 560f);
        m_scrollChallengeRank.SetPosition(810, 670);
        // With a top-left anchor at y 670, the 560-high window reaches down to 110.
        m_scrollChallengeRank.SetAnchor(0f, 1f);
        m_scrollChallengeRank.useGUILayout = true;
        m_scrollChallengeRank.springEnabled = false;
        m_scrollChallengeRank.inertiaEnabled = true;
        this.AddChild(m_scrollChallengeRank);

        // The reward board fills itself from the specs here; InitKakaoFriend later sends it the
        // give count.
        if (m_xKakaRewardBoard == null)
        {
            m_xKakaRewardBoard = UILayerKakaoFriendRewardBoard.Create();
            m_xKakaRewardBoard.InitKakaoFriend();
            m_xKakaRewardBoard.SetPosition(5f, 10f);
            m_xKakaRewardBoard.SetAnchor(0f, 0f);
            AddChild(m_xKakaRewardBoard);
        }

        if (m_labelTitle == null)
        {
            m_labelTitle = GLUILabel.Create();
            m_labelTitle.fontSize = 40;
            m_labelTitle.color = DGUTIL.ToColor("d3edff");
            m_labelTitle.SetAnchor(0, 0.5f);
            m_labelTitle.SetPosition(28f, 650f);
            m_labelTitle.isOutline = true;
            m_labelTitle.outlineOffset = 2;
            m_labelTitle.outlineColor = DGUTIL.ToColor("245480");
            m_labelTitle.text = "일일보상";

            AddChild(m_labelTitle);
        }

        if (m_labelDes == null)
        {
            m_labelDes = GLUILabel.Create();
            m_labelDes.fontSize = 32;
            m_labelDes.color = DGUTIL.ToColor("ffffff");
            m_labelDes.SetAnchor(0, 0.5f);
            m_labelDes.SetPosition(200, 650f);
            m_labelDes.isOutline = true;
            m_labelDes.outlineOffset = 2;
            m_labelDes.outlineColor = DGUTIL.ToColor("000000");
            // Initial text only; InitKakaoFriend replaces it with the same sentence followed by
            // the give count.
            m_labelDes.text = string.Format("매일 친구에게 루비를 보내면 선물을 드려요.");

            AddChild(m_labelDes);
        }

        if (m_labelFriendListTitle == null)
        {
            m_labelFriendListTitle = GLUILabel.Create();
            m_labelFriendListTitle.fontSize = 30;
            m_labelFriendListTitle.color = DGUTIL.ToColor("fef6e3");
            m_labelFriendListTitle.SetAnchor(0, 0.5f);
            m_labelFriendListTitle.SetPosition(824, 696);
            m_labelFriendListTitle.isOutline = true;
            m_labelFriendListTitle.outlineOffset = 2;
            m_labelFriendListTitle.outlineColor = DGUTIL.ToColor("85623c");
            m_labelFriendListTitle.text = string.Format("카카오톡 친구들");

            AddChild(m_labelFriendListTitle);
        }

        if (m_labelPageIndex == null)
        {
            m_labelPageIndex = GLUILabel.Create();
            m_labelPageIndex.fontSize = 30;
            m_labelPageIndex.color = DGUTIL.ToColor("b08a58");
            m_labelPageIndex.SetAnchor(0.5f, 0.5f);
            m_labelPageIndex.SetPosition(1124, 54);
            m_labelPageIndex.text = string.Format("0/0");
            AddChild(m_labelPageIndex);
        }

        if (m_btnLeft == null)
        {
            m_btnLeft = GLUIButton.Create();
            m_btnLeft.SetRegularSpriteFrame(GLUIButton.kState_Normal, Singleton<TK2DSCManager>.Instance.GetData("SCChallenge"), "button_challenge_list_left_normal");
            m_btnLeft.SetRegularSpriteFrame(GLUIButton.kState_HightLight, Singleton<TK2DSCManager>.Instance.GetData("SCChallenge"), "button_challenge_list_left_press");
            m_btnLeft.SetRegularSpriteFrame(GLUIButton.kState_Dim, Singleton<TK2DSCManager>.Instance.GetData("SCChallenge"), "button_challenge_list_left_disable");
            m_btnLeft.SetPosition(810, 10);
            m_btnLeft.SetScale(190f / m_btnLeft.contentSize.x, 86f / m_btnLeft.contentSize.y);
            m_btnLeft.Clicked += OnLeftClicked;
            // Starts disabled because the first request is for page 1. The right button stays
            // enabled until a response says otherwise.
            m_btnLeft.touchEnabled = false;
            AddChild(m_btnLeft);
        }
        if (m_btnRight == null)
        {
            m_btnRight = GLUIButton.Create();
            m_btnRight.SetRegularSpriteFrame(GLUIButton.kState_Normal, Singleton<TK2DSCManager>.Instance.GetData("SCChallenge"), "button_challenge_list_right_normal");
            m_btnRight.SetRegularSpriteFrame(GLUIButton.kState_HightLight, Singleton<TK2DSCManager>.Instance.GetData("SCChallenge"), "button_challenge_list_right_press");
            m_btnRight.SetRegularSpriteFrame(GLUIButton.kState_Dim, Singleton<TK2DSCManager>.Instance.GetData("SCChallenge"), "button_challenge_list_right_disable");
            m_btnRight.SetPosition(1250, 10);
            m_btnRight.SetScale(190f / m_btnRight.contentSize.x, 86f / m_btnRight.contentSize.y);
            m_btnRight.Clicked += OnRightClicked;
            AddChild(m_btnRight);
        }


    }

    private void OnLeftClicked(object sender, System.EventArgs e)
    {
        // Page 1 is the lowest, so a click there does nothing.
        if (m_nPageIndex <= 1)
            return;

        // The index moves before the response arrives; the page label is updated only when that
        // response succeeds.
        m_nPageIndex--;

        HEROFriendKakaoRegisteredCommand kCommand = new HEROFriendKakaoRegisteredCommand();
        kCommand.SetPageIndex(m_nPageIndex);
        kCommand.Completed += KakaoRegisteredCommandCompleted;
        kCommand.Send();

        if (m_nPageIndex <= 1)
        {
            m_btnLeft.touchEnabled = false;
        }
        else
        {
            m_btnLeft.touchEnabled = true;
        }
    }

    private void OnRightClicked(object sender, System.EventArgs e)
    {
        // The current page is the last one once page*10 exceeds the total. Example: with 25
        // friends on page 2, 20 is not above 25, so page 3 is requested; then 30>25 disables the
        // button.
        if (m_nPageIndex * 10 > m_nTotalCount)
            return;

        m_nPageIndex++;

        HEROFriendKakaoRegisteredCommand kCommand = new HEROFriendKakaoRegisteredCommand();
        kCommand.SetPageIndex(m_nPageIndex);
        kCommand.Completed += KakaoRegisteredCommandCompleted;
        kCommand.Send();

        if (m_nPageIndex * 10 > m_nTotalCount)
        {
            m_btnRight.touchEnabled = false;
        }
        else
        {
            m_btnRight.touchEnabled = true;
        }

        // Moving right from page 1 reaches page 2 or higher, which turns the left button on.
        if (m_nPageIndex <= 1)
        {
            m_btnLeft.touchEnabled = false;
        }
        else
        {
            m_btnLeft.touchEnabled = true;
        }
    }

    //---------------------------------------------------------------------------------------------------
    // init kakao Board
    public void InitKakaoFriend()
    {
        // 페이지 초기화
        if (m_nPageIndex == 0)
        {
            m_nPageIndex = 1;

            HEROFriendKakaoRegisteredCommand kCommand = new HEROFriendKakaoRegisteredCommand();
            kCommand.SetPageIndex(m_nPageIndex);
            kCommand.Completed += KakaoRegisteredCommandCompleted;
            kCommand.Send();
        }
        
        // 루비 선물 횟수.
        int nGiveCount = MainApp.instance.GamePlayer.GetDailyKakaoGiveCount();
        m_labelDes.text = string.Format("매일 친구에게 루비를 보내면 선물을 드려요. ({0})", nGiveCount);
        m_xKakaRewardBoard.ReCheckAbleReward(nGiveCount);
    }

    private void KakaoRegisteredCommandCompleted(object sender, EventArgs e)
    {
        // The sender is the registered-friends command. A response whose strSuccess is not exactly
        // "true" changes nothing.
        HEROFriendKakaoRegisteredCommand kKakoRegisteredCommand = (HEROFriendKakaoRegisteredCommand)sender;
        Response kResponse = (Response)kKakoRegisteredCommand.response;
        HEROFriendKakaoRegisteredResponse kKakoRegisteredResponse = kResponse as HEROFriendKakaoRegisteredResponse;

        if (kKakoRegisteredResponse.strSuccess == "true")
        {
            OnSetKakaoBoard(kKakoRegisteredResponse.tKakaoFriend);

            m_nTotalCount = kKakoRegisteredResponse.nTotalRegisteredCount;
            // The page count is total/10+1 by integer division. Example: 25 friends on page 1
            // shows 1/3, and 0 friends shows 1/1.
            m_labelPageIndex.text = string.Format("{0}/{1}", m_nPageIndex, m_nTotalCount / 10 + 1);

            if (m_nPageIndex * 10 > m_nTotalCount)
            {
                m_btnRight.touchEnabled = false;
            }
            else
            {
                m_btnRight.touchEnabled = true;
            }
        }
    }

    //---------------------------------------------------------------------------------------------------
    // 보드세팅
    public void InitLayer_ChallengeRankBoard(int nPageIndex)
    {
        // Sets the page and removes all rows, without sending a request or laying out the
        // container again.
        m_nPageIndex = nPageIndex;

        m_listKakaoBar.Clear();
        m_layerChallengeRank.RemoveAllChildren(true);
    }

    public void OnSetKakaoBoard(STRUCT_KAKAO_FRIEND[] tKakaoFriend)
    {
        m_listKakaoBar.Clear();
        // The container goes back to the visible size before the rows are rebuilt.
        m_layerChallengeRank.SetContentSize(630f, 560f);
        m_layerChallengeRank.RemoveAllChildren(true);

        for (int i = 0; i < tKakaoFriend.Length; i++)
        {
            // The array is read up to its first null, and any entries after a null are ignored.
            if (tKakaoFriend[i] == null)
                break;

            UILayerKakaoFriendbar kakaoFriendBar = UILayerKakaoFriendbar.Create();
            kakaoFriendBar.InitLayer_KakaoFriend(tKakaoFriend[i]);
            m_listKakaoBar.Add(kakaoFriendBar);

            kakaoFriendBar.SetAnchor(0, 1);
            m_layerChallengeRank.AddChild(kakaoFriendBar);

            // 사용자 정보 넣어주기
            DGUserImageData kData = Singleton<DGUserImageDataManager>.Instance.GetUserImageData(tKakaoFriend[i].strUUID);
            if (kData == null)
            {
                Singleton<DGUserImageDataManager>.Instance.AddUserImageData(tKakaoFriend[i].strUUID, tKakaoFriend[i].strProfileNickname, tKakaoFriend[i].strProfileThumbnailImage, 1);
            }
        }
        ResetBarPosition();

        m_scrollChallengeRank.ScrollTo(0f, 0f);
    }

    public void ResetBarPosition()
    {
        m_fTotalSizeY = 0f;
        int nSize = m_listKakaoBar.Count;
        for (int i = 0; i < nSize; i++)
        {
            // Rows size themselves to 134 high, and each adds a 4 gap, with one more 4 at the end.
            // Example: five rows give 5*138+4=694, which is above 560, so the container becomes
            // 694 high.
            m_fTotalSizeY += m_listKakaoBar[i].contentSize.y + 4f;
        }
        m_fTotalSizeY += 4f;

        if (m_fTotalSizeY < 560f)
        {
            m_fTotalSizeY = 560f;
        }

        m_layerChallengeRank.SetContentSize(630f, m_fTotalSizeY);

        float fSizeY = 4;
        for (int i = 0; i < nSize; i++)
        {
            // Rows are anchored top-left, so y is measured down from the top. With a total of 694,
            // row 0 sits at 690 and row 1 at 552.
            m_listKakaoBar[i].SetPosition(6f, m_fTotalSizeY - fSizeY);
            fSizeY += m_listKakaoBar[i].contentSize.y + 4f;
        }
    }



    //---------------------------------------------------------------------------------------------------
    // create function
    public static UILayerKakaoFriendboard Create()
	{
		return GLUtil.CreateComponent<UILayerKakaoFriendboard>();
	}

}
