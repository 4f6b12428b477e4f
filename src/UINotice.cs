/*
 * Builds a full-screen notice popup with layered background boards, a notice board layer, a title,
 * a close button and a "view option" check button. It also runs a start-package purchase flow, in
 * which each server reply or billing event triggers the next step. OnAwake creates and places
 * every child, and each child is built only while its field is still null. The check button stores
 * the time the notice may show again in ConfigManager, measured from the moment the popup awoke.
 * Update closes the popup on the platform back key, but only when no visible sibling is in front
 * of it.
 */
using System;
using System.IO;
using UnityEngine;

public class UINotice : GLUIPopup
{
    /// <summary>
    /// Hides the base class constants so that OnAwake sizes this popup and its dimmed background to
    /// a 1920x1080 virtual canvas.
    /// </summary>
    public new const int kContentWidth = 1920;
    public new const int kContentHeight = 1080;

    private GLUIButton m_btnBuyDetail;
    private GLUIButton m_btnViewOption;
    private GLUIButton m_btnClose;


    private GLUISprite m_sprBG;
    private GLUISprite m_sprBG_2;
    private GLUISprite m_sprBG_3;
    private GLUISprite m_sprBG_4;

    private GLUILabel m_labelViewOption;

    private UILayerNoticeBoard m_xNoticeBoard;

    private GLUIButton m_btnBuyButton;

    private GLUISprite m_sprProductBuyGoods;

    private GLUISprite m_sprPriceBG;

    private GLUILabel m_labelPrice;

    public SPEC_SHOP specShop;

    /// <summary>
    /// Base offset for most child positions. OnAwake sets it before building children, so changing
    /// it afterwards does not move children already placed.
    /// </summary>
    public float m_fOffsetX;
    public float m_fOffsetY;

    /// <summary>
    /// Time captured once in OnAwake. Both states of the view option button compute the next notice
    /// time from it, not from the moment of the click.
    /// </summary>
    private int m_nViewStartTime;

    private GLUILabel m_labelNotice1;
    private GLUILabel m_labelNotice2;

    public UINotice() { }

    protected override void OnAwake()
    {
        base.OnAwake();

        // The size, the centre anchor and the position at half the virtual screen together centre
        // the popup on screen.
        SetContentSize(kContentWidth, kContentHeight);
        SetAnchor(0.5f, 0.5f);
        this.position = GLScreen.virtualSize * 0.5f;

        m_nViewStartTime = MainApp.instance.GamePlayer.GetTimeSecond();

        m_fOffsetX = 110;
        m_fOffsetY = 50;

        if (m_sprBG == null)
        {
            m_sprBG = GLUISprite.Create();
            m_sprBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "BG_pause");
            // Scales the sprite by the target size divided by its own content size, so it fills
            // exactly 1920x1080 whatever the frame's pixel size.
            m_sprBG.SetScale(kContentWidth / m_sprBG.contentSize.x, kContentHeight / m_sprBG.contentSize.y);
            AddChild(m_sprBG);
        }

