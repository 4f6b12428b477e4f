/*
 * Shows what is needed to raise a hero card's grade and sends the enhance request. OnAwake lays
 * out a dimmed full-screen backdrop and a board at offset (580, 90), then, relative to that
 * offset, a soul stone slot, three material slots, a tip, the upgrade button with its cost label
 * and a back button. InitHeroEnhance looks up the enhance specs by hero grade, element and card
 * grade, writes each required and owned amount, marks shortfalls in red and enables upgrading only
 * when every requirement is met. The upgrade button sends HEROCardEnhanceCommand; on success the
 * popup closes with 10, while back closes it with 2, and UIHeroDetail tells the two apart through
 * closeState.
 */
using UnityEngine;
using System;

public class UIHeroEnhance : GLUIPopup
{
    public const int kContentWidth = 1920;
    public const int kContentHeight = 1080;

    private GLUILabel m_labelTitle;

    private UILayerSimpleInfo m_layerSoulStone;
    private GLUILabel m_labelSoulStoneCount;

    private UILayerSimpleInfo[] m_layerMaterial;
    private GLUILabel[] m_labelMaterialCount;

    private GLUIButton m_btnBack;
    private GLUIButton m_btnUpgrade;
    private GLUILabel m_labelUpgrade;
    private GLUILabel m_labelNeedSilver;

    private GLUILabel m_labelTip;

    /// <summary>
    /// Origin of the board. Every child below is positioned relative to it, so moving the whole
    /// panel means changing these two values set in OnAwake.
    /// </summary>
    public float m_fOffsetX;
    public float m_fOffsetY;

    /// <summary>
    /// Card being enhanced. It stays an empty card until InitHeroEnhance accepts one, and
    /// OnEnhanceButton_Clicked sends its UID.
    /// </summary>
    private STRUCT_CARDDATA m_tCardData;

    public UIHeroEnhance() { }

    protected override void OnAwake()
    {
        base.OnAwake();

        SetContentSize(UIHeroEnhance.kContentWidth, UIHeroEnhance.kContentHeight);
        SetAnchor(0.5f, 0.5f);
        this.position = GLScreen.virtualSize * 0.5f;

        m_tCardData = new STRUCT_CARDDATA();

        m_fOffsetX = 580;
        m_fOffsetY = 90;

        GLUISprite sfBack = GLUISprite.Create();
        sfBack.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "BG_pause");
        sfBack.SetAnchor(0.5f, 0.5f);
        sfBack.SetPosition(contentSize.x / 2, contentSize.y / 2);
        // Backdrop centred in the content and scaled to cover 1920 by 1080.
        sfBack.SetScale(1920 / sfBack.contentSize.x, 1080 / sfBack.contentSize.y);
        AddChild(sfBack);

