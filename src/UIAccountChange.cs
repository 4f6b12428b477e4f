/*
 * Lets a player who came in as a guest either move the session to a Google account or go on as the
 * guest. OnAwake builds the full-screen popup once. InitAccountChange needs the label made there,
 * and writes the signed-in account from GamePlayer's user data. The change button signs in to
 * Google when needed, sends HEROHeroAccountChageCommand and locks itself until the answer comes. A
 * success replaces the game user and server time and runs StartGame; a failure shows an error
 * popup and leaves this one open.
 */
using UnityEngine;
using System;

/// <summary>
/// Shown after a guest login: the account now signed in (nickname, ID, level), a button that moves
/// the session to the Google account through HEROHeroAccountChageCommand, and one that goes on as
/// the guest.
/// </summary>
public class UIAccountChange : GLUIPopup
{
	/// <summary>
	/// The background is scaled to exactly this size, and the centre anchor plus a position at half
	/// of GLScreen.virtualSize puts the popup in the middle of the screen.
	/// </summary>
	public const int kContentWidth = 1920;
	public const int kContentHeight = 1080;

	GLUISprite m_sprBG;
	GLUISprite m_sprBoard;
	GLUISprite m_sprTitleBar;
	GLUILabel m_labelTitle;
	GLUILabel m_labelDes;
	GLUILabel m_labelAccount;
	GLUIButton m_btnChange;
	GLUIButton m_btnKeep;

	protected override void OnAwake()
	{
		base.OnAwake();

		SetContentSize(kContentWidth, kContentHeight);
		SetAnchor(0.5f, 0.5f);
		position = GLScreen.virtualSize * 0.5f;

		// Each child is made only while its field is null, so a second OnAwake adds no duplicate
		// children or duplicate click handlers.
		if (m_sprBG == null)
		{
			m_sprBG = GLUISprite.Create();
			m_sprBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "BG_pause");
			// Dividing the target size by the frame size stretches any frame to 1920x1080; a 64x64
			// frame gets 30 by 16.875.
			m_sprBG.SetScale(kContentWidth / m_sprBG.contentSize.x, kContentHeight / m_sprBG.contentSize.y);
			AddChild(m_sprBG);
		}

