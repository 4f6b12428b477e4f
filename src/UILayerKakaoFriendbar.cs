/*
 * Shows one kakao friend as a 620x134 row with a profile frame, a picture, a name and an action
 * button for sending the friend a gift. InitLayer_KakaoFriend stores the friend record and decides
 * whether the button stays enabled and what it says. It uses the button and label built in
 * OnAwake, so OnAwake has to run first. Pressing the button opens a confirmation popup whose
 * handler, OnSendMessage, sends a give command. OnKakaGiveCompleted then disables the button,
 * shows a success popup and refreshes an ancestor board. Update polls the shared user-image cache
 * and swaps in the friend's picture and name.
 */
using UnityEngine;
using System;


[AddComponentMenu("Game/UILayer/UILayerKakaoFriendbar")]
public class UILayerKakaoFriendbar : GLUILayer
{
	GLUISprite      m_sprMainBG;
    GLUISprite      m_sprKakaoPhoto;
    GLUISprite      m_sprKakaoPhotoBG;

    GLUIButton      m_btnActionButton;

    // ----- new
    GLUISprite      m_sprUserImage;
    GLUILabel       m_labelUserName;
    GLUILabel       m_labelUserLevel;
    GLUILabel       m_labelUserChallenge;

    GLUILabel       m_labelRegDate;
    GLUILabel       m_labelAction;
    GLUILabel       m_labelRanking;

    /// <summary>
    /// Friend shown by this row; it stays null until InitLayer_KakaoFriend and is read by the
    /// click, send and Update paths.
    /// </summary>
    STRUCT_KAKAO_FRIEND  m_tKakaoFriend;

    //---------------------------------------------------------------------------------------------------
    // awake
    protected override void OnAwake()
	{
		base.OnAwake();

        SetContentSize(620f, 134f);

        // Each control is created only while its field is still null, so running this again adds
        // no duplicate children.
        if (m_sprMainBG == null)
        {
            m_sprMainBG = GLUISprite.Create();
            m_sprMainBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "button_massege_active");
            m_sprMainBG.SetAnchor(0.5f, 0.5f);
            m_sprMainBG.SetPosition(contentSize.x / 2.0f, contentSize.y / 2.0f);
            // Dividing the target size by the sprite's own size stretches it to exactly 620x134,
            // whatever the frame's native size.
            m_sprMainBG.SetScale(620f / m_sprMainBG.contentSize.x, 134f / m_sprMainBG.contentSize.y);
            AddChild(m_sprMainBG);
        }

