/*
 * Builds a 960 by 600 account settings panel with rows drawn from top to bottom: a message-block
 * row, a hidden image-share toggle row, a row showing the user's ID and an unlink row. Each row is
 * a stretched board sprite plus labels and, where needed, a button whose Clicked handler calls
 * InAppBillingManager or sends a HEROUserShareKakaoImageSetCommand. The image-share toggle sends
 * the opposite of its current state and, on success, resyncs from the stored user data. The unlink
 * button opens a confirmation popup; its handler sends the command with 0 and, on completion,
 * calls KakaoAppUnConnect on Android only.
 */
using System;
using UnityEngine;

public class UILayerUnLink : GLUILayer
{
    /// <summary>
    /// Panel size; the row boards span 900 of the 960 width, leaving a 30 margin on each side.
    /// </summary>
    public const int kContentWidth = 960;
    public const int kContentHeight = 600;

    /// <summary>
    /// Message-block row: board, description, button and the button's caption.
    /// </summary>
    private GLUISprite m_sprMsgDenial                       = null;
    private GLUILabel m_labelMsgDenialDesc                  = null;
    private GLUIButton m_btnMsgDenial                       = null;
    private GLUILabel m_labelMsgDenial                      = null;


    /// <summary>
    /// Image-share row; all three parts are hidden right after creation.
    /// </summary>
    private GLUISprite m_sprImageOff                        = null;
    private GLUILabel m_labelImageOff                       = null;
    private GLUIButton m_btnImageOff                        = null;

    /// <summary>
    /// ID row, drawn in the same place as the hidden image-share row.
    /// </summary>
    private GLUISprite m_sprKakaoID                         = null;
    private GLUILabel m_labelKakaoID                        = null;
    private GLUILabel m_labelKakaoIDValue                   = null;

    /// <summary>
    /// Unlink row, whose board is 130 high instead of the 120 used by the others.
    /// </summary>
    private GLUISprite m_sprKakaoUnlink                     = null;
    private GLUILabel m_labelKakaoUnlinkDesc                = null;
    private GLUIButton m_btnKakaoUnlink                     = null;
    private GLUILabel m_labelKakaoUnlink                    = null;

    public UILayerUnLink()
    {
    }


    protected override void OnAwake()
    {
        base.OnAwake();

        // Row positions below are measured from the bottom of this area, so the top row sits at
        // 430 and the bottom row at 170.
        SetContentSize(kContentWidth, kContentHeight);



        if (m_sprMsgDenial == null)
        {
            m_sprMsgDenial = GLUISprite.Create();
            m_sprMsgDenial.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "board_seting_menu_1");
            m_sprMsgDenial.SetPosition(30, 430);
            // Stretches the board to 900 by 120 whatever the frame size; the row's labels sit at
            // its vertical middle, 430 + 60 = 490.
            m_sprMsgDenial.SetScale(900 / m_sprMsgDenial.contentSize.x, 120 / m_sprMsgDenial.contentSize.y);
            AddChild(m_sprMsgDenial);
        }

        if (m_labelMsgDenialDesc == null)
        {
            m_labelMsgDenialDesc = GLUILabel.Create();
            m_labelMsgDenialDesc.fontSize = 40;
            m_labelMsgDenialDesc.SetAnchor(0, 0.5f);
            m_labelMsgDenialDesc.SetPosition(90, 490);
            m_labelMsgDenialDesc.color = DGUTIL.ToColor("C0F8FF");
            m_labelMsgDenialDesc.outlineColor = DGUTIL.ToColor("142A3F");
            // Every description label in the panel uses this same dark outline with an offset of
            // 2.
            m_labelMsgDenialDesc.isOutline = true;
            m_labelMsgDenialDesc.outlineOffset = 2.0f;
            m_labelMsgDenialDesc.text = Singleton<SpecManager>.Instance.GetText_Value("ui_setting_account_value_1");
            AddChild(m_labelMsgDenialDesc);
        }

