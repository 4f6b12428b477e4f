/*
 * Builds and runs a full-screen settings popup with four tabs, each a blue button with a centred
 * label, over content layers that share one board area. A bottom row holds homepage,
 * customer-support and logout buttons. OnAwake creates every child once, places it by fixed
 * offsets from the board's corner at (480, 200), and selects the first tab. Each tab handler sets
 * all four button/layer pairs, so exactly one layer shows at a time. Update closes the popup on
 * the platform back key, but only when no visible sibling under the same colour-layer parent sits
 * at a lower z.
 */
using UnityEngine;

/// <summary>
/// Popup whose children are all built in OnAwake and kept in the fields below, so the handlers can
/// flip their selected and visible flags later.
/// </summary>
public class UISetting : GLUIPopup
{
    public UISetting()
    {
    }

    /// <summary>
    /// Full-screen dimming background and the framed board that the tabs and content layers sit on.
    /// </summary>
    GLUISprite m_sprBG;
    GLUISprite m_sprBG_2;
    GLUIButton m_btnClose;

    /// <summary>
    /// Tab buttons, each paired with a label that is positioned from the button and so must be
    /// created after it.
    /// </summary>
    GLUIButton m_btnSetting;
    GLUILabel m_labelSetting;

    GLUIButton m_btnCoupon;
    GLUILabel m_labelCoupon;

    GLUIButton m_btnNickName;
    GLUILabel m_labelNickname;

    GLUIButton m_btnUnLink;
    GLUILabel m_labelUnLink;

    /// <summary>
    /// Bottom-row action buttons, laid out in fixed screen coordinates rather than from the board
    /// origin.
    /// </summary>
    GLUIButton m_btnHomepage;
    GLUIButton m_btnCustomer;
    GLUIButton m_btnLogout;

    GLUILabel m_labelHomepage;
    GLUILabel m_labelCustomer;
    GLUILabel m_labelLogout;

    /// <summary>
    /// Content panels for the four tabs, all placed at the board origin; only their visible flags
    /// decide which one shows.
    /// </summary>
    UILayerSetting m_layerSetting;
    UILayerCoupon m_layerCoupon;
    UILayerNickName m_layerNickName;
    UILayerUnLink m_layerUnLink;

    /// <summary>
    /// Each child is created only while its field is still null, so a second run keeps the existing
    /// children and adds no duplicates, but the tab state at the end is still reset to the first
    /// tab.
    /// </summary>
    protected override void OnAwake()
    {
        base.OnAwake();

        // The design resolution is 1920x1080, and every hard-coded coordinate below is in that
        // space.
        SetContentSize(1920.0f, 1080.0f);

        // Board origin: every tab button, the close button and the content layers are offset from
        // this point.
        float _contentSize_X = 480.0f;
        float _contentSize_Y = 200.0f;
        if (m_sprBG == null)
        {
            m_sprBG = GLUISprite.Create();
            m_sprBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "BG_pause");
            // Dividing the target size by the frame's native size gives a scale that stretches the
            // frame to the whole 1920x1080 area, whatever the frame's own size.
            m_sprBG.SetScale(1920.0f / m_sprBG.contentSize.x, 1080.0f / m_sprBG.contentSize.y);
            AddChild(m_sprBG);
        }

