/*
 * Builds a 1440×230 list row for one user, showing name, league rank, challenge count, three hero
 * thumbnails, HP/attack/speed totals and action buttons. OnAwake creates every child widget once,
 * and InitFriendBar fills them from a STRUCT_BATTLEFRIEND and picks a button layout from the bar
 * type. Each frame, Update swaps in the user's downloaded picture and name and, for type 3,
 * refreshes two countdowns. Button clicks send server commands chosen by the bar type. On success,
 * most completion handlers ask the UIFriendMain four parents up to rebuild its lists.
 */
using System;
using UnityEngine;

public class UILayerFriendBar : GLUILayer
{
	private GLUISprite m_sprMainBG;

	private GLUISprite m_sprUserImage;

	private GLUILabel m_labelUserName;

	private GLUILabel m_labelUserLevel;

	private GLUILabel m_labelUserChallenge;

	private GLUILabel m_labelRegisterDate;

	/// <summary>
	/// Three hero thumbnails, filled by InitFriendBar from tCardData[0..2].
	/// </summary>
	private UIlayerHeroThumbnail[] m_layerHeroThumbnail;

	private GLUISprite m_sprHP;

	private GLUILabel m_labelHP;

	private GLUISprite m_sprAttack;

	private GLUILabel m_labelAttack;

	private GLUISprite m_sprSpeed;

	private GLUILabel m_labelSpeed;

	private GLUIButton m_btnSelect;

	private GLUILabel m_labelSelect;

	private GLUIButton m_btnSendRuby;

	private GLUILabel m_labelSendRuby;

	private GLUIButton m_btnDelete;

	/// <summary>
	/// User shown by this bar; InitFriendBar may set it to null, which makes Update do nothing.
	/// </summary>
	private STRUCT_BATTLEFRIEND m_tBattleFriend;

	private GLUISprite m_sprFriendShip;

	private GLUILabel m_labelFriendShip;

	/// <summary>
	/// Selects the button meaning: 1 sends confirm commands, 2 sends a friend request, 3 sends
	/// ready/ruby commands and shows two countdowns; 0 (the OnAwake default) makes the select and
	/// send-ruby clicks do nothing and leaves the button layout as built.
	/// </summary>
	private int m_nBarType;

	/// <summary>
	/// Returns the same reference InitFriendBar stored, so it can be null after a null
	/// initialisation.
	/// </summary>
	public STRUCT_BATTLEFRIEND tBattleFriend
	{
		get
		{
			return this.m_tBattleFriend;
		}
	}

