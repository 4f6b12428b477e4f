/*
 * Builds and drives a full-screen 1920x1080 shop popup. OnAwake creates the background art, the
 * goods bar, three category tabs with one store board each, a VIP progress panel and a back
 * button, all as children of the popup. InitStoreMain reads those children, so it must run after
 * OnAwake; it refreshes the goods bar and VIP panel, selects one tab and fills the boards from the
 * shop spec list. Tab clicks and InitStoreMain share the same highlight-one, hide-the-rest logic
 * keyed by tab index. Update maps a hardware back key to the back button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIStoreMain : GLUIPopup {
	/// <summary>
	/// Logical size of the popup. The layout coordinates below are in this space, and the
	/// background and bar are scaled to span its 1920 width.
	/// </summary>
	public const int kContentWidth = 1920;
	public const int kContentHeight = 1080;
    GLUIButton          m_btnBuyCard;
    GLUIButton          m_btnBack;
    GLUILabel           m_labelTitle;
    /// <summary>
    /// Tabs and boards are parallel arrays of three: tab i shows board i, and both handlers index
    /// the two arrays with the same value.
    /// </summary>
    GLUIButton[]        m_btnCategory = new GLUIButton[3];
    UILayerStoreBoard[] m_xScrolllayer = new UILayerStoreBoard[3];
    /// <summary>
    /// Created once in OnAwake; InitStoreMain calls InitGoodsBar on it, so OnAwake must have run
    /// first.
    /// </summary>
    UILayerGoodsBar         m_layerGoodsBar;

    GLUISprite  m_sprVIP;
    GLUISprite  m_sprNextVIP;

    /// <summary>
    /// Text drawn over the gauge: "current/needed" points normally, or the raw point total followed
    /// by "Point" at the last grade.
    /// </summary>
    GLUILabel   m_labelVIPGague;
    /// <summary>
    /// Shows how many points remain before the next grade; hidden at the last grade.
    /// </summary>
    GLUILabel   m_labelVIPPoint;
    GLUILabel   m_labelVIP1;
    GLUILabel   m_labelVIP2;

    GLUILabel   m_labelNotice;
    GLUISprite  m_sprRuby;
    GLUIButton  m_btnIntroduce;

    /// <summary>
    /// The gauge background is 240 wide at x 1440. Segments 1, 2 and 3 sit at x 1440, 1450 and 1670
    /// with widths 10, 220 and 10, so together they tile the same 240 pixels.
    /// </summary>
    GLUISprite  m_sprGagueBG;
    GLUISprite  m_sprGague1;
    GLUISprite  m_sprGague2;
    GLUISprite  m_sprGague3;

    /// <summary>
    /// Each field is created only when it is still null, so a repeated call keeps existing widgets.
    /// The background, unit art, bar and ruby sprites have no such check and are created on every
    /// call.
    /// </summary>
    protected override void OnAwake()
    {
        base.OnAwake();
      

        SetContentSize(kContentWidth, kContentHeight);
        SetAnchor(0.5f, 0.5f);
        position = GLScreen.virtualSize * 0.5f;
        GLUISprite BG = GLUISprite.Create();
        BG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCBackground"), "BG_shop");
        // Dividing the target size by the frame's native size gives a scale that makes the sprite
        // exactly 1920x1080; for example, a 960x540 frame gets a scale of 2 on both axes. The same
        // pattern sizes every sprite and button below.
        BG.SetScale(1920f / BG.contentSize.x, 1080f / BG.contentSize.y);
        AddChild(BG);
        
        GLUISprite Unit = GLUISprite.Create();
        Unit.SetPosition(1290, 10);
        Unit.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCshop"), "sprite_shop_image_1");
        Unit.SetScale(600f / Unit.contentSize.x, 840f / Unit.contentSize.y);
        AddChild(Unit); 

        GLUISprite Bar = GLUISprite.Create();
        Bar.SetPosition(0f, 860f);
        Bar.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCshop"), "sprite_shop_bar");
        Bar.SetScale(1920f / Bar.contentSize.x, 8f / Bar.contentSize.y);
        AddChild(Bar);
        
        

        if (m_layerGoodsBar == null) {
            m_layerGoodsBar = UILayerGoodsBar.Create();
            // Anchor (0,1) at y = kContentHeight pins the bar's anchored corner to that edge of
            // the popup, at x 0.
            m_layerGoodsBar.SetPosition(0f, kContentHeight);
            m_layerGoodsBar.SetAnchor(0f, 1f);
            AddChild(m_layerGoodsBar);
			m_layerGoodsBar.SetUnvisible(51);
        }
        
        if (m_labelTitle == null)
        {
            m_labelTitle = GLUILabel.Create();
            m_labelTitle.SetAnchor(0f, 0.5f);
            m_labelTitle.SetPosition(80f, kContentHeight - 46f);
            m_labelTitle.fontSize = 60;
            m_labelTitle.color = DGUTIL.ToColor("FFEE93");
            m_labelTitle.isOutline = true;
            m_labelTitle.outlineOffset = 2f;
            m_labelTitle.outlineColor = DGUTIL.ToColor("000000");
            m_labelTitle.text = Singleton<SpecManager>.Instance.GetText_Value("ui_store_title");
            AddChild(m_labelTitle);
        }

        for (int i = 0; i < m_btnCategory.Length; i++)
        {
            m_btnCategory[i] = GLUIButton.Create();
            // Tabs are 240 wide and placed 260 apart, so i = 0, 1 and 2 start at x 40, 300 and
            // 560, leaving a 20-pixel gap between them.
            m_btnCategory[i].SetPosition(40f + i * 260, kContentHeight - 220f);
            m_btnCategory[i].SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCshop"), "button_shop_manu_normal");
            m_btnCategory[i].SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCshop"), "button_shop_manu_press");
            m_btnCategory[i].SetScale(240f / m_btnCategory[i].contentSize.x, 80f / m_btnCategory[i].contentSize.y);
            // userTag carries the tab index back to onCategorybuttonClicked, which uses it to pick
            // both the tab and its board.
            m_btnCategory[i].userTag = i;
            m_btnCategory[i].Clicked += new System.EventHandler(onCategorybuttonClicked);
            // The text key is built from the 1-based index, so tabs 0, 1 and 2 read keys ending in
            // 1, 2 and 3.
            m_btnCategory[i].text = Singleton<SpecManager>.Instance.GetText_Value("ui_shop_category_" + (i+1).ToString());
            m_btnCategory[i].fontSize = 42;
            m_btnCategory[i].label.isOutline = true;
            m_btnCategory[i].label.color = DGUTIL.ToColor("b5e5db");
            m_btnCategory[i].label.outlineOffset = 2f;
            m_btnCategory[i].label.outlineColor = DGUTIL.ToColor("0c4474");
            // Centres the label using the button's unscaled content size.
            m_btnCategory[i].label.SetPosition(m_btnCategory[i].contentSize.x / 2f, m_btnCategory[i].contentSize.y / 2f);
            AddChild(m_btnCategory[i]);
        }

        for (int i = 0; i < m_xScrolllayer.Length; i++)
        {
            if (m_xScrolllayer[i] == null)
            {
                m_xScrolllayer[i] = UILayerStoreBoard.Create();
                // All three boards share one position and start hidden. Only the selected tab's
                // board is made visible, so they take turns in the same slot.
                m_xScrolllayer[i].SetPosition(40, kContentHeight - 240f);
                m_xScrolllayer[i].SetAnchor(0f, 1f);
                m_xScrolllayer[i].visible = false;
                AddChild(m_xScrolllayer[i]);
            }
        }

        if (m_btnBack == null)
        {
            m_btnBack = GLUIButton.Create();
            m_btnBack.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_back_normal");
            m_btnBack.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_back_press");
            m_btnBack.SetAnchor(0.5f, 0.5f);
            // With a centre anchor, the button's centre sits 97 pixels in from the right edge and
            // 47 from the top edge.
            m_btnBack.SetPosition(kContentWidth - 97f, kContentHeight - 47f);
            m_btnBack.SetScale(100f / m_btnBack.contentSize.x, 100f / m_btnBack.contentSize.y);
            m_btnBack.Clicked += new System.EventHandler(OnBackButtonClicked);
            m_btnBack.SetSound("btn_common_2");
            AddChild(m_btnBack);
        }

        if (m_sprGagueBG == null)
        {
            m_sprGagueBG = GLUISprite.Create();
            m_sprGagueBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCshop"), "sprite_shop_vip_exp");
            m_sprGagueBG.SetScale(240f / m_sprGagueBG.contentSize.x, 32f / m_sprGagueBG.contentSize.y);
            m_sprGagueBG.SetPosition(1440, 184);
            AddChild(m_sprGagueBG);
        }

        if (m_sprGague1 == null)
        {
            m_sprGague1 = GLUISprite.Create();
            m_sprGague1.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCshop"), "sprite_shop_gauge_1");
            m_sprGague1.SetScale(10f / m_sprGague1.contentSize.x, 32f / m_sprGague1.contentSize.y);
            m_sprGague1.SetPosition(1440, 184);
            m_sprGague1.visible = false;
            AddChild(m_sprGague1);
        }

        if (m_sprGague2 == null)
        {
            m_sprGague2 = GLUISprite.Create();
            m_sprGague2.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCshop"), "sprite_shop_gauge_2");
            m_sprGague2.SetScale(220f / m_sprGague2.contentSize.x, 32f / m_sprGague2.contentSize.y);
            // The middle segment is the one InitStoreMain rescales to show progress. Its full 220
            // width is set here and restored at the last grade.
            m_sprGague2.SetPosition(1450, 184);
            m_sprGague2.visible = false;
            AddChild(m_sprGague2);
        }

        if (m_sprGague3 == null)
        {
            m_sprGague3 = GLUISprite.Create();
            m_sprGague3.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCshop"), "sprite_shop_gauge_3");
            m_sprGague3.SetScale(10f / m_sprGague3.contentSize.x, 32f / m_sprGague3.contentSize.y);
            m_sprGague3.SetPosition(1670, 184);
            m_sprGague3.visible = false;
            AddChild(m_sprGague3);
        }


        if (m_sprVIP == null)
        {
            m_sprVIP = GLUISprite.Create();
            // A placeholder frame; InitStoreMain replaces it with the image for the player's
            // current grade.
            m_sprVIP.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "sprite_vip_0");
            m_sprVIP.SetPosition(1340, 200);
            m_sprVIP.SetAnchor(0, 0.5f);
            AddChild(m_sprVIP);
        }

        if (m_sprNextVIP == null)
        {
            m_sprNextVIP = GLUISprite.Create();
            // InitStoreMain replaces this frame with the next grade's image, or hides the sprite
            // at the last grade.
            m_sprNextVIP.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "sprite_vip_0");
            m_sprNextVIP.SetPosition(1770, 100);
            m_sprNextVIP.SetAnchor(0, 0.5f);
            AddChild(m_sprNextVIP);
        }
        
        if (m_labelVIPGague == null)
        {
            m_labelVIPGague = GLUILabel.Create();
            m_labelVIPGague.fontSize = 24;
            m_labelVIPGague.color = DGUTIL.ToColor("ffffff");
            m_labelVIPGague.isOutline = true;
            m_labelVIPGague.outlineOffset = 1f;
            m_labelVIPGague.outlineColor = DGUTIL.ToColor("000000");
            m_labelVIPGague.SetPosition(1560, 200);
            m_labelVIPGague.SetAnchor(0.5f, 0.5f);
            AddChild(m_labelVIPGague);
        }

        if (m_labelVIP1 == null)
        {
            m_labelVIP1 = GLUILabel.Create();
            m_labelVIP1.fontSize = 30;
            m_labelVIP1.color = DGUTIL.ToColor("ffffff");
            m_labelVIP1.isOutline = true;
            m_labelVIP1.outlineOffset = 1f;
            m_labelVIP1.outlineColor = DGUTIL.ToColor("000000");
            m_labelVIP1.SetPosition(1340, 100);
            m_labelVIP1.text = Singleton<SpecManager>.Instance.GetText_Value("ui_vip_des_1");
            m_labelVIP1.SetAnchor(0, 0.5f);
            AddChild(m_labelVIP1);
        }

        if (m_labelVIP2 == null)
        {
            m_labelVIP2 = GLUILabel.Create();
            m_labelVIP2.fontSize = 30;
            m_labelVIP2.color = DGUTIL.ToColor("ffffff");
            m_labelVIP2.isOutline = true;
            m_labelVIP2.outlineOffset = 1f;
            m_labelVIP2.outlineColor = DGUTIL.ToColor("000000");
            m_labelVIP2.SetPosition(1650, 100);
            m_labelVIP2.SetAnchor(0, 0.5f);
            m_labelVIP2.text = Singleton<SpecManager>.Instance.GetText_Value("ui_vip_des_2");
            AddChild(m_labelVIP2);
        }

        if (m_labelVIPPoint == null)
        {
            m_labelVIPPoint = GLUILabel.Create();
            m_labelVIPPoint.fontSize = 30;
            m_labelVIPPoint.color = DGUTIL.ToColor("ffffff");
            m_labelVIPPoint.isOutline = true;
            m_labelVIPPoint.outlineOffset = 1f;
            m_labelVIPPoint.outlineColor = DGUTIL.ToColor("000000");
            m_labelVIPPoint.SetPosition(1500, 100);
            m_labelVIPPoint.SetAnchor(0, 0.5f);
            AddChild(m_labelVIPPoint);
        }

        if (m_labelNotice == null)
        {
            m_labelNotice = GLUILabel.Create();
            m_labelNotice.fontSize = 30;
            m_labelNotice.color = DGUTIL.ToColor("ffffff");
            m_labelNotice.isOutline = true;
            m_labelNotice.outlineOffset = 1f;
            m_labelNotice.outlineColor = DGUTIL.ToColor("000000");
            // Anchor (1,0) placed at (kContentWidth, 0) puts the label's anchored corner on the
            // popup's corner, so longer text extends away from that corner.
            m_labelNotice.SetPosition(kContentWidth, 0);
            m_labelNotice.SetAnchor(1, 0);
            m_labelNotice.text = Singleton<SpecManager>.Instance.GetText_Value("ui_shop_buy_des_1");
            AddChild(m_labelNotice);
        }

        if (m_btnIntroduce == null)
        {
            m_btnIntroduce = GLUIButton.Create();
            m_btnIntroduce.SetPosition(1700, 170);
            m_btnIntroduce.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_orange_normal");
            m_btnIntroduce.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_orange_press");
            m_btnIntroduce.SetScale(160f / m_btnIntroduce.contentSize.x, 60f / m_btnIntroduce.contentSize.y);
            m_btnIntroduce.label.color = DGUTIL.ToColor("ffffff");
            m_btnIntroduce.label.isOutline = true;
            m_btnIntroduce.label.outlineOffset = 2f;
            m_btnIntroduce.label.outlineColor = DGUTIL.ToColor("b15216");
            m_btnIntroduce.text = Singleton<SpecManager>.Instance.GetText_Value("ui_vip_title");
            // Opens the VIP introduction popup for the player's current grade.
            m_btnIntroduce.Clicked += new System.EventHandler(OnVipClicked);
            m_btnIntroduce.label.fontSize = 34;
            AddChild(m_btnIntroduce);
        }

        m_sprRuby = GLUISprite.Create();
        m_sprRuby.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "sprite_ruby");
        m_sprRuby.SetPosition(1440, 80);
        m_sprRuby.SetScale(40f / m_sprRuby.contentSize.x, 40f / m_sprRuby.contentSize.y);
        AddChild(m_sprRuby);
    }

    /// <summary>
    /// Resets every tab to its normal frames and colours and hides every board. It then restyles
    /// the clicked tab, found through userTag, and shows its board, so exactly one board is visible
    /// afterwards. A sender that is not a GLUIButton only produces a log line and changes nothing.
    /// </summary>
    void onCategorybuttonClicked(object sender, System.EventArgs e)
    {
        if (sender is GLUIButton) {
            for (int i = 0; i < m_btnCategory.Length; i++) {
                m_btnCategory[i].SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCshop"), "button_shop_manu_normal");
                m_btnCategory[i].SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCshop"), "button_shop_manu_press");
                m_btnCategory[i].SetRegularColor(0,DGUTIL.ToColor("143c37"));
                m_btnCategory[i].SetRegularColor(1, DGUTIL.ToColor("ffffff"));
                m_btnCategory[i].label.outlineColor = DGUTIL.ToColor("316a66");
                m_btnCategory[i].selected = false;
                m_xScrolllayer[i].visible = false;
            }
            
            GLUIButton button = sender as GLUIButton;
            int category = button.userTag;
            m_btnCategory[category].label.outlineColor = DGUTIL.ToColor("000000");
            m_btnCategory[category].SetRegularColor(0, DGUTIL.ToColor("ffffff"));
            // Setting the normal-state frame to the pressed image keeps the selected tab looking
            // pressed after the touch ends.
            m_btnCategory[category].SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCshop"), "button_shop_manu_press");
            m_btnCategory[category].selected = true;
            m_xScrolllayer[category].visible = true;
        }
        else {
            DGDEFINE.LOG(" onCategorybuttonClicked Sender Error ");
        }



    }
    private void OnVipClicked(object sender, System.EventArgs e)
    {
        // A new popup is created on every click and initialised with the player's grade before
        // Open.
        UIPopupVipIntroduce kUIPopupVipIntroduce = UIPopupVipIntroduce.Create();
        kUIPopupVipIntroduce.InitVIPPopup(MainApp.instance.GamePlayer.GetSpecVip().nVipGrade);
        kUIPopupVipIntroduce.Open();
    }
    /// <summary>
    /// Refreshes the popup for display and selects tab nCategory, which must be 0, 1 or 2 because
    /// it indexes both three-element arrays. The steps run in this order: tutorial check, goods
    /// bar, VIP panel, tab selection, then board filling.
    /// </summary>
    public void InitStoreMain(int nCategory = 0)
    {
        // Opens tutorial 53 only while GetStepTutorialClear(3) returns 0.
        if (MainApp.instance.GamePlayer.GetStepTutorialClear(3) == 0)
        {
            MainApp.instance.GamePlayer.OpenTutorial(53);
        }

        m_layerGoodsBar.InitGoodsBar();
        int nCurrentVip = MainApp.instance.GamePlayer.GetSpecVip().nVipGrade;
		int nNextVip = nCurrentVip+ 1;
        // The VIP panel is updated only for a non-negative grade; otherwise it keeps whatever
        // OnAwake or an earlier call set.
        if (nCurrentVip >= 0)
        {
            m_sprVIP.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), SCCommon.GetVipImageName(MainApp.instance.GamePlayer.GetSpecVip().nVipGrade));
            SPEC_VIP NextVipSpec = Singleton<SpecManager>.Instance.GetSpec_Vip(nNextVip);
            // No spec for grade + 1 means the current grade is the last one. The next-grade parts
            // are hidden, the gauge text shows the raw point total, and all three segments are
            // shown, with the middle one back at its full 220 width.
            if (NextVipSpec == null)//MaxVip
            {
                m_labelVIP1.text = Singleton<SpecManager>.Instance.GetText_Value("ui_vip_max");
                m_labelVIP2.visible = false;
                m_sprNextVIP.visible = false;
                m_sprRuby.visible = false;
                m_labelVIPPoint.visible = false;
                m_labelVIPGague.text = string.Format("{0}Point", MainApp.instance.GamePlayer.GetUserVIPPoint());
                m_sprGague1.visible = true;
                m_sprGague2.visible = true;
                m_sprGague2.SetScale(220f / m_sprGague2.contentSize.x, 32f / m_sprGague2.contentSize.y);
                m_sprGague3.visible = true;
            }
            else
            {
                m_sprNextVIP.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), SCCommon.GetVipImageName(NextVipSpec.nVipGrade));
                m_labelVIPGague.text = string.Format("{0}/{1}", MainApp.instance.GamePlayer.GetUserVIPPoint(), NextVipSpec.nVipNeedValue);
                // Remaining points to the next grade; for example, 150 points with 200 needed
                // shows 50.
                m_labelVIPPoint.text = string.Format("{0}", NextVipSpec.nVipNeedValue - MainApp.instance.GamePlayer.GetUserVIPPoint());
                m_sprGague1.visible = true;
                m_sprGague2.visible = true;
                m_sprGague3.visible = false;
                // The middle segment's width in pixels is 220 * points / needed, and dividing by
                // the frame width turns it into a scale. For 50 of 200 points: 2.2 * 5000 / 200 =
                // 55 pixels, a quarter of 220.
                m_sprGague2.SetScale(2.2f * (MainApp.instance.GamePlayer.GetUserVIPPoint() * 100) / NextVipSpec.nVipNeedValue / m_sprGague2.contentSize.x, 32f / m_sprGague2.contentSize.y);
            }

        }


        // The same reset as the tab handler, followed by selection of nCategory instead of a
        // clicked tab.
        for (int i = 0; i < m_btnCategory.Length; i++) {
            m_btnCategory[i].SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCshop"), "button_shop_manu_normal");
            m_btnCategory[i].SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCshop"), "button_shop_manu_press");
            m_btnCategory[i].SetRegularColor(0, DGUTIL.ToColor("143c37"));
            m_btnCategory[i].SetRegularColor(1, DGUTIL.ToColor("ffffff"));
            m_btnCategory[i].label.outlineColor = DGUTIL.ToColor("316a66");
            m_btnCategory[i].selected = false;
            m_xScrolllayer[i].visible = false;
        }

        m_btnCategory[nCategory].label.outlineColor = DGUTIL.ToColor("000000");
        m_btnCategory[nCategory].SetRegularColor(0, DGUTIL.ToColor("ffffff"));
        m_btnCategory[nCategory].SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCshop"), "button_shop_manu_press");
        m_btnCategory[nCategory].selected = true;
        m_xScrolllayer[nCategory].visible = true;

        // Entries are visited in the list's key order and appended to the board for their shop
        // type, so types 1, 2 and 3 go to boards 0, 1 and 2. A type of 4 or more fails the check
        // and is skipped.
        SortedList<int, SPEC_SHOP> tbSpec_shop = Singleton<SpecManager>.Instance.GetSpecList_Shop();
     
        for (int i = 0; i < tbSpec_shop.Count; i++)
        {
            if (tbSpec_shop.Values[i].nShopType - 1 < 3)
            {
                m_xScrolllayer[tbSpec_shop.Values[i].nShopType - 1].AddStoreItem(tbSpec_shop.Values[i]);
            }
        }
    }
   
	/// <summary>
	/// Handles the hardware back key: Escape on Android, and Backspace on every other platform
	/// except iPhone, only while the parent is a GLUIColorLayer. If any visible child of that
	/// parent has a smaller z than this popup, the method returns without acting. Otherwise it
	/// behaves like the back button and plays the same sound the button was given through SetSound.
	/// </summary>
	public void Update()
	{
		if (Application.platform == RuntimePlatform.Android) {
			if (Input.GetKeyUp (KeyCode.Escape) && this.parent is GLUIColorLayer) {
				GLUIColorLayer parent = this.parent as GLUIColorLayer;
				for (int i = 0; i < parent.childrenCount; i++) {
					if (!parent.ChildAt (i).visible) {
						continue;
					}

					if (this.transform.position.z > parent.ChildAt (i).transform.position.z) {
						return;
					}
				}
				OnBackButtonClicked (null, null);
				AudioManager.instance.PlaySfx ("btn_common_2");
			}
		} else if (Application.platform != RuntimePlatform.IPhonePlayer) {
			if (Input.GetKeyUp (KeyCode.Backspace) && this.parent is GLUIColorLayer) {
				GLUIColorLayer parent = this.parent as GLUIColorLayer;
				for (int i = 0; i < parent.childrenCount; i++) {
					if (!parent.ChildAt (i).visible) {
						continue;
					}

					if (this.transform.position.z > parent.ChildAt (i).transform.position.z) {
						return;
					}
				}
				OnBackButtonClicked (null, null);
				AudioManager.instance.PlaySfx ("btn_common_2");
			}
		}
	}

    /// <summary>
    /// Uses neither sender nor e, which lets Update call it with nulls. It calls CloseMainPopup
    /// before OpenLobby.
    /// </summary>
    void OnBackButtonClicked(object sender, System.EventArgs e)
    {
		MainApp.instance.GamePlayer.CloseMainPopup(8);
        MainApp.instance.GamePlayer.OpenLobby();
    }

    void OnCloseAniFinished(object sender, System.EventArgs e)
    {
        Close(10);
    }

    /// <summary>
    /// Slides the popup left by one screen width over 0.2 seconds. When the move finishes,
    /// OnCloseAniFinished closes it with Close(10).
    /// </summary>
    void OnCloseButton_Clicked(object sender, System.EventArgs e)
    {
        GLMoveBy action = GLMoveBy.Create(this, 0.2f, new Vector2(-GLScreen.virtualSize.x, 0));
        action.Finished += new System.EventHandler(OnCloseAniFinished);
        RunAction(action);
    }

    /// <summary>
    /// Makes this popup visible again when the sender is a popup; any other sender changes nothing.
    /// </summary>
    void OnSubPopup_Closed(object sender, System.EventArgs e)
    {
        if (sender is GLUIPopup)
        {
            visible = true;
        }
    }

    /// <summary>
    /// Factory method; it returns the component created by GLUtil.CreateComponent.
    /// </summary>
    public static UIStoreMain Create()
    {
        return GLUtil.CreateComponent<UIStoreMain>();
    }
}
