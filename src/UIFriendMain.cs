/*
 * A friend-management popup that builds its backdrop, labels, tab buttons and five board layers in
 * OnAwake, then switches among them with tab click handlers. Each handler selects one button,
 * shows its board, hides the others and picks which of three empty-message labels to show. Server
 * data arrives through command objects. InitFriendMain requests the user and confirm lists, the
 * search button requests a find-user lookup using text typed into an immediate-mode field drawn in
 * OnGUI, and each Completed callback refills its board. Closing goes through OnBackButtonClicked,
 * reached from the close button or from a back key polled in Update.
 */
using UnityEngine;
using System;

public class UIFriendMain : GLUIPopup
{
	/// <summary>
	/// Layout space for every position below; OnGUI maps this same 1920x1080 rectangle to screen
	/// pixels.
	/// </summary>
	public const int kContentWidth = 1920;
	public const int kContentHeight = 1080;
	
	GLUIButton	m_btnClose;

	// the list of components
	UILayerFriendBoard m_xFriendUserListBoard;
    UILayerFriendBoard m_xFriendConfirmListBoard;
    UILayerFriendBoard m_xFriendFindUserBoard;
    UILayerKakaoFriendboard m_xKakaoFriend;
    UILayerKakaoInvitableFriendboard m_xKakaoFriendinvitable;
    
	// the components of layer
	GLUIButton m_btnUserList;
	GLUIButton m_btnConfirmList;
	GLUIButton m_btnFindUser;
    GLUIButton m_btnkakaoFriend;
    GLUIButton m_btnKakaoFriendInvitable;
	GLUIButton m_btnSearchUser;
    /// <summary>
    /// The three empty-state labels share one centred spot and the handlers keep at most one of
    /// them visible: 1 for an empty friend list, 2 for an empty confirm list, 3 for the find tab.
    /// </summary>
    GLUILabel m_labelNoFriend1;
    GLUILabel m_labelNoFriend2;
    GLUILabel m_labelNoFriend3;
	GLUISprite m_sprTitleBG;
	GLUILabel m_labelFriendCount;
	GLUILabel m_labelFriendCountValue;
	/// <summary>
	/// Badge on the confirm tab, shown by OnFriendConfirmList_Completed when the response carries
	/// at least one entry.
	/// </summary>
	GLUISprite m_sprNewIcon;

	/// <summary>
	/// Read-only view of the search text, which OnGUI rewrites on every GUI event while the find
	/// board is visible.
	/// </summary>
	public string strUserID
	{
		get { return m_strUserID; }
	}

