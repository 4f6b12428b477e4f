/*
 * Shows one friend as a row in the invite list. OnAwake lays out the background, photo frame,
 * avatar, name label and action button at fixed pixel positions. InitLayer_KakaoFriend then binds
 * one friend record and turns the button off when that friend cannot be invited. An enabled button
 * opens a confirmation popup whose confirm callback sends the invite command. A "true" reply
 * disables the button, shows a message and asks the board three parents up to refresh. Update
 * polls the shared user image cache each frame and swaps in the avatar and name once they load.
 */
using UnityEngine;

public class UILayerKakaoInvitableFriendbar : GLUILayer
{
	private GLUISprite m_sprMainBG;
	private GLUISprite m_sprKakaoPhoto;
	private GLUISprite m_sprKakaoPhotoBG;
	private GLUIButton m_btnActionButton;
	private GLUISprite m_sprUserImage;
	private GLUILabel m_labelUserName;

	private GLUILabel m_labelUserLevel;
	private GLUILabel m_labelUserChallenge;
	private GLUILabel m_labelRegDate;
	private GLUILabel m_labelAction;

	private STRUCT_KAKAO_FRIEND  m_tKakaoFriend = null;

	private GLUILabel m_labelRanking;


	protected override void OnAwake()
	{
		base.OnAwake();

		// Fixed 620x134 row; child positions below are absolute pixels inside it, and the board
		// stacks rows by this height.
		SetContentSize(620.0f, 134.0f);

		// Each child is built only when its field is still null, so running OnAwake again adds no
		// duplicate children.
		if (m_sprMainBG == null)
		{
			m_sprMainBG = GLUISprite.Create();
			m_sprMainBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "button_massege_active");
			m_sprMainBG.SetAnchor(0.5f, 0.5f);
			m_sprMainBG.SetPosition(contentSize.x / 2.0f, contentSize.y / 2.0f);
			// Scale factors stretch the frame to exactly the row size whatever its native size; a
			// 310x67 frame, for example, gets scale 2 on both axes.
			m_sprMainBG.SetScale(620.0f / m_sprMainBG.contentSize.x, 134.0f / m_sprMainBG.contentSize.y);
			AddChild(m_sprMainBG);
		}

