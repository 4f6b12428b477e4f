/*
 * Shows a full-screen popup listing the top league ranking. OnAwake builds a dimmed backdrop, a
 * board frame, a title bar, the rank board layer and a close button. After creation,
 * InitLeagueRankTop sends the top-list request. Its completion handler fills the board with one
 * bar per entry and sends a profile request for each ranked user. Each profile reply is stored in
 * the shared user-image data manager rather than on the board, and the close button closes the
 * popup.
 */
using UnityEngine;
using System;

public class UILeagueRankTop : GLUIPopup
{
    /// <summary>
    /// Virtual layout size; together with the centre anchor and the position set below, it makes
    /// the popup cover and centre on the virtual screen.
    /// </summary>
    public const int kContentWidth = 1920;                                                                              // 기본 너비
    public const int kContentHeight = 1080;                                                                             // 기본 높이

    private GLUIButton m_btnClose = null;                                                                                   //닫기 버튼
    private UILayerLeagueRankBoard m_layerLeagueRankBoard = null;

    protected override void OnAwake()
    {
        base.OnAwake();
        SetContentSize(UILeagueRankTop.kContentWidth, UILeagueRankTop.kContentHeight);                                  // 컨텐츠 사이즈 설정
        SetAnchor(0.5f, 0.5f);                                                                                          // 앵커 설정

        // With the centre anchor, half the virtual size centres the popup; a 1920x1080 virtual
        // screen gives 960,540.
        position = GLScreen.virtualSize * 0.5f;                                                                         // 위치 초기화

        ////////////////////////////////////////////////////////////////////////////
        //  전체 배경

        GLUISprite bg = GLUISprite.Create();
        bg.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "BG_darkgray");
        bg.SetAnchor(0.5f, 0.5f);
        bg.SetPosition(contentSize.x / 2.0f, contentSize.y / 2.0f);
        // Stretches the sprite to fill the content whatever its frame size; a 64x64 frame gets
        // scale 30 by 16.875.
        bg.SetScale(contentSize.x / bg.contentSize.x, contentSize.y / bg.contentSize.y);
        bg.nodeOpacity = 0.8f;
        AddChild(bg);