	/// <summary>
	/// Builds the widget tree. Each widget is created inside a null check, so a field that is
	/// already set is not created or added twice. It ends by applying the initial tab state with
	/// the user list selected.
	/// </summary>
	protected override void OnAwake()
	{
		base.OnAwake();

		// Clears any pending scroll target so a later user-list reply does not scroll to a stale
		// bar.
		m_nLastUserUID = 0;
		SetContentSize(kContentWidth, kContentHeight);
		SetAnchor(0.5f, 0.5f);
		// With the anchor at 0.5, this puts the popup's centre at the centre of the virtual
		// screen.
		position = GLScreen.virtualSize * 0.5f;

		// UI 바탕
		GLUISprite sprBlend1 = GLUISprite.Create();
		sprBlend1.SetSpriteFrame(TK2DSCManager.Instance.GetData("SCDGCommon"), "BG_darkgray");
		sprBlend1.SetAnchor(0.5f, 0.5f);
		sprBlend1.SetPosition(contentSize.x / 2, contentSize.y / 2);
		// Stretches the dim sprite over the whole content area whatever its native size; a 100x100
		// frame would scale by 19.2 and 10.8.
		sprBlend1.SetScale(contentSize.x / sprBlend1.contentSize.x, contentSize.y / sprBlend1.contentSize.y);
		sprBlend1.nodeOpacity = 0.8f;
		AddChild(sprBlend1);

		GLUISprite sprBG = GLUISprite.Create();
		sprBG.SetSpriteFrame(TK2DSCManager.Instance.GetData("SCCommon"), "board_friend_list");
		sprBG.SetAnchor(0.5f, 0.5f);
		sprBG.SetPosition(contentSize.x / 2, contentSize.y / 2);
		// Dividing the target by the native size makes the board exactly 1500x810 in content
		// units.
		sprBG.SetScale(1500.0f / sprBG.contentSize.x, 810.0f / sprBG.contentSize.y);
		AddChild(sprBG);

		// 친구 인원수 표시
		if (m_sprTitleBG == null)
        {
			m_sprTitleBG = GLUISprite.Create();
			m_sprTitleBG.SetSpriteFrame(TK2DSCManager.Instance.GetData("SCCommon"), "board_friend_list_add_3");
			m_sprTitleBG.SetAnchor(0.5f, 0.5f);
			m_sprTitleBG.SetPosition(contentSize.x / 2, 956);
			m_sprTitleBG.SetScale(1500.0f / m_sprTitleBG.contentSize.x, 76.0f / m_sprTitleBG.contentSize.y);
			AddChild(m_sprTitleBG);
		}

		if (m_labelFriendCount == null)
        {
			m_labelFriendCount = GLUILabel.Create();
			m_labelFriendCount.SetAnchor(0.5f, 0.5f);
			m_labelFriendCount.SetPosition(1400, 956);
			m_labelFriendCount.fontSize = 30;
			m_labelFriendCount.color = DGUTIL.ToColor("275279");
			m_labelFriendCount.text = "친구 인원수 :";
			AddChild(m_labelFriendCount);
		}

		if (m_labelFriendCountValue == null)
        {
			m_labelFriendCountValue = GLUILabel.Create();
			m_labelFriendCountValue.SetAnchor(0f, 0.5f);
			// The value label is anchored at its left edge and starts 20 units past the caption's
			// right edge (centre x 1400 plus half its width), so the number follows the caption.
			m_labelFriendCountValue.SetPosition(m_labelFriendCount.position.x + m_labelFriendCount.contentSize.x / 2 + 20, 956);
			m_labelFriendCountValue.fontSize = 30;
			m_labelFriendCountValue.isOutline = true;
			m_labelFriendCountValue.outlineColor = DGUTIL.ToColor("000000");
			m_labelFriendCountValue.outlineOffset = 2.0f;
			AddChild(m_labelFriendCountValue);
		}

		// 친구 목록 정렬 버튼
		if (m_btnUserList == null)
        {
			m_btnUserList = GLUIButton.Create();
			m_btnUserList.SetRegularSpriteFrame(0, TK2DSCManager.Instance.GetData("SCCommon"), "button_blue_normal");
			m_btnUserList.SetRegularSpriteFrame(1, TK2DSCManager.Instance.GetData("SCCommon"), "button_blue_press");
			m_btnUserList.SetSelectedSpriteFrame(0, TK2DSCManager.Instance.GetData("SCCommon"), "button_blue_press");
			m_btnUserList.SetAnchor(0f, 0f);
			m_btnUserList.SetPosition(210, 930);
			// Tab buttons are scaled to 200x80 and placed 210 apart from x=210: 210, 420, 630,
			// then 840 and 1050 for the two remaining tabs.
			m_btnUserList.SetScale(200.0f / m_btnUserList.contentSize.x, 80.0f / m_btnUserList.contentSize.y);
			m_btnUserList.text = Singleton<SpecManager>.Instance.GetText_Value("ui_friend_tab_list");
			m_btnUserList.fontSize = 40;
			m_btnUserList.Clicked += OnUserListButton_Clicked;
			m_btnUserList.selected = true;
			AddChild(m_btnUserList);
		}
		if (m_btnConfirmList == null)
        {
			m_btnConfirmList = GLUIButton.Create();
			m_btnConfirmList.SetRegularSpriteFrame(0, TK2DSCManager.Instance.GetData("SCCommon"), "button_blue_normal");
			m_btnConfirmList.SetRegularSpriteFrame(1, TK2DSCManager.Instance.GetData("SCCommon"), "button_blue_press");
			m_btnConfirmList.SetSelectedSpriteFrame(0, TK2DSCManager.Instance.GetData("SCCommon"), "button_blue_press");
			m_btnConfirmList.SetAnchor(0f, 0f);
			m_btnConfirmList.SetPosition(420, 930);
			m_btnConfirmList.SetScale(200.0f / m_btnConfirmList.contentSize.x, 80.0f / m_btnConfirmList.contentSize.y);
			m_btnConfirmList.text = Singleton<SpecManager>.Instance.GetText_Value("ui_friend_tab_call");
			m_btnConfirmList.fontSize = 40;
			m_btnConfirmList.Clicked += OnConfirmListButton_Clicked;
			AddChild(m_btnConfirmList);
		}
		if (m_btnFindUser == null)
        {
			m_btnFindUser = GLUIButton.Create();
			m_btnFindUser.SetRegularSpriteFrame(0, TK2DSCManager.Instance.GetData("SCCommon"), "button_blue_normal");
			m_btnFindUser.SetRegularSpriteFrame(1, TK2DSCManager.Instance.GetData("SCCommon"), "button_blue_press");
			m_btnFindUser.SetSelectedSpriteFrame(0, TK2DSCManager.Instance.GetData("SCCommon"), "button_blue_press");
			m_btnFindUser.SetAnchor(0f, 0f);
			m_btnFindUser.SetPosition(630, 930);
			m_btnFindUser.SetScale(200.0f / m_btnFindUser.contentSize.x, 80.0f / m_btnFindUser.contentSize.y);
			m_btnFindUser.text = Singleton<SpecManager>.Instance.GetText_Value("ui_friend_tab_find");
			m_btnFindUser.fontSize = 40;
			m_btnFindUser.Clicked += OnFindUserButton_Clicked;
			AddChild(m_btnFindUser);
		}


        if (m_btnKakaoFriendInvitable == null)
        {
            m_btnKakaoFriendInvitable = GLUIButton.Create();
            m_btnKakaoFriendInvitable.SetRegularSpriteFrame(0, TK2DSCManager.Instance.GetData("SCCommon"), "button_blue_normal");
            m_btnKakaoFriendInvitable.SetRegularSpriteFrame(1, TK2DSCManager.Instance.GetData("SCCommon"), "button_blue_press");
            m_btnKakaoFriendInvitable.SetSelectedSpriteFrame(0, TK2DSCManager.Instance.GetData("SCCommon"), "button_blue_press");
            m_btnKakaoFriendInvitable.SetAnchor(0f, 0f);
            m_btnKakaoFriendInvitable.SetPosition(1050, 930);
            m_btnKakaoFriendInvitable.SetScale(200.0f / m_btnKakaoFriendInvitable.contentSize.x, 80.0f / m_btnKakaoFriendInvitable.contentSize.y);
            m_btnKakaoFriendInvitable.text = Singleton<SpecManager>.Instance.GetText_Value("카카오친구초대");
            m_btnKakaoFriendInvitable.fontSize = 30;
            m_btnKakaoFriendInvitable.Clicked += OnKakaoFriendinvitableClicked;
            AddChild(m_btnKakaoFriendInvitable);
        }


        if (m_btnkakaoFriend == null)
        {
            m_btnkakaoFriend = GLUIButton.Create();
            m_btnkakaoFriend.SetRegularSpriteFrame(0, TK2DSCManager.Instance.GetData("SCCommon"), "button_blue_normal");
            m_btnkakaoFriend.SetRegularSpriteFrame(1, TK2DSCManager.Instance.GetData("SCCommon"), "button_blue_press");
            m_btnkakaoFriend.SetSelectedSpriteFrame(0, TK2DSCManager.Instance.GetData("SCCommon"), "button_blue_press");
            m_btnkakaoFriend.SetAnchor(0f, 0f);
            m_btnkakaoFriend.SetPosition(1050, 930);
            // The second call replaces the first, so this button sits at x=840, left of
            // m_btnKakaoFriendInvitable at 1050.
            m_btnkakaoFriend.SetPosition(840, 930);
            m_btnkakaoFriend.SetScale(200.0f / m_btnKakaoFriendInvitable.contentSize.x, 80.0f / m_btnKakaoFriendInvitable.contentSize.y);
            m_btnkakaoFriend.text = Singleton<SpecManager>.Instance.GetText_Value("카카오친구");
            m_btnkakaoFriend.fontSize = 40;
            m_btnkakaoFriend.Clicked += OnKakaoFriendClicked;
            AddChild(m_btnkakaoFriend);
        }

		// The three friend boards are the same type at the same centre; they differ only by the
		// bar type their callbacks pass to InitFriendBoard.
		if (m_xFriendUserListBoard == null)
        {
			m_xFriendUserListBoard = UILayerFriendBoard.Create();
			m_xFriendUserListBoard.SetAnchor(0.5f, 0.5f);
			m_xFriendUserListBoard.SetPosition(contentSize.x / 2, contentSize.y / 2);
			AddChild(m_xFriendUserListBoard);
		}
		if (m_xFriendConfirmListBoard == null)
        {
			m_xFriendConfirmListBoard = UILayerFriendBoard.Create();
			m_xFriendConfirmListBoard.SetAnchor(0.5f, 0.5f);
			m_xFriendConfirmListBoard.SetPosition(contentSize.x / 2, contentSize.y / 2);
			AddChild(m_xFriendConfirmListBoard);
		}
		if (m_xFriendFindUserBoard == null)
        {
			m_xFriendFindUserBoard = UILayerFriendBoard.Create();
			m_xFriendFindUserBoard.SetAnchor(0.5f, 0.5f);
			m_xFriendFindUserBoard.SetPosition(contentSize.x / 2, contentSize.y / 2);
			AddChild(m_xFriendFindUserBoard);
		}

        if (m_xKakaoFriendinvitable == null)
        {
            m_xKakaoFriendinvitable = UILayerKakaoInvitableFriendboard.Create();
            // These two boards keep their default anchor and sit at (235, 154), unlike the centred
            // friend boards.
            m_xKakaoFriendinvitable.SetPosition(235, 154);
            AddChild(m_xKakaoFriendinvitable);
        }

        if (m_xKakaoFriend == null)
        {
            m_xKakaoFriend = UILayerKakaoFriendboard.Create();
            m_xKakaoFriend.SetPosition(235, 154);
			AddChild (m_xKakaoFriend);
        }

        // Search text restarts empty on each awake, so a search before typing sends an empty
        // string.
        m_strUserID = string.Empty;
		// This sprite is only the visible box; the editable text is drawn over it by GUI.TextField
		// in OnGUI, which also toggles its visibility with the find board.
		if (m_sprUserIDField == null)
        {
			// 친구 ID 검색 입력필드
			m_sprUserIDField = GLUISprite.Create();
			m_sprUserIDField.SetSpriteFrame(TK2DSCManager.Instance.GetData("SCDGCommon"), "sprite_login_text_box");
			m_sprUserIDField.SetAnchor(0.5f, 0f);
			m_sprUserIDField.SetPosition(760, 250);
            m_sprUserIDField.visible = false;
			AddChild(m_sprUserIDField);
		}

		if (m_btnSearchUser == null)
        {
			// 검색 버튼
			m_btnSearchUser = GLUIButton.Create();
			m_btnSearchUser.SetRegularSpriteFrame(0, TK2DSCManager.Instance.GetData("SCCommon"), "button_blue_normal");
			m_btnSearchUser.SetRegularSpriteFrame(1, TK2DSCManager.Instance.GetData("SCCommon"), "button_blue_press");
			m_btnSearchUser.SetSelectedSpriteFrame(0, TK2DSCManager.Instance.GetData("SCCommon"), "button_blue_press");
			m_btnSearchUser.SetAnchor(0.5f, 0f);
			m_btnSearchUser.SetPosition(1360, 250);
			// The search button is scaled square, 200x200, with a larger font than the tabs.
			m_btnSearchUser.SetScale(200.0f / m_btnSearchUser.contentSize.x, 200.0f / m_btnSearchUser.contentSize.y);
			m_btnSearchUser.text = Singleton<SpecManager>.Instance.GetText_Value("ui_friend_find");
			m_btnSearchUser.fontSize = 60;
			m_btnSearchUser.Clicked += OnSearchUserButton_Clicked;
			AddChild(m_btnSearchUser);
		}

		if (m_labelNoFriend1 == null)
		{
			m_labelNoFriend1 = GLUILabel.Create();
			m_labelNoFriend1.SetAnchor(0.5f, 0.5f);
			m_labelNoFriend1.SetPosition(contentSize.x / 2, contentSize.y / 2);
			m_labelNoFriend1.fontSize = 60;
			m_labelNoFriend1.text = Singleton<SpecManager>.Instance.GetText_Value("ui_empty_friend_1");
			m_labelNoFriend1.isOutline = true;
			m_labelNoFriend1.outlineColor = DGUTIL.ToColor("000000");
			m_labelNoFriend1.outlineOffset = 2.0f;
			AddChild(m_labelNoFriend1);
		}

		if (m_labelNoFriend2 == null)
		{
			m_labelNoFriend2 = GLUILabel.Create();
			m_labelNoFriend2.SetAnchor(0.5f, 0.5f);
			m_labelNoFriend2.SetPosition(contentSize.x / 2, contentSize.y / 2);
			m_labelNoFriend2.fontSize = 60;
			m_labelNoFriend2.text = Singleton<SpecManager>.Instance.GetText_Value("ui_empty_friend_2");
			m_labelNoFriend2.isOutline = true;
			m_labelNoFriend2.outlineColor = DGUTIL.ToColor("000000");
			m_labelNoFriend2.outlineOffset = 2.0f;
			AddChild(m_labelNoFriend2);
		}

		if (m_labelNoFriend3 == null)
		{
			m_labelNoFriend3 = GLUILabel.Create();
			m_labelNoFriend3.SetAnchor(0.5f, 0.5f);
			m_labelNoFriend3.SetPosition(contentSize.x / 2, contentSize.y / 2);
			m_labelNoFriend3.fontSize = 60;
			m_labelNoFriend3.text = Singleton<SpecManager>.Instance.GetText_Value("ui_empty_friend_3");
			m_labelNoFriend3.isOutline = true;
			m_labelNoFriend3.outlineColor = DGUTIL.ToColor("000000");
			m_labelNoFriend3.outlineOffset = 2.0f;
			AddChild(m_labelNoFriend3);
		}

		// All empty-state labels start hidden; tab handlers and list callbacks decide which one
		// appears.
		m_labelNoFriend1.visible = false;
		m_labelNoFriend2.visible = false;
		m_labelNoFriend3.visible = false;

		if (m_btnClose == null)
        {
			m_btnClose = GLUIButton.Create();
			m_btnClose.SetRegularSpriteFrame(0, TK2DSCManager.Instance.GetData("SCCommon"), "button_close_normal");
			m_btnClose.SetRegularSpriteFrame(1, TK2DSCManager.Instance.GetData("SCCommon"), "button_close_press");
			m_btnClose.SetAnchor(0f, 0f);
			m_btnClose.SetPosition(1700, 950);
			m_btnClose.SetScale(120.0f / m_btnClose.contentSize.x, 120.0f / m_btnClose.contentSize.y);
			m_btnClose.Clicked += OnBackButtonClicked;
			m_btnClose.SetSound("btn_common_2");
			AddChild(m_btnClose);
		}

		// create sprite - new icon
		if (m_sprNewIcon == null)
		{
			m_sprNewIcon = GLUISprite.Create();
			m_sprNewIcon.SetSpriteFrame(TK2DSCManager.Instance.GetData("SCCommon"), "sprite_news");
			m_sprNewIcon.SetScale(24 / m_sprNewIcon.contentSize.x, 24 / m_sprNewIcon.contentSize.y);
			// Places the badge 20 units in from the confirm tab's top-right corner, measured from
			// its origin plus its contentSize.
			m_sprNewIcon.SetPosition((m_btnConfirmList.position.x + m_btnConfirmList.contentSize.x - 20), (m_btnConfirmList.position.y + m_btnConfirmList.contentSize.y - 20));
			m_sprNewIcon.visible = false;
			AddChild(m_sprNewIcon);
		}

		// Same state as OnUserListButton_Clicked, but without the empty-list check because no list
		// data has arrived yet.
		m_btnUserList.selected = true;
		m_xFriendUserListBoard.visible = true;
		m_btnConfirmList.selected = false;
		m_xFriendConfirmListBoard.visible = false;
		m_btnFindUser.selected = false;
        m_xFriendFindUserBoard.visible = false;
        m_btnKakaoFriendInvitable.selected = false;
        m_xKakaoFriendinvitable.visible = false;
        m_btnkakaoFriend.selected = false;
        m_xKakaoFriend.visible = false;

        // With both buttons hidden, their click handlers can only run if something makes them
        // visible again.
        m_btnKakaoFriendInvitable.visible = false;
        m_btnkakaoFriend.visible = false;
	}
	#region listener
	/// <summary>
	/// The empty check reads the bars currently on the board, so it reflects the last completed
	/// user-list request rather than fetching anew.
	/// </summary>
	void OnUserListButton_Clicked(object sender, EventArgs e)
	{
		m_btnUserList.selected = true;
		m_xFriendUserListBoard.visible = true;
        
		m_btnConfirmList.selected = false;
		m_xFriendConfirmListBoard.visible = false;
        
        m_btnFindUser.selected = false;
        m_xFriendFindUserBoard.visible = false;

        m_btnKakaoFriendInvitable.selected = false;
        m_xKakaoFriendinvitable.visible = false;

        m_btnkakaoFriend.selected = false;
        m_xKakaoFriend.visible = false;

		if (m_xFriendUserListBoard.GetFriendBarCount() == 0)
        {
			m_labelNoFriend1.visible = true;
			m_labelNoFriend2.visible = false;
			m_labelNoFriend3.visible = false;
		}
        else
        {
			m_labelNoFriend1.visible = false;
			m_labelNoFriend2.visible = false;
			m_labelNoFriend3.visible = false;
		}
    }

