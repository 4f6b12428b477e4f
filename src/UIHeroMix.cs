/*
 * Builds a full-screen hero mix popup that lists the player's hero cards outside any formation in
 * a scrolling grid and lets the player move up to nine of them into a fixed 3×3 set of slots on
 * the right-hand panel. Each click on a grid thumbnail toggles it in or out of a slot, then
 * re-sums the mix points of every filled slot and shows the myth and legend rates looked up for
 * that total. The mix button stays disabled until all nine slots hold a card; pressing it sends
 * the slot card UIDs to the server. A successful hero-card reward opens a result popup, and
 * closing that popup runs InitCompose again to rebuild the grid and clear the slots. OnAwake must
 * run before InitCompose, because InitCompose writes to labels, slots and the goods bar that
 * OnAwake creates.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIHeroMix : GLUIPopup {
    public const int kContentWidth = 1920;
    public const int kContentHeight = 1080;

    private UILayerGoodsBar m_layerGoodsBar;
    private GLUILabel m_labelTitle;

    private GLUIButton m_btnBack;

    private GLUIScrollView m_scrollHero;
    private GLUILayer m_layerHero;
    /// <summary>
    /// Number of columns in the scrolling grid; OnAwake sets it to 6.
    /// </summary>
    private int m_nCountX;
    /// <summary>
    /// Width and height of one grid cell (180 by 230). SortHeroList uses them to place thumbnails
    /// and to size the scroll content.
    /// </summary>
    private int m_nSizeX;
    private int m_nSizeY;

    private GLUILabel m_labelComposePoint;
    private GLUILabel m_labelComposePointCount;

    private GLUILabel m_labelRewardMyth;
    private GLUILabel m_labelRewardLegend;

    /// <summary>
    /// Origin of the right-hand panel. The slot grid, point labels and mix button are all placed
    /// relative to it.
    /// </summary>
    public float m_fOffsetX;
    public float m_fOffsetY;

    /// <summary>
    /// The nine mix slots. The code treats a slot whose GetCardUID() is 0 as empty, and a slot is
    /// cleared by initialising it with null card data.
    /// </summary>
    private UIlayerHeroThumbnail[] m_layerHeroThumbnail;

    private GLUIButton m_btnSelectDecompose;
    /// <summary>
    /// Sum of the mix material points of every filled slot, recomputed on each hero click.
    /// </summary>
    private int m_nMixPoint;
    private string m_strDecomposeList;

    /// <summary>
    /// Thumbnails shown in the scrolling grid, one per card UID. AddHeroList keeps UIDs unique and
    /// SortHeroList sets the order and positions.
    /// </summary>
    List<UIlayerHeroThumbnail> m_listHero = new List<UIlayerHeroThumbnail>();
    private GLUILabel m_labelNoHero;
    protected override void OnAwake() {
        base.OnAwake();
        SetContentSize(kContentWidth, kContentHeight);
        SetAnchor(0.5f, 0.5f);
        position = GLScreen.virtualSize * 0.5f;

        m_nMixPoint = 0;
        m_strDecomposeList = string.Empty;

        GLUISprite spriteBG = GLUISprite.Create();
        spriteBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCBackground"), "BG_character");
        // Scales the background so it covers exactly 1920×1080, whatever the sprite's own pixel
        // size is.
        spriteBG.SetScale(1920f / spriteBG.contentSize.x, 1080f / spriteBG.contentSize.y);
        AddChild(spriteBG);

        m_nCountX = 6;
        m_nSizeX = 180;
        m_nSizeY = 230;

        GLUISprite spriteBackGround_Inventory = GLUISprite.Create();
        spriteBackGround_Inventory.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "board_friend_list");
        spriteBackGround_Inventory.SetScale(1140f / spriteBackGround_Inventory.contentSize.x, (850 + 70) / spriteBackGround_Inventory.contentSize.y);
        spriteBackGround_Inventory.SetPosition(30, 30);
        AddChild(spriteBackGround_Inventory);

        m_layerHero = GLUILayer.Create();
        // 6 × 180 = 1080 wide and 50 + 70 + 690 = 810 high. This matches the scroll view size, so
        // nothing scrolls until SortHeroList makes the layer taller.
        m_layerHero.SetContentSize(m_nSizeX * m_nCountX, 50 + 70 + 690);

        m_scrollHero = GLUIScrollView.Create();
        m_scrollHero.container = m_layerHero;
        m_scrollHero.contentSize = new Vector2(m_nSizeX * m_nCountX, 50 + 70 + 690);
        m_scrollHero.SetAnchor(0, 0);
        m_scrollHero.useGUILayout = true;
        m_scrollHero.springEnabled = false;
        m_scrollHero.inertiaEnabled = true;
        m_scrollHero.SetPosition(50, 90);
        AddChild(m_scrollHero);

        m_fOffsetX = 1174;
        m_fOffsetY = 30;

        GLUISprite spriteLeftBack = GLUISprite.Create();
        spriteLeftBack.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "board_friend_list");
        spriteLeftBack.SetPosition(m_fOffsetX, m_fOffsetY);
        spriteLeftBack.SetScale(710f / spriteLeftBack.contentSize.x, (850 + 70) / spriteLeftBack.contentSize.y);
        AddChild(spriteLeftBack);

        GLUISprite spriteMixPortrait = GLUISprite.Create();
        spriteMixPortrait.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCharacter"), "sprite_character_mix_image");
        spriteMixPortrait.SetPosition(m_fOffsetX + 4, m_fOffsetY + 24);
        spriteMixPortrait.SetScale(702 / spriteMixPortrait.contentSize.x, 872 / spriteMixPortrait.contentSize.y);
        AddChild(spriteMixPortrait);

        if (m_layerHeroThumbnail == null) {
            m_layerHeroThumbnail = new UIlayerHeroThumbnail[9];
            for (int i = 0; i < m_layerHeroThumbnail.Length; i++) {
                m_layerHeroThumbnail[i] = UIlayerHeroThumbnail.Create();
                m_layerHeroThumbnail[i].SetAnchor(0.5f, 0.5f);
                // Lays out three slots per row, with rows going downward. For example, slot 4 is
                // at column 1, row 1, which gives x = 1174 + 175 + 180 = 1529 and y = 30 + 780 −
                // 230 = 580. Slots 0–2 form the top row at y = 810.
                m_layerHeroThumbnail[i].SetPosition(m_fOffsetX + 175 + (i % 3) * 180, m_fOffsetY + 780 - (i / 3) * 230);
                AddChild(m_layerHeroThumbnail[i]);
            }
        }

        if (m_labelComposePoint == null) {
            m_labelComposePoint = GLUILabel.Create();
            m_labelComposePoint.SetAnchor(0.5f, 0.5f);
            m_labelComposePoint.SetPosition(m_fOffsetX + 260 + 14, m_fOffsetY + 148 + 24);
            m_labelComposePoint.fontSize = 34;
            m_labelComposePoint.color = DGUTIL.ToColor("FFEE93");
            m_labelComposePoint.isOutline = true;
            m_labelComposePoint.outlineOffset = 2;
            m_labelComposePoint.outlineColor = DGUTIL.ToColor("51310C");
            m_labelComposePoint.text = Singleton<SpecManager>.Instance.GetText_Value("ui_mix_point");
            AddChild(m_labelComposePoint);
        }

        if (m_labelComposePointCount == null) {
            m_labelComposePointCount = GLUILabel.Create();
            m_labelComposePointCount.SetAnchor(0.5f, 0.5f);
            m_labelComposePointCount.SetPosition(m_fOffsetX + 410 + 14, m_fOffsetY + 148 + 24);
            m_labelComposePointCount.fontSize = 34;
            m_labelComposePointCount.text = "0";
            AddChild(m_labelComposePointCount);
        }

        if (m_labelRewardMyth == null) {
            m_labelRewardMyth = GLUILabel.Create();
            m_labelRewardMyth.SetAnchor(0.5f, 0.5f);
            m_labelRewardMyth.SetPosition(m_fOffsetX + 200 + 4, m_fOffsetY + 82 + 24);
            m_labelRewardMyth.fontSize = 34;
            m_labelRewardMyth.color = DGUTIL.ToColor("FFBB33");
            m_labelRewardMyth.isOutline = true;
            m_labelRewardMyth.outlineOffset = 2;
            m_labelRewardMyth.outlineColor = DGUTIL.ToColor("000000");
            AddChild(m_labelRewardMyth);
        }

        if (m_labelRewardLegend == null) {
            m_labelRewardLegend = GLUILabel.Create();
            m_labelRewardLegend.SetAnchor(0.5f, 0.5f);
            m_labelRewardLegend.SetPosition(m_fOffsetX + 200 + 4, m_fOffsetY + 42 + 24);
            m_labelRewardLegend.fontSize = 34;
            m_labelRewardLegend.fontSize = 34;
            m_labelRewardLegend.color = DGUTIL.ToColor("FF00AA");
            m_labelRewardLegend.isOutline = true;
            m_labelRewardLegend.outlineOffset = 2;
            m_labelRewardLegend.outlineColor = DGUTIL.ToColor("000000");
            AddChild(m_labelRewardLegend);
        }

        if (m_btnSelectDecompose == null) {
            m_btnSelectDecompose = GLUIButton.Create();
            m_btnSelectDecompose.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_sky_normal");
            m_btnSelectDecompose.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_sky_press");
            m_btnSelectDecompose.SetRegularSpriteFrame(2, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_disabel_normal");
            m_btnSelectDecompose.SetPosition(m_fOffsetX + 340 + 14, m_fOffsetY + 10 + 24);
            m_btnSelectDecompose.SetScale(300f / m_btnSelectDecompose.contentSize.x, 110f / m_btnSelectDecompose.contentSize.y);
            m_btnSelectDecompose.Clicked += OnHeroMixButton_Clicked;
            m_btnSelectDecompose.text = Singleton<SpecManager>.Instance.GetText_Value("ui_mix_title");
            m_btnSelectDecompose.fontSize = 50;

            // Starts untouchable; OnHeroClicked enables it only once all nine slots are filled.
            m_btnSelectDecompose.touchEnabled = false;
            AddChild(m_btnSelectDecompose);
        }

        if (m_layerGoodsBar == null) {
            m_layerGoodsBar = UILayerGoodsBar.Create();
            m_layerGoodsBar.SetPosition(0, 1080);
            m_layerGoodsBar.SetAnchor(0, 1.0f);
            AddChild(m_layerGoodsBar);
            m_layerGoodsBar.SetUnvisible(51);
        }

        if (m_labelTitle == null) {
            m_labelTitle = GLUILabel.Create();
            m_labelTitle.SetAnchor(0, 0.5f);
            m_labelTitle.SetPosition(80, 1080 - 46);
            m_labelTitle.fontSize = 60;
            m_labelTitle.color = DGUTIL.ToColor("FFEE93");
            m_labelTitle.isOutline = true;
            m_labelTitle.outlineOffset = 2;
            m_labelTitle.outlineColor = DGUTIL.ToColor("000000");
            m_labelTitle.text = Singleton<SpecManager>.Instance.GetText_Value("ui_mix_title");
            AddChild(m_labelTitle);
        }

        if (m_labelNoHero == null) {
            m_labelNoHero = GLUILabel.Create();
            m_labelNoHero.SetAnchor(0.5f, 0.5f);
            m_labelNoHero.SetPosition(50 + 50 + 500, m_fOffsetY + 24 + 435);
            m_labelNoHero.fontSize = 60;
            m_labelNoHero.text = Singleton<SpecManager>.Instance.GetText_Value("ui_empty_inventory");
            m_labelNoHero.isOutline = true;
            m_labelNoHero.outlineColor = DGUTIL.ToColor("000000");
            m_labelNoHero.outlineOffset = 2;
            AddChild(m_labelNoHero);
        }

        if (m_btnBack == null) {
            m_btnBack = GLUIButton.Create();
            m_btnBack.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_back_normal");
            m_btnBack.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_back_press");
            m_btnBack.SetAnchor(0.5f, 0.5f);
            m_btnBack.SetPosition(1920 - 97, 1080 - 47);
            m_btnBack.SetScale(100 / m_btnBack.contentSize.x, 100 / m_btnBack.contentSize.y);
            m_btnBack.Clicked += OnBackButtonClicked;
            m_btnBack.SetSound("btn_common_2");
            AddChild(m_btnBack);
        }
    }

    /// <summary>
    /// Resets the screen to an empty selection. It clears all nine slots, zeroes the point count
    /// and both rate labels, and drops grid thumbnails whose card the player no longer owns. It
    /// deselects the rest, then adds any non-formation card not yet shown. Called after the popup
    /// is created and again when the mix result popup closes.
    /// </summary>
    public void InitCompose() {
        m_nMixPoint = 0;
        if (m_layerHeroThumbnail != null) {
            for (int i = 0; i < m_layerHeroThumbnail.Length; i++) {
                m_layerHeroThumbnail[i].initLayer_HeroThumbnail(null, false, 0, 98);
            }
        }
        m_labelComposePointCount.text = string.Format("{0}", m_nMixPoint);
        m_labelRewardMyth.text = string.Format("{0} {1}%", Singleton<SpecManager>.Instance.GetText_Value("ui_hero_grade_5"), 0);
        m_labelRewardLegend.text = string.Format("{0} {1}%", Singleton<SpecManager>.Instance.GetText_Value("ui_hero_grade_4"), 0);
        // Walks the list backwards so that removing an entry does not shift the indices still to
        // be visited.
        if (m_listHero.Count > 1) {
            for (int j = m_listHero.Count - 1; j >= 0; j--) {
                // Cards used up by a mix no longer belong to the player, so their thumbnails are
                // taken off the scroll layer and out of the list. The remaining ones only lose
                // their selection mark.
                if (!MainApp.instance.GamePlayer.IsUserCard(m_listHero[j].m_tCardData.nCardUID)) {
                    m_layerHero.RemoveChild(m_listHero[j], true);
                    m_listHero.Remove(m_listHero[j]);
                    continue;
                }
                m_listHero[j].SelectHero(false);
            }
        }

        for (int i = 0; i < MainApp.instance.GamePlayer.listCardData.Count; i++) {
            bool bFormation = false;
            bFormation = MainApp.instance.GamePlayer.IsFormationCard(MainApp.instance.GamePlayer.listCardData.Values[i].nCardUID, -1);
            if (bFormation)
                continue;
            // AddHeroList ignores UIDs already in the grid, so thumbnails kept from the cleanup
            // above are not duplicated.
            AddHeroList(MainApp.instance.GamePlayer.listCardData.Values[i], OnHeroClicked);
        }

        if (m_listHero.Count > 0) {
            m_labelNoHero.visible = false;
        }
        else {
            m_labelNoHero.visible = true;
        }
        // The slots were just emptied, so the mix button must be disabled again.
        m_btnSelectDecompose.touchEnabled = false;
        SortHeroList();

        m_layerGoodsBar.InitGoodsBar();

        // Opens the tutorial only when the step check returns 0.
        if (MainApp.instance.GamePlayer.GetStepTutorialClear(0x1c) == 0) {
            MainApp.instance.GamePlayer.OpenTutorial(0x4e);
        }
    }

    /// <summary>
    /// Creates a grid thumbnail for one card and wires its button to xEvent. Null card data is
    /// logged and ignored. A card whose UID is already in m_listHero is skipped, so repeated calls
    /// for the same card add nothing.
    /// </summary>
    public void AddHeroList(STRUCT_CARDDATA tCardData, System.EventHandler xEvent = null) {
        if (tCardData == null) {
            Debug.Log(" AddHeroList ERROR ");
            return;
        }
        for (int i = 0; i < m_listHero.Count; i++) {
            if (m_listHero[i].m_tCardData.nCardUID == tCardData.nCardUID) {
                return;
            }
        }
        UIlayerHeroThumbnail layerHero = UIlayerHeroThumbnail.Create();
        layerHero.initLayer_HeroThumbnail(tCardData, false, 0, 98);
        m_listHero.Add(layerHero);
        // Top-left anchor, so the positions SortHeroList gives are the top-left corners of the
        // cells.
        layerHero.SetAnchor(0f, 1f);
        layerHero.SetButtonEvent(xEvent);
        m_layerHero.AddChild(layerHero);
        // Re-sorts and re-lays out the whole grid after every single addition.
        SortHeroList();
    }

    /// <summary>
    /// Orders m_listHero by the thumbnail's own CompareTo, resizes the scroll content to fit the
    /// row count, and places every thumbnail row by row from the top.
    /// </summary>
    public void SortHeroList() {
        int count = m_listHero.Count;
        // Every thumbnail is made visible here, so the visibility test in the placement loop below
        // passes for all of them.
        for (int i = 0; i < m_listHero.Count; i++) {
            m_listHero[i].visible = true;
        }

        m_listHero.Sort((UIlayerHeroThumbnail x, UIlayerHeroThumbnail y) => {
            return x.CompareTo(y);
        });

        // Up to 18 cards (three rows) keep the fixed 810 height. With 20 cards the height is 230 ×
        // ((20 − 1) / 6) + 230 − 20 = 230 × 3 + 210 = 900, which is four rows.
        if (count > m_nCountX * 3) {
            m_layerHero.SetContentSize(m_nSizeX * m_nCountX, m_nSizeY * ((count - 1) / m_nCountX) + m_nSizeY - 20);
        } else {
            m_layerHero.SetContentSize(m_nSizeX * m_nCountX, 50 + 70 + 690);
        }

        int idx = 0;
        for (int i = 0; i < m_listHero.Count; i++) {
            if (m_listHero[i].visible) {
                // idx counts placed thumbnails. For example, idx 7 is column 1, row 1, so with a
                // 900-high layer it goes to x = 20 + 180 = 200 and y = 900 − 230 = 670.
                m_listHero[i].SetPosition(20 + m_nSizeX * (idx % m_nCountX), m_layerHero.contentSize.y - m_nSizeY * (idx / m_nCountX));
                idx++;
            }
        }
    }
    /// <summary>
    /// Toggles one grid card in or out of the mix slots, then recomputes the mix points and rates
    /// from whatever the nine slots hold. Only clicks from a button whose parent is a hero
    /// thumbnail are handled.
    /// </summary>
    private void OnHeroClicked(object sender, EventArgs e) {
        if (sender is GLUIButton) {
            GLUIButton btn = sender as GLUIButton;
            if (btn.parent != null && btn.parent is UIlayerHeroThumbnail) {
                if ((btn.parent as UIlayerHeroThumbnail).IsSelectedHero()) {
                    (btn.parent as UIlayerHeroThumbnail).SelectHero(false);
                    // Clears the slot holding the same card UID. Since that slot is now empty, the
                    // mix button is disabled.
                    for (int i = 0; i < m_layerHeroThumbnail.Length; i++) {
                        if (m_layerHeroThumbnail[i].GetCardUID() == (btn.parent as UIlayerHeroThumbnail).GetCardUID()) {
                            m_layerHeroThumbnail[i].initLayer_HeroThumbnail(null, false, 0, 98);
                            break;
                        }
                    }
                    m_btnSelectDecompose.touchEnabled = false;
                }
                else {
                    bool bEmpty = false;
                    // Places the card in the first empty slot. If all nine are already full,
                    // bEmpty stays false and the click leaves the grid card unselected.
                    for (int i = 0; i < m_layerHeroThumbnail.Length; i++) {
                        if (m_layerHeroThumbnail[i].GetCardUID() == 0) {
                            m_layerHeroThumbnail[i].initLayer_HeroThumbnail((btn.parent as UIlayerHeroThumbnail).m_tCardData, false, 0, 98);
                            bEmpty = true;
                            break;
                        }
                    }
                    if (bEmpty) {
                        (btn.parent as UIlayerHeroThumbnail).SelectHero(true);
                        // The button is enabled only when no empty slot remains, so it becomes
                        // touchable on the ninth card and not before.
                        m_btnSelectDecompose.touchEnabled = true;
                        for (int i = 0; i < m_layerHeroThumbnail.Length; i++) {
                            if (m_layerHeroThumbnail[i].GetCardUID() == 0) {
                                m_btnSelectDecompose.touchEnabled = false;
                                break;
                            }
                        }
                    }
                }

                m_nMixPoint = 0;

                // The total is rebuilt from every filled slot, not adjusted by the one card
                // clicked. Each slot adds the points the spec gives for its hero grade, card grade
                // and compose count.
                for (int i = 0; i < m_layerHeroThumbnail.Length; i++) {
                    if (m_layerHeroThumbnail[i].GetCardUID() != 0) {
                        m_nMixPoint += Singleton<SpecManager>.Instance.GetSpec_MixMaterialPoint(m_layerHeroThumbnail[i].m_tCardData.GetHeroGrade(), m_layerHeroThumbnail[i].m_tCardData.GetCardGrade(), m_layerHeroThumbnail[i].m_tCardData.GetComposeCount());
                    }
                }
                m_labelComposePointCount.text = string.Format("{0}", m_nMixPoint);

                // Rates are looked up only for a positive total; at 0 both labels show 0%.
                if (m_nMixPoint > 0) {
                    SPEC_MIX spec_material = Singleton<SpecManager>.Instance.GetSpec_Mix(m_nMixPoint);
                    m_labelRewardMyth.text = string.Format("{0} {1}%", Singleton<SpecManager>.Instance.GetText_Value("ui_hero_grade_5"), spec_material.nRateMyth);
                    m_labelRewardLegend.text = string.Format("{0} {1}%", Singleton<SpecManager>.Instance.GetText_Value("ui_hero_grade_4"), spec_material.nRateLegend);
                }
                else {
                    m_labelRewardMyth.text = string.Format("{0} {1}%", Singleton<SpecManager>.Instance.GetText_Value("ui_hero_grade_5"), 0);
                    m_labelRewardLegend.text = string.Format("{0} {1}%", Singleton<SpecManager>.Instance.GetText_Value("ui_hero_grade_4"), 0);
                }
            }
        }
    }


    /// <summary>
    /// Handles the hardware back key: Escape on Android, and Backspace on platforms other than
    /// Android and iPhone. The popup acts only when its parent is a color layer. It returns without
    /// closing if its z is greater than that of any visible child of that layer, itself included.
    /// </summary>
    public void Update() {
        if (Application.platform == RuntimePlatform.Android) {
            if (Input.GetKeyUp(KeyCode.Escape)) {
                if (parent is GLUIColorLayer) {
                    GLUIColorLayer layer = parent as GLUIColorLayer;
                    for (int i = 0; i < layer.childrenCount; i++) {
                        if (!layer.ChildAt(i).visible)
                            continue;
                        if (transform.position.z > layer.ChildAt(i).transform.position.z)
                            return;
                    }
                    OnBackButtonClicked(null, null);
                    AudioManager.instance.PlaySfx("btn_common_2");
                }
            }
        }
        else {
            if (Application.platform != RuntimePlatform.IPhonePlayer) {
                if (Input.GetKeyUp(KeyCode.Backspace)) {
                    if (parent is GLUIColorLayer) {
                        GLUIColorLayer layer = parent as GLUIColorLayer;
                        for (int i = 0; i < layer.childrenCount; i++) {
                            if (!layer.ChildAt(i).visible)
                                continue;
                            if (transform.position.z > layer.ChildAt(i).transform.position.z)
                                return;
                        }
                        OnBackButtonClicked(null, null);
                        AudioManager.instance.PlaySfx("btn_common_2");
                    }
                }
            }
        }
    }

    /// <summary>
    /// Joins the UIDs of all nine slots into a string such as "11;12;…;" and sends it as a mix
    /// command. If any slot is empty it logs and returns without sending anything.
    /// </summary>
    private void OnHeroMixButton_Clicked(object sender, EventArgs e) {
        string strCardUIDList = string.Empty;
        for (int i = 0; i < m_layerHeroThumbnail.Length; i++) {
            if (m_layerHeroThumbnail[i].GetCardUID() != 0) {
                strCardUIDList = string.Format("{0}{1};", strCardUIDList, m_layerHeroThumbnail[i].GetCardUID());
            }
            else {
                Debug.Log("Mix Card Slot Empty");
                return;
            }
        }
        HEROCardMixCommand cmd = new HEROCardMixCommand();
        cmd.strCardUIDList = strCardUIDList;
        cmd.Completed += OnBuyProductCompleted;
        cmd.Send();
    }

    /// <summary>
    /// Handles the mix command reply. Only a reply whose strSuccess is exactly "true" and whose
    /// first reward is a hero card opens the result popup. Every reward entry is copied into shop
    /// product data for that popup.
    /// </summary>
    private void OnBuyProductCompleted(object sender, EventArgs e) {
        HEROCardMixCommand ourCommand = (HEROCardMixCommand)sender;
        Response ourResponse = ourCommand.response;
        HEROCardMixResponse response = ourResponse as HEROCardMixResponse;
        if (response.strSuccess == "true") {
            if (response.arrayRewardGoods[0].nGoodsType == DGDEFINE.GOODS_TYPE_HEROCARD) {
                STRUCT_SHOPPRODCUTDATA[] buyBonusGoods = new STRUCT_SHOPPRODCUTDATA[response.arrayRewardGoods.Length];
                for (int j = 0; j < buyBonusGoods.Length; j++) {
                    buyBonusGoods[j] = new STRUCT_SHOPPRODCUTDATA();
                    buyBonusGoods[j].nBuyGoodsType = response.arrayRewardGoods[j].nGoodsType;
                    buyBonusGoods[j].nBuyGoodsValue = response.arrayRewardGoods[j].nGoodsValue;
                }
                UIPopupBuyHeroDirection layer = UIPopupBuyHeroDirection.Create();
                layer.InitPopupBuyHeroDirection(buyBonusGoods);
                // Closing the result popup runs InitCompose. That removes the consumed cards from
                // the grid and empties the slots.
                layer.Closed += OnCloseEvent;
                layer.Open();
            }
        }

    }


    private void OnCloseEvent(object sender, EventArgs e) {
        this.InitCompose();
    }

    /// <summary>
    /// Closes this popup and returns to the hero screen. The keyboard back handling in Update also
    /// uses this.
    /// </summary>
    private void OnBackButtonClicked(object sender, EventArgs e) {
        Close(2);
        MainApp.instance.GamePlayer.OpenHero();
    }

    /// <summary>
    /// Shows this popup again when the closed sender is a popup.
    /// </summary>
    private void OnSubPopup_Closed(object sender, EventArgs e) {
        if (sender is GLUIPopup) {
            visible = true;
        }
    }

    /// <summary>
    /// Creates the popup as a component through GLUtil; OnAwake then builds its widgets.
    /// </summary>
    public static UIHeroMix Create() {
        return GLUtil.CreateComponent<UIHeroMix>();
    }
}
