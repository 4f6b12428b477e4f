/*
 * Shows a coupon entry panel and redeems coupons. OnGUI draws an immediate-mode text field every
 * frame over the m_sprCouponIDField sprite, converting that sprite's rectangle to screen pixels,
 * and stores what is typed in m_strCouponID. The confirm button sends that text in a coupon-reward
 * command. On a successful response the field is cleared, the lobby is reinitialised and the
 * reward goods are stashed. The rewards then go to a notice popup, shown after a hero-card draw
 * animation when a hero card is among them.
 */
using System;
using UnityEngine;
    
public class UILayerCoupon : GLUILayer
{
        // =========================================================
        GLUISprite              m_sprOption;
        GLUILabel               m_labelTitle;
        public GLUIButton       m_btnCoupon;
        GLUILabel               m_labelCoupon;
        GUISkin                 m_guiSkin;

        /// <summary>
        /// Written by OnGUI on every frame the field is drawn, and read when the confirm button is
        /// clicked.
        /// </summary>
        public string           m_strCouponID;

    public string strCouponID
    {
        get
        {
            return m_strCouponID;
        }
    }

        GLUISprite              m_sprCouponIDField;

        /// <summary>
        /// OnGUI draws the text field only while this is true.
        /// </summary>
        bool                    m_IsDrawTextField = true;

        /// <summary>
        /// Written in the completion handler and read later in OnBuyHeroDirection_Closed, which may
        /// run after the hero popup closes.
        /// </summary>
        STRUCT_GOODS[]          m_arrayRewardGoods; //reward popup을 띄우기전에 받은 아이템을 일시 저장해줄 용도
    // ---------------------------------------------------------
    public const int kContentWidth = 960;
    public const int kContentHeight = 600;
    // =========================================================
    protected override void OnAwake()
    {
        base.OnAwake();

        this.SetContentSize(kContentWidth, kContentHeight);

        float posX = 30;
        float posY = 160;

        // 보상 창
        //====================================================================
        if (m_sprOption == null)
        {
            m_sprOption = GLUISprite.Create();
            m_sprOption.SetSpriteFrame(TK2DSCManager.Instance.GetData("SCSubpage"), "board_seting_menu_2");
            m_sprOption.SetPosition(posX, posY);
            // Stretches the frame to 900 × 300 whatever the sprite's native size is.
            m_sprOption.SetScale(900f / m_sprOption.contentSize.x, 100f * 3 / m_sprOption.contentSize.y);



            this.AddChild(m_sprOption);
        }


        if (m_labelTitle == null)
        {
            m_labelTitle = GLUILabel.Create();
            m_labelTitle.fontSize = 40;
            m_labelTitle.SetAnchor(0.5f, 0.5f);
            m_labelTitle.SetPosition(posX + 450, posY + 230);
            m_labelTitle.color = DGUTIL.ToColor("C0F8FF");
            m_labelTitle.outlineColor = DGUTIL.ToColor("142A3F");
            m_labelTitle.isOutline = true;
            m_labelTitle.outlineOffset = 2;
            m_labelTitle.text = SpecManager.Instance.GetText_Value("ui_setting_cupon_des_1");
            this.AddChild(m_labelTitle);
        }

        m_strCouponID = string.Empty;

        if (m_sprCouponIDField == null)
        {
            m_sprCouponIDField = GLUISprite.Create();
            m_sprCouponIDField.SetSpriteFrame(TK2DSCManager.Instance.GetData("SCDGCommon"), "sprite_login_text_box");
            m_sprCouponIDField.SetAnchor(0.5f, 0);
            m_sprCouponIDField.SetPosition(posX + 450f, posY + 120 - 60 + 0);
            // Scales the field sprite to 840 × 100. OnGUI takes the text field's screen rectangle
            // from this sprite, so changing its size or position moves the input box too.
            m_sprCouponIDField.SetScale(840f / m_sprCouponIDField.contentSize.x, 100f / m_sprCouponIDField.contentSize.y);
            m_sprCouponIDField.visible = true;

            this.AddChild(m_sprCouponIDField);
        }

        // 청구 버튼
        if (m_btnCoupon == null)
        {
            m_btnCoupon = GLUIButton.Create();
            m_btnCoupon.SetRegularSpriteFrame(0, TK2DSCManager.Instance.GetData("SCCommon"), "button_sky_normal");
            m_btnCoupon.SetRegularSpriteFrame(1, TK2DSCManager.Instance.GetData("SCCommon"), "button_sky_press");
            m_btnCoupon.SetRegularSpriteFrame(2, TK2DSCManager.Instance.GetData("SCCommon"), "button_check_disable_normal");
            m_btnCoupon.SetScale(320f / m_btnCoupon.contentSize.x, 100f / m_btnCoupon.contentSize.y);
            // Half of the 320-wide scaled button is subtracted, so the button is centred on the
            // 960-wide layer.
            m_btnCoupon.SetPosition(contentSize.x / 2 - 160, 40);
            m_btnCoupon.Clicked += new EventHandler(OnCouponRewardButton_Clicked);
            this.AddChild(m_btnCoupon);
        }

        if (m_labelCoupon == null)
        {
            m_labelCoupon = GLUILabel.Create();
            m_labelCoupon.fontSize = 40;
            m_labelCoupon.SetAnchor(0.5f, 0.5f);
            // The +160 and +50 offsets are half of the 320 × 100 size the button is scaled to,
            // placing the label at the button's middle.
            m_labelCoupon.SetPosition(m_btnCoupon.position.x + 320 / 2, m_btnCoupon.position.y + 50);
            m_labelCoupon.text = SpecManager.Instance.GetText_Value("ui_setting_cupon_confirm");
            m_labelCoupon.color = DGUTIL.ToColor("ffffff");
            m_labelCoupon.isOutline = true;
            m_labelCoupon.outlineOffset = 2;
            m_labelCoupon.outlineColor = DGUTIL.ToColor("37638d");
            this.AddChild(m_labelCoupon);
        }
    }