	/// <summary>
	/// Mirrors the user-list tab, but an empty confirm board shows label 2 instead of label 1.
	/// </summary>
	void OnConfirmListButton_Clicked(object sender, EventArgs e)
	{
		m_btnUserList.selected = false;
		m_xFriendUserListBoard.visible = false;
        
		m_btnConfirmList.selected = true;
		m_xFriendConfirmListBoard.visible = true;
        
        m_btnFindUser.selected = false;
        m_xFriendFindUserBoard.visible = false;

        m_btnKakaoFriendInvitable.selected = false;
        m_xKakaoFriendinvitable.visible = false;

        m_btnkakaoFriend.selected = false;
        m_xKakaoFriend.visible = false;

		if (m_xFriendConfirmListBoard.GetFriendBarCount() == 0)
        {
			m_labelNoFriend1.visible = false;
			m_labelNoFriend2.visible = true;
			m_labelNoFriend3.visible = false;
		}
        else
        {
			m_labelNoFriend1.visible = false;
			m_labelNoFriend2.visible = false;
			m_labelNoFriend3.visible = false;
		}
	}

    /// <summary>
    /// InitKakaoFriend runs on every click, so the board is reinitialised each time this tab opens;
    /// no empty-state label is used here.
    /// </summary>
    void OnKakaoFriendClicked(object sender, EventArgs e)
    {
        m_btnUserList.selected = false;
        m_xFriendUserListBoard.visible = false;

        m_btnConfirmList.selected = false;
        m_xFriendConfirmListBoard.visible = false;

        m_btnFindUser.selected = false;
        m_xFriendFindUserBoard.visible = false;

        m_btnKakaoFriendInvitable.selected = false;
        m_xKakaoFriendinvitable.visible = false;

        m_btnkakaoFriend.selected = true;
        m_xKakaoFriend.visible = true;
        m_xKakaoFriend.InitKakaoFriend();

        m_labelNoFriend1.visible = false;
        m_labelNoFriend2.visible = false;
        m_labelNoFriend3.visible = false;
    }