	/// <summary>
	/// Each widget is created only when its field is still null, so the children are built and
	/// attached once. The select and delete buttons get their click handlers wired here, and the
	/// send-ruby button is wired too but stays hidden until bar type 3.
	/// </summary>
	protected override void OnAwake()
	{
		base.OnAwake();
		// Every child position below is in this 1440×230 space, with the origin at the bottom-left
		// corner given the anchors used.
		base.SetContentSize(1440f, 230f);
		this.m_tBattleFriend = new STRUCT_BATTLEFRIEND();
		this.m_nBarType = 0;
		if (this.m_sprMainBG == null)
		{
			this.m_sprMainBG = GLUISprite.Create();
			this.m_sprMainBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "sprite_list_bar");
			this.m_sprMainBG.SetAnchor(0.5f, 0.5f);
			this.m_sprMainBG.SetPosition(base.contentSize.x / 2f, base.contentSize.y / 2f);
			// Scale is target size divided by the frame's native size, so the background is
			// stretched to exactly fill the bar around its centre (720, 115).
			this.m_sprMainBG.SetScale(base.contentSize.x / this.m_sprMainBG.contentSize.x, base.contentSize.y / this.m_sprMainBG.contentSize.y);
			this.AddChild(this.m_sprMainBG);
		}
		if (this.m_sprUserImage == null)
		{
			this.m_sprUserImage = GLUISprite.Create();
			this.m_sprUserImage.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "BG_white");
			this.m_sprUserImage.SetAnchor(0f, 0f);
			this.m_sprUserImage.SetPosition(50f, 44f);
			// Forces the picture to 148×148 whatever the frame size is; Update repeats this after
			// it swaps in the user's picture, because the new frame has a different native size.
			this.m_sprUserImage.SetScale(148f / this.m_sprUserImage.contentSize.x, 148f / this.m_sprUserImage.contentSize.y);
			this.AddChild(this.m_sprUserImage);
		}
		if (this.m_labelUserName == null)
		{
			this.m_labelUserName = GLUILabel.Create();
			this.m_labelUserName.SetAnchor(0f, 0.5f);
			this.m_labelUserName.SetPosition(220f, 85f);
			this.m_labelUserName.fontSize = 40;
			this.m_labelUserName.color = DGUTIL.ToColor("FFFFFF");
			this.m_labelUserName.isOutline = true;
			this.m_labelUserName.outlineOffset = 1f;
			this.m_labelUserName.outlineColor = DGUTIL.ToColor("864725");
			// The placeholder texts here and on the level, HP, attack and speed labels stay
			// visible until InitFriendBar overwrites them.
			this.m_labelUserName.text = "USER NAME";
			this.AddChild(this.m_labelUserName);
		}
		if (this.m_labelUserChallenge == null)
		{
			this.m_labelUserChallenge = GLUILabel.Create();
			this.m_labelUserChallenge.SetAnchor(0f, 0.5f);
			this.m_labelUserChallenge.SetPosition(220f, 178f);
			this.m_labelUserChallenge.color = DGUTIL.ToColor("FDAC2D");
			this.m_labelUserChallenge.fontSize = 28;
			this.AddChild(this.m_labelUserChallenge);
		}
		if (this.m_labelUserLevel == null)
		{
			this.m_labelUserLevel = GLUILabel.Create();
			this.m_labelUserLevel.SetAnchor(0f, 0.5f);
			this.m_labelUserLevel.SetPosition(220f, 138f);
			this.m_labelUserLevel.color = DGUTIL.ToColor("FDAC2D");
			this.m_labelUserLevel.fontSize = 28;
			// Although named for level, this label later receives the league ranking text.
			this.m_labelUserLevel.text = "LV 99";
			this.AddChild(this.m_labelUserLevel);
		}
		if (this.m_labelRegisterDate == null)
		{
			this.m_labelRegisterDate = GLUILabel.Create();
			this.m_labelRegisterDate.SetAnchor(0.5f, 0.5f);
			this.m_labelRegisterDate.SetPosition(70f, 106f);
			this.m_labelRegisterDate.color = DGUTIL.ToColor("FFFFFF");
			this.m_labelRegisterDate.fontSize = 30;
			this.AddChild(this.m_labelRegisterDate);
		}
		if (this.m_layerHeroThumbnail == null)
		{
			// Thumbnails sit at x = 820, 650 and 480, so index 0 is the rightmost and each further
			// index steps 170 units left.
			this.m_layerHeroThumbnail = new UIlayerHeroThumbnail[3];
			for (int i = 0; i < this.m_layerHeroThumbnail.Length; i++)
			{
				this.m_layerHeroThumbnail[i] = UIlayerHeroThumbnail.Create();
				this.m_layerHeroThumbnail[i].SetPosition((float)(820 - 170 * i), 14f);
				this.AddChild(this.m_layerHeroThumbnail[i]);
			}
		}
		if (this.m_sprHP == null)
		{
			this.m_sprHP = GLUISprite.Create();
			this.m_sprHP.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "sprite_hero_hp");
			this.m_sprHP.SetAnchor(0f, 0.5f);
			this.m_sprHP.SetPosition(1000f, 190f);
			// The HP, attack and speed icons are all scaled to 40×40 and stacked at y = 190, 120
			// and 50, with their values 50 units to the right.
			this.m_sprHP.SetScale(40f / this.m_sprHP.contentSize.x, 40f / this.m_sprHP.contentSize.y);
			this.AddChild(this.m_sprHP);
		}
		if (this.m_labelHP == null)
		{
			this.m_labelHP = GLUILabel.Create();
			this.m_labelHP.SetAnchor(0f, 0.5f);
			this.m_labelHP.SetPosition(1050f, 190f);
			this.m_labelHP.fontSize = 30;
			this.m_labelHP.color = DGUTIL.ToColor("864725");
			this.m_labelHP.text = "99999";
			this.AddChild(this.m_labelHP);
		}
		if (this.m_sprAttack == null)
		{
			this.m_sprAttack = GLUISprite.Create();
			this.m_sprAttack.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "sprite_hero_att");
			this.m_sprAttack.SetAnchor(0f, 0.5f);
			this.m_sprAttack.SetPosition(1000f, 120f);
			this.m_sprAttack.SetScale(40f / this.m_sprAttack.contentSize.x, 40f / this.m_sprAttack.contentSize.y);
			this.AddChild(this.m_sprAttack);
		}
		if (this.m_labelAttack == null)
		{
			this.m_labelAttack = GLUILabel.Create();
			this.m_labelAttack.SetAnchor(0f, 0.5f);
			this.m_labelAttack.SetPosition(1050f, 120f);
			this.m_labelAttack.fontSize = 30;
			this.m_labelAttack.color = DGUTIL.ToColor("864725");
			this.m_labelAttack.text = "88888";
			this.AddChild(this.m_labelAttack);
		}
		if (this.m_sprSpeed == null)
		{
			this.m_sprSpeed = GLUISprite.Create();
			this.m_sprSpeed.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "sprite_hero_speed");
			this.m_sprSpeed.SetAnchor(0f, 0.5f);
			this.m_sprSpeed.SetPosition(1000f, 50f);
			this.m_sprSpeed.SetScale(40f / this.m_sprSpeed.contentSize.x, 40f / this.m_sprSpeed.contentSize.y);
			this.AddChild(this.m_sprSpeed);
		}
		if (this.m_labelSpeed == null)
		{
			this.m_labelSpeed = GLUILabel.Create();
			this.m_labelSpeed.SetAnchor(0f, 0.5f);
			this.m_labelSpeed.SetPosition(1050f, 50f);
			this.m_labelSpeed.fontSize = 30;
			this.m_labelSpeed.color = DGUTIL.ToColor("864725");
			this.m_labelSpeed.text = "77777";
			this.AddChild(this.m_labelSpeed);
		}
		if (this.m_sprFriendShip == null)
		{
			this.m_sprFriendShip = GLUISprite.Create();
			this.m_sprFriendShip.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "sprite_friendship");
			this.m_sprFriendShip.SetPosition(30f, 170f);
			this.m_sprFriendShip.SetScale(40f / this.m_sprFriendShip.contentSize.x, 40f / this.m_sprFriendShip.contentSize.y);
			// Hidden by default; InitFriendBar shows it only when the user is in the player's
			// friend list.
			this.m_sprFriendShip.visible = false;
			this.AddChild(this.m_sprFriendShip);
		}
		if (this.m_labelFriendShip == null)
		{
			this.m_labelFriendShip = GLUILabel.Create();
			this.m_labelFriendShip.SetAnchor(0.5f, 0.5f);
			this.m_labelFriendShip.SetPosition(830f, 124f);
			this.m_labelFriendShip.fontSize = 30;
			this.m_labelFriendShip.color = DGUTIL.ToColor("FFFFFF");
			this.AddChild(this.m_labelFriendShip);
		}
		if (this.m_btnSelect == null)
		{
			this.m_btnSelect = GLUIButton.Create();
			// Regular frame slots 0, 1 and 2 are normal, pressed and disabled; the selected frame
			// is used when the button's selected flag is true (the ready state in type 3).
			this.m_btnSelect.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_green_normal");
			this.m_btnSelect.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_green_press");
			this.m_btnSelect.SetSelectedSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_yellow_normal");
			this.m_btnSelect.SetRegularSpriteFrame(2, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_disabel_normal");
			this.m_btnSelect.SetAnchor(0.5f, 0.5f);
			this.m_btnSelect.SetPosition(1290f, 120f);
			this.m_btnSelect.SetScale(228f / this.m_btnSelect.contentSize.x, 96f / this.m_btnSelect.contentSize.y);
			// The handler reads m_nBarType at click time, so the same button acts differently
			// after a later InitFriendBar call with another type.
			this.m_btnSelect.Clicked += new EventHandler(this.OnSelectButton_Clicked);
			this.AddChild(this.m_btnSelect);
		}
		if (this.m_labelSelect == null)
		{
			this.m_labelSelect = GLUILabel.Create();
			this.m_labelSelect.SetAnchor(0.5f, 0.5f);
			this.m_labelSelect.SetPosition(1290f, 120f);
			this.m_labelSelect.fontSize = 40;
			this.m_labelSelect.color = DGUTIL.ToColor("FFFFFF");
			this.m_labelSelect.isOutline = true;
			this.m_labelSelect.outlineColor = DGUTIL.ToColor("000000");
			this.m_labelSelect.outlineOffset = 2f;
			this.m_labelSelect.text = "선택";
			this.AddChild(this.m_labelSelect);
		}
		if (this.m_btnSendRuby == null)
		{
			this.m_btnSendRuby = GLUIButton.Create();
			this.m_btnSendRuby.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_sky_2_normal");
			this.m_btnSendRuby.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_sky_2_press");
			this.m_btnSendRuby.SetRegularSpriteFrame(2, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_disabel_normal");
			this.m_btnSendRuby.SetAnchor(0.5f, 0.5f);
			this.m_btnSendRuby.SetPosition(1290f, 66f);
			this.m_btnSendRuby.SetScale(228f / this.m_btnSendRuby.contentSize.x, 96f / this.m_btnSendRuby.contentSize.y);
			this.m_btnSendRuby.Clicked += new EventHandler(this.OnSendRubyButton_Clicked);
			this.AddChild(this.m_btnSendRuby);
			// The send-ruby button and its label start hidden; only the type 3 branch of
			// InitFriendBar shows them.
			this.m_btnSendRuby.visible = false;
		}
		if (this.m_labelSendRuby == null)
		{
			this.m_labelSendRuby = GLUILabel.Create();
			this.m_labelSendRuby.SetAnchor(0.5f, 0.5f);
			this.m_labelSendRuby.SetPosition(1290f, 66f);
			this.m_labelSendRuby.fontSize = 40;
			this.m_labelSendRuby.color = DGUTIL.ToColor("FFFFFF");
			this.m_labelSendRuby.isOutline = true;
			this.m_labelSendRuby.outlineColor = DGUTIL.ToColor("000000");
			this.m_labelSendRuby.outlineOffset = 2f;
			this.m_labelSendRuby.text = "루비보내기";
			this.AddChild(this.m_labelSendRuby);
			this.m_labelSendRuby.visible = false;
		}
		if (this.m_btnDelete == null)
		{
			this.m_btnDelete = GLUIButton.Create();
			this.m_btnDelete.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_delete_normal");
			this.m_btnDelete.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_delete_press");
			this.m_btnDelete.SetRegularSpriteFrame(2, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_delete_press");
			// The delete button sits in the bottom-left corner at 40×40 and is live for every
			// type, but its handler acts only for types 3 and 1.
			this.m_btnDelete.SetPosition(10f, 10f);
			this.m_btnDelete.SetScale(40f / this.m_btnDelete.contentSize.x, 40f / this.m_btnDelete.contentSize.y);
			this.m_btnDelete.Clicked += new EventHandler(this.OnDeleteButton_Clicked);
			this.AddChild(this.m_btnDelete);
		}
	}

	/// <summary>
	/// Fills the bar from one user's data and sets the button layout for the list type. A null
	/// friend leaves the labels unchanged but still stores null, and Update then skips the bar.
	/// </summary>
	public void InitFriendBar(STRUCT_BATTLEFRIEND tBattleFriend, int nFriendBarType)
	{
		// Both fields are stored before the null check, so a null friend still clears the stored
		// user and changes the bar type.
		this.m_tBattleFriend = tBattleFriend;
		this.m_nBarType = nFriendBarType;
		if (this.m_tBattleFriend != null)
		{
			this.m_labelUserName.text = this.m_tBattleFriend.tUserData.strGameNickName;
			for (int i = 0; i < this.m_layerHeroThumbnail.Length; i++)
			{
				// tCardData is indexed 0 to 2 with no bounds check, so it must hold at least three
				// entries.
				this.m_layerHeroThumbnail[i].initLayer_HeroThumbnail(this.m_tBattleFriend.tCardData[i], false, 0, 98);
			}
			this.m_labelHP.text = tBattleFriend.GetHP().ToString();
			this.m_labelAttack.text = tBattleFriend.GetAttack().ToString();
			this.m_labelSpeed.text = tBattleFriend.GetSpeed().ToString();
			// A ranking of 0 shows a dash in place of a number.
			if (tBattleFriend.tUserData.nLeagueRanking != 0)
			{
				this.m_labelUserLevel.text = string.Format("리그 {0} 위", tBattleFriend.tUserData.nLeagueRanking);
			}
			else
			{
				this.m_labelUserLevel.text = string.Format("리그 - 위", new object[0]);
			}
			// Text is the spec text for ui_challenge_title, a space, the clear count and the spec
			// text for ui_challenge_grade with no space before it.
			this.m_labelUserChallenge.text = string.Format("{0} {1}{2}", Singleton<SpecManager>.Instance.GetText_Value("ui_challenge_title"), tBattleFriend.tUserData.nChallengeClearNumber, Singleton<SpecManager>.Instance.GetText_Value("ui_challenge_grade"));
			// The friendship icon's visibility is set here and is then read by the type 2 branch
			// to decide the select button state.
			if (MainApp.instance.GamePlayer.IsFriend(tBattleFriend.tUserData.nUserUID))
			{
				this.m_sprFriendShip.visible = true;
			}
			else
			{
				this.m_sprFriendShip.visible = false;
			}
			// Types 1 and 2 change only the select label and touch state; the button repositioning
			// and send-ruby visibility happen in the type 3 branch alone, so other types rely on
			// the OnAwake layout.
			if (this.m_nBarType == 1)
			{
				this.m_labelSelect.text = "수락";
			}
			else if (this.m_nBarType == 2)
			{
				// An existing friend gets a disabled select button; anyone else gets the call text
				// with touch enabled.
				if (this.m_sprFriendShip.visible)
				{
					this.m_labelSelect.text = Singleton<SpecManager>.Instance.GetText_Value("친구");
					this.m_btnSelect.touchEnabled = false;
				}
				else if (this.m_nBarType == 2)
				{
					this.m_labelSelect.text = Singleton<SpecManager>.Instance.GetText_Value("ui_friend_tab_call");
					this.m_btnSelect.touchEnabled = true;
				}
			}
			else if (this.m_nBarType == 3)
			{
				// Type 3 shows the send-ruby button at y = 66 and moves the select button and its
				// label up to y = 170 so the two stack on the right.
				this.m_btnSendRuby.visible = true;
				this.m_labelSendRuby.visible = true;
				this.m_btnSelect.SetAnchor(0.5f, 0.5f);
				this.m_btnSelect.SetPosition(1290f, 170f);
				this.m_labelSelect.SetAnchor(0.5f, 0.5f);
				this.m_labelSelect.SetPosition(1290f, 170f);
				// Seconds until ready is allowed: the VIP cool time in minutes × 60, plus the last
				// attend time, minus the current time. For example, cool time 30 with attend time
				// 1000 and current time 2000 gives 1800 + 1000 − 2000 = 800. Only a negative value
				// enables the button, so exactly 0 still counts as waiting.
				int nReadyLeft = MainApp.instance.GamePlayer.GetSpecVip().nFriendCoolTime * 60 + this.m_tBattleFriend.nAttendDatetime - MainApp.instance.GamePlayer.GetTimeSecond();
				if (nReadyLeft < 0)
				{
					this.m_btnSelect.touchEnabled = true;
					if (this.m_tBattleFriend.nReadyFlag == 1)
					{
						this.m_labelSelect.text = Singleton<SpecManager>.Instance.GetText_Value("ui_friend_ready_2");
						this.m_btnSelect.selected = true;
					}
					else
					{
						this.m_labelSelect.text = Singleton<SpecManager>.Instance.GetText_Value("ui_friend_ready_1");
						this.m_btnSelect.selected = false;
					}
				}
				else
				{
					this.m_btnSelect.selected = false;
					this.m_btnSelect.touchEnabled = false;
					// Shows hours:minutes:seconds; for example 3725 gives 3725/3600 = 1, 125/60 =
					// 2 and 125%60 = 5, formatted as "01:02:05".
					this.m_labelSelect.text = string.Format("{0:00}:{1:00}:{2:00}", nReadyLeft / 3600, nReadyLeft % 3600 / 60, nReadyLeft % 3600 % 60);
				}
				// Ruby can be sent again 86400 seconds (24 hours) after nSendRubyDatetime; the
				// same negative-means-ready rule and countdown format apply.
				int nRubyLeft = 86400 + this.m_tBattleFriend.nSendRubyDatetime - MainApp.instance.GamePlayer.GetTimeSecond();
				if (nRubyLeft < 0)
				{
					this.m_btnSendRuby.touchEnabled = true;
					this.m_labelSendRuby.text = Singleton<SpecManager>.Instance.GetText_Value("루비보내기");
				}
				else
				{
					this.m_btnSendRuby.selected = false;
					this.m_btnSendRuby.touchEnabled = false;
					this.m_labelSendRuby.text = string.Format("{0:00}:{1:00}:{2:00}", nRubyLeft / 3600, nRubyLeft % 3600 / 60, nRubyLeft % 3600 % 60);
				}
			}
		}
	}

	/// <summary>
	/// Sends the server command that matches the bar type. Replies arrive in the Completed
	/// handlers, which check strSuccess before changing anything.
	/// </summary>
	private void OnSelectButton_Clicked(object sender, EventArgs e)
	{
		if (this.m_nBarType == 1)
		{
			// With 30 or more entries in the player's friend list, accepting is refused with a
			// notice and no command is sent.
			if (MainApp.instance.GamePlayer.listFriendData.Count >= 30)
			{
				MainApp.instance.GamePlayer.OpenSimpleNoticePopup(Singleton<SpecManager>.Instance.GetText_Value("ui_friend_full"));
				return;
			}
			HEROFriendConfirmUserCommand hEROFriendConfirmUserCommand = new HEROFriendConfirmUserCommand();
			hEROFriendConfirmUserCommand.nReqUserUID = this.m_tBattleFriend.tUserData.nUserUID;
			// Confirm flag 1 is sent here and flag 0 from the delete button, and both share
			// OnConfirmUser_Completed.
			hEROFriendConfirmUserCommand.nConfirmFlag = 1;
			hEROFriendConfirmUserCommand.Completed += new EventHandler(this.OnConfirmUser_Completed);
			hEROFriendConfirmUserCommand.Send();
		}
		else if (this.m_nBarType == 2)
		{
			// On success, OnFriendRequestUser_Completed updates only this bar's label and touch
			// state, without rebuilding the parent list.
			HEROFriendRequestUserCommand hEROFriendRequestUserCommand = new HEROFriendRequestUserCommand();
			hEROFriendRequestUserCommand.nAckUserUID = this.m_tBattleFriend.tUserData.nUserUID;
			hEROFriendRequestUserCommand.Completed += new EventHandler(this.OnFriendRequestUser_Completed);
			hEROFriendRequestUserCommand.Send();
		}
		else if (this.m_nBarType == 3)
		{
			// The ready command's result is shown only after UIFriendMain rebuilds its user list,
			// which recreates the bar state from fresh data.
			HEROFriendRegisterReadyCommand hEROFriendRegisterReadyCommand = new HEROFriendRegisterReadyCommand();
			hEROFriendRegisterReadyCommand.nReadyFriendUserUID = this.m_tBattleFriend.tUserData.nUserUID;
			hEROFriendRegisterReadyCommand.Completed += new EventHandler(this.OnFriendRegisterReady_Completed);
			hEROFriendRegisterReadyCommand.Send();
		}
	}

	/// <summary>
	/// Acts only for type 3, the only type in which InitFriendBar makes this button visible.
	/// </summary>
	private void OnSendRubyButton_Clicked(object sender, EventArgs e)
	{
		if (this.m_nBarType == 3)
		{
			HEROFriendSendRubyCommand hEROFriendSendRubyCommand = new HEROFriendSendRubyCommand();
			hEROFriendSendRubyCommand.nReceiveFriendUserUID = this.m_tBattleFriend.tUserData.nUserUID;
			hEROFriendSendRubyCommand.Completed += new EventHandler(this.OnFriendSendRuby_Completed);
			hEROFriendSendRubyCommand.Send();
		}
	}

	/// <summary>
	/// For type 3 it deletes the friend, and for type 1 it sends a confirm with flag 0; other types
	/// ignore the click.
	/// </summary>
	private void OnDeleteButton_Clicked(object sender, EventArgs e)
	{
		if (this.m_nBarType == 3)
		{
			HEROFriendDeleteUserCommand hEROFriendDeleteUserCommand = new HEROFriendDeleteUserCommand();
			hEROFriendDeleteUserCommand.nDeleteUserUID = this.m_tBattleFriend.tUserData.nUserUID;
			hEROFriendDeleteUserCommand.Completed += new EventHandler(this.OnDeleteUser_Completed);
			hEROFriendDeleteUserCommand.Send();
		}
		else if (this.m_nBarType == 1)
		{
			HEROFriendConfirmUserCommand hEROFriendConfirmUserCommand = new HEROFriendConfirmUserCommand();
			hEROFriendConfirmUserCommand.nReqUserUID = this.m_tBattleFriend.tUserData.nUserUID;
			hEROFriendConfirmUserCommand.nConfirmFlag = 0;
			hEROFriendConfirmUserCommand.Completed += new EventHandler(this.OnConfirmUser_Completed);
			hEROFriendConfirmUserCommand.Send();
		}
	}

	/// <summary>
	/// On a successful send, rebuilds the user list and passes the receiving user's UID to
	/// InitUserList, while the other handlers pass 0.
	/// </summary>
	private void OnFriendSendRuby_Completed(object sender, EventArgs e)
	{
		HEROFriendSendRubyCommand hEROFriendSendRubyCommand = (HEROFriendSendRubyCommand)sender;
		Response response = hEROFriendSendRubyCommand.response;
		HEROFriendSendRubyResponse hEROFriendSendRubyResponse = response as HEROFriendSendRubyResponse;
		// Each of the four ancestors is cast to UnityEngine.Object before the null comparison, so
		// Unity's overloaded equality also treats destroyed objects as null. Refresh is skipped
		// unless the fourth ancestor is a UIFriendMain, which ties this bar to that exact nesting
		// depth.
		if (hEROFriendSendRubyResponse.strSuccess == "true" && (UnityEngine.Object)base.parent != (UnityEngine.Object)null && (UnityEngine.Object)base.parent.parent != (UnityEngine.Object)null && (UnityEngine.Object)base.parent.parent.parent != (UnityEngine.Object)null && (UnityEngine.Object)base.parent.parent.parent.parent != (UnityEngine.Object)null && base.parent.parent.parent.parent is UIFriendMain)
		{
			(base.parent.parent.parent.parent as UIFriendMain).InitUserList(hEROFriendSendRubyCommand.nReceiveFriendUserUID);
		}
	}

	/// <summary>
	/// Shared by accept (flag 1) and reject (flag 0): the confirm list is rebuilt on any success,
	/// and the user list is rebuilt too only when the reply's nConfirmFlag is 1.
	/// </summary>
	private void OnConfirmUser_Completed(object sender, EventArgs e)
	{
		HEROFriendConfirmUserCommand hEROFriendConfirmUserCommand = (HEROFriendConfirmUserCommand)sender;
		Response response = hEROFriendConfirmUserCommand.response;
		HEROFriendConfirmUserResponse hEROFriendConfirmUserResponse = response as HEROFriendConfirmUserResponse;
		if (hEROFriendConfirmUserResponse.strSuccess == "true" && (UnityEngine.Object)base.parent != (UnityEngine.Object)null && (UnityEngine.Object)base.parent.parent != (UnityEngine.Object)null && (UnityEngine.Object)base.parent.parent.parent != (UnityEngine.Object)null && (UnityEngine.Object)base.parent.parent.parent.parent != (UnityEngine.Object)null && base.parent.parent.parent.parent is UIFriendMain)
		{
			if (hEROFriendConfirmUserResponse.nConfirmFlag == 1)
			{
				(base.parent.parent.parent.parent as UIFriendMain).InitUserList(0);
			}
			(base.parent.parent.parent.parent as UIFriendMain).InitConfirmList();
		}
	}

	private void OnFriendRequestUser_Completed(object sender, EventArgs e)
	{
		HEROFriendRequestUserCommand hEROFriendRequestUserCommand = (HEROFriendRequestUserCommand)sender;
		Response response = hEROFriendRequestUserCommand.response;
		HEROFriendRequestUserResponse hEROFriendRequestUserResponse = response as HEROFriendRequestUserResponse;
		if (hEROFriendRequestUserResponse.strSuccess == "true")
		{
			// The label and touch state change on this bar only, so a later InitFriendBar call for
			// type 2 can enable the button again.
			this.m_labelSelect.text = Singleton<SpecManager>.Instance.GetText_Value("ui_friend_requested");
			this.m_btnSelect.touchEnabled = false;
		}
	}

	/// <summary>
	/// Refreshes through the same four-parent UIFriendMain lookup and reloads the user list with 0.
	/// </summary>
	private void OnFriendRegisterReady_Completed(object sender, EventArgs e)
	{
		HEROFriendRegisterReadyCommand hEROFriendRegisterReadyCommand = (HEROFriendRegisterReadyCommand)sender;
		Response response = hEROFriendRegisterReadyCommand.response;
		HEROFriendRegisterReadyResponse hEROFriendRegisterReadyResponse = response as HEROFriendRegisterReadyResponse;
		if (hEROFriendRegisterReadyResponse.strSuccess == "true" && (UnityEngine.Object)base.parent != (UnityEngine.Object)null && (UnityEngine.Object)base.parent.parent != (UnityEngine.Object)null && (UnityEngine.Object)base.parent.parent.parent != (UnityEngine.Object)null && (UnityEngine.Object)base.parent.parent.parent.parent != (UnityEngine.Object)null && base.parent.parent.parent.parent is UIFriendMain)
		{
			(base.parent.parent.parent.parent as UIFriendMain).InitUserList(0);
		}
	}

	/// <summary>
	/// After a successful delete the user list is rebuilt, so this bar may be replaced or
	/// reinitialised by the parent.
	/// </summary>
	private void OnDeleteUser_Completed(object sender, EventArgs e)
	{
		HEROFriendDeleteUserCommand hEROFriendDeleteUserCommand = (HEROFriendDeleteUserCommand)sender;
		Response response = hEROFriendDeleteUserCommand.response;
		HEROFriendDeleteUserResponse hEROFriendDeleteUserResponse = response as HEROFriendDeleteUserResponse;
		if (hEROFriendDeleteUserResponse.strSuccess == "true" && (UnityEngine.Object)base.parent != (UnityEngine.Object)null && (UnityEngine.Object)base.parent.parent != (UnityEngine.Object)null && (UnityEngine.Object)base.parent.parent.parent != (UnityEngine.Object)null && (UnityEngine.Object)base.parent.parent.parent.parent != (UnityEngine.Object)null && base.parent.parent.parent.parent is UIFriendMain)
		{
			(base.parent.parent.parent.parent as UIFriendMain).InitUserList(0);
		}
	}

	/// <summary>
	/// Unity's per-frame Update: it returns at once while no user is stored. Otherwise it polls the
	/// image manager for the user's picture and name and, for type 3, recomputes both countdowns
	/// with the same formulas as InitFriendBar.
	/// </summary>
	private void Update()
	{
		if (this.m_tBattleFriend == null)
		{
			return;
		}
		// UID 0 skips the image lookup; the manager is queried by the UID converted to a string.
		if (this.m_tBattleFriend.tUserData.nUserUID != 0)
		{
			DGUserImageData userImageData = Singleton<DGUserImageDataManager>.Instance.GetUserImageData(this.m_tBattleFriend.tUserData.nUserUID.ToString());
			if (userImageData != null && userImageData.IsLoadImage())
			{
				// The frame is replaced only when the sprite already has a frame and it differs
				// from the loaded one, which stops the swap and rescale from repeating every frame
				// once done.
				if (this.m_sprUserImage.spriteFrame != null && this.m_sprUserImage.spriteFrame != userImageData.GetSpriteFrame(true))
				{
					this.m_sprUserImage.spriteFrame = userImageData.GetSpriteFrame(true);
					this.m_sprUserImage.SetAnchor(0f, 0f);
					this.m_sprUserImage.SetPosition(50f, 44f);
					this.m_sprUserImage.SetScale(148f / this.m_sprUserImage.contentSize.x, 148f / this.m_sprUserImage.contentSize.y);
				}
				// userData stores the full name last applied, so the label is rewritten only when
				// the name changes. The displayed text comes from DGUTIL.StringResize called with
				// 15, while the comparison uses the unresized name.
				if (this.m_labelUserName.userData == null || this.m_labelUserName.userData != userImageData.strUserName)
				{
					this.m_labelUserName.text = DGUTIL.StringResize(userImageData.strUserName, 15);
					this.m_labelUserName.userData = userImageData.strUserName;
				}
			}
		}
		if (this.m_nBarType == 3)
		{
			// While waiting, this branch rewrites only the countdown text. The button's disabled
			// state comes from InitFriendBar, and the ready branch re-enables it once the value
			// goes negative.
			int nReadyLeft = MainApp.instance.GamePlayer.GetSpecVip().nFriendCoolTime * 60 + this.m_tBattleFriend.nAttendDatetime - MainApp.instance.GamePlayer.GetTimeSecond();
			if (nReadyLeft < 0)
			{
				if (!this.m_btnSelect.touchEnabled)
				{
					this.m_btnSelect.touchEnabled = true;
				}
				if (this.m_tBattleFriend.nReadyFlag == 1)
				{
					this.m_labelSelect.text = Singleton<SpecManager>.Instance.GetText_Value("ui_friend_ready_2");
					this.m_btnSelect.selected = true;
				}
				else
				{
					this.m_labelSelect.text = Singleton<SpecManager>.Instance.GetText_Value("ui_friend_ready_1");
					this.m_btnSelect.selected = false;
				}
			}
			else
			{
				// Same hours:minutes:seconds layout as in InitFriendBar; for example 59 seconds
				// left shows "00:00:59".
				this.m_labelSelect.text = string.Format("{0:00}:{1:00}:{2:00}", nReadyLeft / 3600, nReadyLeft % 3600 / 60, nReadyLeft % 3600 % 60);
			}
			// Unlike the ready countdown, the ruby button's touch state is set on every frame in
			// both branches.
			int nRubyLeft = 86400 + this.m_tBattleFriend.nSendRubyDatetime - MainApp.instance.GamePlayer.GetTimeSecond();
			if (nRubyLeft < 0)
			{
				this.m_btnSendRuby.touchEnabled = true;
				this.m_labelSendRuby.text = Singleton<SpecManager>.Instance.GetText_Value("루비보내기");
			}
			else
			{
				this.m_btnSendRuby.selected = false;
				this.m_btnSendRuby.touchEnabled = false;
				this.m_labelSendRuby.text = string.Format("{0:00}:{1:00}:{2:00}", nRubyLeft / 3600, nRubyLeft % 3600 / 60, nRubyLeft % 3600 % 60);
			}
		}
	}

	/// <summary>
	/// Bars are obtained through GLUtil.CreateComponent rather than a constructor, and the widget
	/// setup happens in OnAwake.
	/// </summary>
	public static UILayerFriendBar Create()
	{
		return GLUtil.CreateComponent<UILayerFriendBar>();
	}
}
