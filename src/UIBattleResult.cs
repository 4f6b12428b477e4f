/*
 * Shows the after-battle popup: the win or lose logo, rating stars, the player's exp gauge, what
 * was gained, any reward thumbnails and the navigation buttons. OnAwake builds every sprite, label
 * and button at fixed coordinates in a 1920x1080 content area. InitBattleResuit must run
 * afterwards, because it writes into those widgets, chooses which buttons show and where, and adds
 * reward thumbnails. The button handlers read the current stage from MainApp's GamePlayer to pick
 * the next screen, then close this popup. Update routes Escape on Android, and Backspace on other
 * non-iOS platforms, to the Back handler when this popup is in front.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIBattleResult : GLUIPopup
{
	/// <summary>
	/// Design size of the popup. The background sprite is scaled to exactly this size, and every
	/// child coordinate below is in this 0..1920 by 0..1080 space.
	/// </summary>
	public const int kContentWidth 	= 1920;
	public const int kContentHeight = 1080;
    
    //Result logo
    GLUISprite m_sprResultLogo;
    /// <summary>
    /// Three star sprites, left to right. InitBattleResuit fills the first nCurrentClearGrade of
    /// them and shows the rest as disabled.
    /// </summary>
    GLUISprite[] m_sprResultStar;

    
    //Result band
    GLUISprite m_sprResultBand;
    
    //Exp
    GLUISprite m_sprExp;
    
    //FriendShip
    GLUISprite m_sprFriendShip;
    
    //Silver
    GLUISprite m_sprSilver;
    
    /// <summary>
    /// Shows exp progress within the current level as "gained / needed", or "MAX" when no next
    /// level exists.
    /// </summary>
    GLUILabel m_labelExp;
    
    /// <summary>
    /// Holds the same "LV n" text as m_labelLevel1. The two are drawn 2 units apart in different
    /// colours, and only this one has an outline, which together gives a two-tone caption.
    /// </summary>
    GLUILabel m_labelLevel;
    
    GLUILabel m_labelLevel1;
    
    GLUILabel m_labelFriendship;
    
    GLUILabel m_labelSilver;
    
    /// <summary>
    /// Shows "+N" for exp gained, or "0" on failure. Its anchor is left-centred, so longer numbers
    /// extend to the right from x 930.
    /// </summary>
    GLUILabel m_labelAddexp;
    
    //Back
    GLUIButton m_btnBack;
    
    /// <summary>
    /// Each button caption is a pair of labels. The "1" label sits at y+68 and has an outline; the
    /// "2" label sits at y+70 and has none; both carry the same text.
    /// </summary>
    GLUILabel m_labelBack1;
    
    GLUILabel m_labelBack2;
    
    //Restart
    GLUIButton m_btnRestart;
    
    GLUILabel m_labelRestart1;
    
    GLUILabel m_labelRestart2;
    
    //Next
    GLUIButton m_btnNext;
    
    GLUILabel m_labelNext1;
    
    GLUILabel m_labelNext2;

    /// <summary>
    /// Shift added to every exp, friendship and silver widget so the whole result row moves
    /// together. OnAwake sets it before any of those widgets are created, and the order matters
    /// because each position reads this value.
    /// </summary>
    float m_fBandYOffset;
    float m_fBandXOffset;
    GLUISprite m_sprLine_1;
    GLUISprite m_sprLine_2;

    /// <summary>
    /// Exp gauge bar. Its horizontal scale is set to a fraction of 282 units and its height to 42.
    /// </summary>
    GLUISprite m_sprUserExp;

    GLUILabel m_labelGetitem1;
    GLUILabel m_labelGetitem2;

    /// <summary>
    /// Rotating backlight behind the result logo. It gets the success or failure frame in
    /// InitBattleResuit.
    /// </summary>
    UISpriteRotate m_sprEffect;

    /// <summary>
    /// Kept only so that OnDetail_Clicked can pass them to the detail popup.
    /// </summary>
    UILayerHero[]   m_arrayHero;
    UILayerHero[]   m_arrayEnemy;

    /// <summary>
    /// Battle outcome, stored by InitBattleResuit and passed on to the detail popup.
    /// </summary>
    bool            m_bStageClear;

    UILayerStageFriendBar m_layerStageFriendBar;

    GLUIButton m_btnDetail;

    GLUILabel m_labelDetail1;

    GLUILabel m_labelDetail2;

    GLUILabel m_labelStageName;

    GLUIButton m_btnHome;

    /// <summary>
    /// Creates the widget tree once. Each widget is guarded by a null check, so one is created only
    /// while its field is still empty. Content that depends on the battle (logo frame, star frames,
    /// texts) is left for InitBattleResuit.
    /// </summary>
    protected override void OnAwake()
    {
        base.OnAwake();

        m_bStageClear = false;

        SetContentSize(kContentWidth, kContentHeight);
        SetAnchor(0.5f, 0.5f);
        // With a centred anchor, the popup's middle sits at the middle of the virtual screen,
        // whatever the virtual size is.
        this.position = GLScreen.virtualSize * 0.5f;

        m_fBandYOffset = 750.0f;
        m_fBandXOffset = 220.0f;

        GLUISprite spriteBG = GLUISprite.Create();
        spriteBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "BG_pause");
        spriteBG.SetAnchor(0.5f, 0.5f);
        spriteBG.SetPosition(this.contentSize.x / 2, this.contentSize.y / 2);
        // Scale is the target size over the frame's native size. For example, a 960x540 frame gets
        // scale 2 on both axes. The same target/contentSize pattern is used throughout, so the
        // frame must be assigned before contentSize is read.
        spriteBG.SetScale((float)kContentWidth / spriteBG.contentSize.x, (float)kContentHeight / spriteBG.contentSize.y);
        AddChild(spriteBG);

        //Result Band
        m_sprLine_1 = GLUISprite.Create();
        m_sprLine_1.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCInplay"), "sprite_result_gap");
        // Divider at y 750, level with the bottom of the result band. The second divider at y 480
        // is wider (1200 instead of 930) and sits just above the friend bar at 464.
        m_sprLine_1.SetPosition(960, 750.0f);
        m_sprLine_1.SetAnchor(0.5f, 0.5f);
        m_sprLine_1.SetScale(930.0f / m_sprLine_1.contentSize.x, 26.0f / m_sprLine_1.contentSize.y);
        AddChild(m_sprLine_1);

        m_sprLine_2 = GLUISprite.Create();
        m_sprLine_2.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCInplay"), "sprite_result_gap");
        m_sprLine_2.SetPosition(960, 480.0f);
        m_sprLine_2.SetAnchor(0.5f, 0.5f);
        m_sprLine_2.SetScale(1200.0f / m_sprLine_2.contentSize.x, 26.0f / m_sprLine_2.contentSize.y);
        AddChild(m_sprLine_2);

        if (m_sprEffect == null)
        {
            m_sprEffect = UISpriteRotate.Create();
            // No frame is set here; the frame and the 512x512 scale come in InitBattleResuit. It
            // is centred at y 950, above the logo.
            m_sprEffect.SetPosition(960.0f, 950.0f);
            m_sprEffect.SetAnchor(0.5f, 0.5f);
            AddChild(m_sprEffect);
        }


        if (m_sprResultLogo == null)
        {
            m_sprResultLogo = GLUISprite.Create();

            // Anchored bottom-centre at y 890, so the logo grows upward. Its frame is chosen later
            // as success or fail.
            m_sprResultLogo.SetPosition(960, 890.0f);
            m_sprResultLogo.SetAnchor(0.5f, 0.0f);

            AddChild(m_sprResultLogo);
        }

        if (m_sprResultBand == null)
        {
            m_sprResultBand = GLUISprite.Create();
            m_sprResultBand.SetPosition(960, 750);
            
            m_sprResultBand.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCInplay"), "sprite_result_band");
            // The band is 1480x110 with its bottom anchored at y 750, so it spans y 750 to 860.
            // The row widgets at 750+24 and 750+52 fall inside it.
            m_sprResultBand.SetScale(1480.0f / m_sprResultBand.contentSize.x, 110.0f / m_sprResultBand.contentSize.y);
            m_sprResultBand.SetAnchor(0.5f, 0.0f);

            AddChild(m_sprResultBand);
        }
        
        if (m_sprExp == null)
        {
            m_sprExp = GLUISprite.Create();
            m_sprExp.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "sprite_exp");
            // With the offsets this is (330+220, 24+750) = (550, 774). The friendship and silver
            // icons use the same y at x 1110 and 1330.
            m_sprExp.SetPosition(330 + m_fBandXOffset, 24 + m_fBandYOffset);
            m_sprExp.SetScale(64.0f / m_sprExp.contentSize.x, 64.0f / m_sprExp.contentSize.y);
            AddChild(m_sprExp);
        }
        
        if (m_sprFriendShip == null)
        {
            m_sprFriendShip = GLUISprite.Create();
            m_sprFriendShip.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "sprite_friendship");
            m_sprFriendShip.SetPosition(890 + m_fBandXOffset, 24 + m_fBandYOffset);
            m_sprFriendShip.SetScale(64.0f / m_sprFriendShip.contentSize.x, 64.0f / m_sprFriendShip.contentSize.y);
            AddChild(m_sprFriendShip);
        }

        if (m_sprSilver == null)
        {
            m_sprSilver = GLUISprite.Create();
            m_sprSilver.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "sprite_gold");
            m_sprSilver.SetPosition(1110 + m_fBandXOffset, 24 + m_fBandYOffset);
            m_sprSilver.SetScale(64.0f / m_sprSilver.contentSize.x, 64.0f / m_sprSilver.contentSize.y);
            AddChild(m_sprSilver);
        }


        if (m_sprUserExp == null)
        {
            m_sprUserExp = GLUISprite.Create();
            m_sprUserExp.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCLobby"), "sprite_lobby_profile_EXPgauge");
            // Placed at (632, 783). Its scale is set only in InitBattleResuit, once the exp
            // fraction is known.
            m_sprUserExp.SetPosition(412 + m_fBandXOffset, 33 + m_fBandYOffset);
            AddChild(m_sprUserExp);
        }

        if (m_labelExp == null)
        {
            m_labelExp = GLUILabel.Create();

            m_labelExp.fontSize = 32;
			
			m_labelExp.color = DGUTIL.ToColor("f6ffe2");
            // Centred at (772, 802), over the exp gauge.
            m_labelExp.SetPosition(552.0f + m_fBandXOffset, 52 + m_fBandYOffset);
            m_labelExp.SetAnchor(0.5f, 0.5f);
            
            m_labelExp.isOutline = true;
            m_labelExp.outlineOffset = 2.0f;
            m_labelExp.outlineColor = DGUTIL.ToColor("032714");

            AddChild(m_labelExp);
        }

        if (m_labelAddexp == null)
        {
            m_labelAddexp = GLUILabel.Create();

            m_labelAddexp.fontSize = 36;
			
			m_labelAddexp.color = DGUTIL.ToColor("ffffff");
            m_labelAddexp.SetPosition(710 + m_fBandXOffset, 52 + m_fBandYOffset);
            m_labelAddexp.SetAnchor(0.0f, 0.5f);

            AddChild(m_labelAddexp);
        }

        if (m_labelFriendship == null)
        {
            m_labelFriendship = GLUILabel.Create();

            m_labelFriendship.fontSize = 36;
			
			m_labelFriendship.color = DGUTIL.ToColor("ffffff");
            // Friendship and silver amounts are centred at x 1220 and 1490, to the right of their
            // icons at 1110 and 1330.
            m_labelFriendship.SetPosition(1000 + m_fBandXOffset, 52 + m_fBandYOffset);
            m_labelFriendship.SetAnchor(0.5f, 0.5f);

            AddChild(m_labelFriendship);
        }

        if (m_labelSilver == null)
        {
            m_labelSilver = GLUILabel.Create();

            m_labelSilver.fontSize = 36;
			
			m_labelSilver.color = DGUTIL.ToColor("ffffff");
            m_labelSilver.SetPosition(1270 + m_fBandXOffset, 52 + m_fBandYOffset);
            m_labelSilver.SetAnchor(0.5f, 0.5f);

            AddChild(m_labelSilver);
        }

        if (m_labelLevel == null)
        {
            m_labelLevel = GLUILabel.Create();

            m_labelLevel.fontSize = 42;
			
			m_labelLevel.color = DGUTIL.ToColor("d97133");
            // Centred at (400, 802). m_labelLevel1 is drawn at y 804 over it to form the two-tone
            // level text.
            m_labelLevel.SetPosition(180 + m_fBandXOffset, 52 + m_fBandYOffset);
            m_labelLevel.SetAnchor(0.5f, 0.5f);
			m_labelLevel.isOutline = true;
            m_labelLevel.outlineColor = DGUTIL.ToColor("8c5600");
            m_labelLevel.outlineOffset = 1.0f;

            AddChild(m_labelLevel);
        }

        if (m_labelLevel1 == null)
        {
            m_labelLevel1 = GLUILabel.Create();

            m_labelLevel1.fontSize = 42;
			
			m_labelLevel1.color = DGUTIL.ToColor("ffe44f");
            m_labelLevel1.SetPosition(180 + m_fBandXOffset, 54 + m_fBandYOffset);
            m_labelLevel1.SetAnchor(0.5f, 0.5f);

            AddChild(m_labelLevel1);
        }

        if (m_labelGetitem2 == null)
        {
            m_labelGetitem2 = GLUILabel.Create();

            m_labelGetitem2.fontSize = 36;
            m_labelGetitem2.SetAnchor(1.0f, 0.5f);
            // Anchored at the right edge, x 320, so the "get item" caption ends just before the
            // first reward thumbnail at x 340. m_labelGetitem1 sits 2 units above it for the
            // two-tone effect.
            m_labelGetitem2.SetPosition(320, 408);
			
			m_labelGetitem2.color = DGUTIL.ToColor("825430");

            m_labelGetitem2.isOutline = true;
            m_labelGetitem2.outlineOffset = 2.0f;
            m_labelGetitem2.outlineColor = DGUTIL.ToColor("5e3726");

            // Text is looked up through SpecManager by key. On failure InitBattleResuit blanks
            // both caption labels.
            m_labelGetitem2.text = Singleton<SpecManager>.Instance.GetText_Value("ui_game_result_get_item");
            
            AddChild(m_labelGetitem2);
        }

        if (m_labelGetitem1 == null)
        {
            m_labelGetitem1 = GLUILabel.Create();

            m_labelGetitem1.fontSize = 36;
            m_labelGetitem1.SetAnchor(1.0f, 0.5f);
            m_labelGetitem1.SetPosition(320, 410);

			m_labelGetitem1.color = DGUTIL.ToColor("fff1dc");

            m_labelGetitem1.isOutline = true;
            m_labelGetitem1.outlineOffset = 2.0f;
            m_labelGetitem1.outlineColor = DGUTIL.ToColor("5e3726");

            m_labelGetitem1.text = Singleton<SpecManager>.Instance.GetText_Value("ui_game_result_get_item");
            
            AddChild(m_labelGetitem1);
        }
        
        if (m_btnHome == null)
        {
            m_btnHome = GLUIButton.Create();
            m_btnHome.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_home_normal");
            m_btnHome.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_home_press");
            m_btnHome.Clicked += OnHomeButton_Clicked;
            // The top-right anchor puts the button's corner 30 units in from the right and top
            // edges of the 1920x1080 area.
            m_btnHome.SetAnchor(1, 1);
            m_btnHome.SetPosition(1890, 1050);
            m_btnHome.SetSound("btn_common_2");
            AddChild(m_btnHome);
        }

        if (m_btnBack == null)
        {
            m_btnBack = GLUIButton.Create();
            m_btnBack.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_sky_2_normal");
            m_btnBack.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_sky_2_press");
            m_btnBack.Clicked += OnBackButton_Clicked;
			m_btnBack.SetPosition(970.0f, 50.0f);
            m_btnBack.SetSound("btn_common_2");
            // Default bottom row: Detail at 350, Restart at 660, Back at 970 and Next at 1280.
            // Each button is scaled to 290x140, so the steps of 310 leave a 20-unit gap.
            // InitBattleResuit may move them.
            m_btnBack.SetScale(290.0f / m_btnBack.contentSize.x, 140.0f / m_btnBack.contentSize.y);
            AddChild(m_btnBack);
        }
        
        if (m_btnNext == null)
        {
            m_btnNext = GLUIButton.Create();
            m_btnNext.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_sky_2_normal");
            m_btnNext.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_sky_2_press");
            m_btnNext.Clicked += OnNext_Clicked;
			m_btnNext.SetPosition(1280.0f, 50.0f);
            m_btnNext.SetScale(290.0f / m_btnNext.contentSize.x, 140.0f / m_btnNext.contentSize.y);
            AddChild(m_btnNext);
			// Next starts hidden. In the shown code, only a scenario clear that has a following
			// stage makes it visible.
			m_btnNext.visible = false;
        }	
        
        if (m_btnRestart == null)
        {
            m_btnRestart = GLUIButton.Create();
            m_btnRestart.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_sky_2_normal");
            m_btnRestart.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_sky_2_press");
            m_btnRestart.Clicked += OnRestart_Clicked;
            m_btnRestart.SetPosition(660.0f, 50.0f);
			m_btnRestart.SetScale(290.0f / m_btnRestart.contentSize.x, 140.0f / m_btnRestart.contentSize.y);
            AddChild(m_btnRestart);
        }

        if (m_btnDetail == null)
        {
            m_btnDetail = GLUIButton.Create();
            m_btnDetail.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_sky_2_normal");
            m_btnDetail.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_sky_2_press");
            m_btnDetail.Clicked += OnDetail_Clicked;
            m_btnDetail.SetPosition(350.0f, 50.0f);
            m_btnDetail.SetScale(290.0f / m_btnDetail.contentSize.x, 140.0f / m_btnDetail.contentSize.y);
            AddChild(m_btnDetail);
            
        }

        if (m_labelDetail1 == null)
        {
            m_labelDetail1 = GLUILabel.Create();
            m_labelDetail1.fontSize = 60;
            m_labelDetail1.SetAnchor(0.5f, 0.5f);
			// Offsets 145 and 68–70 are about half the button's 290x140 size. The label is placed
			// from the button's current position, so whenever the button moves, the label must be
			// re-placed; InitBattleResuit does this.
			m_labelDetail1.SetPosition(m_btnDetail.position.x + 145, m_btnDetail.position.y + 68);
            m_labelDetail1.color = DGUTIL.ToColor("298b99");
            
            m_labelDetail1.isOutline = true;
            m_labelDetail1.outlineOffset = 2.0f;
            m_labelDetail1.outlineColor = DGUTIL.ToColor("00698c");
            
            m_labelDetail1.text = Singleton<SpecManager>.Instance.GetText_Value("ui_battle_information_btn_1");
            AddChild(m_labelDetail1);
        }
        if (m_labelDetail2 == null)
        {
            m_labelDetail2 = GLUILabel.Create();
            m_labelDetail2.fontSize = 60;
            m_labelDetail2.SetAnchor(0.5f, 0.5f);
			m_labelDetail2.SetPosition(m_btnDetail.position.x + 145, m_btnDetail.position.y + 70);
            m_labelDetail2.color = DGUTIL.ToColor("d2fffd");
            
            m_labelDetail2.text = Singleton<SpecManager>.Instance.GetText_Value("ui_battle_information_btn_1");
            AddChild(m_labelDetail2);
        }


        if (m_labelBack1 == null)
        {
            m_labelBack1 = GLUILabel.Create();
            m_labelBack1.fontSize = 60;
            m_labelBack1.SetAnchor(0.5f, 0.5f);
			m_labelBack1.SetPosition(m_btnBack.position.x + 145, m_btnBack.position.y + 68);
            m_labelBack1.color = DGUTIL.ToColor("298b99");
            
            m_labelBack1.isOutline = true;
            m_labelBack1.outlineOffset = 2.0f;
            m_labelBack1.outlineColor = DGUTIL.ToColor("00698c");
            
            m_labelBack1.text = Singleton<SpecManager>.Instance.GetText_Value("ui_battle_result_button_3");
            AddChild(m_labelBack1);
        }
        if (m_labelBack2 == null)
        {
            m_labelBack2 = GLUILabel.Create();
            m_labelBack2.fontSize = 60;
            m_labelBack2.SetAnchor(0.5f, 0.5f);
			m_labelBack2.SetPosition(m_btnBack.position.x + 145, m_btnBack.position.y + 70);
            m_labelBack2.color = DGUTIL.ToColor("d2fffd");
            
            m_labelBack2.text = Singleton<SpecManager>.Instance.GetText_Value("ui_battle_result_button_3");
            AddChild(m_labelBack2);
        }

        if (m_labelNext1 == null)
        {
            m_labelNext1 = GLUILabel.Create();
            m_labelNext1.fontSize = 60;
            m_labelNext1.SetAnchor(0.5f, 0.5f);
			m_labelNext1.SetPosition(m_btnNext.position.x + 145, m_btnNext.position.y + 68);
            m_labelNext1.color = DGUTIL.ToColor("298b99");
            
            m_labelNext1.isOutline = true;
            m_labelNext1.outlineOffset = 2.0f;
            m_labelNext1.outlineColor = DGUTIL.ToColor("00698c");
            
            m_labelNext1.text = Singleton<SpecManager>.Instance.GetText_Value("ui_battle_result_button_2");
            m_labelNext1.visible = true;
            AddChild(m_labelNext1);
        }
        if (m_labelNext2 == null)
        {
            m_labelNext2 = GLUILabel.Create();
            m_labelNext2.fontSize = 60;
            m_labelNext2.SetAnchor(0.5f, 0.5f);
			m_labelNext2.SetPosition(m_btnNext.position.x + 145, m_btnNext.position.y + 70);
            m_labelNext2.color = DGUTIL.ToColor("d2fffd");
            
            m_labelNext2.text = Singleton<SpecManager>.Instance.GetText_Value("ui_battle_result_button_2");
            m_labelNext2.visible = true;
            AddChild(m_labelNext2);
        }

        if (m_labelRestart1 == null)
        {
            m_labelRestart1 = GLUILabel.Create();
            m_labelRestart1.fontSize = 60;
            m_labelRestart1.SetAnchor(0.5f, 0.5f);
			m_labelRestart1.SetPosition(m_btnRestart.position.x + 145, m_btnRestart.position.y + 68);
            m_labelRestart1.color = DGUTIL.ToColor("298b99");
            
            m_labelRestart1.isOutline = true;
            m_labelRestart1.outlineOffset = 2.0f;
            m_labelRestart1.outlineColor = DGUTIL.ToColor("00698c");
            
            m_labelRestart1.text = Singleton<SpecManager>.Instance.GetText_Value("ui_battle_result_button_1");
            AddChild(m_labelRestart1);
        }
        if (m_labelRestart2 == null)
        {
            m_labelRestart2 = GLUILabel.Create();
            m_labelRestart2.fontSize = 60;
            m_labelRestart2.SetAnchor(0.5f, 0.5f);
			m_labelRestart2.SetPosition(m_btnRestart.position.x + 145, m_btnRestart.position.y + 70);
            m_labelRestart2.color = DGUTIL.ToColor("d2fffd");
            
            m_labelRestart2.text = Singleton<SpecManager>.Instance.GetText_Value("ui_battle_result_button_1");
            AddChild(m_labelRestart2);
        }

        if (m_labelStageName == null)
        {
            m_labelStageName = GLUILabel.Create();
            m_labelStageName.fontSize = 36;
            m_labelStageName.SetAnchor(0.0f, 0.5f);
            m_labelStageName.SetPosition(50, 1048);
            m_labelStageName.color = DGUTIL.ToColor("d2fffd");

            AddChild(m_labelStageName);
        }

        if (m_layerStageFriendBar == null)
        {
            m_layerStageFriendBar = UILayerStageFriendBar.Create();
            // Centred horizontally with its bottom at y 464, in the gap above the reward
            // thumbnails at y 220.
            m_layerStageFriendBar.SetPosition(this.contentSize.x / 2, 464.0f);
            m_layerStageFriendBar.SetAnchor(0.5f, 0.0f);
            AddChild(m_layerStageFriendBar);
        }


        // Stars are centred at x 870, 960 and 1050, y 870, a row centred on 960.
        m_sprResultStar = new GLUISprite[3];
        for (int i = 0; i<m_sprResultStar.Length; i++)
        {
            if (m_sprResultStar[i] == null)
            {
                m_sprResultStar[i] = GLUISprite.Create();
                m_sprResultStar[i].SetPosition(870 + 90 * i, 870);
                m_sprResultStar[i].SetAnchor(0.5f, 0.5f);

                AddChild(m_sprResultStar[i]);
            }
        }	
    }

	/// <summary>
	/// Fills the popup for one battle result. Call it after OnAwake, because it only writes into
	/// existing widgets. The steps run in order: store the detail data, set the title, choose the
	/// button layout, re-place the captions, then fill the outcome-specific content.
	/// </summary>
	public void InitBattleResuit(bool bStageClear, STURCT_STAGECLEARDATA tBattleclear, int nErrorCode = -1, bool bQuickClear = false, UILayerHero[] arrayHero = null, UILayerHero[] arrayEnemy = null)
	{
        m_arrayHero = arrayHero;
        m_arrayEnemy = arrayEnemy;

        m_bStageClear = bStageClear;

        // Stage title comes from the current stage's text ID, looked up through SpecManager.
        m_labelStageName.text = Singleton<SpecManager>.Instance.GetText_Value(MainApp.instance.GamePlayer.tCurrentStage.strTitleTextID);

        // Three layouts are possible: scenario stages other than ID 2001, advent stages, and every
        // other type. A scenario stage with ID 2001 changes nothing, so it keeps the OnAwake
        // layout.
        if (MainApp.instance.GamePlayer.tCurrentStage.nStageType == DGDEFINE.STAGE_TYPE_SCENARIO)
        {
            if (MainApp.instance.GamePlayer.tCurrentStage.nStageID != 2001)
            {
                if (bStageClear)
                {
                    m_btnBack.visible = true;
                    m_labelBack1.visible = true;
                    m_labelBack2.visible = true;	
                    m_btnRestart.visible = true;
                    m_labelRestart1.visible = true;
                    m_labelRestart2.visible = true;	
                    // When IsNextStage is false, Next is hidden and the three remaining buttons
                    // move to 505, 815 and 1125. They keep the 310 spacing.
                    if (!Singleton<SpecManager>.Instance.IsNextStage(MainApp.instance.GamePlayer.tCurrentStage.nScenarioID, MainApp.instance.GamePlayer.tCurrentStage.nStageNumber))
                    {
                        m_btnNext.visible = false;
                        m_labelNext1.visible = false;
                        m_labelNext2.visible = false;
                        m_btnDetail.SetPosition(505f, 50.0f);
                        m_btnRestart.SetPosition(815f, 50.0f);
                        m_btnBack.SetPosition(1125f, 50.0f);
                    }
                    else
                    {
                        m_btnNext.visible = true;
                        m_labelNext1.visible = true;
                        m_labelNext2.visible = true;	
                    }
                }
                else
                {
                    // A scenario failure uses the same three-button layout as a clear with no next
                    // stage: Detail, Restart and Back, with Next hidden.
                    m_btnBack.visible = true;
                    m_labelBack1.visible = true;
                    m_labelBack2.visible = true;
                    m_btnDetail.visible = true;

                    m_btnNext.visible = false;
                    m_labelNext1.visible = false;
                    m_labelNext2.visible = false;
                    m_btnRestart.visible = true;
                    m_labelRestart1.visible = true;
                    m_labelRestart2.visible = true;
                    m_btnDetail.SetPosition(505f, 50.0f);
                    m_btnRestart.SetPosition(815f, 50.0f);
                    m_btnBack.SetPosition(1125f, 50.0f);
                }
            }
        }
        else if (MainApp.instance.GamePlayer.tCurrentStage.nStageType == DGDEFINE.STAGE_TYPE_ADVENT)
        {
            // Advent stages show only Detail and Back, at 650 and 980. Detail keeps whatever
            // visibility it already has, since nothing here changes it.
            m_btnBack.visible = true;
            m_labelBack1.visible = true;
            m_labelBack2.visible = true;
            m_btnNext.visible = false;
            m_labelNext1.visible = false;
            m_labelNext2.visible = false;
            m_btnRestart.visible = false;
            m_labelRestart1.visible = false;
            m_labelRestart2.visible = false;
            m_btnDetail.SetPosition(650f, 50.0f);
            m_btnBack.SetPosition(980f, 50.0f);

        }
        else 
        {
            // Challenge and any other stage type use the same two-button layout as advent.
            m_btnBack.visible = true;
            m_labelBack1.visible = true;
            m_labelBack2.visible = true;
            m_btnNext.visible = false;
            m_labelNext1.visible = false;
            m_labelNext2.visible = false;
            m_btnRestart.visible = false;
            m_labelRestart1.visible = false;
            m_labelRestart2.visible = false;
            m_btnDetail.SetPosition(650f, 50.0f);
            m_btnBack.SetPosition(980f, 50.0f);
        }
        // Must come after the layout branches, because each caption pair is placed from its
        // button's final position. Hidden buttons' captions are re-placed too, which is harmless.
        m_labelDetail1.SetPosition(m_btnDetail.position.x + 145, m_btnDetail.position.y + 68);
        m_labelDetail2.SetPosition(m_btnDetail.position.x + 145, m_btnDetail.position.y + 70);
        m_labelNext1.SetPosition(m_btnNext.position.x + 145, m_btnNext.position.y + 68);
        m_labelNext2.SetPosition(m_btnNext.position.x + 145, m_btnNext.position.y + 70);
        m_labelRestart1.SetPosition(m_btnRestart.position.x + 145, m_btnRestart.position.y + 68);
        m_labelRestart2.SetPosition(m_btnRestart.position.x + 145, m_btnRestart.position.y + 70);
        m_labelBack1.SetPosition(m_btnBack.position.x + 145, m_btnBack.position.y + 68);
        m_labelBack2.SetPosition(m_btnBack.position.x + 145, m_btnBack.position.y + 70);

        if (bStageClear)
        {
            // Plays the clear effect at the screen centre (960, 540).
            Singleton<DGFXManager>.Instance.PlayFX("ui_stage_clear_1", new Vector2(960, 540), false);
            
            //Result logo
            m_sprResultLogo.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCInplay"), "sprite_result_success");
			m_sprResultLogo.SetScale(432.0f / m_sprResultLogo.contentSize.x, 90.0f / m_sprResultLogo.contentSize.y);
            m_sprEffect.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCInplay"), "sprite_ani_back_light");
			m_sprEffect.SetScale(512.0f / m_sprEffect.contentSize.x, 512.0f / m_sprEffect.contentSize.y);
            m_sprEffect.InitSpriteRotate(true, 1.0f);
            // With no clear data, only the logo and backlight are set. Exp, rewards and stars keep
            // what OnAwake left: empty text and no star frames.
            if (tBattleclear != null)
            {
                SPEC_LEVEL tLevel = Singleton<SpecManager>.Instance.GetSpec_Level(MainApp.instance.GamePlayer.GetUserLevel());
                // A null next-level spec means the player is at the top level. The gauge then
                // shows full and the label reads "MAX".
                SPEC_LEVEL tLevelNext = Singleton<SpecManager>.Instance.GetSpec_Level(MainApp.instance.GamePlayer.GetUserLevel() + 1);
				

				if(tLevelNext == null)
				{
					m_sprUserExp.SetScale(282.0f / m_sprUserExp.contentSize.x, 42.0f / m_sprUserExp.contentSize.y);
					m_labelExp.text = "MAX";
				}
				else
				{
					// Gauge width is 282 times the exp earned since the current level's threshold,
					// divided by the span to the next threshold. For example, thresholds of 1000
					// and 1500 with nExp 1200 give 282*200/500 = 112.8 units. The label then reads
					// "200 / 500".
					m_sprUserExp.SetScale(282.0f * (MainApp.instance.GamePlayer.tUserData.nExp - tLevel.nNeedExp)/ (tLevelNext.nNeedExp - tLevel.nNeedExp) / m_sprUserExp.contentSize.x
                                          , 42.0f / m_sprUserExp.contentSize.y);
					
					m_labelExp.text = string.Format("{0} / {1}", MainApp.instance.GamePlayer.tUserData.nExp - tLevel.nNeedExp, tLevelNext.nNeedExp - tLevel.nNeedExp);

				}

                // Exp gets a leading "+". Friendship and silver show the bare number.
                m_labelAddexp.text = string.Format("+{0}", tBattleclear.nAddExp);
                m_labelFriendship.text = string.Format("{0}", tBattleclear.nAddFriendShip);
                m_labelSilver.text = string.Format("{0}", tBattleclear.nAddSilver);

                m_labelLevel.text = string.Format("LV {0}", MainApp.instance.GamePlayer.GetUserLevel());
                m_labelLevel1.text = string.Format("LV {0}", MainApp.instance.GamePlayer.GetUserLevel());

                // For a quick clear the friend bar is not initialised here and keeps its state
                // from creation.
                if (!bQuickClear)
                {
                    m_layerStageFriendBar.InitBattleResultFriendBar(MainApp.instance.GamePlayer.tCurrentBattleFriend,
                    tBattleclear.nAddFriendShip);
                }


                for (int i = 0; i < m_sprResultStar.Length; i++)
                {
                    // Compares the star index with the clear grade. For example, grade 2 fills
                    // stars 0 and 1 and disables star 2. Grade 0 or less disables all three, and
                    // grade 3 or more fills all three.
                    if (i < tBattleclear.nCurrentClearGrade)
                    {
                        m_sprResultStar[i].SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "sprite_star");
						m_sprResultStar[i].SetScale(84.0f / m_sprResultStar[i].contentSize.x, 84.0f / m_sprResultStar[i].contentSize.y);
                    }
                    else
                    {
                        m_sprResultStar[i].SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "sprite_star_disable");
						m_sprResultStar[i].SetScale(84.0f / m_sprResultStar[i].contentSize.x, 84.0f / m_sprResultStar[i].contentSize.y);
                    }
                }

                // One running slot count across heroes and items, so item icons continue the row
                // after the hero icons. Slot n sits at x 340 + 170*n, so the row goes 340, 510,
                // 680 and so on, all at y 220.
                int nItemCount = 0;

                if (tBattleclear.nRewardHeroID != null)
                {
                    for (int i = 0; i < tBattleclear.nRewardHeroID.Length; i++)
                    {
                        SPEC_HERO tSpecHero = Singleton<SpecManager>.Instance.GetSpec_Hero(tBattleclear.nRewardHeroID[i]);
                        // A hero ID with no spec is skipped and does not use up a slot.
                        if (tSpecHero != null)
                        {
                            STRUCT_CARDDATA tCardData = new STRUCT_CARDDATA();
                            tCardData.SetHero(tSpecHero);
                            UIlayerHeroThumbnail cDeckLayer = UIlayerHeroThumbnail.Create();
                            cDeckLayer.initLayer_HeroThumbnail(tCardData, false, 0, 98);
                            cDeckLayer.SetPosition(340 + 170 * nItemCount, 220);
                            AddChild(cDeckLayer);

                            nItemCount++;
                        }
                    }
                }

                if (tBattleclear.nRewardItemID != null)
                {
                    // Item IDs are grouped by ID into counts before display. For example, IDs [5,
                    // 5, 7] become two entries, item 5 with count 2 and item 7 with count 1. Since
                    // the list holds at most one entry per ID, the inner loop matches at most
                    // once.
                    List<STRUCT_ITEM> lisItem = new List<STRUCT_ITEM>();
                    for (int i = 0; i < tBattleclear.nRewardItemID.Length; i++)
                    {
                        SPEC_ITEM tItem = Singleton<SpecManager>.Instance.GetSpec_Item(tBattleclear.nRewardItemID[i]);
                        if (tItem != null)
                        {
                            bool bIsAlreadyIn = false;
                            for (int nIndex = 0; nIndex < lisItem.Count; nIndex++)
                            {
                                if (lisItem[nIndex].specItem.nItemID == tBattleclear.nRewardItemID[i])
                                {
                                    lisItem[nIndex].nItemCount += 1;
                                    bIsAlreadyIn = true;
                                }
                            }

                            if (bIsAlreadyIn == false)
                            {
                                STRUCT_ITEM tRewardItem = new STRUCT_ITEM();
                                tRewardItem.specItem = tItem;
                                tRewardItem.nItemCount = 1;
                                lisItem.Add(tRewardItem);
                            }
                        }
                    }

                    // One UILayerItem per distinct item, carrying its merged count.
                    for (int nIndex = 0; nIndex < lisItem.Count; nIndex++)
					{
						UILayerItem cDeckLayer = UILayerItem.Create();
						cDeckLayer.initLayer_Item(lisItem[nIndex], false);
                        cDeckLayer.SetPosition(340 + 170 * nItemCount, 220);
						AddChild(cDeckLayer);
                        nItemCount++;
					}
                }
            }
        }
        else
        {
            // Failure path: plays the failure sound, uses the alternate backlight frame and the
            // fail logo, sets every gain to 0, disables all three stars and blanks the "get item"
            // captions. The exp gauge still shows the player's current progress.
            AudioManager.instance.PlaySfx("ui_stage_fail_1");

            m_sprEffect.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCInplay"), "sprite_ani_back_light_2");
			m_sprEffect.SetScale(512.0f / m_sprEffect.contentSize.x, 512.0f / m_sprEffect.contentSize.y);
            m_sprEffect.InitSpriteRotate(true, 1.0f);

            // -1 is the default and means no error code was given.
            if (nErrorCode != -1)
            {
                m_btnBack.text = nErrorCode.ToString();
            }

            SPEC_LEVEL tLevel = Singleton<SpecManager>.Instance.GetSpec_Level(MainApp.instance.GamePlayer.GetUserLevel());
            SPEC_LEVEL tLevelNext = Singleton<SpecManager>.Instance.GetSpec_Level(MainApp.instance.GamePlayer.GetUserLevel() + 1);


			if(tLevelNext == null)
			{
				m_sprUserExp.SetScale(282.0f / m_sprUserExp.contentSize.x, 42.0f / m_sprUserExp.contentSize.y);
				m_labelExp.text = "MAX";
			}
			else
			{
				m_sprUserExp.SetScale(282.0f * (MainApp.instance.GamePlayer.tUserData.nExp - tLevel.nNeedExp) / (tLevelNext.nNeedExp - tLevel.nNeedExp) / m_sprUserExp.contentSize.x
                                      , 42.0f / m_sprUserExp.contentSize.y);
				
				m_labelExp.text = string.Format("{0} / {1}", MainApp.instance.GamePlayer.tUserData.nExp - tLevel.nNeedExp, tLevelNext.nNeedExp - tLevel.nNeedExp);
				
			}

            m_sprResultLogo.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCInplay"), "sprite_result_fail");
            // The friend bar is still initialised on failure, but with 0 friendship.
            m_layerStageFriendBar.InitBattleResultFriendBar(MainApp.instance.GamePlayer.tCurrentBattleFriend, 0);

            m_labelAddexp.text = string.Format("{0}", 0);
            m_labelFriendship.text = string.Format("{0}", 0);
            m_labelSilver.text = string.Format("{0}", 0);

            m_labelLevel.text = string.Format("LV {0}", MainApp.instance.GamePlayer.GetUserLevel());
            m_labelLevel1.text = string.Format("LV {0}", MainApp.instance.GamePlayer.GetUserLevel());

            m_labelGetitem1.text = string.Empty;
            m_labelGetitem2.text = string.Empty;

            for (int i = 0; i < m_sprResultStar.Length; i++)
            {
                m_sprResultStar[i].SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "sprite_star_disable");
				m_sprResultStar[i].SetScale(84.0f / m_sprResultStar[i].contentSize.x, 84.0f / m_sprResultStar[i].contentSize.y);
            }
        }	
    }

    /// <summary>
    /// Scenario stages other than 2001 open the stage screen at stage ID + 1. For example, from
    /// stage 1005 it opens 1005+1 = 1006 within tCurrentScenario. Stage 2001 goes to the league,
    /// and advent and challenge reopen their own screens. For any other type nothing opens, but the
    /// popup still closes.
    /// </summary>
    void OnNext_Clicked(System.Object sender, System.EventArgs e)
    {
        if (MainApp.instance.GamePlayer.tCurrentStage.nStageType == DGDEFINE.STAGE_TYPE_SCENARIO)
        {
            if (MainApp.instance.GamePlayer.tCurrentStage.nStageID == 2001)
            {
                MainApp.instance.GamePlayer.OpenLeague();
            }
            else
            {
                MainApp.instance.GamePlayer.OpenStageMain(MainApp.instance.GamePlayer.tCurrentScenario, MainApp.instance.GamePlayer.tCurrentStage.nStageID + 1);
            }
        }
        else if (MainApp.instance.GamePlayer.tCurrentStage.nStageType == DGDEFINE.STAGE_TYPE_ADVENT)
        {
            MainApp.instance.GamePlayer.OpenAdvent();
        }
        else if (MainApp.instance.GamePlayer.tCurrentStage.nStageType == DGDEFINE.STAGE_TYPE_CHALLENGE)
        {
            MainApp.instance.GamePlayer.OpenChallenge();
        }
        
        Close(10);
    }

    /// <summary>
    /// Opens the detail popup on top with the arrays and outcome stored by InitBattleResuit. This
    /// popup stays open underneath.
    /// </summary>
    void OnDetail_Clicked(System.Object sender, System.EventArgs e)
    {
        UIBattleResultDetail popup = UIBattleResultDetail.Create();
        popup.InitBattleResuitDetail(m_arrayHero, m_arrayEnemy, m_bStageClear);
        popup.Open();
    }
	
    /// <summary>
    /// Same routing as OnNext_Clicked, except that scenario stages reopen the same stage ID instead
    /// of the next one.
    /// </summary>
    void OnRestart_Clicked(System.Object sender, System.EventArgs e)
    {
        if( MainApp.instance.GamePlayer.tCurrentStage.nStageType == DGDEFINE.STAGE_TYPE_SCENARIO)
        {
            if (MainApp.instance.GamePlayer.tCurrentStage.nStageID == 2001)
            {
                MainApp.instance.GamePlayer.OpenLeague();
            }
            else
            {
                MainApp.instance.GamePlayer.OpenStageMain(MainApp.instance.GamePlayer.tCurrentScenario, MainApp.instance.GamePlayer.tCurrentStage.nStageID);
            }
        }
        else if (MainApp.instance.GamePlayer.tCurrentStage.nStageType == DGDEFINE.STAGE_TYPE_ADVENT)
        {
            MainApp.instance.GamePlayer.OpenAdvent();
        }
        else if (MainApp.instance.GamePlayer.tCurrentStage.nStageType == DGDEFINE.STAGE_TYPE_CHALLENGE)
        {
            MainApp.instance.GamePlayer.OpenChallenge();
        }

        Close(10);
    }

    /// <summary>
    /// The only handler that closes this popup before opening the next screen. The others open
    /// first and then close.
    /// </summary>
    void OnHomeButton_Clicked(System.Object sender, System.EventArgs e)
    {
        Close(10);
        MainApp.instance.GamePlayer.OpenLobby();
    }

    /// <summary>
    /// Scenario stages other than 2001 open the stage screen with no scenario and 0. Advent stages
    /// go to the advent screen when nFlagType is 1 and to the dungeon screen otherwise. Challenge
    /// stages reopen the challenge screen.
    /// </summary>
    void OnBackButton_Clicked(System.Object sender, System.EventArgs e)
    {
        if (MainApp.instance.GamePlayer.tCurrentStage.nStageType == DGDEFINE.STAGE_TYPE_SCENARIO)
        {
			if (MainApp.instance.GamePlayer.tCurrentStage.nStageID == 2001)
            {
                MainApp.instance.GamePlayer.OpenLeague();
            }
            else
            {
            	MainApp.instance.GamePlayer.OpenStageMain(null, 0);
            }
        }
        else if (MainApp.instance.GamePlayer.tCurrentStage.nStageType == DGDEFINE.STAGE_TYPE_ADVENT)
        {
            if (MainApp.instance.GamePlayer.tCurrentStage.nFlagType == 1)
            {
                MainApp.instance.GamePlayer.OpenAdvent();
            }
            else
            {
                MainApp.instance.GamePlayer.OpenDungeon();
            }
        }
        else if (MainApp.instance.GamePlayer.tCurrentStage.nStageType == DGDEFINE.STAGE_TYPE_CHALLENGE)
        {
            MainApp.instance.GamePlayer.OpenChallenge();
        }

        Close(10);
    }

    void OnCloseAniFinished(System.Object sender, System.EventArgs e)
    {
        Close(10);
    }

    void OnCloseButton_Clicked(System.Object sender, System.EventArgs e)
    {
        GLMoveBy cMoveBy = GLMoveBy.Create(this, 0.2f, new Vector2(-GLScreen.virtualSize.x, 0.0f)); 
        cMoveBy.Finished += OnCloseAniFinished;
        RunAction(cMoveBy);    
    }
    
    void OnSubPopup_Closed(System.Object sender, System.EventArgs e)
    {
        if (sender is GLUIPopup)
        {
            this.visible = true;
        }
    }

    /// <summary>
    /// Runs every frame, polling the hardware back key: Escape on Android, Backspace on platforms
    /// other than Android and iPhone, and nothing on iPhone.
    /// </summary>
    void Update()
    {
        if (Application.platform == RuntimePlatform.Android )
        {
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                // Acts only when the parent is a GLUIColorLayer. The loop checks every visible
                // child, this popup included, and returns if any has a smaller z than this popup.
                // So Back fires only when no visible sibling has a lower z.
                if (parent is GLUIColorLayer)
                {
                    GLUIColorLayer cColorLayer= parent as GLUIColorLayer;
                    for (int i = 0; i < cColorLayer.childrenCount; i++)
                    {
                        if (cColorLayer.ChildAt(i).visible == false)
                            continue;
    
                        if (this.transform.position.z > cColorLayer.ChildAt(i).transform.position.z)
                            return;
                    }
                    // Handlers are called with null sender and args, which OnBackButton_Clicked
                    // never reads. The click sound is played here because no button press produced
                    // it.
                    OnBackButton_Clicked(null, null);
                    AudioManager.instance.PlaySfx("btn_common_2");
                }
            }

        }
        else if(Application.platform != RuntimePlatform.IPhonePlayer)
        {
            if (Input.GetKeyUp(KeyCode.Backspace))
            {
                if (parent is GLUIColorLayer)
                {
                    GLUIColorLayer cColorLayer= parent as GLUIColorLayer;
                    for (int i = 0; i < cColorLayer.childrenCount; i++)
                    {
                        if (cColorLayer.ChildAt(i).visible == false)
                            continue;
    
                        if (this.transform.position.z > cColorLayer.ChildAt(i).transform.position.z)
                            return;
                    }
                    OnBackButton_Clicked(null, null);
                    AudioManager.instance.PlaySfx("btn_common_2");
                }
            }
        }
    }
    
	/// <summary>
	/// Factory for the popup component. Callers then call InitBattleResuit to fill it.
	/// </summary>
	public static UIBattleResult Create()
	{
		return GLUtil.CreateComponent<UIBattleResult>();
	}
}
