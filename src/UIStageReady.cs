/*
 * Shows the pre-battle popup for one stage and controls entry to battle or sweep. OnAwake builds
 * every widget once, at fixed offsets inside a 1920x1080 content area. InitStageReady must run
 * after OnAwake, because it fills those widgets from a SPEC_STAGE and an optional STRUCT_STAGE
 * server record, which it keeps in m_tStageData and m_tServerStageData. The battle and sweep
 * buttons both pass through AbleBattle, which checks hero inventory, stamina and remaining stage
 * points, and opens a purchase or shortcut popup when a check fails. Server command completions
 * and the sweep result's close event call InitStageReady again, so the shown counts follow the
 * latest server data.
 */
using System;
using UnityEngine;

/// ---------------------------------------------------------------------------------------------------
/// UIStage Ready.
/// ---------------------------------------------------------------------------------------------------
public class UIStageReady : GLUIPopup
{
    // 컨텐츠 크기.
    public const int kContentWidth = 1920;
    public const int kContentHeight = 1080;

    /// <summary>
    /// Public, and created in OnAwake only while still null. Unlike the other widgets, it is placed
    /// at an absolute position that m_fOffsetX and m_fOffsetY do not shift.
    /// </summary>
    public GLUIButton m_btnBack;

    private GLUISprite m_sprScenarioBG;
    private GLUILabel m_labelStageName;
    private GLUISprite[] m_sprClearStar;
    private GLUIScrollView m_scrollStageDesc;
    private GLUILayer m_layerStageDesc;
    private GLUILabel m_labelStageDesc;
    private GLUILabel m_labelStamina;
    private GLUISprite m_sprStamina;
    private GLUILabel m_labelStaminaValue;
    private GLUILabel m_labelLimit;
    private GLUILabel m_labelLimitValue;
    private GLUILabel m_labelReward;
    private GLUISprite m_sprRewardExp;
    private GLUILabel m_labelRewardExpValue;
    private GLUISprite m_sprRewardSilver;
    private GLUILabel m_labelRewardSilverValue;
    private GLUILabel m_labelDrop;

    private GLUILabel m_labelClearScroll;
    private GLUISprite m_sprClearScroll;
    private GLUILabel m_labelClearScrollValue;

    public GLUIButton m_btnClearScroll;
    public GLUIButton m_btnBattle;
    private GLUIScrollView m_scrollDropData;
    private GLUILayer m_layerDropData;

    /// <summary>
    /// The stage spec being shown. OnAwake sets an empty SPEC_STAGE and InitStageReady replaces it.
    /// The server commands and follow-up popups read its nStageID, nStamina, nLimit and nStageType.
    /// </summary>
    public SPEC_STAGE m_tStageData;
    /// <summary>
    /// Stays null until an InitStageReady call passes a non-null record; a later call with null
    /// leaves the earlier record in place. While it is null, AbleBattle skips the stage-point check
    /// and the sweep button answers with the not-cleared notice.
    /// </summary>
    public STRUCT_STAGE m_tServerStageData;

    /// <summary>
    /// Nine hero slots in a 3x3 grid. InitStageReady creates them on its first call and reuses them
    /// afterwards.
    /// </summary>
    private UILayerHero[] m_xHero;

    /// <summary>
    /// Added to nearly every widget position here and to the star and hero positions in
    /// InitStageReady, so changing them moves the whole layout together.
    /// </summary>
    public float m_fOffsetX;
    public float m_fOffsetY;

    /// <summary>
    /// Snapshot of the player's sweep item count, taken in InitStageReady.
    /// OnQuickClearButtonClicked compares against this value, so it does not change until
    /// InitStageReady runs again.
    /// </summary>
    private int m_nSweepItemCount;
    /// ---------------------------------------------------------------------------------------------------
    protected override void OnAwake()
    {
        base.OnAwake();

        // 컨텐츠 크기 설정.
        SetContentSize(kContentWidth, kContentHeight);
        SetAnchor(0.5f, 0.5f);
        // With the 0.5 anchor, placing the popup at half the virtual screen size centres the
        // 1920x1080 content on screen.
        position = GLScreen.virtualSize * 0.5f;

        m_tStageData = new SPEC_STAGE();
        m_tServerStageData = null;

        // These must be set before any widget below is created, because every position adds them.
        // With 200 and 45, for example, the stage name lands at (260, 977).
        m_fOffsetX = 200f;
        m_fOffsetY = 45f;

        m_nSweepItemCount = 0;
        // ---------------------------------------------------------------------------------------------------
        // 배경 이미지.
        GLUISprite uiBackground = GLUISprite.Create();
        uiBackground.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "BG_pause");
        uiBackground.SetAnchor(0.5f, 0.5f);
        uiBackground.SetPosition(contentSize.x / 2, contentSize.y / 2);
        // Stretches the backdrop frame over the whole content area by dividing the content size by
        // the frame size. A 960x540 frame, for example, gets a scale of (2, 2).
        uiBackground.SetScale(kContentWidth / uiBackground.contentSize.x, kContentHeight / uiBackground.contentSize.y);
        AddChild(uiBackground);

        // 배경 이미지.
        GLUISprite uiBG = GLUISprite.Create();
        uiBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCStage"), "board_stage_popup");
        uiBG.SetAnchor(0.5f, 0.5f);
        uiBG.SetPosition(contentSize.x / 2, contentSize.y / 2);
        AddChild(uiBG);

        // Each widget is created only while its field is null, so the same instance never builds a
        // second copy. The placeholder texts and numbers set here are overwritten by
        // InitStageReady.
        if( m_labelStageName == null )
        {      
            m_labelStageName = GLUILabel.Create();
            m_labelStageName.SetAnchor(0f, 0.5f);
            m_labelStageName.SetPosition(m_fOffsetX + 60f, m_fOffsetY + 932f);
            m_labelStageName.fontSize = 50;
            m_labelStageName.color = DGUTIL.ToColor("FDEABC");
            m_labelStageName.isOutline = true;
            m_labelStageName.outlineOffset = 2f;
            m_labelStageName.outlineColor = DGUTIL.ToColor("403024");
            m_labelStageName.text = "스테이지이름";
            AddChild(m_labelStageName);
        }