        if ( m_sprKakaoPhotoBG == null )
        {
            m_sprKakaoPhotoBG = GLUISprite.Create();
            m_sprKakaoPhotoBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "sprite_friend_profile_board");
            m_sprKakaoPhotoBG.SetPosition(6f, 4);
            m_sprKakaoPhotoBG.SetScale(130f / m_sprKakaoPhotoBG.contentSize.x, 130f / m_sprKakaoPhotoBG.contentSize.y);
            AddChild(m_sprKakaoPhotoBG);
        }

        // ----- new ui
        if (m_sprUserImage == null)
        {
            m_sprUserImage = GLUISprite.Create();
            // A white placeholder gives the sprite a non-null frame, which Update requires before
            // it will swap in the loaded picture.
            m_sprUserImage.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "BG_white");
            m_sprUserImage.SetAnchor(0f, 0f);
            m_sprUserImage.SetPosition(16f, 14f);
            m_sprUserImage.SetScale(110f / m_sprUserImage.contentSize.x, 110f / m_sprUserImage.contentSize.y);
            AddChild(m_sprUserImage);
        }

        if (m_labelUserName == null)
        {
            m_labelUserName = GLUILabel.Create();
            m_labelUserName.SetAnchor(0f, 0.5f);
            m_labelUserName.SetPosition(150f, 65f);
            m_labelUserName.fontSize = 30;
            m_labelUserName.color = DGUTIL.ToColor("9D6F24");
            m_labelUserName.text = string.Format("UNKNOWN");

            AddChild(m_labelUserName);
        }

        if (m_btnActionButton == null)
        {
            m_btnActionButton = GLUIButton.Create();
            m_btnActionButton.SetPosition(420f, 22f);
            m_btnActionButton.SetRegularSpriteFrame(GLUIButton.kState_Normal, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_sky_2_normal");
            m_btnActionButton.SetRegularSpriteFrame(GLUIButton.kState_HightLight, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_sky_2_press");
            m_btnActionButton.SetRegularSpriteFrame(GLUIButton.kState_Dim, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_disabel_normal");
            m_btnActionButton.SetScale(190f / m_btnActionButton.contentSize.x, 90f / m_btnActionButton.contentSize.y);
            m_btnActionButton.Clicked += OnActingButtonClicked;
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
            m_labelAction.text = string.Format("{0}", Singleton<SpecManager>.Instance.GetText_Value("ui_kakao_friend_give_ruby"));
            // The offsets 95 and 45 are half of the 190x90 size the button was scaled to, and they
            // place this centre-anchored label relative to the button's position.
            m_labelAction.SetPosition(m_btnActionButton.position.x + 95f, m_btnActionButton.position.y + 45f);
            AddChild(m_labelAction);
        }
    }

    private void OnActingButtonClicked(object sender, EventArgs e)
    {
        // The popup shows the close and give texts and the friend's nickname followed by the
        // description. OnSendMessage is passed as its handler, so nothing is sent until the popup
        // calls it.
        UIQuickStorePopup kQuickStorePopup = UIQuickStorePopup.Create();
        kQuickStorePopup.InitTwoButtonQuickStorePopup(
                Singleton<SpecManager>.Instance.GetText_Value("ui_kakao_give_message_title"), 
                Singleton<SpecManager>.Instance.GetText_Value("ui_close"),
                Singleton<SpecManager>.Instance.GetText_Value("ui_kakao_friend_give_ruby"),
                0,
                0,
                string.Format("{0} {1}",m_tKakaoFriend.strProfileNickname,Singleton<SpecManager>.Instance.GetText_Value("ui_kakao_give_message_des")), 
                null,
                OnSendMessage);
        kQuickStorePopup.Open();
    }

    private void OnSendMessage(object sender, System.EventArgs e)
    {
        // A row without a friend sends nothing. The command carries only the friend's UUID, and
        // its result arrives in OnKakaGiveCompleted.
        if (m_tKakaoFriend != null)
        {
            HEROFriendKakaoGiveMessageCommand kKakoGiveMessageCommand = new HEROFriendKakaoGiveMessageCommand();
            kKakoGiveMessageCommand.SetUUID(m_tKakaoFriend.strUUID);
            kKakoGiveMessageCommand.Completed += OnKakaGiveCompleted;
            kKakoGiveMessageCommand.Send();
        }
    }

    /// <summary>
    /// 카카오 친구어드민 선물 주기 완료
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void OnKakaGiveCompleted(object sender, EventArgs e)
    {
        // The sender is the give command itself, so its response is cast to the give response
        // type. Only a strSuccess of exactly "true" counts as success; any other value leaves the
        // row unchanged.
        HEROFriendKakaoGiveMessageCommand kKakoGiveomplete = (HEROFriendKakaoGiveMessageCommand)sender;
        Response kResponse = (Response)kKakoGiveomplete.response;
        HEROFriendKakaoGiveMessageResponse kKakoGiveCompleteReponse = kResponse as HEROFriendKakaoGiveMessageResponse;
        if (kKakoGiveCompleteReponse.strSuccess == "true")
        {
            //이동불가
            m_btnActionButton.touchEnabled = false;
            m_btnActionButton.SetScale(190f / m_btnActionButton.contentSize.x, 90f / m_btnActionButton.contentSize.y);

            MainApp.instance.GamePlayer.OpenError(Singleton<SpecManager>.Instance.GetText_Value("ui_kakao_invite_message_success_title"),
                string.Format("{0} {1}",m_tKakaoFriend.strProfileNickname,Singleton<SpecManager>.Instance.GetText_Value("ui_kakao_give_message_success_des")),
                null);

            //페이지 다시 보여주기
            if (this.parent.parent.parent is UILayerKakaoFriendboard)
            {
                (this.parent.parent.parent as UILayerKakaoFriendboard).InitKakaoFriend();
            }
        }
    }


    //---------------------------------------------------------------------------------------------------
    // init kakao friend bar
    public void InitLayer_KakaoFriend(STRUCT_KAKAO_FRIEND tKakaoFriend)
    {
        m_tKakaoFriend = tKakaoFriend;

        // The first three checks are exclusive and run in order. An empty UUID disables the button
        // and leaves its label unchanged. A friend whose OS is not "android" shows the OS error
        // text, and a friend with bAllowedMsg false shows the block text.
        if (m_tKakaoFriend != null)
        {
            // ----- UUID가 없을경우 Disable
            if (m_tKakaoFriend.strUUID == string.Empty)
            {
                m_btnActionButton.touchEnabled = false;
                m_btnActionButton.SetScale(190f / m_btnActionButton.contentSize.x, 90f / m_btnActionButton.contentSize.y);
            }
            // ----- Android가 아니면 Disable
            else if (m_tKakaoFriend.strTalkOs != "android")
            {
                m_labelAction.text = Singleton<SpecManager>.Instance.GetText_Value("ui_kakao_os_error");
                m_btnActionButton.touchEnabled = false;
                m_btnActionButton.SetScale(190f / m_btnActionButton.contentSize.x, 90f / m_btnActionButton.contentSize.y);
            }
            // ----- Block 되었으면 Disable
            else if (m_tKakaoFriend.bAllowedMsg == false)
            {
                m_labelAction.text = Singleton<SpecManager>.Instance.GetText_Value("ui_kakao_block_msg_error");
                m_btnActionButton.touchEnabled = false;
                m_btnActionButton.SetScale(190f / m_btnActionButton.contentSize.x, 90f / m_btnActionButton.contentSize.y);
            }

            // This check runs regardless of the branches above, so the completed text can replace
            // an earlier text. It applies when a give record exists for the UUID and its
            // nNextResetTime is still later than the current time. Example: a reset time of 1000
            // at a current time of 900 disables the button, while at 1000 or later the button is
            // left as it was.
            STRUCT_KAKAO_GIVE_FRIEND tKakaoGiveFriend = MainApp.instance.GamePlayer.GetKakaoGiveFriend(tKakaoFriend.strUUID);
            if ( tKakaoGiveFriend != null && tKakaoGiveFriend.nNextResetTime > MainApp.instance.GamePlayer.GetTimeSecond() )
            {
                m_labelAction.text = Singleton<SpecManager>.Instance.GetText_Value("ui_kakao_friend_give_ruby_completed");
                m_btnActionButton.touchEnabled = false;
                m_btnActionButton.SetScale(190f / m_btnActionButton.contentSize.x, 90f / m_btnActionButton.contentSize.y);
            }
        }
        else
        {
            // Without a friend the button is disabled and keeps the default give text set in
            // OnAwake.
            m_btnActionButton.touchEnabled = false;
            m_btnActionButton.SetScale(190f / m_btnActionButton.contentSize.x, 90f / m_btnActionButton.contentSize.y);
        }
       
    }

    private void Update()
    {
        // Runs every frame but works only for a friend with a non-empty UUID and thumbnail, and
        // only once the shared cache reports the image loaded.
        // UILayerKakaoFriendboard.OnSetKakaoBoard registers these cache entries.
        if (m_tKakaoFriend != null && m_tKakaoFriend.strUUID != string.Empty && m_tKakaoFriend.strProfileThumbnailImage != string.Empty)
        {
            DGUserImageData kData = Singleton<DGUserImageDataManager>.Instance.GetUserImageData(m_tKakaoFriend.strUUID);
            if (kData != null && kData.IsLoadImage())
            {
                // Replaces the frame only when it differs from the cached one, then rescales so
                // any image size fills the same 110x110 box.
                if (m_sprUserImage.spriteFrame != null && m_sprUserImage.spriteFrame != kData.GetSpriteFrame(true))
                {
                    m_sprUserImage.spriteFrame = (kData.GetSpriteFrame(true));
                    m_sprUserImage.SetScale(110f / m_sprUserImage.contentSize.x, 110f / m_sprUserImage.contentSize.y);
                }
                // userData keeps the name as it came from the cache, while the label shows the
                // result of StringResize with 15. A changed name is therefore detected even when
                // the shown text stays the same.
                if (m_labelUserName.userData == null || m_labelUserName.userData != kData.strUserName)
                {
                    m_labelUserName.text = DGUTIL.StringResize(kData.strUserName, 15);
                    m_labelUserName.userData = kData.strUserName;
                }
            }
        }
    }


    //---------------------------------------------------------------------------------------------------
    // create function
    public static UILayerKakaoFriendbar Create()
	{
		// Callers then pass the friend to InitLayer_KakaoFriend.
		return GLUtil.CreateComponent<UILayerKakaoFriendbar>();
	}
}