        if (m_sprBG_2 == null)
        {
            m_sprBG_2 = GLUISprite.Create();
            m_sprBG_2.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "board_friend_list");
            // Scaled to 960x600 and placed at (480, 200), so the board covers x 480 to 1440 and y
            // 200 to 800.
            m_sprBG_2.SetScale(960.0f / m_sprBG_2.contentSize.x, 600.0f / m_sprBG_2.contentSize.y);
            m_sprBG_2.SetPosition(_contentSize_X, _contentSize_Y);
            AddChild(m_sprBG_2);
        }
        if (m_btnSetting == null)
        {
            m_btnSetting = GLUIButton.Create();
            m_btnSetting.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_blue_normal");
            m_btnSetting.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_blue_press");
            m_btnSetting.SetSelectedSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_blue_press");
            m_btnSetting.SetScale(200.0f / m_btnSetting.contentSize.x, 80.0f / m_btnSetting.contentSize.y);
            // Tabs sit at y 785, near the board's top edge of 800. They step by 210 in x (484,
            // 694, 904, 1114), so each 200-wide button is separated from the next by a 10-unit
            // gap.
            m_btnSetting.SetPosition(_contentSize_X + 4, _contentSize_Y + 585.0f);
            m_btnSetting.Clicked += OnSettingButton_Clicked;
            AddChild(m_btnSetting);
        }

        // This block reads m_btnSetting.position, so it must run after the button block above; if
        // the order changed, the label would read a null button.
        if (m_labelSetting == null)
        {
            m_labelSetting = GLUILabel.Create();
            m_labelSetting.fontSize = 30;
            m_labelSetting.SetAnchor(0.5f, 0.5f);
            // The label is centred on the button through its 0.5 anchor. The offsets (100, 40) are
            // half of the 200x80 target size, since contentSize stays at the native frame size
            // after SetScale.
            m_labelSetting.SetPosition(m_btnSetting.position.x + 100.0f, m_btnSetting.position.y + 40.0f);
            m_labelSetting.text = Singleton<SpecManager>.Instance.GetText_Value("ui_main_setting");
            m_labelSetting.color = DGUTIL.ToColor("B5E5DB");
            m_labelSetting.outlineColor = DGUTIL.ToColor("0C4474");
            m_labelSetting.isOutline = true;
            m_labelSetting.outlineOffset = 2.0f;
            AddChild(m_labelSetting);
        }

        if (m_btnCoupon == null)
        {
            m_btnCoupon = GLUIButton.Create();
            m_btnCoupon.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_blue_normal");
            m_btnCoupon.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_blue_press");
            m_btnCoupon.SetSelectedSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_blue_press");
            m_btnCoupon.SetScale(200.0f / m_btnCoupon.contentSize.x, 80.0f / m_btnCoupon.contentSize.y);
            m_btnCoupon.SetPosition(_contentSize_X + 214.0f, _contentSize_Y + 585.0f);
            m_btnCoupon.Clicked += OnCouponButton_Clicked;
            AddChild(m_btnCoupon);
        }

        if (m_labelCoupon == null)
        {
            m_labelCoupon = GLUILabel.Create();
            m_labelCoupon.fontSize = 30;
            m_labelCoupon.SetAnchor(0.5f, 0.5f);
            m_labelCoupon.SetPosition(m_btnCoupon.position.x + 100.0f, m_btnCoupon.position.y + 40.0f);
            m_labelCoupon.text = Singleton<SpecManager>.Instance.GetText_Value("ui_setting_cupon_title");
            m_labelCoupon.color = DGUTIL.ToColor("B5E5DB");
            m_labelCoupon.outlineColor = DGUTIL.ToColor("0C4474");
            m_labelCoupon.isOutline = true;
            m_labelCoupon.outlineOffset = 2.0f;
            AddChild(m_labelCoupon);
        }
        if (m_btnNickName == null)
        {
            m_btnNickName = GLUIButton.Create();
            m_btnNickName.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_blue_normal");
            m_btnNickName.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_blue_press");
            m_btnNickName.SetSelectedSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_blue_press");
            m_btnNickName.SetScale(200.0f / m_btnNickName.contentSize.x, 80.0f / m_btnNickName.contentSize.y);
            m_btnNickName.SetPosition(_contentSize_X + 424.0f, _contentSize_Y + 585.0f);
            m_btnNickName.Clicked += OnNickNmae_Clicked;
            AddChild(m_btnNickName);
        }

        if (m_labelNickname == null)
        {
            m_labelNickname = GLUILabel.Create();
            m_labelNickname.fontSize = 30;
            m_labelNickname.SetAnchor(0.5f, 0.5f);
            m_labelNickname.SetPosition(m_btnNickName.position.x + 100.0f, m_btnNickName.position.y + 40.0f);
            m_labelNickname.text = Singleton<SpecManager>.Instance.GetText_Value("ui_setting_nickname_title");
            m_labelNickname.color = DGUTIL.ToColor("B5E5DB");
            m_labelNickname.outlineColor = DGUTIL.ToColor("0C4474");
            m_labelNickname.isOutline = true;
            m_labelNickname.outlineOffset = 2.0f;
            AddChild(m_labelNickname);
        }

        if (m_btnUnLink == null)
        {
            m_btnUnLink = GLUIButton.Create();
            m_btnUnLink.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_blue_normal");
            m_btnUnLink.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_blue_press");
            m_btnUnLink.SetSelectedSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_blue_press");
            m_btnUnLink.SetScale(200.0f / m_btnUnLink.contentSize.x, 80.0f / m_btnUnLink.contentSize.y);
            m_btnUnLink.SetPosition(_contentSize_X + 634.0f, _contentSize_Y + 585.0f);
            m_btnUnLink.Clicked += OnUnLink_Clicked;
            AddChild(m_btnUnLink);
        }

        if (m_labelUnLink == null)
        {
            m_labelUnLink = GLUILabel.Create();
            m_labelUnLink.fontSize = 30;
            m_labelUnLink.SetAnchor(0.5f, 0.5f);
            m_labelUnLink.SetPosition(m_btnUnLink.position.x + 100.0f, m_btnUnLink.position.y + 40.0f);
            m_labelUnLink.text = Singleton<SpecManager>.Instance.GetText_Value("ui_setting_account_title");
            m_labelUnLink.color = DGUTIL.ToColor("B5E5DB");
            m_labelUnLink.outlineColor = DGUTIL.ToColor("0C4474");
            m_labelUnLink.isOutline = true;
            m_labelUnLink.outlineOffset = 2.0f;
            AddChild(m_labelUnLink);
        }

        // The close button is square and scaled to 120x120. It has no selected frame, unlike the
        // tabs, and sets its own click sound.
        if (m_btnClose == null)
        {
            m_btnClose = GLUIButton.Create();
            m_btnClose.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_close_normal");
            m_btnClose.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_close_press");
            m_btnClose.SetScale(120.0f / m_btnClose.contentSize.x, 120.0f / m_btnClose.contentSize.y);
            // x 480 + 940 = 1420, so the 120-wide button spans 1420 to 1540 and reaches past the
            // board's right edge at 1440.
            m_btnClose.SetPosition(_contentSize_X + 940.0f, _contentSize_Y + 585.0f);
            m_btnClose.Clicked += OnCloseButtonClick;
            m_btnClose.SetSound("btn_common_2");
            AddChild(m_btnClose);
        }

        // All four layers share the board origin and overlap each other; the block at the end of
        // OnAwake and the tab handlers set which one is visible.
        if (m_layerSetting == null)
        {
            m_layerSetting = UILayerSetting.Create();
            m_layerSetting.SetPosition(_contentSize_X, _contentSize_Y);
            AddChild(m_layerSetting);
        }

        if (m_layerCoupon == null)
        {
            m_layerCoupon = UILayerCoupon.Create();
            m_layerCoupon.SetPosition(_contentSize_X, _contentSize_Y);
            AddChild(m_layerCoupon);
        }

        if (m_layerNickName == null)
        {
            m_layerNickName = UILayerNickName.Create();
            m_layerNickName.SetPosition(_contentSize_X, _contentSize_Y);
            AddChild(m_layerNickName);
        }

        if (m_layerUnLink == null)
        {
            m_layerUnLink = UILayerUnLink.Create();
            m_layerUnLink.SetPosition(_contentSize_X, _contentSize_Y);
            AddChild(m_layerUnLink);
        }

        // Bottom row: three 320-wide buttons at x 470, 800 and 1130, each 10 units after the
        // previous one ends (470 + 320 = 790), all at y 70 below the board.
        if (m_btnHomepage == null)
        {
            m_btnHomepage = GLUIButton.Create();
            m_btnHomepage.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_sky_normal");
            m_btnHomepage.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_sky_press");
            // Frame index 2 gets a disabled-looking frame, unlike the tab buttons, which set only
            // indices 0 and 1 plus a selected frame.
            m_btnHomepage.SetRegularSpriteFrame(2, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_check_disable_normal");
            m_btnHomepage.SetScale(320.0f / m_btnHomepage.contentSize.x, 100.0f / m_btnHomepage.contentSize.y);
            m_btnHomepage.SetPosition(470f, 70.0f);
            m_btnHomepage.Clicked += OnHomepageClicked;
            AddChild(m_btnHomepage);
        }

        if (m_labelHomepage == null)
        {
            m_labelHomepage = GLUILabel.Create();
            m_labelHomepage.fontSize = 40;
            m_labelHomepage.SetAnchor(0.5f, 0.5f);
            // The offsets (160, 50) are half of the 320x100 target size, centring the anchored
            // label as with the tab labels.
            m_labelHomepage.SetPosition(m_btnHomepage.position.x + 160.0f, m_btnHomepage.position.y + 50.0f);
            m_labelHomepage.text = Singleton<SpecManager>.Instance.GetText_Value("ui_setting_homepage");
            m_labelHomepage.color = DGUTIL.ToColor("ffffff");
            m_labelHomepage.isOutline = true;
            m_labelHomepage.outlineOffset = 2.0f;
            m_labelHomepage.outlineColor = DGUTIL.ToColor("37638d");
            AddChild(m_labelHomepage);
        }

        if (m_btnCustomer == null)
        {
            m_btnCustomer = GLUIButton.Create();
            m_btnCustomer.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_sky_normal");
            m_btnCustomer.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_sky_press");
            m_btnCustomer.SetRegularSpriteFrame(2, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_check_disable_normal");
            m_btnCustomer.SetScale(320.0f / m_btnCustomer.contentSize.x, 100.0f / m_btnCustomer.contentSize.y);
            m_btnCustomer.SetPosition(800f, 70f);
            m_btnCustomer.Clicked += OnCustomerClicked;
            AddChild(m_btnCustomer);
        }

        if (m_labelCustomer == null)
        {
            m_labelCustomer = GLUILabel.Create();
            m_labelCustomer.fontSize = 40;
            m_labelCustomer.SetAnchor(0.5f, 0.5f);
            m_labelCustomer.SetPosition(m_btnCustomer.position.x + 160.0f, m_btnCustomer.position.y + 50.0f);
            m_labelCustomer.text = Singleton<SpecManager>.Instance.GetText_Value("ui_setting_mail");
            m_labelCustomer.color = DGUTIL.ToColor("ffffff");
            m_labelCustomer.isOutline = true;
            m_labelCustomer.outlineOffset = 2.0f;
            m_labelCustomer.outlineColor = DGUTIL.ToColor("37638d");
            AddChild(m_labelCustomer);
        }

        if (m_btnLogout == null)
        {
            m_btnLogout = GLUIButton.Create();
            m_btnLogout.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_kakao_normal");
            m_btnLogout.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_kakao_press");
            m_btnLogout.SetRegularSpriteFrame(2, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_check_disable_normal");
            m_btnLogout.SetScale(320.0f / m_btnLogout.contentSize.x, 100.0f / m_btnLogout.contentSize.y);
            
            m_btnLogout.SetPosition(1130f, 70.0f);
            m_btnLogout.Clicked += OnLogoutClicked;
            AddChild(m_btnLogout);
        }

        if (m_labelLogout == null)
        {
            m_labelLogout = GLUILabel.Create();
            m_labelLogout.fontSize = 40;
            m_labelLogout.SetAnchor(0.5f, 0.5f);
            m_labelLogout.SetPosition(m_btnLogout.position.x + 160.0f, m_btnLogout.position.y + 50.0f);
            m_labelLogout.text = Singleton<SpecManager>.Instance.GetText_Value("ui_setting_logout");
            m_labelLogout.color = DGUTIL.ToColor("ffffff");
            m_labelLogout.isOutline = true;
            m_labelLogout.outlineOffset = 2.0f;
            m_labelLogout.outlineColor = DGUTIL.ToColor("37638d");
            AddChild(m_labelLogout);
        }

        // Starting tab state: the setting tab is selected and its layer shown, and the other three
        // are cleared, the same state OnSettingButton_Clicked produces.
        m_btnSetting.selected = true;
        m_layerSetting.visible = true;

        m_btnCoupon.selected = false;
        m_layerCoupon.visible = false;

        m_btnNickName.selected = false;
        m_layerNickName.visible = false;

        m_btnUnLink.selected = false;
        m_layerUnLink.visible = false;

        // The unlink tab button and its label are hidden here after creation, so after OnAwake
        // only three tabs show. Its layer can still be shown by OnUnLink_Clicked.
        m_btnUnLink.visible = false;
        m_labelUnLink.visible = false;

        {
            // Replaces the logout button's frames set at creation and then re-applies the scale.
            // Scale is computed from contentSize, so it must be recomputed after the frame change
            // to keep the 320x100 size if the new frame's native size differs.
            m_btnLogout.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_orange_normal");
            m_btnLogout.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_orange_press");
            m_btnLogout.SetRegularSpriteFrame(2, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_check_disable_normal");
            m_btnLogout.SetScale(320.0f / m_btnLogout.contentSize.x, 100.0f / m_btnLogout.contentSize.y);
            m_btnLogout.SetPosition(1130f, 70.0f);
            m_labelLogout.visible = true;
        }
    }

    /// <summary>
    /// Per-frame back-key handling: Escape on Android, Backspace on other platforms except iPhone,
    /// and nothing on iPhone. Both branches run the same parent scan before closing.
    /// </summary>
    void Update()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // Only acts when the parent is a GLUIColorLayer, because the scan below needs its
            // children; under any other parent the key is ignored.
            if (Input.GetKeyUp(KeyCode.Escape) && parent is GLUIColorLayer)
            {
                GLUIColorLayer _parent = parent as GLUIColorLayer;

                // The scan includes this popup itself, whose z equals its own and so never blocks.
                // With siblings at z 0 (this popup) and z -1 (a visible dialog), 0 > -1 returns
                // early and the popup stays open.
                for (int i = 0; i < _parent.childrenCount; i++)
                {
                    //부모가 가지고있는 자식들중, 보이지 않는다면 넘기기. 
                    if (!_parent.ChildAt(i).visible)
                        continue;

                    //보이는 자식들 중 본인의 z좌표보다 작은값이 하나라도 있다면 , 본인이 닫히는것 방지.
                    if (transform.position.z > _parent.ChildAt(i).transform.position.z)
                        return;
                }

                // Reuses the close button's handler with null arguments; OnCloseButtonClick does
                // not read them.
                OnCloseButtonClick(null, null);
                AudioManager.instance.PlaySfx("btn_common_2");
            }
        }
        else if (Application.platform != RuntimePlatform.IPhonePlayer)
        {
            // GUIUtility.keyboardControl == 0 means no IMGUI control holds keyboard focus, so
            // Backspace typed into a focused text field does not close the popup.
            if (Input.GetKeyUp(KeyCode.Backspace) && GUIUtility.keyboardControl == 0 && parent is GLUIColorLayer)
            {
                GLUIColorLayer _parent = parent as GLUIColorLayer;

                for (int i = 0; i < _parent.childrenCount; i++)
                {
                    //부모가 가지고있는 자식들중, 보이지 않는다면 넘기기. 
                    if (!_parent.ChildAt(i).visible)
                        continue;

                    //보이는 자식들 중 본인의 z좌표보다 작은값이 하나라도 있다면 , 본인이 닫히는것 방지.
                    if (transform.position.z > _parent.ChildAt(i).transform.position.z)
                        return;
                }

                OnCloseButtonClick(null, null);
                AudioManager.instance.PlaySfx("btn_common_2");
            }
        }
    }

    public void InitSetting()
    {
    }

    /// <summary>
    /// The sender type check means a call with a null sender does nothing; only a real button click
    /// opens the external page.
    /// </summary>
    private void OnHomepageClicked(object sender, System.EventArgs e)
    {
        if (sender is GLUIButton)
        {
            Application.OpenURL("http://community.example/game");
        }
    }

    /// <summary>
    /// Opens a large informational popup whose title and body come from the ui_cs_title and
    /// ui_cs_des text keys, with no callback.
    /// </summary>
    private void OnCustomerClicked(object sender, System.EventArgs e)
    {
        if (sender is GLUIButton)
        {
            UIPopupBig _pop = UIPopupBig.Create();
            _pop.InitBigPopup(Singleton<SpecManager>.Instance.GetText_Value("ui_cs_title"),
                                 Singleton<SpecManager>.Instance.GetText_Value("ui_cs_des"), null);
            _pop.Open();

        }
    }

    /// <summary>
    /// Does not log out directly. It opens a two-button confirmation popup with logout texts and
    /// zero numeric arguments, and passes OnLogoutGame as its callback.
    /// </summary>
    private void OnLogoutClicked(object sender, System.EventArgs e)
    {
        UIQuickStorePopup _pop = UIQuickStorePopup.Create();
        _pop.InitTwoButtonQuickStorePopup(Singleton<SpecManager>.Instance.GetText_Value("ui_setting_logout_title"),
                                        Singleton<SpecManager>.Instance.GetText_Value("ui_logout_btn_2"),
                                          Singleton<SpecManager>.Instance.GetText_Value("ui_logout_btn_1"),
                                            0, 0,
                                         string.Format(Singleton<SpecManager>.Instance.GetText_Value("ui_setting_logout_des")), null,
                                             OnLogoutGame);

        _pop.Open();
    }

    /// <summary>
    /// Only Android does anything here: it signs out through GooglePlayManager, then quits the app.
    /// On every other platform the confirmation closes without effect.
    /// </summary>
    private void OnLogoutGame(object sender, System.EventArgs e)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            Singleton<GooglePlayManager>.Instance.GPGSLogout();
            Application.Quit();

        }
    }
    /// <summary>
    /// Each of the four tab handlers writes all four button/layer pairs, not just the clicked one.
    /// This keeps the one-selected-tab rule without tracking the previous tab, so a new tab needs a
    /// line added to every handler and to OnAwake.
    /// </summary>
    private void OnSettingButton_Clicked(object sender, System.EventArgs e)
    {
        m_btnSetting.selected = true;
        m_layerSetting.visible = true;

        m_btnCoupon.selected = false;
        m_layerCoupon.visible = false;

        m_layerNickName.visible = false;
        m_btnNickName.selected = false;

        m_layerUnLink.visible = false;
        m_btnUnLink.selected = false;
    }

    private void OnCouponButton_Clicked(object sender, System.EventArgs e)
    {
        m_btnSetting.selected = false;
        m_layerSetting.visible = false;

        m_btnCoupon.selected = true;
        m_layerCoupon.visible = true;

        m_layerNickName.visible = false;
        m_btnNickName.selected = false;

        m_layerUnLink.visible = false;
        m_btnUnLink.selected = false;
    }

    private void OnNickNmae_Clicked(object sender, System.EventArgs e)
    {
        m_btnSetting.selected = false;
        m_layerSetting.visible = false;

        m_btnCoupon.selected = false;
        m_layerCoupon.visible = false;

        m_layerNickName.visible = true;
        m_btnNickName.selected = true;

        m_layerUnLink.visible = false;
        m_btnUnLink.selected = false;
    }

    private void OnUnLink_Clicked(object sender, System.EventArgs e)
    {
        m_btnSetting.selected = false;
        m_layerSetting.visible = false;

        m_btnCoupon.selected = false;
        m_layerCoupon.visible = false;

        m_layerNickName.visible = false;
        m_btnNickName.selected = false;

        m_layerUnLink.visible = true;
        m_btnUnLink.selected = true;
    }

    /// <summary>
    /// Closes through the GLUIPopup base with the argument 10. Both the close button and the
    /// back-key path in Update end here.
    /// </summary>
    private void OnCloseButtonClick(object sender, System.EventArgs e)
    {
        Close(10);
    }

    /// <summary>
    /// Factory that builds the popup as a component through GLUtil.CreateComponent, instead of with
    /// the parameterless constructor.
    /// </summary>
    public static UISetting Create()
    {
        return GLUtil.CreateComponent<UISetting>();
    }
}