        if (m_btnMsgDenial == null)
        {
            m_btnMsgDenial = GLUIButton.Create();
            m_btnMsgDenial.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_sky_normal");
            m_btnMsgDenial.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_sky_press");
            m_btnMsgDenial.SetRegularSpriteFrame(2, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_check_disable_normal");
            m_btnMsgDenial.SetAnchor(1, 0.5f);
            // Anchored at its right middle, so the 230-wide button's right edge ends at 890,
            // matching the board's right edge at 30 + 900.
            m_btnMsgDenial.SetPosition(890, 490);
            m_btnMsgDenial.SetScale(230 / m_btnMsgDenial.contentSize.x, 100 / m_btnMsgDenial.contentSize.y);

            // Subscribed inside the null check, so the handler is attached only when the button is
            // created.
            m_btnMsgDenial.Clicked += OnMsgDenial_Clicked;

            AddChild(m_btnMsgDenial);
        }

        if (m_labelMsgDenial == null)
        {
            m_labelMsgDenial = GLUILabel.Create();
            m_labelMsgDenial.fontSize = 40;
            m_labelMsgDenial.SetAnchor(0.5f, 0.5f);
            // x 775 is the button's centre: 890 - 230 / 2.
            m_labelMsgDenial.SetPosition(775, 490);
            m_labelMsgDenial.color = DGUTIL.ToColor("FFFFFF");
            m_labelMsgDenial.outlineColor = DGUTIL.ToColor("000000");
            m_labelMsgDenial.isOutline = true;
            m_labelMsgDenial.outlineOffset = 2.0f;
            m_labelMsgDenial.text = Singleton<SpecManager>.Instance.GetText_Value("ui_setting_account_value_1_set");
            AddChild(m_labelMsgDenial);
        }

        if (m_sprImageOff == null)
        {
            m_sprImageOff = GLUISprite.Create();
            m_sprImageOff.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "board_seting_menu_1");
            m_sprImageOff.SetPosition(30, 300);
            m_sprImageOff.SetScale(900 / m_sprImageOff.contentSize.x, 120 / m_sprImageOff.contentSize.y);
            AddChild(m_sprImageOff);
            // Hidden right after being added; the ID row takes the same position.
            m_sprImageOff.visible = false;

        }

        if (m_labelImageOff == null)
        {
            m_labelImageOff = GLUILabel.Create();
            m_labelImageOff.fontSize = 40;
            m_labelImageOff.SetAnchor(0, 0.5f);
            m_labelImageOff.SetPosition(90, 360);
            m_labelImageOff.color = DGUTIL.ToColor("C0F8FF");
            m_labelImageOff.outlineColor = DGUTIL.ToColor("142A3F");
            m_labelImageOff.isOutline = true;
            m_labelImageOff.outlineOffset = 2.0f;
            m_labelImageOff.text = Singleton<SpecManager>.Instance.GetText_Value("ui_setting_account_value_2");
            AddChild(m_labelImageOff);
            m_labelImageOff.visible = false;
        }



        if (m_btnImageOff == null)
        {
            m_btnImageOff = GLUIButton.Create();
            // Regular frames are given for states 0 to 2 and selected frames for states 0 and 1,
            // so the button can show a checked look through its selected property.
            m_btnImageOff.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_check_disable_normal");
            m_btnImageOff.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_check_disable_press");
            m_btnImageOff.SetRegularSpriteFrame(2, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_check_disable_normal");

            m_btnImageOff.SetSelectedSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_check_activate_normal");
            m_btnImageOff.SetSelectedSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_check_activate_press");

            // Positioned without the scaling or anchor change the other buttons get.
            m_btnImageOff.SetPosition(810, 330);

            m_btnImageOff.Clicked += OnImageOff_Clicked;

            AddChild(m_btnImageOff);

            // The initial checked state mirrors the stored flag: 1 means selected, and any other
            // value means unselected.
            if (MainApp.instance.GamePlayer.tUserData.nShareKakaoImage == 1)
            {
                m_btnImageOff.selected = true;
            }
            else
            {
                m_btnImageOff.selected = false;
            }
            m_btnImageOff.visible = false;

        }





        if (m_sprKakaoID == null)
        {
            m_sprKakaoID = GLUISprite.Create();
            m_sprKakaoID.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "board_seting_menu_1");
            m_sprKakaoID.SetPosition(30, 300);
            m_sprKakaoID.SetScale(900 / m_sprKakaoID.contentSize.x, 120 / m_sprKakaoID.contentSize.y);
            AddChild(m_sprKakaoID);
        }

        if (m_labelKakaoID == null)
        {
            m_labelKakaoID = GLUILabel.Create();
            m_labelKakaoID.fontSize = 40;
            m_labelKakaoID.SetAnchor(0, 0.5f);
            m_labelKakaoID.SetPosition(90, 360);
            m_labelKakaoID.color = DGUTIL.ToColor("C0F8FF");
            m_labelKakaoID.outlineColor = DGUTIL.ToColor("142A3F");
            m_labelKakaoID.isOutline = true;
            m_labelKakaoID.outlineOffset = 2.0f;
            m_labelKakaoID.text = Singleton<SpecManager>.Instance.GetText_Value("ui_setting_account_value_3");
            AddChild(m_labelKakaoID);
        }