    /// <summary>
    /// Same pattern as OnKakaoFriendClicked, with InitKakaoInvitable called each time this tab is
    /// shown.
    /// </summary>
    void OnKakaoFriendinvitableClicked(object sender, EventArgs e)
    {
        m_btnUserList.selected = false;
        m_xFriendUserListBoard.visible = false;

        m_btnConfirmList.selected = false;
        m_xFriendConfirmListBoard.visible = false;

        m_btnFindUser.selected = false;
        m_xFriendFindUserBoard.visible = false;

        m_btnKakaoFriendInvitable.selected = true;
        m_xKakaoFriendinvitable.visible = true;
        m_xKakaoFriendinvitable.InitKakaoInvitable();

        m_btnkakaoFriend.selected = false;
        m_xKakaoFriend.visible = false;

        m_labelNoFriend1.visible = false;
        m_labelNoFriend2.visible = false;
        m_labelNoFriend3.visible = false;
    }

	/// <summary>
	/// This tab shows label 3 without checking the board's bar count; OnFriendFindUser_Completed
	/// adjusts the labels once results arrive.
	/// </summary>
	void OnFindUserButton_Clicked(object sender, EventArgs e)
	{
		m_btnUserList.selected = false;
		m_xFriendUserListBoard.visible = false;
        
		m_btnConfirmList.selected = false;
		m_xFriendConfirmListBoard.visible = false;
        
        m_btnFindUser.selected = true;
        m_xFriendFindUserBoard.visible = true;

        m_btnKakaoFriendInvitable.selected = false;
        m_xKakaoFriendinvitable.visible = false;

        m_btnkakaoFriend.selected = false;
        m_xKakaoFriend.visible = false;

		m_labelNoFriend1.visible = false;
		m_labelNoFriend2.visible = false;
		m_labelNoFriend3.visible = true;
	}

