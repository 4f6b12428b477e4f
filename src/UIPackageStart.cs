/*
 * Builds a full-screen popup for buying one start package and runs the purchase. OnAwake lays out
 * a background panel, a buy group (button, price board, currency icon, price label), paging
 * arrows, a page label, a close button, a return-policy hit area and a "hide" checkbox, all placed
 * from m_fOffsetX and m_fOffsetY. InitStartEventPopup then switches between checkbox mode and
 * paging mode. A purchase is a chain: the buy click sends a server check, a zero check value
 * starts the in-app purchase, the billing receive event sends a reward command, and its reply
 * records the package on the player and locks the buy button. The checkbox and a refused check
 * write a start-event setting through ConfigManager, and Update maps the platform back key to the
 * close path.
 */
using UnityEngine; 
using System; 
 

public class UIPackageStart : GLUIPopup { 
    /// <summary>
    /// Size of the content area in virtual units; the full-screen background sprite is scaled to
    /// exactly this size.
    /// </summary>
    public const int kContentWidth = 1920;
    public const int kContentHeight = 1080;
    private GLUIButton m_btnBuyDetail;
    private GLUIButton m_btnViewOption;
    private GLUIButton m_btnClose;
    private GLUISprite m_sprBG;
    private GLUISprite m_sprBG_2;
    private GLUILabel m_labelViewOption;

    private GLUIButton m_btnBuyButton;
    private GLUISprite m_sprProductBuyGoods;
    private GLUISprite m_sprPriceBG;
    private GLUILabel m_labelPrice;

    private GLUIButton m_btnLeftButton;
    private GLUIButton m_btnRightButton;
    private GLUILabel m_labelPageInfo;

    /// <summary>
    /// Origin of the layout inside the content area; every child below is positioned as an offset
    /// from it, so changing these moves the whole layout. OnAwake sets them to 110 and 70,
    /// overwriting any earlier value.
    /// </summary>
    public float m_fOffsetX;
    public float m_fOffsetY;

    public UIPackageStart() {}

    protected override void OnAwake() {
        base.OnAwake();

        // The content is anchored at its center and placed at the middle of the virtual screen, so
        // the 1920x1080 area covers the screen when the virtual size matches it.
        SetContentSize(kContentWidth, kContentHeight);
        SetAnchor(0.5f, 0.5f);
        position = GLScreen.virtualSize * 0.5f;

        m_fOffsetX = 110;
        m_fOffsetY = 70;

        // Each child is created only while its field is still null, so running OnAwake again does
        // not add duplicates.
        if (m_sprBG == null)
        {
            m_sprBG = GLUISprite.Create();
            m_sprBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "BG_pause");
            // Dividing the wanted size by the frame's own size gives the scale that stretches it
            // to that size; the same pattern sizes every sprite and button below.
            m_sprBG.SetScale(kContentWidth / m_sprBG.contentSize.x, kContentHeight / m_sprBG.contentSize.y);
            AddChild(m_sprBG);
        }

        if (m_sprBG_2 == null)
        {
            m_sprBG_2 = GLUISprite.Create();
            m_sprBG_2.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCEvent"), "sprite_event_image_2");
            // With offsets 110 and 70 and a 1700x940 size, the far edges land at 1810 and 1010,
            // leaving the same 110 and 70 margins on the far sides of the 1920x1080 area.
            m_sprBG_2.SetScale(1700 / m_sprBG_2.contentSize.x, 940 / m_sprBG_2.contentSize.y);
            m_sprBG_2.SetPosition(m_fOffsetX, m_fOffsetY);
            AddChild(m_sprBG_2);
        }

        if (m_labelViewOption == null)
        {
            m_labelViewOption = GLUILabel.Create();
            m_labelViewOption.fontSize = 40;
            // A left-middle anchor makes the text start at x offset 140, to the right of the
            // 80-wide checkbox placed at offset 30, and grow rightwards.
            m_labelViewOption.SetAnchor(0.0f, 0.5f);
            m_labelViewOption.SetPosition(m_fOffsetX + 140, m_fOffsetY + 76);
            m_labelViewOption.text = Singleton<SpecManager>.Instance.GetText_Value("ui_pop_checkbox");
            m_labelViewOption.color = DGUTIL.ToColor("FFFFFF");
            m_labelViewOption.isOutline = true;
            m_labelViewOption.outlineOffset = 2.0f;
            m_labelViewOption.outlineColor = DGUTIL.ToColor("000000");
            AddChild(m_labelViewOption);
        }