        GLUISprite backgroundSpr = GLUISprite.Create();
        backgroundSpr.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "board_friend_list");
        backgroundSpr.SetPosition(m_fOffsetX, m_fOffsetY);
        backgroundSpr.SetScale( 710 / backgroundSpr.contentSize.x, 920 / backgroundSpr.contentSize.y);
        AddChild(backgroundSpr);

        GLUISprite sfSpr = GLUISprite.Create();
        sfSpr.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCharacter"), "sprite_character_enchant_image");
        sfSpr.SetPosition(m_fOffsetX+4, m_fOffsetY+24);
        sfSpr.SetScale( 702 / sfSpr.contentSize.x,872 / sfSpr.contentSize.y);
        AddChild(sfSpr);

        if (m_labelTitle == null)
        {
            m_labelTitle = GLUILabel.Create();
            m_labelTitle.SetAnchor(0.5f, 0);
            // The x offset of 355 is half of the 710-wide board, so with anchor x 0.5 the title is
            // horizontally centred on it.
            m_labelTitle.SetPosition(m_fOffsetX + 355, m_fOffsetY + 800);
            m_labelTitle.fontSize = 50;
            m_labelTitle.color = DGUTIL.ToColor("FFEE93");
            m_labelTitle.isOutline = true;
            m_labelTitle.outlineOffset = 2;
            m_labelTitle.outlineColor = DGUTIL.ToColor("000000");
            m_labelTitle.text = "영웅강화";
            AddChild(m_labelTitle);
        }

        if (m_layerSoulStone == null)
        {
            m_layerSoulStone = UILayerSimpleInfo.Create();
            m_layerSoulStone.SetPosition(m_fOffsetX+290, m_fOffsetY+630);
            AddChild(m_layerSoulStone);
        }

        if (m_labelSoulStoneCount == null)
        {
            m_labelSoulStoneCount = GLUILabel.Create();
            m_labelSoulStoneCount.SetAnchor(0.5f, 0);
            // Count labels sit 65 pixels right of their slot's origin and 5 pixels up, with anchor
            // x 0.5.
            m_labelSoulStoneCount.SetPosition(m_fOffsetX + 290 + 65, m_fOffsetY + 630+5);
            m_labelSoulStoneCount.fontSize = 30;
            m_labelSoulStoneCount.font = DGUTIL.CommonFont("CWCL");
            m_labelSoulStoneCount.text = "99";
            m_labelSoulStoneCount.isOutline = true;
            m_labelSoulStoneCount.outlineColor = DGUTIL.ToColor("000000");
            m_labelSoulStoneCount.outlineOffset = 2;
            AddChild(m_labelSoulStoneCount);
        }

        // Three material slots in one row at y offset 380, 180 pixels apart: x 690, 870 and 1050
        // with the default offsets. The count labels below follow at 755, 935 and 1115.
        if (m_layerMaterial == null)
        {
            m_layerMaterial = new UILayerSimpleInfo[3];

            for (int i = 0; i < 3; i++)
            {
                m_layerMaterial[i] = UILayerSimpleInfo.Create();
                m_layerMaterial[i].SetPosition(m_fOffsetX + 110 + 180 * i, m_fOffsetY + 380);
                AddChild(m_layerMaterial[i]);
            }
        }

        if (m_labelMaterialCount == null)
        {
            m_labelMaterialCount = new GLUILabel[3];

            for (int i = 0; i < 3; i++)
            {

                m_labelMaterialCount[i] = GLUILabel.Create();
                m_labelMaterialCount[i].SetAnchor(0.5f, 0);
                m_labelMaterialCount[i].SetPosition(m_fOffsetX + 110 + 180 * i + 65, m_fOffsetY + 380+5);
                m_labelMaterialCount[i].fontSize = 30;
                m_labelMaterialCount[i].font = DGUTIL.CommonFont("CWCL");
                m_labelMaterialCount[i].text = "99";
                m_labelMaterialCount[i].isOutline = true;
                m_labelMaterialCount[i].outlineColor = DGUTIL.ToColor("000000");
                m_labelMaterialCount[i].outlineOffset = 2;
                AddChild(m_labelMaterialCount[i]);
            }
        }

        if (m_labelTip == null)
        {
            m_labelTip = GLUILabel.Create();
            m_labelTip.SetAnchor(0.5f, 0.5f);
            m_labelTip.SetPosition(m_fOffsetX + 360, m_fOffsetY + 225);
            m_labelTip.fontSize = 30;
            m_labelTip.text = "TIP : 강화재료는 요일던전에서 얻으실 수 있습니다.\n화-불 수-얼음 목-나무";
            m_labelTip.alignment = TextAlignment.Center;
            m_labelTip.isOutline = true;
            m_labelTip.outlineColor = DGUTIL.ToColor("000000");
            m_labelTip.outlineOffset = 2;
            AddChild(m_labelTip);
        }

        // Upgrade button origin, 375 right of and 50 up from the board origin; its label and
        // silver cost are placed from this point.
        float fUpgradeOffsetX = m_fOffsetX + 375;
        float fUpgradeOffsetY = m_fOffsetY + 50;

        if (m_btnUpgrade == null)
        {
            m_btnUpgrade = GLUIButton.Create();
            m_btnUpgrade.SetRegularSpriteFrame(GLUIButton.kState_Normal, Singleton<TK2DSCManager>.Instance.GetData("SCCharacter"), "butten_character_enchant_normal");
            m_btnUpgrade.SetRegularSpriteFrame(GLUIButton.kState_HightLight, Singleton<TK2DSCManager>.Instance.GetData("SCCharacter"), "butten_character_enchant_press");
            m_btnUpgrade.SetRegularSpriteFrame(GLUIButton.kState_Dim, Singleton<TK2DSCManager>.Instance.GetData("SCCharacter"), "butten_character_enchant_disable");
            
            m_btnUpgrade.SetPosition(fUpgradeOffsetX, fUpgradeOffsetY);
            m_btnUpgrade.Clicked += OnEnhanceButton_Clicked;
            AddChild(m_btnUpgrade);
        }
        if (m_labelUpgrade == null)
        {
            m_labelUpgrade = GLUILabel.Create();
            m_labelUpgrade.SetAnchor(0.5f, 0);
            m_labelUpgrade.SetPosition(fUpgradeOffsetX + 152, fUpgradeOffsetY + 75);
            m_labelUpgrade.fontSize = 28;
            m_labelUpgrade.font = DGUTIL.CommonFont("CWCL");
            m_labelUpgrade.text = "강화";
            m_labelUpgrade.color = DGUTIL.ToColor("FFFFFF");
            m_labelUpgrade.isOutline = true;
            m_labelUpgrade.outlineColor = DGUTIL.ToColor("000000");
            m_labelUpgrade.outlineOffset = 2;
            AddChild(m_labelUpgrade);
        }
        if (m_labelNeedSilver == null)
        {
            m_labelNeedSilver = GLUILabel.Create();
            m_labelNeedSilver.SetAnchor(0.5f, 0.5f);
            m_labelNeedSilver.SetPosition(fUpgradeOffsetX + 176, fUpgradeOffsetY + 45);
            m_labelNeedSilver.font = DGUTIL.CommonFont("CWCL");
            m_labelNeedSilver.fontSize = 28;
            m_labelNeedSilver.text = "99999999";
            m_labelNeedSilver.isOutline = true;
            m_labelNeedSilver.outlineColor = DGUTIL.ToColor("000000");
            m_labelNeedSilver.outlineOffset = 2;
            AddChild(m_labelNeedSilver);
        }

        // Back button at the board's lower left; its click closes with state 2, for which
        // UIHeroDetail skips its refresh.
        if (m_btnBack == null)
        {
            m_btnBack = GLUIButton.Create();
            m_btnBack.SetRegularSpriteFrame(GLUIButton.kState_Normal, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_sky_normal");
            m_btnBack.SetRegularSpriteFrame(GLUIButton.kState_HightLight, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_sky_press");
            m_btnBack.SetPosition(m_fOffsetX + 35, m_fOffsetY + 50);
            m_btnBack.Clicked += OnBackButton_Clicked;

            m_btnBack.SetSound("btn_common_2");

            m_btnBack.text = Singleton<SpecManager>.Instance.GetText_Value("ui_botton_1");//"영웅 정보 보기";
            m_btnBack.fontSize = 40;
            AddChild(m_btnBack);
        }
    }

    /// <summary>
    /// Fills the requirement display for a card and decides whether enhancing is allowed. It does
    /// nothing, leaving the previous contents in place, when the card is null, has no hero spec or
    /// has a hero ID of 0, or when either spec lookup returns null. The soul stone count and silver
    /// cost come from arrays indexed by the card grade, so nCardGrade must be a valid index into
    /// them.
    /// </summary>
    public void InitHeroEnhance(STRUCT_CARDDATA tCardData)
    {
        if (tCardData != null)
        {
            if (tCardData.specHero != null && tCardData.specHero.nHeroID != 0)
            {
                m_tCardData = tCardData;

                SPEC_HEROENHANCE spec_Enhance = Singleton<SpecManager>.Instance.GetSpec_Enhance(m_tCardData.specHero.nHeroGrade);
                SPEC_ENHANCEMATERIAL spec_EnhanceMaterial = Singleton<SpecManager>.Instance.GetSpec_EnhanceMaterial(m_tCardData.specHero.nHeroGrade, m_tCardData.specHero.nElementalType, m_tCardData.nCardGrade);

                if (spec_Enhance != null && spec_EnhanceMaterial != null)
                {
                    // Starts true and is cleared by any shortfall; soul stones, each shown
                    // material and silver are all checked, so one unmet requirement is enough to
                    // disable upgrading.
                    bool bCanEnhance = true;

                    m_layerSoulStone.initLayer_SimpleInfo(2, (int)spec_Enhance.nSoulStoneID);
                    // The label reads required(owned); with 10 required and 7 owned it shows
                    // 10(7), and since 7 is less than 10 it turns red.
                    m_labelSoulStoneCount.text = string.Format("{0}({1})", spec_Enhance.nEnhanceSoulStoneCount[m_tCardData.nCardGrade], MainApp.instance.GamePlayer.GetItemCount((int)spec_Enhance.nSoulStoneID));

                    if (MainApp.instance.GamePlayer.GetItemCount((int)spec_Enhance.nSoulStoneID) < spec_Enhance.nEnhanceSoulStoneCount[m_tCardData.nCardGrade])
                    {
                        m_labelSoulStoneCount.color = DGUTIL.ToColor("FF0000");
                        bCanEnhance = false;
                    }
                    else
                    {
                        m_labelSoulStoneCount.color = DGUTIL.ToColor("FFFFFF");
                    }

                    // A material ID of 0 leaves the slot unused for this spec: the slot and its
                    // count label are hidden, and that slot takes no part in the check.
                    for (int i = 0; i < 3; i++)
                    {
                        if (spec_EnhanceMaterial.nElementStoneID[i] != 0 )
                        {
                            m_layerMaterial[i].visible = true;
                            m_labelMaterialCount[i].visible = true;

                            m_layerMaterial[i].initLayer_SimpleInfo(2, (int)spec_EnhanceMaterial.nElementStoneID[i]);
                            m_labelMaterialCount[i].text = string.Format("{0}({1})", spec_EnhanceMaterial.nElementStoneCount[i], MainApp.instance.GamePlayer.GetItemCount((int)spec_EnhanceMaterial.nElementStoneID[i]));

                            if (MainApp.instance.GamePlayer.GetItemCount((int)spec_EnhanceMaterial.nElementStoneID[i]) < spec_EnhanceMaterial.nElementStoneCount[i])
                            {
                                m_labelMaterialCount[i].color = DGUTIL.ToColor("FF0000");
                                bCanEnhance = false;
                            }
                            else
                            {
                                m_labelMaterialCount[i].color = DGUTIL.ToColor("FFFFFF");
                            }
                        }
                        else
                        {
                            m_layerMaterial[i].visible = false;
                            m_labelMaterialCount[i].visible = false;
                        }
                    }

                    // The silver cost is compared with GetUserGold. Owning exactly the cost
                    // passes, since only a strictly smaller amount fails, and the same holds for
                    // the stone checks above.
                    m_labelNeedSilver.text = string.Format("{0}", spec_Enhance.nEnhanceSilver[m_tCardData.nCardGrade]);

                    if (MainApp.instance.GamePlayer.GetUserGold() < spec_Enhance.nEnhanceSilver[m_tCardData.nCardGrade])
                    {
                        m_labelNeedSilver.color = DGUTIL.ToColor("FF0000");
                        bCanEnhance = false;
                    }
                    else
                    {
                        m_labelNeedSilver.color = DGUTIL.ToColor("FFFFFF");
                    }

                    // Both the label colour and touchability follow the result, so a disabled
                    // button also shows its text in red.
                    if (bCanEnhance == true)
                    {
                        m_labelUpgrade.color = DGUTIL.ToColor("FFFFFF");
                        m_btnUpgrade.touchEnabled = true;
                    }
                    else
                    {
                        m_labelUpgrade.color = DGUTIL.ToColor("FF0000");
                        m_btnUpgrade.touchEnabled = false;
                    }
                }
            }
        }
    }

    #region[COMPONENT MOVEMENT]

    /// <summary>
    /// Uses the same back-key handling as the hero detail popup: Escape on Android and Backspace
    /// elsewhere except iPhone. The key is ignored while any visible sibling in the parent
    /// GLUIColorLayer has a smaller z than this popup.
    /// </summary>
    public void Update()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                if (this.parent is GLUIColorLayer)
                {
                    GLUIColorLayer color = this.parent as GLUIColorLayer;

                    for (int i = 0; i < color.childrenCount; i++)
                    {
                        if (color.ChildAt(i).visible == false)
                            continue;
                        if (this.transform.position.z > color.ChildAt(i).transform.position.z)
                            return;
                    }

                    OnBackButton_Clicked(null, null);
                    AudioManager.instance.PlaySfx("btn_common_2");
                }
            }
        }
        else if (Application.platform != RuntimePlatform.IPhonePlayer)
        {
            if (Input.GetKeyUp(KeyCode.Backspace))
            {
                if (this.parent is GLUIColorLayer)
                {
                    GLUIColorLayer color = this.parent as GLUIColorLayer;

                    for (int i = 0; i < color.childrenCount; i++)
                    {
                        if (color.ChildAt(i).visible == false)
                            continue;
                        if (this.transform.position.z > color.ChildAt(i).transform.position.z)
                            return;
                    }

                    OnBackButton_Clicked(null, null);
                    AudioManager.instance.PlaySfx("btn_common_2");
                }
            }
        }
    }
    #endregion

    #region[BUTTON EVENT]

    /// <summary>
    /// Sends the enhance request for the current card's UID; the result arrives through
    /// OnEnhance_Completed.
    /// </summary>
    void OnEnhanceButton_Clicked(object sender, System.EventArgs e)
    {
        HEROCardEnhanceCommand cmd = new HEROCardEnhanceCommand();
        cmd.nCardUID = m_tCardData.nCardUID;

        cmd.Completed += OnEnhance_Completed;
        cmd.Send();
    }

    /// <summary>
    /// Reads the command's response as a HEROCardEnhanceResponse and treats only the exact string
    /// true in strSuccess as success. On success it plays the enhance effect at (960, 540), the
    /// centre of the 1920 by 1080 space, and closes with 10, which UIHeroDetail answers by
    /// reloading the card. On any other value, the popup stays open unchanged.
    /// </summary>
    void OnEnhance_Completed(object sender, System.EventArgs e)
    {
        HEROCardEnhanceCommand cmd = (HEROCardEnhanceCommand)sender;
        Response response = cmd.response;

        HEROCardEnhanceResponse res = response as HEROCardEnhanceResponse;
       
        bool bSuccess = false;

        if (res.strSuccess == "true")
        {
            bSuccess = true;
        }

        if (bSuccess == true)
        {
            Singleton<DGFXManager>.Instance.PlayFX("ui_hero_enhance_1", new Vector2(960,540), false);

            Close(10);
        }
    }

    /// <summary>
    /// Closes with state 2, the value for which UIHeroDetail skips its refresh.
    /// </summary>
    void OnBackButton_Clicked(object sender, System.EventArgs e)
    {
        Close(2);
    }

    void OnCloseAniFinished(object sender, System.EventArgs e)
    {
        Close(10);
    }

    /// <summary>
    /// Slides the popup left by one full virtual screen width over 0.2 seconds, and only then
    /// closes it with 10 through OnCloseAniFinished.
    /// </summary>
    void OnCloseButton_Clicked(object sender, System.EventArgs e)
    {
        GLMoveBy moveAction = GLMoveBy.Create(this, 0.2f, new Vector2(-GLScreen.virtualSize.x, 0));
        moveAction.Finished += OnCloseAniFinished;
        RunAction(moveAction);
    }

    /// <summary>
    /// Makes this popup visible again when a GLUIPopup it is subscribed to closes.
    /// </summary>
    void OnSubPopup_Closed(object sender, System.EventArgs e)
    {
        if (sender is GLUIPopup)
        {
            this.visible = true;
        }
    }

    #endregion

    /// <summary>
    /// Factory used by UIHeroDetail, which calls InitHeroEnhance on the result before opening it
    /// and relies on the children made in OnAwake.
    /// </summary>
    public static UIHeroEnhance Create()
    {
        return GLUtil.CreateComponent<UIHeroEnhance>();
    }
}