	/// <summary>
	/// Sends m_strUserID exactly as typed, with no trimming or empty check.
	/// </summary>
	void OnSearchUserButton_Clicked(object sender, EventArgs e)
	{
		SendFindUser(m_strUserID);
	}
	#endregion

	#region network

	/// <summary>
	/// The typed text goes out as strGoogleNickname. The request runs asynchronously and results
	/// land in OnFriendFindUser_Completed. Each call builds a new command, so handlers are attached
	/// per request.
	/// </summary>
	public void SendFindUser(string strGoogleNickname)
	{
		HEROFriendFindUserCommand req = new HEROFriendFindUserCommand();
		req.strGoogleNickname = strGoogleNickname;
		req.Completed += OnFriendFindUser_Completed;
		req.Send();
	}
	#endregion

	#region callback

	/// <summary>
	/// Lazily cloned from the current GUI.skin on first draw, so the font and textField changes
	/// below do not touch the skin it was copied from.
	/// </summary>
	private GUISkin m_guiSkin;
    public string m_strUserID;
	private bool m_IsDrawTextField = true;
	private GLUISprite m_sprUserIDField;
	/// <summary>
	/// Unity may call OnGUI several times per frame, once per GUI event. The search box and button
	/// follow the find board's visibility, so switching tabs hides them on the next call. It
	/// converts the field sprite's rectangle to screen pixels and draws a transparent text field
	/// there.
	/// </summary>
	void OnGUI()
	{
		if (m_xFriendFindUserBoard.visible)
		{
			m_sprUserIDField.visible = true;
			m_btnSearchUser.visible = true;

            if(m_guiSkin == null)
            {
                m_guiSkin = GameObject.Instantiate(GUI.skin) as GUISkin;
            }
            // The font is reassigned on every call, not only when the skin is first cloned.
            m_guiSkin.font = DGUTIL.CommonFont("CWCL");
			tk2dCamera tkCamera = tk2dCamera.Instance;
			
			// Converts the field's local bounds into parent space; only its x extent and size are
			// used, while y is recomputed next.
			Rect tRect = LocalToParent(m_sprUserIDField.boundingRect);
			Rect tContentRect = LocalToParent(new Rect(0, 0, kContentWidth, kContentHeight));
			// The expression center.y minus half the height is the field's bottom edge in local
			// space, so fYCont = content top minus field height minus field bottom. This mirrors
			// the field vertically within the content area, because WorldToScreenPoint counts y
			// from the bottom while GUI rectangles count from the top. Example: content top 1080,
			// bottom 250, height 100 gives 730.
			float fYCont = tContentRect.yMax - m_sprUserIDField.boundingRect.height - (m_sprUserIDField.boundingRect.center.y - m_sprUserIDField.boundingRect.height * 0.5f);
			
			
			Vector2 ptMin = new Vector2(tRect.xMin, tRect.yMin);
			Vector2 ptMax = new Vector2(tRect.xMax, tRect.yMax);
			
			Rect tRectInView = new Rect(ptMin.x, fYCont, ptMax.x - ptMin.x, ptMax.y - ptMin.y);
			
			// Both corners go through the camera under the tk2dCamera settings root, so the
			// field's size in pixels follows the current screen resolution.
			Vector3 vMinInView = tkCamera.SettingsRoot.GetComponent<Camera>().WorldToScreenPoint(new Vector2(tRectInView.xMin, tRectInView.yMin));
			Vector3	vMaxInView = tkCamera.SettingsRoot.GetComponent<Camera>().WorldToScreenPoint(new Vector2(tRectInView.xMax, tRectInView.yMax));
			
			float fScreenWidth = vMaxInView.x - vMinInView.x;
			float fScreenHeight = vMaxInView.y - vMinInView.y;
			
			
			// Text height is 70% of the field's pixel height; a 60-pixel field gives fontSize 42.
			m_guiSkin.textField.fontSize = (int)(fScreenHeight * 0.7f);
			m_guiSkin.textField.alignment = TextAnchor.MiddleLeft;
            
			GUI.skin = m_guiSkin;
			// A fully transparent background lets the sprite box show through behind the typed
			// text.
			GUI.backgroundColor = new Color(1, 1, 1, 0);

            // GUI.TextField returns the edited string on each event, so assigning it back is what
            // keeps keystrokes.
            m_strUserID = GUI.TextField(new Rect(vMinInView.x, vMinInView.y, fScreenWidth, fScreenHeight), m_strUserID);

			GUIStyleState gs = new GUIStyleState();
			gs.textColor = Color.red;
			GUIStyle editerStyle = new GUIStyle();
			editerStyle.fontSize = 20;
			editerStyle.fontStyle = FontStyle.Bold;
			editerStyle.margin = new RectOffset(10,10,50,50);
			editerStyle.normal = gs;


		}
		else
		{
			m_sprUserIDField.visible = false;
			m_btnSearchUser.visible = false;
		}
	}
	