        // A 230x60 hit area using the Transparency frame; clicking it opens the return-policy
        // popup in OnBuyDetailButton_Clicked.
        if (m_btnBuyDetail == null)
        {
            m_btnBuyDetail = GLUIButton.Create();
            m_btnBuyDetail.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "Transparency");
            m_btnBuyDetail.SetContentSize(230, 60);
            m_btnBuyDetail.SetAnchor(0.5f, 0.5f);
            m_btnBuyDetail.SetPosition(m_fOffsetX + 1530, m_fOffsetY + 220);
            m_btnBuyDetail.Clicked += OnBuyDetailButton_Clicked;
            AddChild(m_btnBuyDetail);
        }

        if (m_btnViewOption == null)
        {
            m_btnViewOption = GLUIButton.Create();
            // The regular frames give the unchecked look and the selected frames the checked look;
            // OnViewOptionButton_Clicked flips selected between them.
            m_btnViewOption.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_check_disable_normal");
            m_btnViewOption.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_check_disable_press");
            m_btnViewOption.SetRegularSpriteFrame(2, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_check_disable_normal");
            m_btnViewOption.SetSelectedSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_check_activate_normal");
            m_btnViewOption.SetSelectedSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_check_activate_press");
            m_btnViewOption.SetPosition(m_fOffsetX + 30, m_fOffsetY + 40);
            m_btnViewOption.SetScale(80.0f / m_btnViewOption.contentSize.x, 80.0f / m_btnViewOption.contentSize.y);
            m_btnViewOption.Clicked += OnViewOptionButton_Clicked;
            AddChild(m_btnViewOption);
        }

        if (m_btnClose == null)
        {
            m_btnClose = GLUIButton.Create();
            m_btnClose.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_close_normal");
            m_btnClose.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_close_press");
            m_btnClose.SetPosition(m_fOffsetX + 1660, m_fOffsetY + 890);
            m_btnClose.SetScale(120.0f / m_btnClose.contentSize.x, 120.0f / m_btnClose.contentSize.y);
            // The close button uses OnBackButton_Clicked, the same path the back key takes in
            // Update.
            m_btnClose.Clicked += OnBackButton_Clicked;
            AddChild(m_btnClose);
        }

        // Shared origin of the buy group: the button, price board, currency icon and price label
        // are all offsets from (fPosX, fPosY), so the group moves together. Example: the button
        // sits at 960, 320 and the price label at 1156, 392.
        float fPosX = 850;
        float fPosY = 250;
        if (m_btnBuyButton == null)
        {
            m_btnBuyButton = GLUIButton.Create();
            m_btnBuyButton.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_sky_normal");
            m_btnBuyButton.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_sky_press");
            m_btnBuyButton.SetRegularSpriteFrame(2, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_disabel_normal");
            m_btnBuyButton.SetPosition(m_fOffsetX + fPosX, m_fOffsetY + fPosY);
            m_btnBuyButton.SetScale(340 / m_btnBuyButton.contentSize.x, 140 / m_btnBuyButton.contentSize.y);
            m_btnBuyButton.Clicked += onBuyButtonClicked;
            AddChild(m_btnBuyButton);

            // If the player already owns this package, the button is still created and added but
            // cannot be touched.
            if (MainApp.instance.GamePlayer.IsBuyStartPackage("calnetra_package_1013"))
            {
                m_btnBuyButton.touchEnabled = false;
            }
        }

        if (m_sprPriceBG == null)
        {
            m_sprPriceBG = GLUISprite.Create();
            m_sprPriceBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCharacter"), "board_character_hero_hold");
            m_sprPriceBG.SetPosition(m_fOffsetX + fPosX + 60, m_fOffsetY + fPosY + 44);
            m_sprPriceBG.SetScale(240.0f / m_sprPriceBG.contentSize.x, 60.0f / m_sprPriceBG.contentSize.y);
            AddChild(m_sprPriceBG);
        }

        if (m_labelPrice == null)
        {
            m_labelPrice = GLUILabel.Create();
            m_labelPrice.SetPosition(m_fOffsetX + fPosX + 196, m_fOffsetY + fPosY + 72);
            m_labelPrice.SetAnchor(0.5f, 0.5f);
            m_labelPrice.fontSize = 40;
            m_labelPrice.color = DGUTIL.ToColor("ffffff");
            m_labelPrice.isOutline = true;
            m_labelPrice.outlineOffset = 1.0f;
            m_labelPrice.outlineColor = DGUTIL.ToColor("000000");
            // The price text is the fixed number 10000 and is not read from billing data.
            m_labelPrice.text = string.Format("{0}", 10000);
            AddChild(m_labelPrice);
        }

        if (m_sprProductBuyGoods == null)
        {
            m_sprProductBuyGoods = GLUISprite.Create();
            // The icon frame name comes from DGDEFINE.GetGoodsTypeIconString for goods type 55.
            m_sprProductBuyGoods.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), DGDEFINE.GetGoodsTypeIconString(55));
            m_sprProductBuyGoods.SetScale(64.0f / m_sprProductBuyGoods.contentSize.x, 64.0f / m_sprProductBuyGoods.contentSize.y);
            m_sprProductBuyGoods.SetPosition(m_fOffsetX + fPosX + 30, m_fOffsetY + fPosY + 42);
            AddChild(m_sprProductBuyGoods);
        }

        if (m_btnLeftButton == null)
        {
            m_btnLeftButton = GLUIButton.Create();
            m_btnLeftButton.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "button_vip_left_normal");
            m_btnLeftButton.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "button_vip_left_press");
            m_btnLeftButton.SetRegularSpriteFrame(2, Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "button_vip_left_disable");
            m_btnLeftButton.SetPosition(m_fOffsetX + 590, m_fOffsetY + 10);
            m_btnLeftButton.SetScale(110.0f / m_btnLeftButton.contentSize.x, 140.0f / m_btnLeftButton.contentSize.y);
            m_btnLeftButton.Clicked += onLeftButtonClicked;
            AddChild(m_btnLeftButton);
            // The left arrow is created untouchable; only the right arrow leads anywhere, to
            // UIPackageAttrHero.
            m_btnLeftButton.touchEnabled = false;
        }
        if (m_btnRightButton == null)
        {
            m_btnRightButton = GLUIButton.Create();
            m_btnRightButton.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "button_vip_right_normal");
            m_btnRightButton.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "button_vip_right_press");
            m_btnRightButton.SetRegularSpriteFrame(2, Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "button_vip_right_disable");
            m_btnRightButton.SetPosition(m_fOffsetX + 990, m_fOffsetY + 10);
            m_btnRightButton.SetScale(110.0f / m_btnRightButton.contentSize.x, 140.0f / m_btnRightButton.contentSize.y);
            m_btnRightButton.Clicked += onRightButtonClicked;
            AddChild(m_btnRightButton);
        }
        if (m_labelPageInfo == null)
        {
            m_labelPageInfo = GLUILabel.Create();
            m_labelPageInfo.SetPosition(m_fOffsetX + 845, m_fOffsetY + 80);
            m_labelPageInfo.SetAnchor(0.5f, 0.5f);
            m_labelPageInfo.fontSize = 60;
            m_labelPageInfo.color = DGUTIL.ToColor("FFFFFF");
            m_labelPageInfo.isOutline = true;
            m_labelPageInfo.outlineOffset = 2.0f;
            m_labelPageInfo.outlineColor = DGUTIL.ToColor("000000");
            // The page label is fixed text and is not updated anywhere in this class.
            m_labelPageInfo.text = string.Format("1 / 3");
            AddChild(m_labelPageInfo);
        }
    }

    /// <summary>
    /// Must be called after OnAwake, because it dereferences the children OnAwake creates. With
    /// false, only the checkbox and its label are hidden and the paging controls stay visible; with
    /// true, the checkbox shows and the arrows and page label are hidden, so the two modes never
    /// appear together.
    /// </summary>
    public void InitStartEventPopup(bool bViewOption = false)
    {
        if (bViewOption == false)
        {
            m_labelViewOption.visible = false;
            m_btnViewOption.visible = false;
        }
        else
        {
            m_labelViewOption.visible = true;
            m_btnViewOption.visible = true;
            m_btnLeftButton.visible = false;
            m_btnRightButton.visible = false;
            m_labelPageInfo.visible = false;
        }
    }


    /// <summary>
    /// First step of the purchase chain: it asks the server whether this package may be bought, and
    /// the reply arrives in OnStartPackageCheckCommand_Completed. The package ID string is repeated
    /// in every step and must match across them.
    /// </summary>
    private void onBuyButtonClicked(object sender, System.EventArgs e)
    {
        HEROEventStartPackageCheckCommand cmd = new HEROEventStartPackageCheckCommand();
        cmd.strStartPackageID = "calnetra_package_1013";
        cmd.Completed += OnStartPackageCheckCommand_Completed;
        cmd.Send();
    }

    private void onLeftButtonClicked(object sender, System.EventArgs e)
    {
    }

    /// <summary>
    /// Moves to the next page by opening UIPackageAttrHero, with InitStartEventPopup called without
    /// arguments, and then closing this popup so only one page is on screen.
    /// </summary>
    private void onRightButtonClicked(object sender, System.EventArgs e)
    {
        UIPackageAttrHero popup = UIPackageAttrHero.Create();
        popup.InitStartEventPopup();
        popup.Open();
        Close(10);
    }

    /// <summary>
    /// Only a reply whose strSuccess is exactly "true" does anything; any other value ends the
    /// chain with no message. A check value of 0 lets the purchase go ahead. Any other value shows
    /// the notice text, stores 2 through SetStartEvent1002 and closes the popup.
    /// </summary>
    void OnStartPackageCheckCommand_Completed(object sender, System.EventArgs e)
    {
        HEROEventStartPackageCheckCommand cmd = (HEROEventStartPackageCheckCommand)(sender);
        Response rst = cmd.response;
        HEROEventStartPackageCheckResponse rsp = rst as HEROEventStartPackageCheckResponse;
        if (rsp.strSuccess == "true")
        {
            // Success
            if (rsp.nCheckValue == 0)
            {
                // The receive handler is registered before InAppBuyItem starts the purchase, so it
                // is already in place when the billing manager reports the product.
                Singleton<InAppBillingManager>.Instance.AddProductReceiveEvent(OnStartEventProductBuy);
                Singleton<InAppBillingManager>.Instance.InAppBuyItem("calnetra_package_1013");
            }
            else
            {
                MainApp.instance.GamePlayer.OpenSimpleNoticePopup(Singleton<SpecManager>.Instance.GetText_Value("ui_setting_cupon_des_5"));
                Singleton<ConfigManager>.Instance.SetStartEvent1002(2);
                Close(10);
            }
        }

    }

    /// <summary>
    /// Runs when the billing manager reports a received product. It asks the server for the package
    /// reward and then unregisters itself, so a later receive event does not send the reward
    /// command again.
    /// </summary>
    void OnStartEventProductBuy(object sender, System.EventArgs e)
    {
        HEROEventStartPackageRewardCommand cmd = new HEROEventStartPackageRewardCommand();
        cmd.strStartPackageID = "calnetra_package_1013";
        cmd.Completed += OnCouponRewardCommand_Completed;
        cmd.Send();

        Singleton<InAppBillingManager>.Instance.RemoveProductReceiveEvent(OnStartEventProductBuy);
    }

    /// <summary>
    /// Last step of the chain. It turns the server's reward reply into player data and UI updates,
    /// or into an error notice.
    /// </summary>
    void OnCouponRewardCommand_Completed(object sender, System.EventArgs e)
    {
        HEROEventStartPackageRewardCommand cmd = (HEROEventStartPackageRewardCommand)(sender);
        Response rst = cmd.response;
        HEROEventStartPackageRewardResponse rsp = rst as HEROEventStartPackageRewardResponse;

        if (rsp.strSuccess == "true")
        {
            MainApp.instance.GamePlayer.OpenSimpleNoticePopup(rsp.arrayRewardGoods);

            // The record holds only the product ID. It is stored on the player under that same ID,
            // and IsBuyStartPackage is then checked again to lock the buy button.
            STRUCT_STARTPACKGE info = new STRUCT_STARTPACKGE();
            info.strProductID = cmd.strStartPackageID;

            MainApp.instance.GamePlayer.AddStartPackagedData(info.strProductID, info);
            if (MainApp.instance.GamePlayer.IsBuyStartPackage("calnetra_package_1013"))
            {
                m_btnBuyButton.touchEnabled = false;
            }

            // The popup in slot 1 of xCurrentPopup is cast to UILobbyMain so that its goods bar
            // shows the new rewards.
            if (MainApp.instance.GamePlayer.xCurrentPopup[1] != null)
            {
                (MainApp.instance.GamePlayer.xCurrentPopup[1] as UILobbyMain).UpdateGoodsBar();
            }
        }
        else
        {
            //Error
            if (rsp.nErrorCode == -13901)
            {
                // Three error codes show the same localized notice; any other code is shown as its
                // number.
                MainApp.instance.GamePlayer.OpenSimpleNoticePopup(Singleton<SpecManager>.Instance.GetText_Value("ui_setting_cupon_des_5"));
            }
            else if (rsp.nErrorCode == -13902)
            {
                MainApp.instance.GamePlayer.OpenSimpleNoticePopup(Singleton<SpecManager>.Instance.GetText_Value("ui_setting_cupon_des_5"));
            }
            else if (rsp.nErrorCode == -13903)
            {
                MainApp.instance.GamePlayer.OpenSimpleNoticePopup(Singleton<SpecManager>.Instance.GetText_Value("ui_setting_cupon_des_5"));
            }
            else
            {
                MainApp.instance.GamePlayer.OpenSimpleNoticePopup(rsp.nErrorCode.ToString());
            }
        }
    }

    /// <summary>
    /// Persists the checkbox state through SetStartEvent1002: checking stores 1 and unchecking
    /// stores 0. The refused-check path stores 2 for the same setting. A sender that is not a
    /// GLUIButton changes nothing.
    /// </summary>
    private void OnViewOptionButton_Clicked(object sender, System.EventArgs e)
    {
        // If not selected, switch to selected; if selected, switch to not selected
        if (sender is GLUIButton)
        {
            GLUIButton btn = sender as GLUIButton;
            if (btn.selected == false)
            {
                btn.selected = true;
                // Setting Save!
                Singleton<ConfigManager>.Instance.SetStartEvent1002(1);
            }
            else
            {
                btn.selected = false;
                Singleton<ConfigManager>.Instance.SetStartEvent1002(0);
            }
        }
    }

    private void OnBuyDetailButton_Clicked(object sender, System.EventArgs e)
    {
        UIPopupBig popup = UIPopupBig.Create();
        // Title and body text both come from SpecManager keys; the third argument is passed as
        // null.
        popup.InitBigPopup(Singleton<SpecManager>.Instance.GetText_Value("ui_return_policy_title"), Singleton<SpecManager>.Instance.GetText_Value("ui_return_policy_des_1"), null);
        popup.Open();
    }

    /// <summary>
    /// Handles the platform back key: Escape on Android, Backspace on every other platform except
    /// iPhone, which gets no key handling here. Nothing happens unless the parent is a
    /// GLUIColorLayer.
    /// </summary>
    public void Update()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                if (parent is GLUIColorLayer)
                {
                    GLUIColorLayer parent_color = parent as GLUIColorLayer;
                    // Only the visible child with the lowest z reacts: if this popup's z is
                    // greater than that of any visible sibling, it returns. Example: with visible
                    // popups at z 0 and -10, the one at 0 returns and the one at -10 closes. Its
                    // own entry never triggers the return, and popups with equal z both react.
                    for (int i = 0; i < parent_color.childrenCount; ++i)
                    {
                        if (parent_color.ChildAt(i).visible == false)
                            continue;

                        if (transform.position.z > parent_color.ChildAt(i).transform.position.z)
                        {
                            return;
                        }
                    }

                    OnBackButton_Clicked(null, null);

                    // The sound is played here because this path does not go through a button
                    // click.
                    AudioManager.instance.PlaySfx("btn_common_2");
                }
            }
        }
        else if(Application.platform != RuntimePlatform.IPhonePlayer)
        {
            // The same topmost check as in the Android branch, triggered by Backspace instead of
            // Escape.
            if (Input.GetKeyUp(KeyCode.Backspace))
            {
                if (parent is GLUIColorLayer)
                {
                    GLUIColorLayer parent_color = parent as GLUIColorLayer;
                    for (int i = 0; i < parent_color.childrenCount; ++i)
                    {
                        if (parent_color.ChildAt(i).visible == false)
                            continue;

                        if (transform.position.z > parent_color.ChildAt(i).transform.position.z)
                        {
                            return;
                        }
                    }

                    OnBackButton_Clicked(null, null);

                    AudioManager.instance.PlaySfx("btn_common_2");
                }
            }
        }
    }


    private void OnBackButton_Clicked(object sender, System.EventArgs e)
    {
        // This path calls Close(2), while the refused check and the page change call Close(10);
        // both go through the base popup's Close.
        Close(2);
    }

    private void OnCloseAniFinished(object sender, System.EventArgs e)
    {
        Close(10);
    }

    /// <summary>
    /// Slides the popup left by one virtual screen width over 0.2 seconds, and closes it only once
    /// the move finishes, through OnCloseAniFinished.
    /// </summary>
    private void OnCloseButton_Clicked(object sender, System.EventArgs e)
    {
        GLMoveBy action = GLMoveBy.Create(this, 0.2f, new Vector2(-GLScreen.virtualSize.x, 0.0f));
        action.Finished += OnCloseAniFinished;
        RunAction(action);
    }

    /// <summary>
    /// Makes this popup visible again when the closing sender is a GLUIPopup; any other sender is
    /// ignored.
    /// </summary>
    private void OnSubPopup_Closed(object sender, System.EventArgs e)
    {
        if (sender is GLUIPopup)
        {
            visible = true;
        }
    }

    /// <summary>
    /// Builds the popup through GLUtil.CreateComponent. InitStartEventPopup relies on the children
    /// that OnAwake creates.
    /// </summary>
    public static UIPackageStart Create()
    {
        return GLUtil.CreateComponent<UIPackageStart>();
    }
}