        GLUISprite boardBG = GLUISprite.Create();
        boardBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "board_friend_list");
        // Bottom-centre anchor makes the board span upward from y 110 to 920 (110 + 810).
        boardBG.SetAnchor(0.5f, 0);
        boardBG.SetPosition(contentSize.x / 2.0f, 110);
        boardBG.SetScale(830 / boardBG.contentSize.x, 810 / boardBG.contentSize.y);
        AddChild(boardBG);

        GLUISprite barBG = GLUISprite.Create();
        barBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "board_friend_name_bar");
        barBG.SetAnchor(0.5f, 0);
        // The bar spans y 840 to 938, so its midpoint (889) lines up with the title at 890.
        barBG.SetPosition(contentSize.x / 2.0f, 840);
        barBG.SetScale(830 / barBG.contentSize.x, 98 / barBG.contentSize.y);
        AddChild(barBG);

        GLUILabel title = GLUILabel.Create();
        title.SetAnchor(0.5f, 0.5f);
        title.SetPosition(contentSize.x / 2.0f, 890);
        title.fontSize = 50;
        title.color = DGUTIL.ToColor("FFEEBB");
        title.isOutline = true;
        title.outlineOffset = 2.0f;
        title.outlineColor = DGUTIL.ToColor("000000");
        title.text = Singleton<SpecManager>.Instance.GetText_Value("ui_league_toprank");
        AddChild(title);


        // Skipped if the layer is already set, so no second board is added.
        if (m_layerLeagueRankBoard == null)
        {
            m_layerLeagueRankBoard = UILayerLeagueRankBoard.Create();
            m_layerLeagueRankBoard.SetAnchor(0.5f, 0.5f);
            // Sits 50 units below centre, at y 490 for a 1080-high content.
            m_layerLeagueRankBoard.SetPosition(contentSize.x / 2.0f, (contentSize.y / 2.0f) - 50);
            AddChild(m_layerLeagueRankBoard);
        }

        ////////////////////////////////////////////////////////////////////////////
        //  뒤로가기 버튼
        if (m_btnClose == null)
        {
            m_btnClose = GLUIButton.Create();
            m_btnClose.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_close_normal");
            m_btnClose.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_close_press");
            m_btnClose.SetPosition(1335, 900);
            // Forces a 120x120 size whatever the sprite's own size.
            m_btnClose.SetScale(120 / m_btnClose.contentSize.x, 120 / m_btnClose.contentSize.y);
            m_btnClose.Clicked += OnBackButtonClicked;
            m_btnClose.SetSound("btn_common_2");
            AddChild(m_btnClose);
        }
    }

    /// <summary>
    /// Call after Create; the board fills only later, when the request completes.
    /// </summary>
    public void InitLeagueRankTop()
    {
        HEROLeagueBattleListTopCommand cmd = new HEROLeagueBattleListTopCommand();
        cmd.Completed += new System.EventHandler(OnLeagueBattleListTopCommand_Complated);
        cmd.Send();
    }

    void OnLeagueBattleListTopCommand_Complated(object sender, EventArgs e)
    {
        // The sender is the finished command, and its response is read from it.
        HEROLeagueBattleListTopCommand command = (HEROLeagueBattleListTopCommand)sender;
        Response res = command.response;
        HEROLeagueBattleListTopResponse response = res as HEROLeagueBattleListTopResponse;
        // Success is reported as the string "true", not a boolean.
        if (response.strSuccess == "true")
        {
            // Runs once per reply, before any bars are added for it.
            this.m_layerLeagueRankBoard.InitLayer_LeagueRankBoard();
            for (int i = 0; i < response.tLeagueData.Length; i++)
            {
                this.m_layerLeagueRankBoard.AddLeagueRankBar(response.tLeagueData[i], false);

                // Sends one profile request per ranked user; replies may arrive in any order and
                // do not touch the board.
                HEROUserOtherViewInfoCommand tCommand = new HEROUserOtherViewInfoCommand();
                tCommand.nOtherUserUID = response.tLeagueData[i].nUserUID;
                tCommand.Completed += OnUserOtherInfo_Completed;
                tCommand.Send();
            }
            // Positions are laid out once, after every bar has been added.
            this.m_layerLeagueRankBoard.ResetBarPosition();

        }
        else
        {
            // On failure only a log line is written and the board is left as it was.
            Debug.Log("error");
        }



    }

    void OnUserOtherInfo_Completed(object sender, EventArgs e)
    {
        HEROUserOtherViewInfoCommand command = (HEROUserOtherViewInfoCommand)sender;
        Response res = command.response;
        HEROUserOtherViewInfoResponse response = res as HEROUserOtherViewInfoResponse;

        if (response.strSuccess == "true")
        {
            // Stores the profile in the shared manager for other code to read.
            Singleton<DGUserImageDataManager>.Instance.AddUserImageData(response.tUserViewData);
        }
    }

    void OnBackButtonClicked(object sender, EventArgs e)
    {
        Close(10);
    }


    public void Update()
    {

    }

    void OnCloseAniFinished(object sender, System.EventArgs e)
    {
        Close(10);
    }

    void OnCloseButton_Clicked(object sender, System.EventArgs e)
    {
        // Slides the popup left by a full virtual screen width over 0.2 seconds, then closes it in
        // the finish handler.
        GLMoveBy act = GLMoveBy.Create(this, 0.2f, new Vector2(-GLScreen.virtualSize.x, 0));
        act.Finished += OnCloseAniFinished;
        RunAction(act);
    }

    void OnSubPopup_Closed(object sender, System.EventArgs e)
    {
        // Makes this popup visible again when a popup closes; senders of any other type are
        // ignored.
        if (sender is GLUIPopup) visible = true;
    }

    public static UILeagueRankTop Create()
    {
        // OnAwake builds the layout on creation; data loads only after InitLeagueRankTop is
        // called.
        return GLUtil.CreateComponent<UILeagueRankTop>();
    }
}