        if( m_sprClearStar == null )
        {
            // Three star slots, each 60 px square, spaced 70 px apart. With the default offsets
            // their x positions are 735, 805 and 875, at y 975. All start with the disabled frame;
            // InitStageReady swaps in the lit frame for each earned grade.
            m_sprClearStar = new GLUISprite[3];
            for( int i = 0; i < m_sprClearStar.Length; i ++ )
            {
                m_sprClearStar[i] = GLUISprite.Create();
                m_sprClearStar[i].SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "sprite_star_disable");
                m_sprClearStar[i].SetAnchor(0f, 0.5f);
                m_sprClearStar[i].SetPosition(m_fOffsetX + 535f + 70f * i, m_fOffsetY + 930f);
                m_sprClearStar[i].SetScale(60f / m_sprClearStar[i].contentSize.x, 60f / m_sprClearStar[i].contentSize.y);
                AddChild(m_sprClearStar[i]);
            }
        }

        // The layer must exist before the scroll view and label below: the scroll view takes it as
        // its container, and the label reads its height.
        if( m_layerStageDesc == null )
        {
            m_layerStageDesc = GLUILayer.Create();
            m_layerStageDesc.SetContentSize(680f, 180f);
        }

        if( m_scrollStageDesc == null )
        {
            m_scrollStageDesc = GLUIScrollView.Create();
            m_scrollStageDesc.SetAnchor(0f, 1f);
            m_scrollStageDesc.SetPosition(m_fOffsetX + 70f, m_fOffsetY + 863f);
            m_scrollStageDesc.container = m_layerStageDesc; 
            m_scrollStageDesc.contentSize = new Vector2(680f, 180f); 
            m_scrollStageDesc.useGUILayout = true; 
            m_scrollStageDesc.springEnabled = false;
            m_scrollStageDesc.inertiaEnabled = true;
            AddChild(m_scrollStageDesc);
        }

        if( m_labelStageDesc == null )
        {            
            m_labelStageDesc = GLUILabel.Create();
            m_labelStageDesc.SetAnchor(0f, 1f);
            // With anchor (0, 1) at y equal to the layer height, the label's top-left corner sits
            // on the layer's top edge, so text grows downward inside the scroll area.
            m_labelStageDesc.SetPosition(0f, m_layerStageDesc.contentSize.y);
            m_labelStageDesc.fontSize = 40;
            m_labelStageDesc.color = DGUTIL.ToColor("403024");
            m_labelStageDesc.text = "스테이지설명스테이지설명스테이지설명스테이지설명스테이지설명스테이지설명\n스테이지 설명\n스테이지 설명\n스테이지 설명\n스테이지 설명\n스테이지 설명\n스테이지 설명";
            m_layerStageDesc.AddChild(m_labelStageDesc);
        }
        
        if( m_labelStamina == null )
        {            
            m_labelStamina = GLUILabel.Create();
            m_labelStamina.SetAnchor(0f, 0.5f);
            m_labelStamina.SetPosition(m_fOffsetX + 50f, m_fOffsetY + 560f);
            m_labelStamina.fontSize = 28;
            m_labelStamina.color = DGUTIL.ToColor("FDE39D");
            m_labelStamina.isOutline = true;
            m_labelStamina.outlineColor = DGUTIL.ToColor("4C2A08");
            m_labelStamina.outlineOffset = 2f;
            m_labelStamina.text = Singleton<SpecManager>.Instance.GetText_Value("ui_stage_information_stamina");
            AddChild(m_labelStamina);
        }

        if( m_sprStamina == null )
        {            
            m_sprStamina = GLUISprite.Create();
            m_sprStamina.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "sprite_stamina");
            m_sprStamina.SetAnchor(0f, 0.5f);
            // The stamina row is chained left to right: label, then a 10 px gap, the 60 px icon,
            // another 10 px gap, and the value. If the label is 100 px wide, the icon starts at x
            // 360 and the value at x 430.
            m_sprStamina.SetPosition(m_fOffsetX + 50f + m_labelStamina.contentSize.x + 10f, m_fOffsetY + 560f);
            m_sprStamina.SetScale(60f / m_sprStamina.contentSize.x, 60f / m_sprStamina.contentSize.y);
            AddChild(m_sprStamina);
        }

        if( m_labelStaminaValue == null )
        {
            m_labelStaminaValue = GLUILabel.Create();
            m_labelStaminaValue.SetAnchor(0f, 0.5f);
            m_labelStaminaValue.SetPosition(m_fOffsetX + 50f + m_labelStamina.contentSize.x + 10f + 60f + 10f, m_fOffsetY + 560f);
            m_labelStaminaValue.fontSize = 36;
            m_labelStaminaValue.color = DGUTIL.ToColor("FFFFFF");
            m_labelStaminaValue.text = "99";
            m_labelStaminaValue.isOutline = true;
            m_labelStaminaValue.outlineColor = DGUTIL.ToColor("4C2A08");
            m_labelStaminaValue.outlineOffset = 2f;
            AddChild(m_labelStaminaValue);
        }

        if( m_labelLimit == null )
        {            
            m_labelLimit = GLUILabel.Create();
            m_labelLimit.SetAnchor(0f, 0.5f);
            m_labelLimit.SetPosition(m_fOffsetX + 440f, m_fOffsetY + 635f);
            m_labelLimit.fontSize = 28;
            m_labelLimit.color = DGUTIL.ToColor("FDE39D");
            m_labelLimit.isOutline = true;
            m_labelLimit.outlineColor = DGUTIL.ToColor("4C2A08");
            m_labelLimit.outlineOffset = 2f;
            m_labelLimit.text = Singleton<SpecManager>.Instance.GetText_Value("ui_stage_information_stage_point");
            AddChild(m_labelLimit);
        }

        if( m_labelLimitValue == null )
        {            
            m_labelLimitValue = GLUILabel.Create();
            m_labelLimitValue.SetAnchor(0f, 0.5f);
            // The value follows the label's measured width plus 10 px, so a longer localized label
            // pushes it to the right.
            m_labelLimitValue.SetPosition(m_fOffsetX + 440f + m_labelLimit.contentSize.x + 10f, m_fOffsetY + 635f);
            m_labelLimitValue.fontSize = 28;
            m_labelLimitValue.color = DGUTIL.ToColor("403024");
            m_labelLimitValue.text = "99/99";
            AddChild(m_labelLimitValue);
        }

        if( m_labelReward == null )
        {            
            m_labelReward = GLUILabel.Create();
            m_labelReward.SetAnchor(0f, 0.5f);
            m_labelReward.SetPosition(m_fOffsetX + 50f, m_fOffsetY + 500f);
            m_labelReward.fontSize = 28;
            m_labelReward.color = DGUTIL.ToColor("FDE39D");
            m_labelReward.isOutline = true;
            m_labelReward.outlineColor = DGUTIL.ToColor("4C2A08");
            m_labelReward.outlineOffset = 2f;
            m_labelReward.text = Singleton<SpecManager>.Instance.GetText_Value("ui_stage_information_reward");
            AddChild(m_labelReward);
        }
        
        if( m_sprRewardExp == null )
        {            
            m_sprRewardExp = GLUISprite.Create();
            m_sprRewardExp.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "sprite_exp");
            m_sprRewardExp.SetAnchor(0f, 0.5f);
            // The reward row keeps fixed slots. The exp icon is at x 270 and its value at x 360;
            // the silver icon is at x 520 and its value at x 620, all at y 475.
            m_sprRewardExp.SetPosition(m_fOffsetX + 70f, m_fOffsetY + 430f);
            m_sprRewardExp.SetScale(70f / m_sprRewardExp.contentSize.x, 70f / m_sprRewardExp.contentSize.y);
            AddChild(m_sprRewardExp);
        }

        if( m_labelRewardExpValue == null )
        {            
            m_labelRewardExpValue = GLUILabel.Create();
            m_labelRewardExpValue.SetAnchor(0f, 0.5f);
            m_labelRewardExpValue.SetPosition(m_fOffsetX + 160f, m_fOffsetY + 430f);
            m_labelRewardExpValue.fontSize = 36;
            m_labelRewardExpValue.color = DGUTIL.ToColor("403024");
            m_labelRewardExpValue.text = "999";
            AddChild(m_labelRewardExpValue);
        }
        
        if( m_sprRewardSilver == null )
        {            
            m_sprRewardSilver = GLUISprite.Create();
            m_sprRewardSilver.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "sprite_gold");
            m_sprRewardSilver.SetAnchor(0f, 0.5f);
            m_sprRewardSilver.SetPosition(m_fOffsetX + 320f, m_fOffsetY + 430f);
            m_sprRewardSilver.SetScale(70f / m_sprRewardSilver.contentSize.x, 70f / m_sprRewardSilver.contentSize.y);
            AddChild(m_sprRewardSilver);
        }

        if( m_labelRewardSilverValue == null )
        {            
            m_labelRewardSilverValue = GLUILabel.Create();
            m_labelRewardSilverValue.SetAnchor(0f, 0.5f);
            m_labelRewardSilverValue.SetPosition(m_fOffsetX + 420f, m_fOffsetY + 430f);
            m_labelRewardSilverValue.fontSize = 36;
            m_labelRewardSilverValue.color = DGUTIL.ToColor("403024");
            m_labelRewardSilverValue.text = "99999";
            AddChild(m_labelRewardSilverValue);
        }

        if( m_labelDrop == null )
        {            
            m_labelDrop = GLUILabel.Create();
            m_labelDrop.SetAnchor(0f, 0.5f);
            m_labelDrop.SetPosition(m_fOffsetX + 60f, m_fOffsetY + 360f);
            m_labelDrop.fontSize = 28;
            m_labelDrop.color = DGUTIL.ToColor("FDE39D");
            m_labelDrop.isOutline = true;
            m_labelDrop.outlineColor = DGUTIL.ToColor("4C2A08");
            m_labelDrop.outlineOffset = 2f;
            m_labelDrop.text = Singleton<SpecManager>.Instance.GetText_Value("ui_stage_information_reward_item");
            AddChild(m_labelDrop);
        }
        //===================================================================

        if( m_labelClearScroll == null )
        {            
            m_labelClearScroll = GLUILabel.Create();
            m_labelClearScroll.SetAnchor(0f, 0.5f);
            m_labelClearScroll.SetPosition(m_fOffsetX + 470f, m_fOffsetY + 560f);
            m_labelClearScroll.fontSize = 30;
            m_labelClearScroll.color = DGUTIL.ToColor("FDE39D");
            m_labelClearScroll.isOutline = true;
            m_labelClearScroll.outlineColor = DGUTIL.ToColor("4C2A08");
            m_labelClearScroll.outlineOffset = 2f;
            m_labelClearScroll.text = Singleton<SpecManager>.Instance.GetText_Value("ui_stage_information_sweepuse");
            AddChild(m_labelClearScroll);
        }
        
        if( m_sprClearScroll == null )
        {            
            m_sprClearScroll = GLUISprite.Create();
            m_sprClearScroll.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "sprite_clear");
            m_sprClearScroll.SetAnchor(0f, 0.5f);
            // Uses the same chaining as the stamina row, starting at x 470 from the sweep label's
            // measured width.
            m_sprClearScroll.SetPosition(m_fOffsetX + 470f+ m_labelClearScroll.contentSize.x + 10f, m_fOffsetY + 560f);
            m_sprClearScroll.SetScale(60f / m_sprClearScroll.contentSize.x, 60f / m_sprClearScroll.contentSize.y);
            AddChild(m_sprClearScroll);
        }

        if( m_labelClearScrollValue == null )
        {            
            m_labelClearScrollValue = GLUILabel.Create();
            m_labelClearScrollValue.SetAnchor(0f, 0.5f);
            m_labelClearScrollValue.SetPosition(m_fOffsetX + 470f+ m_labelClearScroll.contentSize.x + 10f + 60f + 10f, m_fOffsetY + 560f);
            m_labelClearScrollValue.fontSize = 36;
            m_labelClearScrollValue.color = DGUTIL.ToColor("FFFFFF");
            m_labelClearScrollValue.isOutline = true;
            m_labelClearScrollValue.outlineColor = DGUTIL.ToColor("4C2A08");
            m_labelClearScrollValue.outlineOffset = 2f;
            m_labelClearScrollValue.text = "999/9";
            AddChild(m_labelClearScrollValue);
        }
        //===================================================================
        
        if( m_btnClearScroll == null )
        {            
            // Both action buttons are scaled to 270x110 and share the bottom row. The sweep button
            // calls OnQuickClearButtonClicked and the battle button calls OnBattleButton_Clicked.
            m_btnClearScroll = GLUIButton.Create();
            m_btnClearScroll.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_orange_normal");
            m_btnClearScroll.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_orange_press");
            m_btnClearScroll.SetAnchor(0f, 0f);
            m_btnClearScroll.SetPosition(m_fOffsetX + 840f, m_fOffsetY + 28f);
            m_btnClearScroll.SetScale(270f / m_btnClearScroll.contentSize.x, 110f / m_btnClearScroll.contentSize.y);
            m_btnClearScroll.Clicked += OnQuickClearButtonClicked;
            m_btnClearScroll.fontSize = 60;
            m_btnClearScroll.text = Singleton<SpecManager>.Instance.GetText_Value("ui_stage_information_sweep");
            m_btnClearScroll.SetSound("btn_play_1");
            AddChild(m_btnClearScroll);
        }
        
        if( m_btnBattle == null )
        {            
            m_btnBattle = GLUIButton.Create();
            m_btnBattle.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_yellow_normal");
            m_btnBattle.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_yellow_press");
            m_btnBattle.SetAnchor(0f, 0f);
            m_btnBattle.SetPosition(m_fOffsetX + 1130f, m_fOffsetY + 28f);
            m_btnBattle.SetScale(270f / m_btnBattle.contentSize.x, 110f / m_btnBattle.contentSize.y);
            m_btnBattle.Clicked += OnBattleButton_Clicked;
            m_btnBattle.fontSize = 60;
            m_btnBattle.text = Singleton<SpecManager>.Instance.GetText_Value("ui_stage_information_play");
            m_btnBattle.SetSound("btn_play_1");
            AddChild(m_btnBattle);
        }

        if( m_layerDropData == null )
        {
            // The 260 px height is only an initial value. InitStageReady resizes the layer from
            // the number of drop entries.
            m_layerDropData = GLUILayer.Create();
            m_layerDropData.SetContentSize(690f, 260f);
        }

        if( m_scrollDropData == null )
        {
            m_scrollDropData = GLUIScrollView.Create();
            m_scrollDropData.SetPosition(m_fOffsetX + 60f, m_fOffsetY + 47f);
            m_scrollDropData.container = m_layerDropData; 
            m_scrollDropData.contentSize = new Vector2(690f, 270f); 
            m_scrollDropData.useGUILayout = true; 
            m_scrollDropData.springEnabled = false;
            m_scrollDropData.inertiaEnabled = true;
            AddChild(m_scrollDropData);
        }


        if( m_btnBack == null )
        {            
            m_btnBack = GLUIButton.Create();
            m_btnBack.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_back_normal");
            m_btnBack.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_back_press");
            m_btnBack.SetAnchor(0.5f, 0.5f);
            // (1823, 1033) sits near the top-right corner of the 1920x1080 content.
            m_btnBack.SetPosition(1823f, 1033f);
            m_btnBack.SetScale(100f / m_btnBack.contentSize.x, 100f / m_btnBack.contentSize.y);
            m_btnBack.Clicked += OnBackButton_Clicked;
            m_btnBack.SetSound("btn_common_2");
            AddChild(m_btnBack);
        }
    }

    /// <summary>
    /// Fills the popup for one stage. It reads widgets created in OnAwake and dereferences tStage,
    /// so OnAwake must have run and tStage must be non-null. tServerData may be null; in that case
    /// stage points show as full, no stars are lit, and the sweep count text is blank.
    /// </summary>
    public void InitStageReady(SPEC_STAGE tStage, STRUCT_STAGE tServerData)
    {
        m_tStageData = tStage;

        // Advent and challenge stages hide all four sweep widgets. Only the visibility changes;
        // the widgets themselves stay in place.
        if( tStage.nStageType == DGDEFINE.STAGE_TYPE_ADVENT || tStage.nStageType == DGDEFINE.STAGE_TYPE_CHALLENGE )
        {
            m_labelClearScroll.visible = false;
            m_btnClearScroll.visible = false;
            m_sprClearScroll.visible = false;
            m_labelClearScrollValue.visible = false;
        }

        m_labelStageName.text = Singleton<SpecManager>.Instance.GetText_Value(m_tStageData.strTitleTextID);
        // Reapplies the star layout computed in OnAwake. The sprite frames are not touched here;
        // only the server block below changes them.
        for( int i = 0; i < 3; i ++ )
        {
            m_sprClearStar[i].SetAnchor(0f, 0.5f);
            m_sprClearStar[i].SetPosition(m_fOffsetX + 535f + 70f * i, m_fOffsetY + 930f);
            m_sprClearStar[i].SetScale(60f / m_sprClearStar[i].contentSize.x, 60f / m_sprClearStar[i].contentSize.y);
        }

        m_labelStageDesc.text = Singleton<SpecManager>.Instance.GetText_Value(m_tStageData.strDescTextID);
        // The description is sized to the 680 px scroll width. The layer is then resized to the
        // label's resulting height and the label re-pinned to the new top edge, so the scroll
        // view's container matches the text.
        DGUTIL.StringSetSize(m_labelStageDesc, 680f);
        m_layerStageDesc.SetContentSize(680f, m_labelStageDesc.contentSize.y); // 없으면 에러가 난다
        m_labelStageDesc.SetAnchor(0f, 1f);
        m_labelStageDesc.SetPosition(0f, m_layerStageDesc.contentSize.y);
     

        m_labelStaminaValue.text = string.Format("{0}", m_tStageData.nStamina);
        // Starts as limit/limit, for example 10/10. The server block below replaces it with
        // remaining/limit when a record is passed.
        m_labelLimitValue.text = string.Format("{0}/{1}", m_tStageData.nLimit, m_tStageData.nLimit);
        m_labelRewardExpValue.text = string.Format("{0}", m_tStageData.nRewardEXP);
        m_labelRewardSilverValue.text = string.Format("{0}", m_tStageData.nRewardSilver);

        if( m_xHero == null )
        {
            m_xHero = new UILayerHero[9];
        }

        for( int i = 0; i < m_xHero.Length; i ++ )
        {
            if( m_xHero[i] == null )
            {
                m_xHero[i] = UILayerHero.Create();
                // Slot i goes to column i % 3 and row i / 3, with rows stepping downward. For i =
                // 4 that is column 1, row 1, at (1230, 525) with the default offsets; for i = 8 it
                // is (1470, 275).
                m_xHero[i].SetPosition(m_fOffsetX + 790f + (i % 3) * 240f, m_fOffsetY + 730f - (i / 3) * 250f);
                AddChild(m_xHero[i]);
            }

            // A spawn ID of 0 marks an empty slot, and the hero layer there is left as it was.
            if( m_tStageData.nSpawnIDList[i] != 0 )
            {
                SPEC_SPAWN tSpec = Singleton<SpecManager>.Instance.GetSpec_Spawn(m_tStageData.nSpawnIDList[i]);
                // The spawn spec and the hero spec are each accepted only when non-null and
                // carrying a non-zero ID. If either lookup fails, the slot is skipped.
                if( tSpec != null && tSpec.nSpawnID != 0 )
                {
                    STRUCT_CARDDATA tHeroData = new STRUCT_CARDDATA();
                    tHeroData.SetHero(Singleton<SpecManager>.Instance.GetSpec_Hero(tSpec.nHeroID));

                    if( tHeroData.specHero != null && tHeroData.specHero.nHeroID != 0 )
                    {
                        tHeroData.nCardUID = 1;
                        m_xHero[i].initHeroLayer(tHeroData, 0, 0);
                        m_xHero[i].SetReverse(true);
                    }
                }
            }
        }
     
        SPEC_DROP tSpecDrop = Singleton<SpecManager>.Instance.GetSpec_Drop(m_tStageData.nDropID);
        if( tSpecDrop != null && tSpecDrop.nDropID != 0 )
        {
            // Rows are (Count - 1) / 5 + 1 at 140 px each, minus a 10 px trailing gap. With 7
            // drops that gives 2 rows and a height of 270; with 5 drops, 1 row and 130. With 0
            // drops C# division truncates -1 / 5 to 0, giving 130 with no items added.
            m_layerDropData.SetContentSize(690f, ( ( tSpecDrop.listDropDetail.Count - 1 ) / 5 + 1 ) * 140f - 10f);
            for( int i = 0; i < tSpecDrop.listDropDetail.Count; i ++ )
            {
                UILayerSimpleInfo tInfo = UILayerSimpleInfo.Create();
                tInfo.initLayer_SimpleInfo(tSpecDrop.listDropDetail[i].nDropDetailType, tSpecDrop.listDropDetail[i].nDropDetailID);
                tInfo.SetAnchor(0f, 1f);
                // Items fill five columns of 140 px from the top-left. With a 270 px layer, item 6
                // sits at column 1, row 1, which is (140, 130).
                tInfo.SetPosition(0f + (i % 5) * 140f , m_layerDropData.contentSize.y - (i / 5) * 140f);
                m_layerDropData.AddChild(tInfo);
            }
        }

        if( tServerData != null )
        {
            m_tServerStageData = tServerData;

            int nClearCount = tServerData.nClearCount;
            int nFillCount = tServerData.nRefillCount;

            // Once the server's reset time is earlier than the player's current time, the stored
            // clear count no longer applies and is treated as 0.
            if( tServerData.nNextResetTime < MainApp.instance.GamePlayer.GetTimeSecond() )
            {
                nClearCount = 0;
            }

            // Remaining stage points are the limit minus today's clears. With nLimit 10 and 3
            // clears the label reads 7/10; after the reset time passes it reads 10/10.
            int nMaxStagePoint = tStage.nLimit - nClearCount;

            m_labelLimitValue.text = string.Format("{0}/{1}", nMaxStagePoint, tStage.nLimit);

            // Lights one star for each clear grade. Grade 2, for example, lights stars 0 and 1.
            // Grades above 3 are capped by the three slots.
            for( int i = 0; i < m_sprClearStar.Length; i ++ )
            {
                if( i < tServerData.nClearGrade )
                {
                    m_sprClearStar[i].SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "sprite_star");
                }
            }
        }

        m_nSweepItemCount = MainApp.instance.GamePlayer.GetItemCount(DGDEFINE.GOODS_TYPE_STAGE_SWEEP);
        if( tServerData != null && tServerData.nClearGrade > 0 )
        {
            // Sweep items needed per run by clear grade: grade 3 needs 1, grade 2 needs 2, grade 1
            // needs 5. Any other positive grade shows 99. With 4 items at grade 2 the label reads
            // 4/2. OnQuickClearButtonClicked uses the same table.
            int nMaxCount = 99;
            if( tServerData.nClearGrade == 3 )
            {
                nMaxCount = 1;
            }
            else if( tServerData.nClearGrade == 2 )
            {
                nMaxCount = 2;
            }
            else if( tServerData.nClearGrade == 1 )
            {
                nMaxCount = 5;
            }

            m_labelClearScrollValue.text = string.Format("{0}/{1}", m_nSweepItemCount, nMaxCount);
        }
        else
        {
            // An unsent or uncleared stage shows no count, even though the sweep widgets stay
            // visible.
            m_labelClearScrollValue.text = string.Empty;
        }

     
    }

    /// <summary>
    /// Purchase callback for the stage-point popup in AbleBattle. When the sender is a button, it
    /// closes that button's parent popup and sends a stage-point charge for the current stage; the
    /// completion handler then refreshes this popup. Any other sender closes this popup instead.
    /// </summary>
    public void OnQuickStoreBuyEvent(object sender, EventArgs e)
    {
        if( sender is GLUIButton )
        {
            ( (sender as GLUIButton).parent as GLUIPopup ).Close(10);

            HEROStagePointChargeCommand tCommand = new HEROStagePointChargeCommand();
            tCommand.InitStagePointChargeCommand(m_tStageData.nStageID);
            tCommand.Completed += OnHeroStagePointChargeCommandCompleted;
            tCommand.Send();
        }
        else
        {
            Close(10);
        }
    }

    /// <summary>
    /// Treats the completed response as a HEROStagePointChargeResponse. On success it re-runs
    /// InitStageReady with the returned stage record, so the stage-point label and clear counts
    /// reflect the refill, and then shows the purchase notice. Any other strSuccess value changes
    /// nothing.
    /// </summary>
    public void OnHeroStagePointChargeCommandCompleted(object sender, EventArgs e)
    {
        HEROStagePointChargeCommand cmd = (HEROStagePointChargeCommand)sender;

        Response rsp = cmd.response;
        HEROStagePointChargeResponse tResponse = rsp as HEROStagePointChargeResponse;

        if( tResponse.strSuccess == "true" )
        {
            InitStageReady(m_tStageData, tResponse.tStageData);
            MainApp.instance.GamePlayer.OpenSimpleNoticePopup(Singleton<SpecManager>.Instance.GetText_Value("ui_simpleshop_confirm"));
        }
    }

    /// <summary>
    /// Maps the hardware back key to the back button: Escape on Android, Backspace on other
    /// platforms except iPhone, where no key is handled.
    /// </summary>
    public void Update()
    {
        if( Application.platform == RuntimePlatform.Android )
        {
            if( Input.GetKeyUp(KeyCode.Escape) )
            {
                // The key is handled only when the parent is a GLUIColorLayer. Under any other
                // parent the press is ignored.
                if( parent is GLUIColorLayer )
                {
                    // 모달상태에선 동작시키지 않는다.
                    GLUIColorLayer tModalLayer = (parent as GLUIColorLayer);
                    // Visits every visible child of the layer, this popup included. It acts only
                    // when no visible child has a smaller z than this popup, so equal z values
                    // still allow the action.
                    for( int i = 0; i < tModalLayer.childrenCount; i ++ )
                    {
                        if( tModalLayer.ChildAt(i).visible == false )
                            continue;
                        
                        if( ( transform.position.z > tModalLayer.ChildAt(i).transform.position.z ) )
                        {
                            // 내가 가장 맨 위가 아니라면 동작하지 않는.
                            return;
                        }
                    }

                    OnBackButton_Clicked(null, null);
                    AudioManager.instance.PlaySfx("btn_common_2");
                }
            }
        }
        else if( Application.platform != RuntimePlatform.IPhonePlayer )
        {
            if( Input.GetKeyUp(KeyCode.Backspace) )
            {
                // Same layer and z-order check as the Android branch, applied to the Backspace
                // key.
                if( parent is GLUIColorLayer )
                {
                    // 모달상태에선 동작시키지 않는다.
                    GLUIColorLayer tModalLayer = (parent as GLUIColorLayer);
                    for( int i = 0; i < tModalLayer.childrenCount; i ++ )
                    {
                        if( tModalLayer.ChildAt(i).visible == false )
                            continue;
                        
                        if( ( transform.position.z > tModalLayer.ChildAt(i).transform.position.z ) )
                        {
                            // 내가 가장 맨 위가 아니라면 동작하지 않는.
                            return;
                        }
                    }
                
                    OnBackButton_Clicked(null, null);
                    AudioManager.instance.PlaySfx("btn_common_2");
                }
            }
        }
    }

    /// <summary>
    /// Close callback for a quick-store popup. This popup stays open only when the sender is a
    /// UIQuickStorePopup that reports a purchase; any other sender closes it.
    /// </summary>
    private void OnQuickStoreClosedEvent(object sender, EventArgs e)
    {
        if( sender is UIQuickStorePopup )
        {
            UIQuickStorePopup tQuickStore = sender as UIQuickStorePopup;
            if( !tQuickStore.GetIsBuy() )
            {
                // 산게 아니라면 안연다.
                Close(10);
            }
        }
        else
        {
            Close(10);
        }
    }

    /// <summary>
    /// When AbleBattle passes, opens the friend-selection popup for this stage and registers it
    /// with the player as a sub-popup. When it fails, AbleBattle has already opened its own popup.
    /// </summary>
    private void OnBattleButton_Clicked(object sender, EventArgs e)
    {
        if( AbleBattle() == true )
        {
            UIStageFriend tFriend = UIStageFriend.Create();
            tFriend.InitStageFriend(m_tStageData);
            tFriend.Open();
            MainApp.instance.GamePlayer.AddSubPopup(tFriend);
        }
    }

    /// <summary>
    /// Returns true only when three checks hold: the hero inventory check is positive, stamina
    /// covers the stage cost, and either no server record exists or stage points remain. When a
    /// check fails it opens one popup for that case and returns false. The checks run in that
    /// order, so a full inventory hides any stamina or stage-point shortage.
    /// </summary>
    private bool AbleBattle()
    {
        int nRet = MainApp.instance.GamePlayer.IsAbleHeroInventory();
        // A result of zero or below opens a popup whose action button leads to the hero screen
        // through OnGoHeroInvenTory.
        if( nRet <= 0 )
        {
            UIQuickStorePopup tPopup = UIQuickStorePopup.Create();
            tPopup.InitTwoButtonQuickStorePopup(
                Singleton<SpecManager>.Instance.GetText_Value("ui_shortcut_inventory_title"),
                Singleton<SpecManager>.Instance.GetText_Value("ui_close"),
                Singleton<SpecManager>.Instance.GetText_Value("ui_inventory_shortcut_button"),
                0, 0,
                string.Format(Singleton<SpecManager>.Instance.GetText_Value("ui_shortcut_inventory"), new object[]{}), null, OnGoHeroInvenTory);
            tPopup.Open();

            return false;
        }

        // Only the stamina branch runs when stamina is short; the stage-point check below is
        // reached only when stamina suffices.
        if( m_tStageData.nStamina > MainApp.instance.GamePlayer.GetUserStamina() )
        {
            int nBuyStaminaCount = 0;
            // Today's purchase count applies only before the next reset time. After the reset time
            // it is treated as 0, so purchasing opens up again.
            if( MainApp.instance.GamePlayer.GetTimeSecond() < MainApp.instance.GamePlayer.tUserData.nNextBuyItemResetTime )
            {
                nBuyStaminaCount = MainApp.instance.GamePlayer.tUserData.nDailyBuyStaminaCount;
            }

            int nLimitStaminaCount = MainApp.instance.GamePlayer.GetSpecVip().nBuyStamina;
            // The VIP spec caps daily stamina purchases. Once the cap is reached, VIP grade 0 and
            // higher grades get different message keys, but both popups lead to the store through
            // OnGoStore.
            if( nLimitStaminaCount <= nBuyStaminaCount )
            {
                if( MainApp.instance.GamePlayer.GetSpecVip().nVipGrade == 0 )
                {
                    UIQuickStorePopup tPopup = UIQuickStorePopup.Create();
                    tPopup.InitTwoButtonQuickStorePopup(
                        Singleton<SpecManager>.Instance.GetText_Value("ui_buy_stamina_title"),
                        Singleton<SpecManager>.Instance.GetText_Value("ui_close"),
                        Singleton<SpecManager>.Instance.GetText_Value("ui_cashbuy"),
                        0, 0,
                        string.Format(Singleton<SpecManager>.Instance.GetText_Value("ui_buy_limit_stamina_vip0"), new object[]{}), null, OnGoStore);
                    tPopup.Open();
                }
                else
                {
                    UIQuickStorePopup tPopup = UIQuickStorePopup.Create();
                    tPopup.InitTwoButtonQuickStorePopup(
                        Singleton<SpecManager>.Instance.GetText_Value("ui_buy_stamina_title"),
                        Singleton<SpecManager>.Instance.GetText_Value("ui_close"),
                        Singleton<SpecManager>.Instance.GetText_Value("ui_cashbuy"),
                        0, 0,
                        string.Format(Singleton<SpecManager>.Instance.GetText_Value("ui_buy_limit_stamina"), new object[]{}), null, OnGoStore);
                    tPopup.Open();
                }
            }
            else
            {
                // The price comes from the shop row one past today's purchases. After 2 purchases,
                // for example, row 3 sets the price. A missing row only logs and falls through to
                // the final false.
                SPEC_SIMPLESHOP tSimpleShop = Singleton<SpecManager>.Instance.GetSpec_SimpleSHop(nBuyStaminaCount + 1);
                if( tSimpleShop == null )
                {
                    Debug.Log("error");
                }
                else
                {
                    int nPayRuby = tSimpleShop.nStaminaPrice;
                    // When the player has too few rubies, the popup's buy button goes to
                    // OnNeedRubyPopup instead of sending a purchase.
                    if( nPayRuby > MainApp.instance.GamePlayer.GetUserRuby() )
                    {
                        UIQuickStorePopup tPopup = UIQuickStorePopup.Create();
                        tPopup.InitTwoButtonQuickStorePopup(
                            Singleton<SpecManager>.Instance.GetText_Value("ui_buy_stamina_title"),
                            Singleton<SpecManager>.Instance.GetText_Value("ui_close"),
                            Singleton<SpecManager>.Instance.GetText_Value("ui_buy"),
                            54, nPayRuby,
                            string.Format("{0}{1}\n{2}{3}\n{4}{5}/{6}\n", new object[]{
                            Singleton<SpecManager>.Instance.GetText_Value("ui_buy_stamina_pay"), nPayRuby,
                            Singleton<SpecManager>.Instance.GetText_Value("ui_buy_stamina_value"), 150,
                            Singleton<SpecManager>.Instance.GetText_Value("ui_buy_stamina_number"), nBuyStaminaCount, nLimitStaminaCount
                        }), null, OnNeedRubyPopup);
                        tPopup.Open();

                        return false;
                    }
                
                    // Same text and price as the popup above, but its buy button sends the stamina
                    // purchase through OnBuyStaminaCommand.
                    UIQuickStorePopup tPopup2 = UIQuickStorePopup.Create();
                    tPopup2.InitTwoButtonQuickStorePopup(
                        Singleton<SpecManager>.Instance.GetText_Value("ui_buy_stamina_title"),
                        Singleton<SpecManager>.Instance.GetText_Value("ui_close"),
                        Singleton<SpecManager>.Instance.GetText_Value("ui_buy"),
                        54, nPayRuby,
                        string.Format("{0}{1}\n{2}{3}\n{4}{5}/{6}\n", new object[]{
                        Singleton<SpecManager>.Instance.GetText_Value("ui_buy_stamina_pay"), nPayRuby,
                        Singleton<SpecManager>.Instance.GetText_Value("ui_buy_stamina_value"), 150,
                        Singleton<SpecManager>.Instance.GetText_Value("ui_buy_stamina_number"), nBuyStaminaCount, nLimitStaminaCount
                    }), null, OnBuyStaminaCommand);
                    tPopup2.Open();
                }
            }
        }
        else if( m_tServerStageData != null )
        {
            int nClearCount = m_tServerStageData.nClearCount;
            int nFillCount = m_tServerStageData.nRefillCount;

            // Repeats InitStageReady's reset rule so the check uses today's count. It also
            // refreshes the label, so the popup shows the current value even when battle is
            // refused.
            if( m_tServerStageData.nNextResetTime < MainApp.instance.GamePlayer.GetTimeSecond() )
            {
                nClearCount = 0;
            }

            int nMaxStagePoint = m_tStageData.nLimit - nClearCount;

            m_labelLimitValue.text = string.Format("{0}/{1}", nMaxStagePoint, m_tStageData.nLimit);

            if( nMaxStagePoint <= 0 )
            {
                int nLimitFillCount = MainApp.instance.GamePlayer.GetSpecVip().nBuyStagePoint;

                // The VIP spec caps stage-point refills, and this compares the raw stored refill
                // count. At the cap, the popup leads to the store, with separate text for VIP
                // grade 0.
                if( nLimitFillCount <= m_tServerStageData.nRefillCount )
                {
                    if( MainApp.instance.GamePlayer.GetSpecVip().nVipGrade == 0 )
                    {
                        UIQuickStorePopup tPopup = UIQuickStorePopup.Create();
                        tPopup.InitTwoButtonQuickStorePopup(
                            Singleton<SpecManager>.Instance.GetText_Value("ui_buy_stagepoint_title"),
                            Singleton<SpecManager>.Instance.GetText_Value("ui_close"),
                            Singleton<SpecManager>.Instance.GetText_Value("ui_cashbuy"),
                            0, 0,
                            string.Format(Singleton<SpecManager>.Instance.GetText_Value("ui_buy_limit_stagepoint_vip0"), new object[]{}), null, OnGoStore);
                        tPopup.Open();
                    }
                    else
                    {
                        UIQuickStorePopup tPopup = UIQuickStorePopup.Create();
                        tPopup.InitTwoButtonQuickStorePopup(
                            Singleton<SpecManager>.Instance.GetText_Value("ui_buy_stagepoint_title"),
                            Singleton<SpecManager>.Instance.GetText_Value("ui_close"),
                            Singleton<SpecManager>.Instance.GetText_Value("ui_cashbuy"),
                            0, 0,
                            string.Format(Singleton<SpecManager>.Instance.GetText_Value("ui_buy_limit_stagepoint"), new object[]{}), null, OnGoStore);
                        tPopup.Open();
                    }
                }
                else
                {
                    // As with stamina, the price row is one past the refills already used. The
                    // displayed refill amount is the stage's full nLimit.
                    SPEC_SIMPLESHOP tSimpleShop = Singleton<SpecManager>.Instance.GetSpec_SimpleSHop(m_tServerStageData.nRefillCount + 1);
                    if( tSimpleShop.nStagePointPrice > MainApp.instance.GamePlayer.GetUserRuby() )
                    {
                        UIQuickStorePopup tPopup = UIQuickStorePopup.Create();
                        tPopup.InitTwoButtonQuickStorePopup(
                            Singleton<SpecManager>.Instance.GetText_Value("ui_buy_stagepoint_title"),
                            Singleton<SpecManager>.Instance.GetText_Value("ui_close"),
                            Singleton<SpecManager>.Instance.GetText_Value("ui_buy"),
                            54, tSimpleShop.nStagePointPrice,
                            string.Format("{0}{1}\n{2}{3}\n{4}{5}/{6}\n", new object[]{
                            Singleton<SpecManager>.Instance.GetText_Value("ui_buy_stagepoint_pay"), tSimpleShop.nStagePointPrice,
                            Singleton<SpecManager>.Instance.GetText_Value("ui_buy_stagepoint_value"), m_tStageData.nLimit,
                            Singleton<SpecManager>.Instance.GetText_Value("ui_buy_stagepoint_number"), m_tServerStageData.nRefillCount, nLimitFillCount
                        }), null, OnNeedRubyPopup);
                        tPopup.Open();

                        return false;
                    }
                    
                    // When rubies suffice, the buy button routes to OnQuickStoreBuyEvent, which
                    // closes this purchase popup and sends the charge command.
                    UIQuickStorePopup tPopup2 = UIQuickStorePopup.Create();
                    tPopup2.InitTwoButtonQuickStorePopup(
                        Singleton<SpecManager>.Instance.GetText_Value("ui_buy_stagepoint_title"),
                        Singleton<SpecManager>.Instance.GetText_Value("ui_close"),
                        Singleton<SpecManager>.Instance.GetText_Value("ui_buy"),
                        54, tSimpleShop.nStagePointPrice,
                        string.Format("{0}{1}\n{2}{3}\n{4}{5}/{6}\n", new object[]{
                        Singleton<SpecManager>.Instance.GetText_Value("ui_buy_stagepoint_pay"), tSimpleShop.nStagePointPrice,
                        Singleton<SpecManager>.Instance.GetText_Value("ui_buy_stagepoint_value"), m_tStageData.nLimit,
                        Singleton<SpecManager>.Instance.GetText_Value("ui_buy_stagepoint_number"), m_tServerStageData.nRefillCount, nLimitFillCount
                    }), null, OnQuickStoreBuyEvent);
                    tPopup2.Open();
                }
            }
            else
            {
                // Points remain, so battle is allowed.
                return true;
            }
        }
        else
        {
            return true;
        }

        // Every path that opened a popup, plus a missing shop row in the stamina branch, ends
        // here.
        return false;
    }

    /// <summary>
    /// Buy callback from the popups shown when rubies are short. It closes the purchase popup that
    /// owns the pressed button, then opens a notice whose action button leads to the store.
    /// </summary>
    private void OnNeedRubyPopup(object sender, EventArgs e)
    {
        if( sender is GLUIButton )
        {
            ( (sender as GLUIButton).parent as GLUIPopup ).Close(1);

            UIQuickStorePopup tPopup = UIQuickStorePopup.Create();
            tPopup.InitTwoButtonQuickStorePopup(
                Singleton<SpecManager>.Instance.GetText_Value("ui_notice_need_ruby_title"),
                Singleton<SpecManager>.Instance.GetText_Value("ui_close"),
                Singleton<SpecManager>.Instance.GetText_Value("ui_cashbuy"),
                0, 0,
                string.Format(Singleton<SpecManager>.Instance.GetText_Value("ui_notice_need_ruby"), new object[]{}), null, OnGoStore);
            tPopup.Open();
        }
    }

    private void OnBackButton_Clicked(object sender, EventArgs e)
    {
        // Also reached from the hardware back key in Update, which passes null for both arguments.
        Close(10);
    }

    private void OnGoHeroInvenTory(object sender, EventArgs e)
    {
        // Closes this popup before opening the hero screen, so the stage popup does not stay
        // behind it.
        Close(10);
        MainApp.instance.GamePlayer.OpenHero();
    }

    private void OnGoStore(object sender, EventArgs e)
    {
        Close(10);
        MainApp.instance.GamePlayer.OpenStore(2);
    }

    /// <summary>
    /// Only a button sender triggers the purchase. That button's parent popup is closed first, then
    /// the stamina buy command is sent with no stage-specific data.
    /// </summary>
    private void OnBuyStaminaCommand(object sender, EventArgs e)
    {
        if( sender is GLUIButton )
        {
            ( (sender as GLUIButton).parent as GLUIPopup ).Close(1);

            HEROStaminaPointBuyCommand tCommand = new HEROStaminaPointBuyCommand();
            tCommand.Completed += OnHeroStaminaBuyCommandCompleted;
            tCommand.Send();
        }
    }

    /// <summary>
    /// On success it reopens the advent screen or the stage main screen for the current scenario,
    /// depending on the stage type. It then refreshes this popup with the existing server record
    /// and shows the purchase notice. A failure response does nothing.
    /// </summary>
    public void OnHeroStaminaBuyCommandCompleted(object sender, EventArgs e)
    {
        HEROStaminaPointBuyCommand cmd = (HEROStaminaPointBuyCommand)sender;

        Response rsp = cmd.response;
        HEROStaminaPointBuyResponse tResponse = rsp as HEROStaminaPointBuyResponse;

        if( tResponse.strSuccess == "true" )
        {
            if( m_tStageData.nStageType == DGDEFINE.STAGE_TYPE_ADVENT )
            {
                MainApp.instance.GamePlayer.OpenAdvent();
            }
            else
            {
                MainApp.instance.GamePlayer.OpenStageMain(MainApp.instance.GamePlayer.tCurrentScenario, 0);
            }

            InitStageReady(m_tStageData, m_tServerStageData);

            MainApp.instance.GamePlayer.OpenSimpleNoticePopup(Singleton<SpecManager>.Instance.GetText_Value("ui_simpleshop_confirm"));
        }
    }

    private void OnQuickClearButtonClicked(object sender, EventArgs e)
    {
        if( sender is GLUIButton )
        {
            // Sweeping goes through the same AbleBattle checks as battle, so stamina or
            // stage-point popups can appear before any grade check.
            if( AbleBattle() == true )
            {
                // A missing record or grade 0 means the stage has never been cleared, so it cannot
                // be swept.
                if( m_tServerStageData == null || m_tServerStageData.nClearGrade == 0 )
                {
                    MainApp.instance.GamePlayer.OpenSimpleNoticePopup(Singleton<SpecManager>.Instance.GetText_Value("ui_stage_information_des_1"));
                    return;
                }
                else if( m_tServerStageData.nClearGrade == 1 )
                {
                    // The required items follow the table in InitStageReady: 5 for grade 1, 2 for
                    // grade 2, 1 for grade 3. Holding 1 item at grade 2, for example, fails with
                    // the shortage notice.
                    if( m_nSweepItemCount < 5 )
                    {
                        MainApp.instance.GamePlayer.OpenSimpleNoticePopup(Singleton<SpecManager>.Instance.GetText_Value("ui_stage_information_des_2"));
                        return;
                    }
                }
                else if( m_tServerStageData.nClearGrade == 2 )
                {
                    if( m_nSweepItemCount < 2 )
                    {
                        MainApp.instance.GamePlayer.OpenSimpleNoticePopup(Singleton<SpecManager>.Instance.GetText_Value("ui_stage_information_des_2"));
                        return;
                    }
                }
                else if( m_tServerStageData.nClearGrade == 3 )
                {
                    if( m_nSweepItemCount < 1 )
                    {
                        MainApp.instance.GamePlayer.OpenSimpleNoticePopup(Singleton<SpecManager>.Instance.GetText_Value("ui_stage_information_des_2"));
                        return;
                    }
                }
                else
                {
                    // Reached for grades outside 0 to 3, which get their own notice and send
                    // nothing.
                    MainApp.instance.GamePlayer.OpenSimpleNoticePopup(Singleton<SpecManager>.Instance.GetText_Value("ui_stage_information_des_3"));
                    return;
                }

                HEROStageClearCommand tCommand = new HEROStageClearCommand();
                // Sends the stage ID with the recorded clear grade. The result arrives in
                // OnHEROStageClearCommandCompleted.
                tCommand.SetClearStage(m_tStageData.nStageID, m_tServerStageData.nClearGrade, 0, 1);
                tCommand.Completed += OnHEROStageClearCommandCompleted;
                tCommand.Send();
            }
        }
    }

    private void OnHEROStageClearCommandCompleted(object sender, EventArgs e)
    {
        HEROStageClearCommand cmd = (HEROStageClearCommand)sender;

        Response rsp = cmd.response;
        HEROStageClearResponse tResponse = rsp as HEROStageClearResponse;
        if( tResponse.strSuccess == "true" )
        {
            // 스코롤 소모.
            int nScrollCount = 0;
            // Removes sweep items locally using the same grade table, keyed on the best grade the
            // server returned. A grade outside 1 to 3 removes 0 items.
            if( tResponse.tClearData.nBestClearGrade == 3 )
            {
                nScrollCount = 1;
            }
            else if( tResponse.tClearData.nBestClearGrade == 2 )
            {
                nScrollCount = 2;
            }
            else if( tResponse.tClearData.nBestClearGrade == 1 )
            {
                nScrollCount = 5;
            }
            MainApp.instance.GamePlayer.DeleteItem(DGDEFINE.GOODS_TYPE_STAGE_SWEEP, nScrollCount);

            // The result popup receives the spec plus the server's updated stage and clear data.
            // Its close event decides in OnSweepClose whether this popup refreshes or closes.
            UISweepResult tSweepResult = UISweepResult.Create();
            tSweepResult.InitSweepResult(m_tStageData, tResponse.tStage, tResponse.tClearData);
            tSweepResult.Closed += OnSweepClose;
            tSweepResult.Open();
        }
        else
        {
            // A failed sweep is reported through the battle result popup with the server's error
            // code and no reward data.
            UIBattleResult tResult = UIBattleResult.Create();
            tResult.InitBattleResuit(false, null, tResponse.nErrorCode, true, null, null);
            tResult.Open();
        }
    }

    /// <summary>
    /// When the result popup's m_bParentClose is false, this popup is refreshed from the result's
    /// stage record, and that record is pushed to the stage main screen. Otherwise this popup
    /// closes. Senders of other types are ignored.
    /// </summary>
    private void OnSweepClose(object sender, EventArgs e)
    {
        if( sender is UISweepResult )
        {
            if( ( sender as UISweepResult ).m_bParentClose == false )
            {
                InitStageReady(m_tStageData, ( sender as UISweepResult ).GetStructStageData());
                MainApp.instance.GamePlayer.UpdateStageMain(m_tServerStageData);
            }
            else
            {
                Close(10);
            }
        }
    }

    private void OnCloseAniFinished(object sender, EventArgs e)
    {
        Close(10);
    }

    /// <summary>
    /// 화면을 닫는다.
    /// </summary>
    /// <param name="sender">Sender.</param>
    /// <param name="e">E.</param>
    private void OnCloseButton_Clicked(object sender, EventArgs e)
    {
        // Slides the popup left by one full virtual screen width over 0.2 seconds, and closes it
        // only after the move finishes.
        GLMoveBy tMoveAction = GLMoveBy.Create(
            this, 0.2f, new Vector2(0 - GLScreen.virtualSize.x, 0)
        );
        tMoveAction.Finished += OnCloseAniFinished;
        RunAction(tMoveAction);
    }
    
    /// <summary>
    /// 서브 팝업이 닫히면 팝업을 보여준다.
    /// </summary>
    /// <param name="sender">Sender.</param>
    /// <param name="e">E.</param>
    private void OnSubPopup_Closed(object sender, EventArgs e)
    {
        // Any GLUIPopup sender makes this popup visible again; other senders leave it as it is.
        if( sender is GLUIPopup )
        {
            visible = true;
        }
    }

    /// <summary>
    /// Factory: builds the popup through GLUtil.CreateComponent.
    /// </summary>
    public static UIStageReady Create()
    {
        return GLUtil.CreateComponent<UIStageReady>();
    }
}