        if (m_sprBG_3 == null)
        {
            m_sprBG_3 = GLUISprite.Create();
            m_sprBG_3.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "board_friend_list");
            // The same scaling gives a 1700x940 board. Along with the 1700x210 strip and the
            // 1700x92 title bar below, all three share the x of 110.
            m_sprBG_3.SetScale(1700 / m_sprBG_3.contentSize.x, 940 / m_sprBG_3.contentSize.y);
            m_sprBG_3.SetPosition(m_fOffsetX, m_fOffsetY);
            AddChild(m_sprBG_3);
       
        }

        if (m_sprBG_4 == null)
        {
            m_sprBG_4 = GLUISprite.Create();
            m_sprBG_4.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "board_friend_list_add_1");
            m_sprBG_4.SetScale(1700 / m_sprBG_4.contentSize.x, 210 / m_sprBG_4.contentSize.y);
            m_sprBG_4.SetPosition(m_fOffsetX, m_fOffsetY);
            AddChild(m_sprBG_4);
        }

        if (m_sprBG_2 == null)
        {
            m_sprBG_2 = GLUISprite.Create();
            m_sprBG_2.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "board_friend_name_bar");
            m_sprBG_2.SetScale(1700 / m_sprBG_2.contentSize.x, 92 / m_sprBG_2.contentSize.y);
            m_sprBG_2.SetPosition(110, 900);
            AddChild(m_sprBG_2);
        }

        if (m_xNoticeBoard == null)
        {
            m_xNoticeBoard = UILayerNoticeBoard.Create();
            // The anchor at (0, 1) makes (135, 900) the board's top-left corner, so its content
            // hangs down from the title bar's y.
            m_xNoticeBoard.SetPosition(135, 900);
            m_xNoticeBoard.SetAnchor(0, 1f);
            AddChild(m_xNoticeBoard);
        }

        if (m_labelViewOption == null)
        {
            m_labelViewOption = GLUILabel.Create();
            m_labelViewOption.fontSize = 40;
            m_labelViewOption.SetAnchor(0, 0.5f);
            // With the offsets of 110 and 50, this places the label's left edge at (250, 126), to
            // the right of the check button at (140, 90).
            m_labelViewOption.SetPosition(m_fOffsetX + 140, m_fOffsetY + 76);
            m_labelViewOption.text = Singleton<SpecManager>.Instance.GetText_Value("ui_notice_banner_view_option");
            m_labelViewOption.color = DGUTIL.ToColor("FFFFFF");
            m_labelViewOption.isOutline = true;
            m_labelViewOption.outlineOffset = 2;
            m_labelViewOption.outlineColor = DGUTIL.ToColor("000000");
            AddChild(m_labelViewOption);
        }

        if (m_btnBuyDetail == null)
        {
            m_btnBuyDetail = GLUIButton.Create();
            // The transparent frame and the explicit 200x40 size give an invisible hit area at
            // (1460, 320).
            m_btnBuyDetail.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "Transparency");
            m_btnBuyDetail.SetContentSize(200, 40);
            m_btnBuyDetail.SetAnchor(0.5f, 0.5f);
            m_btnBuyDetail.SetPosition(m_fOffsetX + 1350, m_fOffsetY + 270);
            AddChild(m_btnBuyDetail);
        }

        if (m_btnViewOption == null)
        {
            m_btnViewOption = GLUIButton.Create();
            m_btnViewOption.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_check_disable_normal");
            m_btnViewOption.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_check_disable_press");
            m_btnViewOption.SetRegularSpriteFrame(2, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_check_disable_normal");
            m_btnViewOption.SetSelectedSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_check_activate_normal");
            m_btnViewOption.SetSelectedSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_check_activate_press");
            m_btnViewOption.SetPosition(m_fOffsetX + 30, m_fOffsetY + 40);
            m_btnViewOption.SetScale(80/m_btnViewOption.contentSize.x, 80 / m_btnViewOption.contentSize.y);
            // Frames 0 to 2 are for the unchecked state and the selected frames are for the
            // checked state. The click handler flips `selected`, which switches between the two
            // sets.
            m_btnViewOption.Clicked +=new EventHandler(OnViewOptionButton_Clicked);
            AddChild(m_btnViewOption);
        }

        if (m_btnClose == null)
        {
            m_btnClose = GLUIButton.Create();
            m_btnClose.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_close_normal");
            m_btnClose.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_close_press");
            // With the offsets, this puts the close button at (1770, 940), near the top-right
            // corner of the 1700x940 board.
            m_btnClose.SetPosition(m_fOffsetX + 1660, m_fOffsetY + 890);
            m_btnClose.SetScale(120 / m_btnClose.contentSize.x, 120 / m_btnClose.contentSize.y);
            m_btnClose.Clicked += OnBackButton_Clicked;
            AddChild(m_btnClose);
        }

        if (m_labelNotice1 == null)
        {
            m_labelNotice1 = GLUILabel.Create();
            // (960, 946) is the horizontal centre of the 1920-wide canvas, level with the title
            // bar.
            m_labelNotice1.SetPosition(960, 946);
            m_labelNotice1.SetAnchor(0.5f, 0.5f);
            m_labelNotice1.text = Singleton<SpecManager>.Instance.GetText_Value("ui_notice_banner_title");
            m_labelNotice1.color = DGUTIL.ToColor("1f2a47");
            m_labelNotice1.fontSize = 50;
            m_labelNotice1.isOutline = true;
            m_labelNotice1.outlineOffset = 2;
            m_labelNotice1.outlineColor = DGUTIL.ToColor("5ccfe5");
            AddChild(m_labelNotice1);
        }
    }

    public void InitStartEventPopup()
    {
    }

    private void onBuyButtonClicked(object sender, System.EventArgs e)
    {
        HEROEventStartPackageCheckCommand cmd = new HEROEventStartPackageCheckCommand();
        // The server checks this package id before any purchase starts. InAppBuyItem later uses
        // the same id.
        cmd.strStartPackageID = "calnetra_event_1";

        cmd.Completed += new System.EventHandler(OnStartPackageCheckCommand_Completed);
        cmd.Send();
    }

    private void OnStartPackageCheckCommand_Completed(object sender, System.EventArgs e)
    {
        HEROEventStartPackageCheckCommand cmd = (HEROEventStartPackageCheckCommand)sender;
        Response rp = cmd.response;

        HEROEventStartPackageCheckResponse res = rp as HEROEventStartPackageCheckResponse;

        // If strSuccess is anything other than "true", nothing is shown and the popup stays open.
        if (res.strSuccess == "true")
        {
            // A check value of 0 allows the purchase. Any other value shows a notice, stores
            // start-event state 2 and closes the popup without buying.
            if (res.nCheckValue == 0)
            {
                // The receive handler is registered before the purchase starts, so that the
                // completed purchase is routed to OnStartEventProductBuy.
                Singleton<InAppBillingManager>.Instance.AddProductReceiveEvent(OnStartEventProductBuy);
                Singleton<InAppBillingManager>.Instance.InAppBuyItem("calnetra_event_1");
            }
            else
            {
                MainApp.instance.GamePlayer.OpenSimpleNoticePopup(Singleton<SpecManager>.Instance.GetText_Value("ui_setting_cupon_des_5"));
                Singleton<ConfigManager>.Instance.SetStartEvent1002(2);
                Close(10);
            }
        }
    }

    private void OnStartEventProductBuy(object sender, System.EventArgs e)
    {
        // Asks the server for the package reward once the billing manager reports the product as
        // received.
        HEROEventStartPackageRewardCommand cmd = new HEROEventStartPackageRewardCommand();
        cmd.Completed += new System.EventHandler(OnCouponRewardCommand_Completed);
        cmd.Send();

        // 이벤트 핸들러 제거.
        Singleton<InAppBillingManager>.Instance.RemoveProductReceiveEvent(OnStartEventProductBuy);
    }

    /// <summary>
    /// Handles the reward reply. On success it shows the reward goods, stores start-event state 2
    /// and closes the popup.
    /// </summary>
    private void OnCouponRewardCommand_Completed(object sender, System.EventArgs e)
    {
        HEROEventStartPackageRewardCommand cmd = (HEROEventStartPackageRewardCommand)sender;
        Response rp = cmd.response;

        HEROEventStartPackageRewardResponse res = rp as HEROEventStartPackageRewardResponse;

        if (res.strSuccess == "true")
        {
            MainApp.instance.GamePlayer.OpenSimpleNoticePopup(res.arrayRewardGoods);
            Singleton<ConfigManager>.Instance.SetStartEvent1002(2);


            Close(10);
        }
        else if (res.nErrorCode == -13901)
        {
            MainApp.instance.GamePlayer.OpenSimpleNoticePopup(Singleton<SpecManager>.Instance.GetText_Value("ui_setting_cupon_des_5"));
        }
        else if (res.nErrorCode == -13902)
        {
            MainApp.instance.GamePlayer.OpenSimpleNoticePopup(Singleton<SpecManager>.Instance.GetText_Value("ui_setting_cupon_des_5"));
        }
        else if (res.nErrorCode == -13903)
        {
            MainApp.instance.GamePlayer.OpenSimpleNoticePopup(Singleton<SpecManager>.Instance.GetText_Value("ui_setting_cupon_des_5"));
        }
        else
        {
            MainApp.instance.GamePlayer.OpenSimpleNoticePopup(res.nErrorCode.ToString());
        }

    }

    private void OnViewOptionButton_Clicked(object sender, EventArgs e)
    {
        if ( sender is GLUIButton )
        {
            GLUIButton btnViewButton = sender as GLUIButton;
            
            // Checking the box stores the start time plus 86400. For example, a start time of 1000
            // stores 87400. Unchecking stores the start time itself.
            if ( btnViewButton.selected == false )
            {
                btnViewButton.selected = true;
                
                // 다음 공지사항 확인 시간 설정.
                Singleton<ConfigManager>.Instance.SetNextNoticeView(m_nViewStartTime+86400);
            }
            else
            {
                btnViewButton.selected = false;

                // 다음 공지사항 확인 시간 설정.
                Singleton<ConfigManager>.Instance.SetNextNoticeView(m_nViewStartTime);
            }
        }
    }

    private void OnBuyDetailButton_Clicked(object sender, EventArgs e)
    {
        // Opens a separate big popup with the return policy title and text. It has no close
        // callback, so this popup's state is unchanged.
        UIPopupBig buyDetailPopup = UIPopupBig.Create();
        buyDetailPopup.InitBigPopup(Singleton<SpecManager>.Instance.GetText_Value("ui_return_policy_title"), Singleton<SpecManager>.Instance.GetText_Value("ui_return_policy_des_1"), null);
        buyDetailPopup.Open();
    }

    public void Update()
    {
        // Android uses Escape and other platforms use Backspace. The iPhone player skips the key
        // check entirely.
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyUp(KeyCode.Escape) && this.parent is GLUIColorLayer)
            {
                GLUIColorLayer colorLayer = this.parent as GLUIColorLayer;
                // The loop looks at each visible child of the parent layer. If any of them has a
                // smaller z than this popup, the key press is left to that child.
                for (int i = 0; i < colorLayer.childrenCount; ++i)
                {
                    if (colorLayer.ChildAt(i).visible == false)
                        continue;

                    if (this.transform.position.z > colorLayer.ChildAt(i).transform.position.z)
                        return;
                }

                // Closes the popup in the same way as the close button, then plays the button
                // sound.
                OnBackButton_Clicked(null, null);
                AudioManager.instance.PlaySfx("btn_common_2");
            }
        }
        else if (Application.platform != RuntimePlatform.IPhonePlayer)
        {
            if (Input.GetKeyUp(KeyCode.Backspace) && this.parent is GLUIColorLayer)
            {
                GLUIColorLayer colorLayer = this.parent as GLUIColorLayer;
                for (int i = 0; i < colorLayer.childrenCount; ++i)
                {
                    if (colorLayer.ChildAt(i).visible == false)
                        continue;

                    if (this.transform.position.z > colorLayer.ChildAt(i).transform.position.z)
                        return;
                }

                OnBackButton_Clicked(null, null);
                AudioManager.instance.PlaySfx("btn_common_2");
            }
        }
    }

    private void OnBackButton_Clicked(object sender, System.EventArgs e)
    {
        // The close button and the back key both call Close(2). The slide-out and the reward paths
        // use Close(10).
        Close(2);
    }

    private void OnCloseAniFinished(object sender, EventArgs e)
    {
        Close(10);
    }

    private void OnCloseButton_Clicked(object sender, System.EventArgs e)
    {
        // Slides the popup left by one virtual screen width over 0.2 seconds. OnCloseAniFinished
        // then closes it once the move has finished.
        GLMoveBy cmd = GLMoveBy.Create(this, 0.2f, new Vector2(-GLScreen.virtualSize.x, 0));
        cmd.Finished += OnCloseAniFinished;

        RunAction(cmd);


    }

    private void OnSubPopup_Closed(object sender, System.EventArgs e)
    {
        // Shows this popup again only when the closing sender is a GLUIPopup. Other senders leave
        // its visibility unchanged.
        if ( sender is GLUIPopup )
            visible = true;
    }

    public static UINotice Create()
    {
        // Builds the popup as a component through GLUtil. The children are then created in
        // OnAwake.
        return GLUtil.CreateComponent<UINotice>();
    }
}
