/*
 * Runs the data download that follows login as a state machine that is polled each frame, and
 * shows its progress on a gauge. Update does nothing until the player's user data exists. It then
 * sends the server command for the current state and at once moves to that state's _SEND value, so
 * each command goes out once. Each completion handler checks strSuccess, stores what it needs and
 * sets either the next request state or LOADINGSTATE_FAILED. SetLoadingState turns a state into a
 * percent for the gauge. After CREATEUI gives way to END, the next Update closes the main popups
 * and this popup and opens the lobby.
 */
using System;

using UnityEngine;

public class UIDataLoading : GLUIPopup
{
	/// <summary>
	/// The layout uses a 1920 by 1080 virtual canvas. OnAwake writes these sizes as literals
	/// instead of reading the constants.
	/// </summary>
	public const int kContentWidth = 1920;
	public const int kContentHeight = 1080;

	/// <summary>
	/// A request state means a command is due on the next Update, and its _SEND partner means that
	/// command is waiting for its callback. The handlers set the order, not the numbers: CREATEUI
	/// is 10 but comes after KAKAOINVITEFRIENDLISTGET (21).
	/// </summary>
	public const int LOADINGSTATE_FAILED = -1;
	public const int LOADINGSTATE_REGISTERGCM = 0;
	public const int LOADINGSTATE_REGISTERGCM_SEND = 1;
	public const int LOADINGSTATE_READSUBJECTLIST = 2;
	public const int LOADINGSTATE_READSUBJECTLIST_SEND = 3;
	public const int LOADINGSTATE_READSUBJECTUSERLIST = 4;
	public const int LOADINGSTATE_READSUBJECTUSERLIST_SEND = 5;
	public const int LOADINGSTATE_READSUBJECTCARDLIST = 6;
	public const int LOADINGSTATE_READSUBJECTCARDLIST_SEND = 7;
	public const int LOADINGSTATE_READSUBJECTFORMATIONLIST = 8;
	public const int LOADINGSTATE_READSUBJECTFORMATIONLIST_SEND = 9;
	public const int LOADINGSTATE_CREATEUI = 10;
	public const int LOADINGSTATE_READSUBJECTITEMLIST = 11;
	public const int LOADINGSTATE_READSUBJECTITEMLIST_SEND = 12;
	public const int LOADINGSTATE_READCHALLENGEGET = 13;
	public const int LOADINGSTATE_READCHALLENGEGET_SEND = 14;
	public const int LOADINGSTATE_READFRIENDLISTGET = 15;
	public const int LOADINGSTATE_READFRIENDLISTGET_SEND = 16;
	public const int LOADINGSTATE_STARTPACKAGELISTGET = 17;
	public const int LOADINGSTATE_STARTPACKAGELISTGET_SEND = 18;
	public const int LOADINGSTATE_KAKAOGIVEFRIENDLISTGET = 19;
	public const int LOADINGSTATE_KAKAOGIVEFRIENDLISTGET_SEND = 20;
	public const int LOADINGSTATE_KAKAOINVITEFRIENDLISTGET = 21;
	public const int LOADINGSTATE_KAKAOINVITEFRIENDLISTGET_SEND = 22;
	/// <summary>
	/// Update treats every state below this as still loading, and FAILED (-1) counts as one of
	/// them.
	/// </summary>
	public const int LOADINGSTATE_END = 100;
	
    GLUISprite m_sprLoadingBG;
    GLUILabel m_labelLoadingText;

    /// <summary>
    /// The percent shown on the gauge, from 0 to 100. States with no case in SetLoadingState leave
    /// it unchanged.
    /// </summary>
    int m_nLoadingPercent;
    /// <summary>
    /// Starts at the int default 0, which equals LOADINGSTATE_REGISTERGCM, so the first Update that
    /// finds user data starts push registration without an explicit call.
    /// </summary>
    int m_nLoadingState;
    GLUIGaugeBar m_xHPGague;
    GLUISprite m_sprForm;

	public UIDataLoading() : base()
	{
	}
	