    void OnGUI()
    {
        if (m_IsDrawTextField == false)
        {
            return;
        }

        if (m_guiSkin == null)
        {
            // The active skin is copied once and reused, so changing its font and text-field style
            // does not alter the shared GUI.skin asset.
            m_guiSkin = (GUISkin)GameObject.Instantiate(GUI.skin);
        }

        m_guiSkin.font = DGUTIL.CommonFont("CWCL");


        tk2dCamera camera = tk2dCamera.Instance;

        // 보상 필드 box
        var boxCoupon_RED_World = LocalToParent(m_sprCouponIDField.boundingRect);
        var backRect_RED_World = LocalToParent(new Rect(0, 0, 1920f, 1080f));
        // Turns the field's bottom edge into a y measured down from the top of a 1920 × 1080 back
        // rect, less this layer's centre y. This is needed because IMGUI places rectangles from
        // the top of the screen.
        float reverseYMin_RED_World = backRect_RED_World.yMax - (m_sprCouponIDField.boundingRect.center.y - m_sprCouponIDField.boundingRect.height / 2) - boundingRect.center.y;
        var left_RED_World = new Vector2(boxCoupon_RED_World.xMin, boxCoupon_RED_World.yMin);
        var right_RED_World = new Vector2(boxCoupon_RED_World.xMax, boxCoupon_RED_World.yMax);
        // Keeps the flipped top, while width and height still come from the field's world-space
        // bounds.
        Rect rect_RED_World = new Rect(left_RED_World.x, reverseYMin_RED_World, right_RED_World.x - left_RED_World.x, right_RED_World.y - left_RED_World.y);

        //------------------------------------------------------------------------------
        // RED_Screen

        Vector3 boxCoupon_left_RED_Screen = camera.SettingsRoot.GetComponent<Camera>().WorldToScreenPoint(new Vector2(rect_RED_World.xMin, rect_RED_World.yMin));
        Vector3 boxCoupon_right_RED_Screen = camera.SettingsRoot.GetComponent<Camera>().WorldToScreenPoint(new Vector2(rect_RED_World.xMax, rect_RED_World.yMax));

        float boxCoupon_width_RED_Screen = boxCoupon_right_RED_Screen.x - boxCoupon_left_RED_Screen.x;
        // The camera's screen points for the two corners give the box size in real pixels, so the
        // field follows the device resolution.
        float boxCoupon_height_RED_Screen = boxCoupon_right_RED_Screen.y - boxCoupon_left_RED_Screen.y;

        //-------------------------------------------------------------------------------------------

        m_guiSkin.textField.fontSize = (int)(boxCoupon_height_RED_Screen * 0.7f);
        m_guiSkin.textField.alignment = TextAnchor.MiddleLeft;

        GUI.skin = m_guiSkin;
        // A fully transparent background lets the field sprite show through under the typed text.
        GUI.backgroundColor = new Color(1, 1, 1, 0);

        // GUI.TextField returns the edited string each frame, so assigning it back is what keeps
        // the typed coupon ID.
        m_strCouponID = GUI.TextField(new Rect(boxCoupon_left_RED_Screen.x, boxCoupon_left_RED_Screen.y, boxCoupon_width_RED_Screen, boxCoupon_height_RED_Screen), m_strCouponID, m_guiSkin.textField);

    }