		if (m_sprKakaoPhotoBG == null)
		{
			m_sprKakaoPhotoBG = GLUISprite.Create();
			m_sprKakaoPhotoBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "sprite_friend_profile_board");
			m_sprKakaoPhotoBG.SetPosition(6.0f, 4.0f);
			m_sprKakaoPhotoBG.SetScale(130.0f / m_sprKakaoPhotoBG.contentSize.x, 130.0f / m_sprKakaoPhotoBG.contentSize.y);
			AddChild(m_sprKakaoPhotoBG);
		}

		if (m_sprUserImage == null)
		{
			m_sprUserImage = GLUISprite.Create();
			// White placeholder until Update swaps in the loaded avatar; Update swaps only when
			// spriteFrame is already non-null, so this frame must be set.
			m_sprUserImage.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "BG_white");
			m_sprUserImage.SetAnchor(0.0f, 0.0f);
			m_sprUserImage.SetPosition(16.0f, 14.0f);
			m_sprUserImage.SetScale(110.0f / m_sprUserImage.contentSize.x, 110.0f / m_sprUserImage.contentSize.y);
			AddChild(m_sprUserImage);
		}

		if (m_labelUserName == null)
		{
			m_labelUserName = GLUILabel.Create();
			m_labelUserName.SetAnchor(0.0f, 0.5f);
			m_labelUserName.SetPosition(150.0f, 65.0f);
			m_labelUserName.fontSize = 30;
			m_labelUserName.color = DGUTIL.ToColor("9D6F24");
			m_labelUserName.text = "UNKNOWN";
			AddChild(m_labelUserName);
		}

		if (m_btnActionButton == null)
		{
			m_btnActionButton = GLUIButton.Create();
			m_btnActionButton.SetPosition(420.0f, 22.0f);
			m_btnActionButton.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_orange_2_normal");
			m_btnActionButton.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_orange_2_press");
			// Frame slot 2 gets the disabled-look sprite, the look the row relies on whenever
			// touchEnabled is set false below.
			m_btnActionButton.SetRegularSpriteFrame(2, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_disabel_normal");
			m_btnActionButton.SetScale(190.0f / m_btnActionButton.contentSize.x, 90.0f / m_btnActionButton.contentSize.y);
			m_btnActionButton.Clicked += new System.EventHandler(OnActingButtonClicked);
			AddChild(m_btnActionButton);
		}

		if (m_labelAction == null)
		{
			m_labelAction = GLUILabel.Create();
			m_labelAction.SetAnchor(0.5f, 0.5f);
			m_labelAction.fontSize = 40;
			m_labelAction.color = DGUTIL.ToColor("ffffff");
			m_labelAction.isOutline = true;
			m_labelAction.outlineOffset = 1.0f;
			m_labelAction.outlineColor = DGUTIL.ToColor("000000");
			m_labelAction.text = Singleton<SpecManager>.Instance.GetText_Value("ui_kakao_friend_invite");
			// Centres the label on the button: 95 and 45 are half of the 190x90 size the button is
			// scaled to above.
			m_labelAction.SetPosition(m_btnActionButton.position.x + 95.0f, m_btnActionButton.position.y + 45.0f);
			AddChild(m_labelAction);
		}
	}

	private void OnActingButtonClicked(object sender, System.EventArgs e)
	{
		// Checks the same conditions as InitLayer_KakaoFriend, so a click does nothing for a
		// missing record, an empty UUID or a non-android OS.
		if (m_tKakaoFriend != null && m_tKakaoFriend.strUUID != string.Empty && m_tKakaoFriend.strTalkOs == "android")
		{
			UIQuickStorePopup xQuickStorePopup = UIQuickStorePopup.Create();
			// OnSendMessage is the popup's confirm callback; null is passed for the other
			// callback.
			xQuickStorePopup.InitTwoButtonQuickStorePopup
			(
				Singleton<SpecManager>.Instance.GetText_Value("ui_kakao_invite_message_title")
				, Singleton<SpecManager>.Instance.GetText_Value("ui_close") , Singleton<SpecManager>.Instance.GetText_Value("ui_kakao_friend_invite")
				, 0
				, 0
				, string.Format("{0} {1}",m_tKakaoFriend.strProfileNickname,Singleton<SpecManager>.Instance.GetText_Value("ui_kakao_invite_message_des")),
				null,
				OnSendMessage
			);
			xQuickStorePopup.Open();
		}
	}

	private void OnSendMessage(object sender, System.EventArgs e)
	{
		// The friend is read when the user confirms, so a row rebound before confirmation sends
		// the invite to the newly bound UUID.
		if (m_tKakaoFriend != null)
		{
			HEROFriendKakaoInviteMessageCommand kComm = new HEROFriendKakaoInviteMessageCommand();
			kComm.SetUUID(m_tKakaoFriend.strUUID);
			kComm.Completed += OnKakaInviteCompleted;
			kComm.Send();
		}

	}

	private void OnKakaInviteCompleted(object sender, System.EventArgs e)
	{
		// The casts assume the sender is the invite command with its matching response; any
		// success string other than "true" leaves the row unchanged.
		HEROFriendKakaoInviteMessageCommand  kComm = sender as HEROFriendKakaoInviteMessageCommand;
		Response kResponse = kComm.response;
		HEROFriendKakaoInviteMessageResponse kHResponse = kResponse as HEROFriendKakaoInviteMessageResponse;
		if (kHResponse.strSuccess == "true")
		{
			m_btnActionButton.touchEnabled = false;
			// Rescaling after disabling keeps the button at 190x90; every disable branch in this
			// class repeats this pair of lines.
			m_btnActionButton.SetScale(190.0f / m_btnActionButton.contentSize.x, 90.0f / m_btnActionButton.contentSize.y);

			MainApp.instance.GamePlayer.OpenError(Singleton<SpecManager>.Instance.GetText_Value("ui_kakao_invite_message_success_title"), string.Format("{0} {1}", m_tKakaoFriend.strProfileNickname, Singleton<SpecManager>.Instance.GetText_Value("ui_kakao_invite_message_success_des")), null);

			// The board's InitKakaoInvitable only refreshes the invite count and rewards here,
			// because its page index is already non-zero and it sends no new list request.
			if (parent.parent.parent is UILayerKakaoInvitableFriendboard) // Parent 3단계
			{
				(parent.parent.parent as UILayerKakaoInvitableFriendboard).InitKakaoInvitable();
			}
		}
	}

	public void InitLayer_KakaoFriend(STRUCT_KAKAO_FRIEND tKakaoFriend)
	{
		// Stored before the checks so the click, confirm and Update paths all read this same
		// record.
		m_tKakaoFriend = tKakaoFriend;

		if (m_tKakaoFriend != null)
		{
			// The first three cases are exclusive: an empty UUID disables the button but keeps the
			// invite text, while the OS and message-block cases also swap the label.
			if (m_tKakaoFriend.strUUID == string.Empty)
			{
				m_btnActionButton.touchEnabled = false;
				m_btnActionButton.SetScale(190.0f / m_btnActionButton.contentSize.x, 90.0f / m_btnActionButton.contentSize.y);
			} 
			else if (m_tKakaoFriend.strTalkOs != "android")
			{
				m_labelAction.text = Singleton<SpecManager>.Instance.GetText_Value("ui_kakao_os_error");
				m_btnActionButton.touchEnabled = false;
				m_btnActionButton.SetScale(190.0f / m_btnActionButton.contentSize.x, 90.0f / m_btnActionButton.contentSize.y);
			}
			else if (m_tKakaoFriend.bAllowedMsg == false)
			{
				m_labelAction.text = Singleton<SpecManager>.Instance.GetText_Value("ui_kakao_block_msg_error");
				m_btnActionButton.touchEnabled = false;
				m_btnActionButton.SetScale(190.0f / m_btnActionButton.contentSize.x, 90.0f / m_btnActionButton.contentSize.y);
			}

			STRUCT_KAKAO_INVITE_FRIEND kKakaoInviteFriend = MainApp.instance.GamePlayer.GetKakaoInviteFriend(tKakaoFriend.strUUID);
			// An invite counts as done while nNextResetTime is still ahead of the player clock.
			// With a reset at 1000 and now at 900, the button turns off with the completed label.
			// From 1000 on, it keeps its earlier state. This check runs after the branches above,
			// so its label wins.
			if (kKakaoInviteFriend != null && kKakaoInviteFriend.nNextResetTime > MainApp.instance.GamePlayer.GetTimeSecond())
			{
				m_labelAction.text = Singleton<SpecManager>.Instance.GetText_Value("ui_kakao_friend_invite_completed");
				m_btnActionButton.touchEnabled = false;
				m_btnActionButton.SetScale(190.0f / m_btnActionButton.contentSize.x, 90.0f / m_btnActionButton.contentSize.y);
			}
		} 
		else
		{
			// Null record: the button is disabled and the label keeps its default invite text.
			m_btnActionButton.touchEnabled = false;
			m_btnActionButton.SetScale(190.0f / m_btnActionButton.contentSize.x, 90.0f / m_btnActionButton.contentSize.y);
		}
	}

	void Update()
	{
		// Only rows with both a UUID and a thumbnail URL poll the cache; the board registers that
		// cache entry when it builds the row.
		if (m_tKakaoFriend.strUUID != string.Empty && m_tKakaoFriend.strProfileThumbnailImage != string.Empty)
		{
			DGUserImageData userImageData = Singleton<DGUserImageDataManager>.Instance.GetUserImageData(m_tKakaoFriend.strUUID);
			if (userImageData != null && userImageData.IsLoadImage() == true)
			{
				// Comparing frames means the assignment and rescale happen once per new frame, not
				// every frame.
				if (m_sprUserImage.spriteFrame != null && m_sprUserImage.spriteFrame != userImageData.GetSpriteFrame(true))
				{
					m_sprUserImage.spriteFrame = userImageData.GetSpriteFrame(true);
					m_sprUserImage.SetScale(110.0f / m_sprUserImage.contentSize.x, 110.0f / m_sprUserImage.contentSize.y);
				}

				// userData keeps the last name shown and is compared by reference, so the
				// 15-character resize runs only when the cached string instance changes.
				if (m_labelUserName.userData == null || m_labelUserName.userData != (object)userImageData.strUserName)
				{
					m_labelUserName.text = DGUTIL.StringResize(userImageData.strUserName, 15);
					m_labelUserName.userData = userImageData.strUserName;
				}
			}
		}
	}

	public static UILayerKakaoInvitableFriendbar Create()
	{
		return GLUtil.CreateComponent<UILayerKakaoInvitableFriendbar>();
	}
}