	/// <summary>
	/// Acts only when strSuccess is "true"; otherwise the board and labels are left untouched. The
	/// empty-state labels change whichever tab is active.
	/// </summary>
	void OnFriendFindUser_Completed(object sender, EventArgs e)
	{
		HEROFriendFindUserCommand req = (HEROFriendFindUserCommand)sender;
		Response resBase = req.response;
		HEROFriendFindUserResponse res = resBase as HEROFriendFindUserResponse;
		if(res.strSuccess == "true")
		{
			// Remembers the board's visibility; it is forced visible while InitFriendBoard and
			// AddFriendBar run, then restored.
			bool b = m_xFriendFindUserBoard.visible;
			
			m_xFriendFindUserBoard.visible = true;
			m_xFriendFindUserBoard.InitFriendBoard(DGDEFINE.FRIENDBAR_TYPE_FINDUSER);
            // A null result array leaves the freshly initialised board empty, which leads to label
            // 3 below.
            if (res.tBattleFriend != null)
			{
				for(int i = 0; i < res.tBattleFriend.Length; i++)
				{
					m_xFriendFindUserBoard.AddFriendBar(res.tBattleFriend[i]);
				}
			}
			m_xFriendFindUserBoard.visible = b;
			
			if (m_xFriendFindUserBoard.GetFriendBarCount() == 0)
			{
				m_labelNoFriend1.visible = false;
				m_labelNoFriend2.visible = false;
				m_labelNoFriend3.visible = true;
			}
			else
			{
				m_labelNoFriend1.visible = false;
				m_labelNoFriend2.visible = false;
				m_labelNoFriend3.visible = false;
			}
		}
	}
	#endregion
	