    void OnSettingButton_Clicked(object sender, EventArgs e)
    {
        if (sender is GLUIButton)
        {
            GLUIButton btn = sender as GLUIButton;

            if (btn.selected == false)
            {
                btn.selected = true;
                btn.touchEnabled = false;
            }


        }
    }

    void OnCouponRewardButton_Clicked(object sender, EventArgs e)
    {
        HEROEventCouponRewardCommand cmd = new HEROEventCouponRewardCommand();
        cmd.Completed += new EventHandler(OnCouponRewardCommand_Completed);
        // Sends whatever is in the field at click time, including an empty string.
        cmd.strCouponID = m_strCouponID;
        cmd.Send();
    }

    void OnCouponRewardCommand_Completed(object sender, EventArgs e)
    {
        HEROEventCouponRewardCommand cmd = (HEROEventCouponRewardCommand)sender;

        Response rsp = cmd.response;

        HEROEventCouponRewardResponse rspCoupon = rsp as HEROEventCouponRewardResponse;

        // Success is signalled by the literal string "true". Any other value leaves the typed ID
        // and the UI unchanged.
        if (rspCoupon.strSuccess == "true")
        {
            m_strCouponID = string.Empty;

            // The lobby is reinitialised before any popup appears, so the popups run against
            // refreshed player data.
            MainApp.instance.GamePlayer.LobbyReInit();

            // This must be stored before either branch below, because OnBuyHeroDirection_Closed
            // reads it.
            m_arrayRewardGoods = rspCoupon.arrayRewardGoods;

            bool bHeroGetAction = false;
            for (int i = 0; i < rspCoupon.arrayRewardGoods.Length; ++i)
            {
                if (rspCoupon.arrayRewardGoods[i].nGoodsType == DGDEFINE.GOODS_TYPE_HEROCARD)
                {
                    bHeroGetAction = true;
                    break;
                }
            }


            if (bHeroGetAction)
            {
                // Builds a one-entry shop product priced at 0 rubies so the purchase-direction
                // popup can replay the hero-card reward as a draw.
                STRUCT_SHOPPRODCUTDATA[] rewardData = new STRUCT_SHOPPRODCUTDATA[1];

                rewardData[0] = new STRUCT_SHOPPRODCUTDATA();

                rewardData[0].nPriceGoodsType = DGDEFINE.GOODS_TYPE_RUBY;
                rewardData[0].nPriceGoodsValue = 0;
                rewardData[0].nBuyGoodsType = DGDEFINE.GOODS_TYPE_HEROCARD;

                // The loop does not stop at the first hero card, so when several are rewarded the
                // value of the last one is used.
                for (int i = 0; i < rspCoupon.arrayRewardGoods.Length; ++i)
                {
                    if (rspCoupon.arrayRewardGoods[i].nGoodsType == DGDEFINE.GOODS_TYPE_HEROCARD)
                    {
                        rewardData[0].nBuyGoodsValue = rspCoupon.arrayRewardGoods[i].nGoodsValue;
                    }
                }              

                UIPopupBuyHeroDirection popup = UIPopupBuyHeroDirection.Create();
                popup.InitPopupBuyHeroDirection(rewardData);
                popup.Closed += new EventHandler(OnBuyHeroDirection_Closed);
                popup.Open();


            }  
            else
            {
                // With no hero card there is nothing to animate, so the notice popup opens at once
                // through the same handler.
                OnBuyHeroDirection_Closed(null, null);
            }

        }
    }


    void OnBuyHeroDirection_Closed(object sender, EventArgs e)
    {
        MainApp.instance.GamePlayer.OpenSimpleNoticePopup(m_arrayRewardGoods);

        // Popup slot 1 is treated as the lobby main screen, and its goods bar is refreshed to show
        // the new currencies.
        if (MainApp.instance.GamePlayer.xCurrentPopup[1] != null)
        {
            (MainApp.instance.GamePlayer.xCurrentPopup[1] as UILobbyMain).UpdateGoodsBar();
        }

    }

    public static UILayerCoupon Create()
    {
        return GLUtil.CreateComponent<UILayerCoupon>();
    }
}