        if (m_labelKakaoIDValue == null)
        {
            m_labelKakaoIDValue = GLUILabel.Create();
            m_labelKakaoIDValue.fontSize = 40;
            m_labelKakaoIDValue.SetAnchor(1, 0.5f);
            // Right-anchored at 850, so the ID text grows leftwards from near the board's right
            // edge.
            m_labelKakaoIDValue.SetPosition(850, 360);
            m_labelKakaoIDValue.color = DGUTIL.ToColor("C0F8FF");
            m_labelKakaoIDValue.outlineColor = DGUTIL.ToColor("142A3F");
            m_labelKakaoIDValue.isOutline = true;
            m_labelKakaoIDValue.outlineOffset = 2.0f;
            // The ID is read once here; nothing in this panel refreshes the label later.
            m_labelKakaoIDValue.text = MainApp.instance.GamePlayer.GetKakaUserID().ToString();
            AddChild(m_labelKakaoIDValue);
        }

        if (m_sprKakaoUnlink == null)
        {
            m_sprKakaoUnlink = GLUISprite.Create();
            m_sprKakaoUnlink.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "board_seting_menu_1");
            m_sprKakaoUnlink.SetPosition(30, 170);
            // 130 high, so the row's centre is 170 + 65 = 235, where its labels and button sit.
            m_sprKakaoUnlink.SetScale(900 / m_sprKakaoUnlink.contentSize.x, 130 / m_sprKakaoUnlink.contentSize.y);
            AddChild(m_sprKakaoUnlink);
        }

        if (m_labelKakaoUnlinkDesc == null)
        {
            m_labelKakaoUnlinkDesc = GLUILabel.Create();
            m_labelKakaoUnlinkDesc.fontSize = 30;
            m_labelKakaoUnlinkDesc.SetAnchor(0, 0.5f);
            m_labelKakaoUnlinkDesc.SetPosition(90, 235);
            m_labelKakaoUnlinkDesc.color = DGUTIL.ToColor("C0F8FF");
            m_labelKakaoUnlinkDesc.outlineColor = DGUTIL.ToColor("142A3F");
            m_labelKakaoUnlinkDesc.isOutline = true;
            m_labelKakaoUnlinkDesc.outlineOffset = 2.0f;
            m_labelKakaoUnlinkDesc.text = Singleton<SpecManager>.Instance.GetText_Value("ui_setting_account_value_4");
            AddChild(m_labelKakaoUnlinkDesc);
        }

        if (m_btnKakaoUnlink == null)
        {
            m_btnKakaoUnlink = GLUIButton.Create();
            m_btnKakaoUnlink.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_orange_normal");
            m_btnKakaoUnlink.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_orange_press");
            m_btnKakaoUnlink.SetAnchor(1, 0.5f);
            m_btnKakaoUnlink.SetPosition(890, 235);
            m_btnKakaoUnlink.SetScale(230 / m_btnKakaoUnlink.contentSize.x, 100 / m_btnKakaoUnlink.contentSize.y);
            // Clicking opens a confirmation instead of unlinking at once.
            m_btnKakaoUnlink.Clicked += OnKakaoUnlink_Clicked;
            AddChild(m_btnKakaoUnlink);
        }

        if (m_labelKakaoUnlink == null)
        {
            m_labelKakaoUnlink = GLUILabel.Create();
            m_labelKakaoUnlink.fontSize = 40;
            m_labelKakaoUnlink.SetAnchor(0.5f, 0.5f);
            m_labelKakaoUnlink.SetPosition(775, 235);
            m_labelKakaoUnlink.color = DGUTIL.ToColor("FFFFFF");
            m_labelKakaoUnlink.outlineColor = DGUTIL.ToColor("000000");
            m_labelKakaoUnlink.isOutline = true;
            m_labelKakaoUnlink.outlineOffset = 2.0f;
            m_labelKakaoUnlink.text = Singleton<SpecManager>.Instance.GetText_Value("ui_setting_account_unlink_title");
            AddChild(m_labelKakaoUnlink);
        }
    }


    //메시지 허가
    private void OnMsgDenial_Clicked(object sender, EventArgs e)
    {
        // Non-button senders are ignored; otherwise the click only forwards to KakaoMsgBlocked.
        if (sender is GLUIButton)
        {
            GLUIButton tButton = sender as GLUIButton;

            Singleton<InAppBillingManager>.Instance.KakaoMsgBlocked();
        }

    }


    //이미지 보이지 않게 하기
    private void OnImageOff_Clicked(object sender, EventArgs e)
    {
        if (sender is GLUIButton)
        {
            // The cast is needed to read the button's current selected state.
            GLUIButton tButton = sender as GLUIButton;

            int nView = 0;

            // The request asks for the opposite of the current checkbox: unselected sends 1,
            // selected sends 0. The checkbox itself does not change until the reply arrives.
            if (tButton.selected == false)
            {
                nView = 1;
            }
            else
            {
                nView = 0;
            }

            HEROUserShareKakaoImageSetCommand tSetCommand = new HEROUserShareKakaoImageSetCommand();
            tSetCommand.nShareKakaoImage = nView;
            // The reply comes through Completed, so the handler is attached before Send.
            tSetCommand.Completed += OnHEROUserShareKakaoImageSetCommand_Complated;
            tSetCommand.Send();
        }
    }


    private void OnHEROUserShareKakaoImageSetCommand_Complated(object sender, EventArgs e)
    {
        // The sender is cast directly, so this handler fits only the command type sent above.
        HEROUserShareKakaoImageSetCommand tCommand = (HEROUserShareKakaoImageSetCommand)sender;

        Response tResponse = tCommand.response as Response;
        HEROUserShareKakaoImageSetResponse tLoginResponse = tResponse as HEROUserShareKakaoImageSetResponse;

        // Success is the literal string "true"; anything else is only logged.
        if (tLoginResponse.strSuccess == "true")
        {
            // The checkbox is set from the user data rather than from the requested value, so it
            // shows whatever flag the player record holds after the reply.
            if (MainApp.instance.GamePlayer.tUserData.nShareKakaoImage == 1)
            {
                m_btnImageOff.selected = true;
            }
            else
            {
                m_btnImageOff.selected = false;
            }

            // Passes the player's UID as a string, plus the nickname, image URL and current share
            // flag, to DGUserImageDataManager.
            Singleton<DGUserImageDataManager>.Instance.AddUserImageData(
                MainApp.instance.GamePlayer.tUserData.nUserUID.ToString(),
                MainApp.instance.GamePlayer.tUserData.strGameNickName,
                MainApp.instance.GamePlayer.tUserData.strGoogleImageURL,
                MainApp.instance.GamePlayer.tUserData.nShareKakaoImage);
        }
        else      //에러
        {
            Debug.Log("error");
        }
    }


    private void OnKakaoUnlink_Clicked(object sender, EventArgs e)
    {
        // A new popup is created on each click.
        UIQuickStorePopup tQuickStorePopup = UIQuickStorePopup.Create();

        // Opens a two-button confirmation; the title reuses the unlink button's caption, and
        // OnUnlinkGame is the only handler passed, in the final argument.
        tQuickStorePopup.InitTwoButtonQuickStorePopup(
                Singleton<SpecManager>.Instance.GetText_Value("ui_setting_account_unlink_title"),                                                           //제목
                Singleton<SpecManager>.Instance.GetText_Value("ui_logout_btn_2"),                                                           //왼쪽 버튼
                Singleton<SpecManager>.Instance.GetText_Value("ui_setting_account_unlink_confirm"),
                0,
                0,
                string.Format(Singleton<SpecManager>.Instance.GetText_Value("ui_setting_account_unlink_des_1")),
                null,
                OnUnlinkGame);       //왼쪽 버튼벤트
        tQuickStorePopup.Open();
    }

    private void OnUnlinkGame(object sender, EventArgs e)
    {

        // Unlinking first sends the share-image flag set to 0 through the same command the toggle
        // uses; the disconnect waits for its reply.
        HEROUserShareKakaoImageSetCommand tSetCommand = new HEROUserShareKakaoImageSetCommand();
        tSetCommand.nShareKakaoImage = 0;
        tSetCommand.Completed += OnHEROUnlinkGameCommand_Complated;
        tSetCommand.Send();

    }

    private void OnHEROUnlinkGameCommand_Complated(object sender, EventArgs e)
    {
        HEROUserShareKakaoImageSetCommand tCommand = (HEROUserShareKakaoImageSetCommand)sender;

        Response tResponse = tCommand.response as Response;
        HEROUserShareKakaoImageSetResponse tLoginResponse = tResponse as HEROUserShareKakaoImageSetResponse;

        // KakaoAppUnConnect is called only on Android; on other platforms the completed command
        // leads to nothing further.
        if(Application.platform == RuntimePlatform.Android)
        {
            Singleton<InAppBillingManager>.Instance.KakaoAppUnConnect();

        }


    }


    public static UILayerUnLink Create()
    {
       return GLUtil.CreateComponent<UILayerUnLink>();
    }

}