	#region other methods
	
	/// <summary>
	/// Bar to scroll to once the user list arrives; 0 means none. OnFriendUserList_Completed
	/// consumes it and resets it to 0.
	/// </summary>
	private int m_nLastUserUID = 0;
	/// <summary>
	/// Both requests are sent at once and their callbacks may arrive in either order; each touches
	/// only its own board.
	/// </summary>
	public void InitFriendMain()
	{
		InitUserList();
		InitConfirmList();
	}
	
	/// <summary>
	/// A second call before the first reply overwrites the pending scroll target.
	/// </summary>
	public void InitUserList(int nLastUserUID = 0)
	{
		m_nLastUserUID = nLastUserUID;
		
		HEROFriendUserListCommand req = new HEROFriendUserListCommand();
		req.Completed += OnFriendUserList_Completed;
		req.Send();
	}
	
	public void InitConfirmList()
	{
		HEROFriendConfirmListCommand req = new HEROFriendConfirmListCommand();
		req.Completed += OnFriendConfirmList_Completed;
		req.Send();
	}
	
	/// <summary>
	/// Removes a bar from the confirm board locally; no request is sent here.
	/// </summary>
	public void DeleteUserConfirmList(int nUserUID)
	{
		m_xFriendConfirmListBoard.DeleteFriendUserBar(nUserUID);
	}
	
	/// <summary>
	/// Unlike the other callbacks, it builds bars from MainApp.instance.GamePlayer.listFriendData
	/// rather than from fields on the response. It also updates the empty-state labels only when
	/// the board was already visible.
	/// </summary>
	void OnFriendUserList_Completed(object sender, EventArgs e)
	{
		HEROFriendUserListCommand req = (HEROFriendUserListCommand)sender;
		Response resBase = req.response;
		HEROFriendUserListResponse res = resBase as HEROFriendUserListResponse;
		if(res.strSuccess == "true")
		{
			bool b = m_xFriendUserListBoard.visible;
			
			m_xFriendUserListBoard.visible = true;
			m_xFriendUserListBoard.InitFriendBoard(DGDEFINE.FRIENDBAR_TYPE_USERLIST);
			
			for (int i = 0; i < MainApp.instance.GamePlayer.listFriendData.Count; i++)
			{
				m_xFriendUserListBoard.AddFriendBar(MainApp.instance.GamePlayer.listFriendData.Values[i]);
			}
			m_xFriendUserListBoard.visible = b;
			
			if (b && m_xFriendUserListBoard.GetFriendBarCount() == 0)
			{
				m_labelNoFriend1.visible = true;
				m_labelNoFriend2.visible = false;
				m_labelNoFriend3.visible = false;
			}
			else if (b)
			{
				m_labelNoFriend1.visible = false;
				m_labelNoFriend2.visible = false;
				m_labelNoFriend3.visible = false;
			}
			
			// Shows the bar count over a fixed 30, e.g. 12 bars gives "12 / 30". This updates
			// whether or not the tab is visible.
			m_labelFriendCountValue.text = string.Format("{0} / {1}", m_xFriendUserListBoard.GetFriendBarCount(), 30);
			
			if (m_nLastUserUID != 0)
			{
				// Scrolling runs after every bar has been added, so the target bar exists on the
				// board when ScrollToBar looks for it.
				m_xFriendUserListBoard.ScrollToBar(m_nLastUserUID);
				m_nLastUserUID = 0;
			}
		}
	}
	