	/// <summary>
	/// The three fields are created only when null, so running this again adds no duplicates of
	/// them. The unnamed label and the gauge below are created every time.
	/// </summary>
	protected override void OnAwake()
	{
		base.OnAwake();
		SetContentSize(1920, 1080);
		SetAnchor(0.5f, 0.5f);
		position = GLScreen.virtualSize * 0.5f;

        if (m_sprLoadingBG == null)
        {
            m_sprLoadingBG = GLUISprite.Create();
            m_sprLoadingBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "BG_title");
            // Stretches the frame to fill the canvas. For example, a frame 960 by 540 gets a scale
            // of 2 by 2.
            m_sprLoadingBG.SetScale(1920 / m_sprLoadingBG.contentSize.x, 1080 / m_sprLoadingBG.contentSize.y);
            AddChild(m_sprLoadingBG);
        }

        if (m_sprForm == null)
        {
            m_sprForm = GLUISprite.Create();
            m_sprForm.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "sprite_title_1");
            m_sprForm.SetPosition(1170, 144);
            AddChild(m_sprForm);
        }

        if (m_labelLoadingText == null)
        {
            m_labelLoadingText = GLUILabel.Create();
            m_labelLoadingText.font = DGUTIL.CommonFont("m_fontNotoSansCJKkr_Medium");
            m_labelLoadingText.position = position;
            m_labelLoadingText.SetAnchor(.5f, .5f);
            m_labelLoadingText.fontSize = 100;
            AddChild(m_labelLoadingText);
        }

        GLUILabel labelOmok = GLUILabel.Create();
        labelOmok.SetPosition(960, 540);
        labelOmok.SetAnchor(0.5f, 0.5f);
        labelOmok.fontSize = 50;
        labelOmok.color = DGUTIL.ToColor("000000");
        labelOmok.isOutline = true;
        labelOmok.outlineColor = DGUTIL.ToColor("ffffff");
        AddChild(labelOmok);

        // A 570 by 110 bar in the red given by 205, 59 and 47 over 255. Its label is restyled
        // below to white text with a black outline.
        m_xHPGague = GLUIGaugeBar.Create(new Vector2(570, 110), new Color(205.0f/255.0f, 59.0f/255.0f, 47.0f/255.0f), true);
        m_xHPGague.SetPosition(1198, 158);
        m_xHPGague.label.isOutline = true;
        m_xHPGague.label.outlineColor = Color.black;
        m_xHPGague.label.fontSize = 40;
        m_xHPGague.label.color = new Color(1f, 1f, 1f);
        m_xHPGague.label.text = "0 / 100";
        // Starts empty so that it matches the "0 / 100" text set just above.
        m_xHPGague.SetRate(0, 100);
        AddChild(m_xHPGague);

    }

    /// <summary>
    /// Records the state and redraws the gauge with an "N / 100" label. Only some states have a
    /// case. Any other value leaves the previous percent, and that includes the request states for
    /// the card list, formation list, item list, start package and both friend lists. Example:
    /// after push registration the state becomes READSUBJECTCARDLIST (6), which has no case, so the
    /// gauge stays at 10. It moves to 35 only when Update sends the card request and sets
    /// READSUBJECTCARDLIST_SEND.
    /// </summary>
    public void SetLoadingState(int nLoadingState)
    {
        switch (nLoadingState)
        {
            // The percent is kept, so the gauge freezes at the last value reached.
            case LOADINGSTATE_FAILED:
                break;

            case LOADINGSTATE_REGISTERGCM:
                m_nLoadingPercent = 0;
                break;

            case LOADINGSTATE_REGISTERGCM_SEND:
                m_nLoadingPercent = 10;
                break;

            case LOADINGSTATE_READSUBJECTLIST:
                m_nLoadingPercent = 15;
                break;

            case LOADINGSTATE_READSUBJECTLIST_SEND:
                m_nLoadingPercent = 20;
                break;

            case LOADINGSTATE_READSUBJECTUSERLIST:
                m_nLoadingPercent = 25;
                break;

            case LOADINGSTATE_READSUBJECTUSERLIST_SEND:
                m_nLoadingPercent = 30;
                break;

            case LOADINGSTATE_READSUBJECTCARDLIST_SEND:
                m_nLoadingPercent = 35;
                break;

            case LOADINGSTATE_READSUBJECTFORMATIONLIST_SEND:
                m_nLoadingPercent = 50;
                break;

            case LOADINGSTATE_READSUBJECTITEMLIST_SEND:
                m_nLoadingPercent = 55;
                break;
            case LOADINGSTATE_READCHALLENGEGET:
                m_nLoadingPercent = 60;
                break;

            case LOADINGSTATE_READCHALLENGEGET_SEND:
                m_nLoadingPercent = 65;
                break;
            case LOADINGSTATE_READFRIENDLISTGET:
                m_nLoadingPercent = 70;
                break;
            case LOADINGSTATE_READFRIENDLISTGET_SEND:
                m_nLoadingPercent = 80;
                break;

            case LOADINGSTATE_STARTPACKAGELISTGET_SEND:
                m_nLoadingPercent = 90;
                break;

            case LOADINGSTATE_KAKAOGIVEFRIENDLISTGET_SEND:
                m_nLoadingPercent = 95;
                break;

            case LOADINGSTATE_KAKAOINVITEFRIENDLISTGET_SEND:
                m_nLoadingPercent = 98;
                break;

			case LOADINGSTATE_CREATEUI:
				m_nLoadingPercent = 99;
				break;
                
            case LOADINGSTATE_END:
                m_nLoadingPercent = 100;
                break;
        }

        // The state is stored even when no case matched. Update then simply finds no branch for a
        // value it does not know.
        m_nLoadingState = nLoadingState;
        m_xHPGague.SetRate(m_nLoadingPercent, 100);
        m_xHPGague.label.text = string.Format("{0} / 100", m_nLoadingPercent);
    }

    /// <summary>
    /// Runs every frame. Each branch sends at most one command and then switches to that command's
    /// _SEND state, so Update stays idle until a handler sets the next request state. The _SEND
    /// states and FAILED match no branch here, so with user data present they only reach the gauge
    /// refresh at the end.
    /// </summary>
    public void Update()
    {
        if (MainApp.instance.GamePlayer.tUserData != null && m_nLoadingState < LOADINGSTATE_END )
        {
            if (m_nLoadingState == LOADINGSTATE_REGISTERGCM)
            {
                // OnRegisterGCM_Finished casts its sender to HEROUserPushIDSetCommand, so
                // RegisterGCM must raise the callback with that command as the sender.
                Singleton<InAppBillingManager>.Instance.RegisterGCM(OnRegisterGCM_Finished);

                // Moving to the _SEND state right away stops the next frame from registering a
                // second time.
                SetLoadingState(LOADINGSTATE_REGISTERGCM_SEND);
            }
            else if (m_nLoadingState == LOADINGSTATE_READSUBJECTCARDLIST)
            {
                // The command is built new on each send, and its Completed handler moves the state
                // forward.
                HeroCardListGetCommand loadingComand = new HeroCardListGetCommand();
                loadingComand.Completed += OnHeroCardListGetCommand_Finished;
                loadingComand.Send();

                SetLoadingState(LOADINGSTATE_READSUBJECTCARDLIST_SEND);
            }

            else if (m_nLoadingState == LOADINGSTATE_READSUBJECTFORMATIONLIST)
            {
                HEROFormationListGetCommand loadingComand = new HEROFormationListGetCommand();
                loadingComand.Completed += OnHeroFormationListGetCommand_Finished;
                loadingComand.Send();

                SetLoadingState(LOADINGSTATE_READSUBJECTFORMATIONLIST_SEND);
            }

            else if (m_nLoadingState == LOADINGSTATE_READSUBJECTITEMLIST)
            {
                HEROItemGetCommand loadingComand = new HEROItemGetCommand();
                loadingComand.Completed += OnHeroItemListGetCommand_Finished;
                loadingComand.Send();

                SetLoadingState(LOADINGSTATE_READSUBJECTITEMLIST_SEND);
            }

            else if (m_nLoadingState == LOADINGSTATE_READCHALLENGEGET)
            {
                HEROChallengeGetCommand loadingComand = new HEROChallengeGetCommand();
                loadingComand.Completed += OnChallengeGetCommand_Complated;
                loadingComand.Send();

                SetLoadingState(LOADINGSTATE_READCHALLENGEGET_SEND);
            }

            else if (m_nLoadingState == LOADINGSTATE_READFRIENDLISTGET)
            {
                HEROFriendUserListCommand loadingComand = new HEROFriendUserListCommand();
                loadingComand.Completed += OnFriendUserList_Completed;
                loadingComand.Send();

                SetLoadingState(LOADINGSTATE_READFRIENDLISTGET_SEND);
            }

            else if (m_nLoadingState == LOADINGSTATE_STARTPACKAGELISTGET)
            {
                HEROUserStartPackgeGetCommand loadingComand = new HEROUserStartPackgeGetCommand();
                loadingComand.Completed += OnStartPackList_Completed;
                loadingComand.Send();

                SetLoadingState(LOADINGSTATE_STARTPACKAGELISTGET_SEND);
            }

            else if (m_nLoadingState == LOADINGSTATE_KAKAOGIVEFRIENDLISTGET)
            {
                HEROUserKakaoGiveFriendGetCommand loadingComand = new HEROUserKakaoGiveFriendGetCommand();
                loadingComand.Completed += OnKakaoGiveFriend_Completed;
                loadingComand.Send();

                SetLoadingState(LOADINGSTATE_KAKAOGIVEFRIENDLISTGET_SEND);
            }

            else if (m_nLoadingState == LOADINGSTATE_KAKAOINVITEFRIENDLISTGET)
            {
                HEROUserKakaoInviteFriendGetCommand loadingComand = new HEROUserKakaoInviteFriendGetCommand();
                loadingComand.Completed += OnKakaoInviteFriend_Completed;
                loadingComand.Send();

                SetLoadingState(LOADINGSTATE_KAKAOINVITEFRIENDLISTGET_SEND);
            }

            else if (m_nLoadingState == LOADINGSTATE_CREATEUI)
            {
                // CREATEUI needs no request and only reaches END here. The frame after that runs
                // the branch that closes the popups and opens the lobby.
                SetLoadingState(LOADINGSTATE_END);
            }
        }

        else if (MainApp.instance.GamePlayer.tUserData != null && m_nLoadingState == LOADINGSTATE_END)
        {
            // Runs on each frame where the state is END and user data is present. It closes main
            // popups 0 and 14 and this popup, opens the lobby, and posts a notice looked up by key
            // to the chat. The cast needs the current scene to be a MainScene.
            Debug.Log("Loading End");
            MainApp.instance.GamePlayer.CloseMainPopup(0);  //메인팝업 닫기
            MainApp.instance.GamePlayer.CloseMainPopup(14);  //메인팝업 닫기
            Close(10);  //로딩팝업 닫기
            MainApp.instance.GamePlayer.OpenLobby();
            ((MainScene)MainApp.instance.scene).SetChatting(Singleton<SpecManager>.Instance.GetText_Value("ui_chatting_notice_1"));
        }

        else if (m_nLoadingState == LOADINGSTATE_FAILED)
        {
            // It only logs. Nothing schedules another attempt, so loading stops here.
            Debug.Log("Loading Failed");
        }
        // Redraws the gauge on every frame, even when nothing changed, so it always matches
        // m_nLoadingPercent.
        m_xHPGague.SetRate(m_nLoadingPercent, 100);
        m_xHPGague.label.text = string.Format("{0} / 100", m_nLoadingPercent);
    }

    public void OnGUI()
	{
	}

    /// <summary>
    /// On success the state moves to the formation request before the cards are stored.
    /// GamePlayer.listCardData is replaced only when the list is non-empty, so an empty reply keeps
    /// whatever list the player had.
    /// </summary>
    void OnHeroCardListGetCommand_Finished(object sender, EventArgs e)
    {
        HeroCardListGetCommand cmd = (HeroCardListGetCommand)sender;
        Response res = cmd.response;
        HeroCardListGetResponse _HeroCardListGetResponse = res as HeroCardListGetResponse;

        if (_HeroCardListGetResponse.strSuccess == "true")
        {
            //유저의 카드 데이터 구하기
            SetLoadingState(LOADINGSTATE_READSUBJECTFORMATIONLIST);

            if (_HeroCardListGetResponse.listHeroCard.Count > 0)
            {
                MainApp.instance.GamePlayer.listCardData = _HeroCardListGetResponse.listHeroCard;
            }
        }
        else
        {
            SetLoadingState(LOADINGSTATE_FAILED);
        }
    }

    /// <summary>
    /// Loading formations takes two requests. On success this sends the league formation command
    /// directly, not through a state. The state stays at READSUBJECTFORMATIONLIST_SEND (gauge 50)
    /// until the league handler moves on to items.
    /// </summary>
    void OnHeroFormationListGetCommand_Finished(object sender, EventArgs e)
    {
        HEROFormationListGetCommand cmd = (HEROFormationListGetCommand)sender;
        Response res = cmd.response;
        HEROFormationListGetResponse _HEROFormationListGetResponse = res as HEROFormationListGetResponse;

        if (_HEROFormationListGetResponse.strSuccess == "true")
        {
            //전체 포메이션 데이터 구하기
            HEROLeagueFormationListGetCommand loadingComand = new HEROLeagueFormationListGetCommand();
            loadingComand.Completed += OnHeroLeagueFormationListGetCommand_Finished;
            loadingComand.Send();
        }
        else
        {
            SetLoadingState(LOADINGSTATE_FAILED);
        }
    }

    /// <summary>
    /// Second half of the formation step. Success hands over to the item request, which Update
    /// sends on its next frame.
    /// </summary>
    void OnHeroLeagueFormationListGetCommand_Finished(object sender, EventArgs e)
    {
        HEROLeagueFormationListGetCommand cmd = (HEROLeagueFormationListGetCommand)sender;
        Response res = cmd.response;
        HEROLeagueFormationListGetResponse _HEROLeagueFormationListGetResponse = res as HEROLeagueFormationListGetResponse;

        if (_HEROLeagueFormationListGetResponse.strSuccess == "true")
        {
            SetLoadingState(LOADINGSTATE_READSUBJECTITEMLIST);
        }
        else
        {
            SetLoadingState(LOADINGSTATE_FAILED);
        }
    }

    /// <summary>
    /// Success moves to the challenge request, and the gauge shows 60.
    /// </summary>
    void OnHeroItemListGetCommand_Finished(object sender, EventArgs e)
    {
        HEROItemGetCommand cmd = (HEROItemGetCommand)sender;
        Response res = cmd.response;
        HEROItemGetResponse _HEROItemGetResponse = res as HEROItemGetResponse;

        if (_HEROItemGetResponse.strSuccess == "true")
        {
            SetLoadingState(LOADINGSTATE_READCHALLENGEGET);
        }
        else
        {
            SetLoadingState(LOADINGSTATE_FAILED);
        }
    }

    /// <summary>
    /// Success moves to the friend list request, and the gauge shows 70.
    /// </summary>
    void OnChallengeGetCommand_Complated(object sender, EventArgs e)
    {
        HEROChallengeGetCommand cmd = (HEROChallengeGetCommand)sender;
        Response res = cmd.response;
        HEROChallengeGetResponse _HEROChallengeGetResponse = res as HEROChallengeGetResponse;

        if (_HEROChallengeGetResponse.strSuccess == "true")
        {
            SetLoadingState(LOADINGSTATE_READFRIENDLISTGET);
        }
        else
        {
            SetLoadingState(LOADINGSTATE_FAILED);
        }
    }

    /// <summary>
    /// Success moves to the request for the list of friends given to. That state has no case, so
    /// the gauge stays at 90 until the request is sent.
    /// </summary>
    void OnStartPackList_Completed(object sender, EventArgs e)
    {
        HEROUserStartPackgeGetCommand cmd = (HEROUserStartPackgeGetCommand)sender;
        Response res = cmd.response;
        HEROUserStartPackgeGetResponse _HEROAccounStartPackgeGetResponse = res as HEROUserStartPackgeGetResponse;

        if (_HEROAccounStartPackgeGetResponse.strSuccess == "true")
        {
            SetLoadingState(LOADINGSTATE_KAKAOGIVEFRIENDLISTGET);
        }
        else
        {
            SetLoadingState(LOADINGSTATE_FAILED);
        }
    }

    /// <summary>
    /// This is the last server reply in the chain. Success moves to CREATEUI, and the gauge shows
    /// 99.
    /// </summary>
    void OnKakaoInviteFriend_Completed(object sender, EventArgs e)
    {
        HEROUserKakaoInviteFriendGetCommand cmd = (HEROUserKakaoInviteFriendGetCommand)sender;
        Response res = cmd.response;
        HEROUserKakaoInviteFriendGetResponse _HEROUserKakaoInviteFriendGetResponse = res as HEROUserKakaoInviteFriendGetResponse;

        if (_HEROUserKakaoInviteFriendGetResponse.strSuccess == "true")
        {
            SetLoadingState(LOADINGSTATE_CREATEUI);
        }
        else
        {
            SetLoadingState(LOADINGSTATE_FAILED);
        }
    }

    /// <summary>
    /// Success moves to the invite-friend request.
    /// </summary>
    void OnKakaoGiveFriend_Completed(object sender, EventArgs e)
    {
        HEROUserKakaoGiveFriendGetCommand cmd = (HEROUserKakaoGiveFriendGetCommand)sender;
        Response res = cmd.response;
        HEROUserKakaoGiveFriendGetResponse _HEROUserKakaoGiveFriendGetResponse = res as HEROUserKakaoGiveFriendGetResponse;

        if (_HEROUserKakaoGiveFriendGetResponse.strSuccess == "true")
        {
            SetLoadingState(LOADINGSTATE_KAKAOINVITEFRIENDLISTGET);
        }
        else
        {
            SetLoadingState(LOADINGSTATE_FAILED);
        }
    }

    /// <summary>
    /// Success moves to the start package request. That state has no case, so the gauge stays at
    /// 80.
    /// </summary>
    void OnFriendUserList_Completed(object sender, EventArgs e)
    {
        HEROFriendUserListCommand cmd = (HEROFriendUserListCommand)sender;
        Response res = cmd.response;
        HEROFriendUserListResponse _HEROFriendUserListResponse = res as HEROFriendUserListResponse;

        if (_HEROFriendUserListResponse.strSuccess == "true")
        {
            SetLoadingState(LOADINGSTATE_STARTPACKAGELISTGET);
        }
        else
        {
            SetLoadingState(LOADINGSTATE_FAILED);
        }
    }

    /// <summary>
    /// Stores the returned tSNSUser with GamePlayer.SetGameUser before moving on, then goes
    /// straight to the card list request.
    /// </summary>
    void OnRegisterGCM_Finished(object sender, EventArgs e)
    {
        HEROUserPushIDSetCommand cmd = (HEROUserPushIDSetCommand)sender;
        Response res = cmd.response;
        HEROUserPushIDSetResponse _HeroPushIDSetResponse = res as HEROUserPushIDSetResponse;

        if (_HeroPushIDSetResponse.strSuccess == "true")
        {
            //푸시 아이디 등록
            MainApp.instance.GamePlayer.SetGameUser(_HeroPushIDSetResponse.tSNSUser);

            SetLoadingState(LOADINGSTATE_READSUBJECTCARDLIST);
        }
        else
        {
            SetLoadingState(LOADINGSTATE_FAILED);
        }
    }

    void OnUserSubjectListCommand_Completed(object sender, EventArgs e)
    {
    }

    void OnSubjectUserListCommand_Completed(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Runs when the slide-out action ends and closes the popup with argument 10.
    /// </summary>
    void OnCloseAniFinished(object sender, EventArgs e)
	{
		Close(10);
	}

	void OnCloseButton_Clicked(object sender, EventArgs e)
	{
		// Slides the popup left by one full virtual screen width over 0.2 seconds. It closes only
		// when the move finishes.
		GLMoveBy action = GLMoveBy.Create(this, 0.2f, new Vector2(-GLScreen.virtualSize.x, 0.0f));
		action.Finished += OnCloseAniFinished;
		RunAction(action);
	}
	
	/// <summary>
	/// Shows this popup again once a child popup reports that it has closed. Senders that are not
	/// GLUIPopup are ignored.
	/// </summary>
	void OnSubPopup_Closed(object sender, EventArgs e)
	{
		if(sender is GLUIPopup)
			visible = true;
	}

	/// <summary>
	/// Factory: builds the popup through GLUtil.CreateComponent, which is where OnAwake gets to lay
	/// out the children.
	/// </summary>
	public static UIDataLoading Create() {return GLUtil.CreateComponent<UIDataLoading>();}
}