		if (m_sprBoard == null)
		{
			m_sprBoard = GLUISprite.Create();
			m_sprBoard.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "board_simple_window");
			m_sprBoard.SetScale(960f / m_sprBoard.contentSize.x, 540f / m_sprBoard.contentSize.y);
			m_sprBoard.SetPosition(480, 270);
			AddChild(m_sprBoard);
		}

		if (m_sprTitleBar == null)
		{
			m_sprTitleBar = GLUISprite.Create();
			m_sprTitleBar.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "board_simple_window_1");
			m_sprTitleBar.SetScale(838f / m_sprTitleBar.contentSize.x, 72f / m_sprTitleBar.contentSize.y);
			m_sprTitleBar.SetPosition(540, 670);
			AddChild(m_sprTitleBar);
		}

		if (m_labelTitle == null)
		{
			m_labelTitle = GLUILabel.Create();
			m_labelTitle.fontSize = 40;
			m_labelTitle.SetAnchor(0.5f, 0.5f);
			m_labelTitle.SetPosition(960, 706);
			m_labelTitle.color = DGUTIL.ToColor("fff837");
			m_labelTitle.text = Singleton<SpecManager>.Instance.GetText_Value("ui_account_change_title");
			AddChild(m_labelTitle);
		}

		if (m_labelDes == null)
		{
			m_labelDes = GLUILabel.Create();
			m_labelDes.fontSize = 36;
			// The top-centre anchor pins the description's top edge at y 640, so extra lines of
			// text go downward.
			m_labelDes.SetAnchor(0.5f, 1.0f);
			m_labelDes.SetPosition(960, 640);
			m_labelDes.text = Singleton<SpecManager>.Instance.GetText_Value("ui_account_change_des");
			AddChild(m_labelDes);
			DGUTIL.StringSetSize(m_labelDes, 838);
		}

		if (m_labelAccount == null)
		{
			m_labelAccount = GLUILabel.Create();
			m_labelAccount.fontSize = 36;
			m_labelAccount.SetAnchor(0.5f, 0.5f);
			m_labelAccount.SetPosition(960, 480);
			m_labelAccount.color = DGUTIL.ToColor("C0F8FF");
			m_labelAccount.isOutline = true;
			m_labelAccount.outlineColor = DGUTIL.ToColor("142A3F");
			m_labelAccount.outlineOffset = 2.0f;
			AddChild(m_labelAccount);
		}

		if (m_btnChange == null)
		{
			m_btnChange = GLUIButton.Create();
			m_btnChange.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_sky_normal");
			m_btnChange.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_sky_press");
			m_btnChange.SetPosition(554, 304);
			m_btnChange.SetContentSize(320, 140);
			m_btnChange.text = Singleton<SpecManager>.Instance.GetText_Value("ui_account_change_btn_1");
			m_btnChange.fontSize = 40;
			m_btnChange.SetSound("btn_common_2");
			m_btnChange.Clicked += OnChangeButton_Clicked;
			AddChild(m_btnChange);
		}

		if (m_btnKeep == null)
		{
			m_btnKeep = GLUIButton.Create();
			m_btnKeep.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_orange_normal");
			m_btnKeep.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_orange_press");
			m_btnKeep.SetPosition(1034, 304);
			m_btnKeep.SetContentSize(320, 140);
			m_btnKeep.text = Singleton<SpecManager>.Instance.GetText_Value("ui_account_change_btn_2");
			m_btnKeep.fontSize = 40;
			m_btnKeep.SetSound("btn_common_2");
			m_btnKeep.Clicked += OnKeepButton_Clicked;
			AddChild(m_btnKeep);
		}
	}

	/// <summary>
	/// Shows the account that the player is signed in with; call after the login answer is set.
	/// </summary>
	public void InitAccountChange()
	{
		STRUCT_USERDATA tUser = MainApp.instance.GamePlayer.tUserData;
		// Reads the user data at call time, so it must run after the login answer is stored; for
		// UID 1234 at level 5 the line ends "ID 1234  Lv.5", with two spaces between the parts.
		m_labelAccount.text = string.Format("{0}  ID {1}  Lv.{2}", tUser.GetNickName(), tUser.nUserUID, tUser.nLevel);
	}

	void OnChangeButton_Clicked(object sender, EventArgs e)
	{
		// Signing in to Google comes first; a sign-in that answers later needs a second tap.
		if (Singleton<GooglePlayManager>.Instance.bLogin == false)
		{
			// The check below lets a sign-in that completes during this call go on to the command
			// in the same tap.
			Singleton<GooglePlayManager>.Instance.GPGSLogin(this);
			if (Singleton<GooglePlayManager>.Instance.bLogin == false)
			{
				return;
			}
		}

		HEROHeroAccountChageCommand command = new HEROHeroAccountChageCommand();
		command.nTargetUID = MainApp.instance.GamePlayer.GetUserUID();
		command.strGoogleID = Singleton<GooglePlayManager>.Instance.GetUserID();
		command.strGoogleNickname = Singleton<GooglePlayManager>.Instance.GetUserName();
		command.strGoogleImageURL = DGUTIL.CheckEmptyString(Singleton<GooglePlayManager>.Instance.GetUserImageURL(), "http://images.example/user_image/sns_default_image.png");
		command.Completed += OnAccountChangeCommand_Completed;
		command.Send();

		// The button is locked only once a command was sent, so a tap still waiting for sign-in
		// leaves it usable; the completed handler unlocks it for either outcome.
		m_btnChange.touchEnabled = false;
	}

	void OnAccountChangeCommand_Completed(object sender, EventArgs e)
	{
		HEROHeroAccountChageCommand command = (HEROHeroAccountChageCommand)sender;
		HEROHeroAccountChageResponse response = command.response as HEROHeroAccountChageResponse;

		m_btnChange.touchEnabled = true;

		// Only the exact string "true" counts as success; a null response, as when the answer is
		// not a HEROHeroAccountChageResponse, also ends in the error popup.
		if (response != null && response.strSuccess == "true")
		{
			// The new user data and server time go in before StartGame, which reads tUserData to
			// choose the next screen.
			MainApp.instance.GamePlayer.SetGameUser(response.tUserData);
			MainApp.instance.GamePlayer.SetServerTime(response.nServerTime);
			StartGame();
		}
		else
		{
			// On failure this popup stays open under the notice, so the player can tap again or
			// keep the guest account.
			UICommonPopup popup = UICommonPopup.Create();
			popup.InitOneButtonPopup(Singleton<SpecManager>.Instance.GetText_Value("ui_notice_title"), Singleton<SpecManager>.Instance.GetText_Value("ui_login_error_2"));
			popup.Open();
		}
	}

	void OnKeepButton_Clicked(object sender, EventArgs e)
	{
		StartGame();
	}

	/// <summary>
	/// Goes on as the signed-in account, the way the login screen does: the tutorial for an
	/// account without a start hero, else the data loading.
	/// </summary>
	void StartGame()
	{
		STRUCT_USERDATA tUser = MainApp.instance.GamePlayer.tUserData;

		Singleton<DGUserImageDataManager>.Instance.AddUserImageData(tUser.nUserUID.ToString(), tUser.strGameNickName, tUser.strGoogleImageURL, 1);
		Singleton<ConfigManager>.Instance.SetLanguage(0);

		// A start hero set ID of 0 means none was chosen yet, so the account goes to tutorial 1
		// with its music.
		if (tUser.nStartHeroSetID == 0)
		{
			MainApp.instance.GamePlayer.OpenTutorial(1);
			AudioManager.instance.PlayBgm("music_tutorial_1");
		}
		else
		{
			UIDataLoading loading = UIDataLoading.Create();
			loading.Open();
		}

		Close(10);
	}

	public static new UIAccountChange Create()
	{
		return GLUtil.CreateComponent<UIAccountChange>();
	}
}