	/// <summary>
	/// Hides the badge first, then shows it again only when the reply holds at least one entry, so
	/// a null or empty array leaves it hidden. CheckDeleteFriend gets the whole array before any
	/// bar is added. Empty-state labels are not updated here.
	/// </summary>
	void OnFriendConfirmList_Completed(object sender, EventArgs e)
	{
		HEROFriendConfirmListCommand req = (HEROFriendConfirmListCommand)sender;
		Response resBase = req.response;
		HEROFriendConfirmListResponse res = resBase as HEROFriendConfirmListResponse;
		if(res.strSuccess == "true")
		{
			bool b = m_xFriendConfirmListBoard.visible;
			m_sprNewIcon.visible = false;
			m_xFriendConfirmListBoard.visible = true;
			m_xFriendConfirmListBoard.InitFriendBoard(DGDEFINE.FRIENDBAR_TYPE_CONFIRM);
			if (res.tBattleFriend != null)
			{
				m_xFriendConfirmListBoard.CheckDeleteFriend(res.tBattleFriend);
				
				for(int i = 0; i < res.tBattleFriend.Length; i++)
				{
					m_xFriendConfirmListBoard.AddFriendBar(res.tBattleFriend[i]);
				}
				// set new message icon
				if (res.tBattleFriend.Length > 0)
				{
					m_sprNewIcon.visible = true;
				}
			}
			m_xFriendConfirmListBoard.visible = b;
		}
	}
	
	public void OnMessageBarClicked(STRUCT_SERVERMESSAGE tMessage)
	{
		if (tMessage == null)
		{
			DGDEFINE.LOG(" OnMessageBarClicked Error tMessage is NULL ");
		}
		else
		{
		}
	}
	#endregion
	
	#region closing
	
	/// <summary>
	/// Opens the lobby before closing this popup, so both calls happen on the same click.
	/// </summary>
	void OnBackButtonClicked(object sender, EventArgs e)
	{
		MainApp.instance.GamePlayer.OpenLobby();
		Close(10);
	}
	
	/// <summary>
	/// Polls the back key each frame: Escape on Android, and Backspace on platforms other than
	/// Android and iPhone. The Backspace path requires GUIUtility.keyboardControl to be 0, so
	/// erasing text in the search field does not close the popup. Both paths act only when the
	/// parent is a GLUIColorLayer.
	/// </summary>
	public void Update()
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			if(Input.GetKeyUp(KeyCode.Escape))
			{
				if(parent is GLUIColorLayer)
				{
					GLUIColorLayer layer = parent as GLUIColorLayer;
					
					for(int i = 0; i < layer.childrenCount; i++)
					{
						if(false == layer.ChildAt(i).visible)
						{
							continue;
						}
						
						// Closing proceeds only when no visible child of the layer has a smaller z
						// than this popup. Its own entry compares equal and passes. A visible
						// sibling at z=-1 against this popup at z=0 stops the close.
						if(transform.position.z > layer.ChildAt(i).transform.position.z)
						{
							return;
						}
					}
					
					OnBackButtonClicked(null, null);
					AudioManager.instance.PlaySfx("btn_common_2");
				}
			}
		}
		else if(Application.platform != RuntimePlatform.IPhonePlayer)
		{
			// Emulator
			if(Input.GetKeyUp(KeyCode.Backspace) && GUIUtility.keyboardControl == 0)
			{
				if(parent is GLUIColorLayer)
				{
					GLUIColorLayer layer = parent as GLUIColorLayer;
					
					for(int i = 0; i < layer.childrenCount; i++)
					{
						if(false == layer.ChildAt(i).visible)
						{
							continue;
						}
						
						if(transform.position.z > layer.ChildAt(i).transform.position.z)
						{
							return;
						}
					}
					
					OnBackButtonClicked(null, null);
					AudioManager.instance.PlaySfx("btn_common_2");
				}
			}
		}
	}
	
	void OnCloseAniFinished(object sender, EventArgs e)
	{
		Close(10);
	}
	
	/// <summary>
	/// Slides the popup left by one virtual screen width over 0.2 seconds, and OnCloseAniFinished
	/// closes it when the move finishes.
	/// </summary>
	void OnCloseButton_Clicked(object sender, EventArgs e)
	{
		// off
		GLMoveBy action = GLMoveBy.Create(this, 0.2f, new Vector2(-GLScreen.virtualSize.x, 0));
		action.Finished += OnCloseAniFinished;
		RunAction(action);
	}
	
	/// <summary>
	/// Makes this popup visible again when a closing sub-popup reports itself as the sender; other
	/// senders are ignored.
	/// </summary>
	void OnSubPopup_Closed(object sender, EventArgs e)
	{
		if (sender is GLUIPopup)
		{
			visible = true;
		}
	}
	#endregion
	
	/// <summary>
	/// Factory through GLUtil.CreateComponent; the widget tree itself is built in OnAwake.
	/// </summary>
	public static UIFriendMain Create()
	{
		return GLUtil.CreateComponent<UIFriendMain>();
	}
}
