/*
 * Builds a full-screen challenge popup: a background, ranking column headers, a paged ranking
 * board with prev/next buttons, a "my info" panel of the player's challenge stats, a start button,
 * a goods bar and a back button. OnAwake creates every child with placeholder text, and
 * InitChallengeMain must run afterwards to send the challenge-get command. Its completion handler
 * fills the stat labels from GamePlayer and loads the current page into the rank board.
 * SetTotalCount refreshes the "first - last" page label and enables the paging buttons from a
 * total entry count. The page handlers move m_nPageIndex and reload the board, and Update maps the
 * Escape or Backspace key to the back action.
 */
using UnityEngine;

/// <summary>
/// A popup that shares its page index and total count between the server callback, the paging
/// buttons and SetTotalCount.
/// </summary>
public class UIChallengeMain : GLUIPopup
{
    /// <summary>
    /// Instances are obtained through GLUtil.CreateComponent rather than a constructor, because the
    /// class is a component hosted on a game object.
    /// </summary>
    public static UIChallengeMain Create()
    {
        return GLUtil.CreateComponent< UIChallengeMain >();
    }
    
    /// <summary>
    /// Lays out the whole popup in 1920x1080 content coordinates. Every child is built inside an
    /// "is the field still null" guard, so running this again adds no duplicate children. Value
    /// labels are created empty or with placeholder text; the server callback overwrites them
    /// later.
    /// </summary>
    protected override void OnAwake ()
	{
        base.OnAwake();
        SetContentSize(kContentWidth, kContentHeight);
        SetAnchor(0.5f, 0.5f);
        // With the anchor at (0.5, 0.5), placing the popup at half the virtual screen size centers
        // it on screen.
        position = GLScreen.virtualSize * 0.5f;
        // The background target size equals the content size; the multiplication only turns the
        // int constants into floats.
        m_fBGSizeX = kContentWidth * 1.0f;
        m_fBGSizeY = kContentHeight * 1.0f;
        // Pages are 1-based. SetTotalCount computes the first entry as index*10-9, so page 1 shows
        // entries 1 to 10; starting at 0 would give -9.
        m_nPageIndex = 1;
        m_nTotalCount = 0;

        m_tStage = new STRUCT_STAGE();
        if( m_sprScenarioBG == null )
        {
            m_sprScenarioBG = GLUISprite.Create();
            m_sprScenarioBG.SetSpriteFrame(Singleton< TK2DSCManager >.Instance.GetData( "SCChallenge" ), "BG_challenge");
            // Each scale factor is target size divided by native size, so the sprite fills exactly
            // 1920x1080 whatever the texture size. For example, a 960x540 frame gets a scale of
            // (2, 2).
            m_sprScenarioBG.SetScale(m_fBGSizeX / m_sprScenarioBG.contentSize.x, m_fBGSizeY / m_sprScenarioBG.contentSize.y);
            AddChild(m_sprScenarioBG);
        }
        if( m_labelRanking == null )
        {
            m_labelRanking = GLUILabel.Create();
            m_labelRanking.SetAnchor(0.5f, 0.5f);
            // The three column headers share row y=865, at x=300, 600 and 920, above the rank
            // board placed at (220, 244).
            m_labelRanking.SetPosition(300, 865);
            m_labelRanking.fontSize = 34;
            m_labelRanking.color = DGUTIL.ToColor("FEF6E3");
            m_labelRanking.isOutline = true;
            m_labelRanking.outlineOffset = 1;
            m_labelRanking.outlineColor = DGUTIL.ToColor("663D14");
            // The header texts are fixed Korean strings, unlike the panel captions, which come
            // from SpecManager text keys.
            m_labelRanking.text = "순위";
            AddChild(m_labelRanking);
        }
        if (m_labelUserInfo == null)
        {
            m_labelUserInfo = GLUILabel.Create();
            m_labelUserInfo.SetAnchor(0.5f, 0.5f);
            m_labelUserInfo.SetPosition(600, 865);
            m_labelUserInfo.fontSize = 34;
            m_labelUserInfo.color = DGUTIL.ToColor("FEF6E3");
            m_labelUserInfo.isOutline = true;
            m_labelUserInfo.outlineOffset = 1;
            m_labelUserInfo.outlineColor = DGUTIL.ToColor("663D14");
            m_labelUserInfo.text = "유저";
            AddChild(m_labelUserInfo);
        }
        if (m_labelClearDate == null)
        {
            m_labelClearDate = GLUILabel.Create();
            m_labelClearDate.SetAnchor(0.5f, 0.5f);
            m_labelClearDate.SetPosition(920, 865);
            m_labelClearDate.fontSize = 34;
            m_labelClearDate.color = DGUTIL.ToColor("FEF6E3");
            m_labelClearDate.isOutline = true;
            m_labelClearDate.outlineOffset = 1;
            m_labelClearDate.outlineColor = DGUTIL.ToColor("663D14");
            m_labelClearDate.text = "클리어시간";
            AddChild(m_labelClearDate);
        }
        if (m_labelChallengeStage == null)
        {
            m_labelChallengeStage = GLUILabel.Create();
            m_labelChallengeStage.SetAnchor(0.5f, 0.5f);
            // The "내정보" text is a placeholder. The completion handler replaces it with a floor
            // string only when GamePlayer has a challenge stage with a nonzero ID; otherwise it
            // stays.
            m_labelChallengeStage.SetPosition(1402, 850);
            m_labelChallengeStage.fontSize = 50;
            m_labelChallengeStage.color = DGUTIL.ToColor("FFF4AD");
            m_labelChallengeStage.isOutline = true;
            m_labelChallengeStage.outlineOffset = 1;
            m_labelChallengeStage.outlineColor = DGUTIL.ToColor("000000");
            m_labelChallengeStage.text = "내정보";
            AddChild(m_labelChallengeStage);
        }
        if (m_labelMyInfo == null)
        {
            m_labelMyInfo = GLUILabel.Create();
            m_labelMyInfo.SetAnchor(0.5f, 0.5f);
            m_labelMyInfo.SetPosition(1402, 724);
            m_labelMyInfo.fontSize = 30;
            m_labelMyInfo.color = DGUTIL.ToColor("FFEEBB");
            m_labelMyInfo.isOutline = true;
            m_labelMyInfo.outlineOffset = 1;
            m_labelMyInfo.outlineColor = DGUTIL.ToColor("663D14");
            m_labelMyInfo.text = "내정보";
            AddChild(m_labelMyInfo);
        }
        if (m_labelChallenge == null)
        {
            m_labelChallenge = GLUILabel.Create();
            m_labelChallenge.SetAnchor(0.5f, 0.5f);
            m_labelChallenge.SetPosition(1238, 640);
            m_labelChallenge.fontSize = 28;
            m_labelChallenge.color = DGUTIL.ToColor("B3E0FF");
            // The caption comes from SpecManager by key, so its wording depends on the loaded text
            // table.
            m_labelChallenge.text = Singleton< SpecManager >.Instance.GetText_Value("ui_challenge_myrank");
            AddChild(m_labelChallenge);
        }
        if (m_labelChallengeValue == null)
        {
            m_labelChallengeValue = GLUILabel.Create();
            m_labelChallengeValue.SetAnchor(0.5f, 0.5f);
            m_labelChallengeValue.SetPosition(1402, 640);
            m_labelChallengeValue.fontSize = 30;
            m_labelChallengeValue.color = DGUTIL.ToColor("FFFFFF");
            // The placeholder rank is replaced in both branches of the completion handler, either
            // by the real rank or by "-".
            m_labelChallengeValue.text = "9999위";
            AddChild(m_labelChallengeValue);
        }
        if (m_labelChallengeRegDate == null)
        {
            m_labelChallengeRegDate = GLUILabel.Create();
            m_labelChallengeRegDate.SetAnchor(0.5f, 0.5f);
            m_labelChallengeRegDate.SetPosition(1574, 640);
            m_labelChallengeRegDate.fontSize = 28;
            m_labelChallengeRegDate.color = DGUTIL.ToColor("C8C8C8");
            // Two-line placeholder; the completion handler writes the registration date and time
            // in the same "date\ntime" shape. Center alignment keeps both lines centered on
            // x=1574.
            m_labelChallengeRegDate.text = "2016-01-01\n00:00:00";
            m_labelChallengeRegDate.alignment = TextAlignment.Center;
            AddChild(m_labelChallengeRegDate);
        }
        if (m_labelAddStat == null)
        {
            m_labelAddStat = GLUILabel.Create();
            m_labelAddStat.SetAnchor(0.5f, 0.5f);
            m_labelAddStat.SetPosition(1402, 560);
            m_labelAddStat.fontSize = 30;
            m_labelAddStat.color = DGUTIL.ToColor("FFEEBB");
            m_labelAddStat.isOutline = true;
            m_labelAddStat.outlineOffset = 1;
            m_labelAddStat.outlineColor = DGUTIL.ToColor("663D14");
            m_labelAddStat.text = Singleton< SpecManager >.Instance.GetText_Value("ui_challenge_addbuff");
            AddChild(m_labelAddStat);
        }
        if (m_labelAttack == null)
        {
            m_labelAttack = GLUILabel.Create();
            m_labelAttack.SetAnchor(0.5f, 0.5f);
            // The stat panel is a grid with columns at x=1230, 1402 and 1574. Captions sit on rows
            // y=508 and 380, with their values just below at y=454 and 318.
            m_labelAttack.SetPosition(1230, 508);
            m_labelAttack.fontSize = 30;
            m_labelAttack.color = DGUTIL.ToColor("B3E0FF");
            m_labelAttack.isOutline = true;
            m_labelAttack.outlineOffset = 1;
            m_labelAttack.outlineColor = DGUTIL.ToColor("000000");
            m_labelAttack.text = Singleton< SpecManager >.Instance.GetText_Value("ui_challenge_att");
            AddChild(m_labelAttack);
        }
        if (m_labelAttackValue == null)
        {
            m_labelAttackValue = GLUILabel.Create();
            m_labelAttackValue.SetAnchor(0.5f, 0.5f);
            // Value labels get no text here; they stay empty until a successful challenge-get
            // response.
            m_labelAttackValue.SetPosition(1230, 454);
            m_labelAttackValue.fontSize = 30;
            m_labelAttackValue.color = DGUTIL.ToColor("FFF4AD");
            m_labelAttackValue.isOutline = true;
            m_labelAttackValue.outlineOffset = 1;
            m_labelAttackValue.outlineColor = DGUTIL.ToColor("000000");
            AddChild(m_labelAttackValue);
        }
        if (m_labelHP == null)
        {
            m_labelHP = GLUILabel.Create();
            m_labelHP.SetAnchor(0.5f, 0.5f);
            m_labelHP.SetPosition(1230, 380);
            m_labelHP.fontSize = 30;
            m_labelHP.color = DGUTIL.ToColor("B3E0FF");
            m_labelHP.isOutline = true;
            m_labelHP.outlineOffset = 1;
            m_labelHP.outlineColor = DGUTIL.ToColor("000000");
            m_labelHP.text = Singleton< SpecManager >.Instance.GetText_Value("ui_challenge_hp");
            AddChild(m_labelHP);
        }
        if (m_labelHPValue == null)
        {
            m_labelHPValue = GLUILabel.Create();
            m_labelHPValue.SetAnchor(0.5f, 0.5f);
            m_labelHPValue.SetPosition(1230, 318);
            m_labelHPValue.fontSize = 30;
            m_labelHPValue.color = DGUTIL.ToColor("FFF4AD");
            m_labelHPValue.isOutline = true;
            m_labelHPValue.outlineOffset = 1;
            m_labelHPValue.outlineColor = DGUTIL.ToColor("000000");
            AddChild(m_labelHPValue);
        }
        if (m_labelFightTypeAttack == null)
        {
            m_labelFightTypeAttack = GLUILabel.Create();
            m_labelFightTypeAttack.SetAnchor(0.5f, 0.5f);
            m_labelFightTypeAttack.SetPosition(1402, 508);
            m_labelFightTypeAttack.fontSize = 30;
            m_labelFightTypeAttack.color = DGUTIL.ToColor("B3E0FF");
            m_labelFightTypeAttack.isOutline = true;
            m_labelFightTypeAttack.outlineOffset = 1;
            m_labelFightTypeAttack.outlineColor = DGUTIL.ToColor("000000");
            m_labelFightTypeAttack.text = Singleton< SpecManager >.Instance.GetText_Value("ui_challenge_fight_att");
            AddChild(m_labelFightTypeAttack);
        }
        if (m_labelFightTypeAttackValue == null)
        {
            m_labelFightTypeAttackValue = GLUILabel.Create();
            m_labelFightTypeAttackValue.SetAnchor(0.5f, 0.5f);
            m_labelFightTypeAttackValue.SetPosition(1402, 454);
            m_labelFightTypeAttackValue.fontSize = 30;
            m_labelFightTypeAttackValue.color = DGUTIL.ToColor("FFF4AD");
            m_labelFightTypeAttackValue.isOutline = true;
            m_labelFightTypeAttackValue.outlineOffset = 1;
            m_labelFightTypeAttackValue.outlineColor = DGUTIL.ToColor("000000");
            AddChild(m_labelFightTypeAttackValue);
        }
        if (m_labelFightTypeDefense == null)
        {
            m_labelFightTypeDefense = GLUILabel.Create();
            m_labelFightTypeDefense.SetAnchor(0.5f, 0.5f);
            m_labelFightTypeDefense.SetPosition(1402, 380);
            m_labelFightTypeDefense.fontSize = 30;
            m_labelFightTypeDefense.color = DGUTIL.ToColor("B3E0FF");
            m_labelFightTypeDefense.isOutline = true;
            m_labelFightTypeDefense.outlineOffset = 1;
            m_labelFightTypeDefense.outlineColor = DGUTIL.ToColor("000000");
            m_labelFightTypeDefense.text = Singleton< SpecManager >.Instance.GetText_Value("ui_challenge_fight_def");
            AddChild(m_labelFightTypeDefense);
        }
        if (m_labelFightTypeDefenseValue == null)
        {
            m_labelFightTypeDefenseValue = GLUILabel.Create();
            m_labelFightTypeDefenseValue.SetAnchor(0.5f, 0.5f);
            m_labelFightTypeDefenseValue.SetPosition(1402, 318);
            m_labelFightTypeDefenseValue.fontSize = 30;
            m_labelFightTypeDefenseValue.color = DGUTIL.ToColor("FFF4AD");
            m_labelFightTypeDefenseValue.isOutline = true;
            m_labelFightTypeDefenseValue.outlineOffset = 1;
            m_labelFightTypeDefenseValue.outlineColor = DGUTIL.ToColor("000000");
            AddChild(m_labelFightTypeDefenseValue);
        }
        if (m_labelElementAttack == null)
        {
            m_labelElementAttack = GLUILabel.Create();
            m_labelElementAttack.SetAnchor(0.5f, 0.5f);
            m_labelElementAttack.SetPosition(1574, 508);
            m_labelElementAttack.fontSize = 30;
            m_labelElementAttack.color = DGUTIL.ToColor("B3E0FF");
            m_labelElementAttack.isOutline = true;
            m_labelElementAttack.outlineOffset = 1;
            m_labelElementAttack.outlineColor = DGUTIL.ToColor("000000");
            m_labelElementAttack.text = Singleton< SpecManager >.Instance.GetText_Value("ui_challenge_elemental_att");
            AddChild(m_labelElementAttack);
        }
        if (m_labelElementAttackValue == null)
        {
            m_labelElementAttackValue = GLUILabel.Create();
            m_labelElementAttackValue.SetAnchor(0.5f, 0.5f);
            m_labelElementAttackValue.SetPosition(1574, 454);
            m_labelElementAttackValue.fontSize = 30;
            m_labelElementAttackValue.color = DGUTIL.ToColor("FFF4AD");
            m_labelElementAttackValue.isOutline = true;
            m_labelElementAttackValue.outlineOffset = 1;
            m_labelElementAttackValue.outlineColor = DGUTIL.ToColor("000000");
            AddChild(m_labelElementAttackValue);
        }
        if (m_labelElementDefense == null)
        {
            m_labelElementDefense = GLUILabel.Create();
            m_labelElementDefense.SetAnchor(0.5f, 0.5f);
            m_labelElementDefense.SetPosition(1574, 380);
            m_labelElementDefense.fontSize = 30;
            m_labelElementDefense.color = DGUTIL.ToColor("B3E0FF");
            m_labelElementDefense.isOutline = true;
            m_labelElementDefense.outlineOffset = 1;
            m_labelElementDefense.outlineColor = DGUTIL.ToColor("000000");
            m_labelElementDefense.text = Singleton< SpecManager >.Instance.GetText_Value("ui_challenge_elemental_def");
            AddChild(m_labelElementDefense);
        }
        if (m_labelElementDefenseValue == null)
        {
            m_labelElementDefenseValue = GLUILabel.Create();
            m_labelElementDefenseValue.SetAnchor(0.5f, 0.5f);
            m_labelElementDefenseValue.SetPosition(1574, 318);
            m_labelElementDefenseValue.fontSize = 30;
            m_labelElementDefenseValue.color = DGUTIL.ToColor("FFF4AD");
            m_labelElementDefenseValue.isOutline = true;
            m_labelElementDefenseValue.outlineOffset = 1;
            m_labelElementDefenseValue.outlineColor = DGUTIL.ToColor("000000");
            AddChild(m_labelElementDefenseValue);
        }
        if (m_layerChallengeRankBoard == null)
        {
            // The rank board is a separate layer; this popup only tells it which page to load,
            // through InitLayer_ChallengeRankBoard.
            m_layerChallengeRankBoard = UILayerChallengeRankBoard.Create();
            m_layerChallengeRankBoard.SetPosition(220, 244);
            AddChild(m_layerChallengeRankBoard);
        }
        if (m_labelPageInfo == null)
		{
            m_labelPageInfo = GLUILabel.Create();
			m_labelPageInfo.SetAnchor(0.5f, 0.5f);
            m_labelPageInfo.SetPosition(630, 144);
			m_labelPageInfo.font = DGUTIL.CommonFont("CWCL");
			m_labelPageInfo.fontSize = 50;
            m_labelPageInfo.color = DGUTIL.ToColor("FF00AA");
			m_labelPageInfo.isOutline = true;
			m_labelPageInfo.outlineOffset = 1;
			m_labelPageInfo.outlineColor = DGUTIL.ToColor("000000");
            // Placeholder only; SetTotalCount replaces it with a range such as "1 - 10".
            m_labelPageInfo.text = "내정보";
            AddChild(m_labelPageInfo);
		}
        if (m_btnPrevRanking == null)
        {
            m_btnPrevRanking = GLUIButton.Create();
            // Frames 0, 1 and 2 are the normal, pressed and disabled images, going by the frame
            // names. SetTotalCount switches this button on and off through touchEnabled.
            m_btnPrevRanking.SetRegularSpriteFrame(0, Singleton< TK2DSCManager >.Instance.GetData( "SCChallenge" ), "button_challenge_list_left_normal");
            m_btnPrevRanking.SetRegularSpriteFrame(1, Singleton< TK2DSCManager >.Instance.GetData("SCChallenge" ), "button_challenge_list_left_press");
            m_btnPrevRanking.SetRegularSpriteFrame(2, Singleton< TK2DSCManager >.Instance.GetData( "SCChallenge" ), "button_challenge_list_left_disable");
            m_btnPrevRanking.SetPosition(212, 84);
            m_btnPrevRanking.Clicked += OnPrevRankingButton_Clicked;
            AddChild(m_btnPrevRanking);
        }
        if (m_btnNextRanking == null)
        {
            m_btnNextRanking = GLUIButton.Create();
            m_btnNextRanking.SetRegularSpriteFrame(0, Singleton< TK2DSCManager >.Instance.GetData( "SCChallenge" ), "button_challenge_list_right_normal");
            m_btnNextRanking.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCChallenge"), "button_challenge_list_right_press");
            m_btnNextRanking.SetRegularSpriteFrame(2, Singleton<TK2DSCManager>.Instance.GetData("SCChallenge"), "button_challenge_list_right_disable");
            m_btnNextRanking.SetPosition(790, 84);
            m_btnNextRanking.Clicked += OnNextRankingButton_Clicked;
            AddChild(m_btnNextRanking);
        }
        if (m_btnChallengeStart == null)
        {
            m_btnChallengeStart = GLUIButton.Create();
            m_btnChallengeStart.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_orange_2_normal");
            m_btnChallengeStart.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_orange_2_press");
            m_btnChallengeStart.SetRegularSpriteFrame(2, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_disabel_normal");
            // Scales the button to a 290x140 area whatever the size of the "SCCommon" frame.
            m_btnChallengeStart.SetScale(290.0f / m_btnChallengeStart.contentSize.x, 140.0f / m_btnChallengeStart.contentSize.y);
            // With anchor (0.5, 0), the button's bottom edge sits at y=100 and it is centered
            // under the stat column at x=1402.
            m_btnChallengeStart.SetAnchor(0.5f, 0.0f);
            m_btnChallengeStart.SetPosition(1402, 100);
            m_btnChallengeStart.Clicked += OnChallengeStart_Clicked;
            m_btnChallengeStart.fontSize = 50;
            m_btnChallengeStart.text = Singleton< SpecManager >.Instance.GetText_Value("ui_challenge_play");
            m_btnChallengeStart.SetSound("btn_play_1");
            AddChild(m_btnChallengeStart);
        }
        if( m_layerGoodsBar == null )
        {
            m_layerGoodsBar = UILayerGoodsBar.Create();
            // Anchor (0, 1) at (0, kContentHeight) pins the goods bar's top-left corner to the
            // top-left corner of the content area.
            m_layerGoodsBar.SetPosition(0, kContentHeight);
            m_layerGoodsBar.SetAnchor(0f, 1f);
            AddChild(m_layerGoodsBar);
            m_layerGoodsBar.SetUnvisible(51);
        }
        if( m_labelTitle == null )
        {
            m_labelTitle = GLUILabel.Create();
            m_labelTitle.SetAnchor(0f, 0.5f);
            m_labelTitle.SetPosition(80, 1034);
            m_labelTitle.fontSize = 60;
            m_labelTitle.color = DGUTIL.ToColor("FFEE93");
            m_labelTitle.isOutline = true;
            m_labelTitle.outlineOffset = 2;
            m_labelTitle.outlineColor = DGUTIL.ToColor("000000");
            m_labelTitle.text = Singleton< SpecManager >.Instance.GetText_Value("ui_main_challenge");
            AddChild(m_labelTitle);
        }
        if( m_btnBack == null )
		{
			m_btnBack = GLUIButton.Create();
            m_btnBack.SetRegularSpriteFrame(0, Singleton< TK2DSCManager >.Instance.GetData("SCCommon"), "button_back_normal");
            m_btnBack.SetRegularSpriteFrame(1, Singleton< TK2DSCManager >.Instance.GetData("SCCommon"), "button_back_press");
			m_btnBack.SetAnchor( 0.5f, 0.5f );
			m_btnBack.SetPosition( 1823, 1033 );
            // Scales the back button to 100x100 from its native frame size.
            m_btnBack.SetScale(100.0f / m_btnBack.contentSize.x, 100.0f / m_btnBack.contentSize.y);
            m_btnBack.Clicked += OnBackButton_Clicked;
            m_btnBack.SetSound("btn_common_2");
            AddChild(m_btnBack);
		}
    }

    /// <summary>
    /// Call after Create; OnAwake must already have built the children, because this method uses
    /// m_layerGoodsBar and the callback writes the labels. The labels fill in only when the command
    /// completes, not on return.
    /// </summary>
    public void InitChallengeMain()
    {
        // If the tutorial check returns 0, a tutorial opens first. The challenge request is still
        // sent in either case.
        if (MainApp.instance.GamePlayer.GetStepTutorialClear(5) == 0)
        {
            MainApp.instance.GamePlayer.OpenTutorial(55);
        }

        m_layerGoodsBar.InitGoodsBar();
        AudioManager.instance.PlayBgm( "music_map_1" );         // bgm
        HEROChallengeGetCommand kCommand = new HEROChallengeGetCommand();
        // The handler is attached before Send, so it is in place whenever the command raises
        // Completed.
        kCommand.Completed += OnChallengeGetCommand_Complated;
        kCommand.Send();
    }

    ////////////////////////////////////////////////////////////////////////////
    //  서버 처리 관련
    ////////////////////////////////////////////////////////////////////////////
    private void OnChallengeGetCommand_Complated(object sender, System.EventArgs e)
    {
        HEROChallengeGetCommand kCommand = (HEROChallengeGetCommand)sender;
        Response kResponse = kCommand.response;
        HEROChallengeGetResponse kChallengeResponse = kResponse as HEROChallengeGetResponse;
        // Success is a string compare against "true". Any other value only logs "error" and leaves
        // every placeholder and empty value label as it was.
        if (kChallengeResponse.strSuccess == "true")
        {
            // The displayed values come from GamePlayer getters, not from fields of the response
            // object; the response only decides whether they are shown.
            SPEC_STAGE kChallengeStage = MainApp.instance.GamePlayer.GetChallengeStage();
            if (kChallengeStage != null && kChallengeStage.nStageID != 0)
            {
                m_labelChallengeStage.text = string.Format("{0}층", kChallengeStage.nStageNumber);
            }

            m_labelAttackValue.text = string.Format("{0}", MainApp.instance.GamePlayer.GetUserAttack());
            m_labelHPValue.text = string.Format("{0}", MainApp.instance.GamePlayer.GetUserHP());
            m_labelFightTypeAttackValue.text = string.Format("{0}", MainApp.instance.GamePlayer.GetUserFightTypeAttack());
            m_labelFightTypeDefenseValue.text = string.Format("{0}", MainApp.instance.GamePlayer.GetUserFightTypeDefense());
            m_labelElementAttackValue.text = string.Format("{0}", MainApp.instance.GamePlayer.GetUserElementAttack());
            m_labelElementDefenseValue.text = string.Format("{0}", MainApp.instance.GamePlayer.GetUserElementDefense());

            // A ranking of 0 is treated as no rank, so both rank and date show "-".
            if (MainApp.instance.GamePlayer.tChallengeData.nChallengeRanking != 0)
            {
                m_labelChallengeValue.text = string.Format("{0}위", MainApp.instance.GamePlayer.tChallengeData.nChallengeRanking);
                // nRegDate goes through DGUTIL.GetLocalDateTime twice, once for the short date and
                // once for the short time, joined by a newline into two lines.
                m_labelChallengeRegDate.text = string.Format("{0}\n{1}", DGUTIL.GetLocalDateTime(MainApp.instance.GamePlayer.tChallengeData.nRegDate).ToShortDateString(), DGUTIL.GetLocalDateTime(MainApp.instance.GamePlayer.tChallengeData.nRegDate).ToShortTimeString());
            }
            else
            {
                m_labelChallengeValue.text = "-";
                m_labelChallengeRegDate.text = "-";
            }
            // m_nPageIndex is kept, not reset, so a repeat of this callback reloads whatever page
            // was last selected.
            m_layerChallengeRankBoard.InitLayer_ChallengeRankBoard(m_nPageIndex);
        }
        else
        {
            Debug.Log("error");
        }
    }

    //  페이지 표시
    public void SetTotalCount(int nTotalCount)
    {
        int nFirst = (m_nPageIndex * 10) - 9;
        int nLast = (m_nPageIndex * 10);
        if (nLast > nTotalCount) nLast = nTotalCount;
        m_labelPageInfo.text = string.Format("{0} - {1}", nFirst, nLast);
        m_nTotalCount = nTotalCount;
        // Prev is only touchable past page 1, so the decrement in OnPrevRankingButton_Clicked
        // cannot take the index below 1 through the button.
        if( m_nPageIndex > 1 )
            m_btnPrevRanking.touchEnabled = true;
        else
            m_btnPrevRanking.touchEnabled = false;
        // Next stays touchable only while entries remain beyond this page: 10 entries on page 1
        // gives 10 > 10, which is false, so next is off.
        if( ( m_nTotalCount > m_nPageIndex * 10 ) )
            m_btnNextRanking.touchEnabled = true;
        else
            m_btnNextRanking.touchEnabled = false;
    }

    /// <summary>
    /// Runs every frame. On Android, Escape acts as back. On other platforms except iPhone,
    /// Backspace does, and iPhone has no key mapping here.
    /// </summary>
    public void Update()
    { 
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyUp(KeyCode.Escape))
            {
				// The key is handled only when the parent is a GLUIColorLayer; under any other
				// parent it is ignored.
				if( parent is GLUIColorLayer )
				{
					GLUIColorLayer popupsLayer = parent as GLUIColorLayer;
					for( int i = 0; i < popupsLayer.childrenCount; ++i )
					{
						if( popupsLayer.ChildAt(i).visible == false ) 
							continue;
						// Any visible sibling with a smaller z than this popup stops the handling,
						// so a single key press does not close a popup that is behind another.
						// Hidden siblings are skipped, and this popup compared with itself has an
						// equal z, so it never blocks itself.
						if( transform.position.z > popupsLayer.ChildAt(i).transform.position.z )
							return ;
					}
					// The key path calls the back handler with null arguments, which is safe
					// because the handler ignores them. It plays the sound by hand, since the
					// button's own SetSound sound belongs to clicks only.
					this.OnBackButton_Clicked( null, null );   
					AudioManager.instance.PlaySfx( "btn_common_2" );    
				}
            }
        }
        else
        {
            if (Application.platform != RuntimePlatform.IPhonePlayer)
            {
                // Same front-most check and back action as the Android branch, keyed on Backspace.
                if (Input.GetKeyUp(KeyCode.Backspace))
                {
					if( parent is GLUIColorLayer )
					{
						GLUIColorLayer popupsLayer = parent as GLUIColorLayer;
						for( int i = 0; i < popupsLayer.childrenCount; ++i )
						{
							if( popupsLayer.ChildAt(i).visible == false ) 
								continue;
							if( transform.position.z > popupsLayer.ChildAt(i).transform.position.z )
								return ;
						}
						this.OnBackButton_Clicked( null, null );   
						AudioManager.instance.PlaySfx( "btn_common_2" );   
					}
                }
            }
        } 
    }
    ////////////////////////////////////////////////////////////////////////////
    //  다음페이지 이전페이지 event
    ////////////////////////////////////////////////////////////////////////////
    private void OnNextRankingButton_Clicked(object sender, System.EventArgs e)
    {
        // Only the page index and the board change here; the page label and button states change
        // when SetTotalCount is next called with a count.
        m_nPageIndex++;
        m_layerChallengeRankBoard.InitLayer_ChallengeRankBoard( m_nPageIndex );
    }

    private void OnPrevRankingButton_Clicked(object sender, System.EventArgs e)
    {
        // Reached only while prev is touchable, that is while m_nPageIndex > 1 as set by
        // SetTotalCount.
        m_nPageIndex--;
        m_layerChallengeRankBoard.InitLayer_ChallengeRankBoard( m_nPageIndex );
    }

    private void OnChallengeStart_Clicked(object sender, System.EventArgs e)
    {
        // Without a challenge stage, or with a stage ID of 0, the click does nothing.
        SPEC_STAGE kChallengeStage = MainApp.instance.GamePlayer.GetChallengeStage();
        if (kChallengeStage != null && kChallengeStage.nStageID != 0)
        {
            // The ready popup is opened, given the stage, and registered as a sub-popup, with
            // GamePlayer's current stage set to the challenge stage in between.
            UIStageReady kLayer = UIStageReady.Create();
            kLayer.Open();
            kLayer.InitStageReady(kChallengeStage, null);
            MainApp.instance.GamePlayer.SetCurrentStage(kChallengeStage);
            MainApp.instance.GamePlayer.AddSubPopup(kLayer);
        }
    }

    private void OnBackButton_Clicked(object sender, System.EventArgs e)
    {
		// Closes this main popup through GamePlayer by id, then opens the combat view; the Update
		// key path takes this same route.
		MainApp.instance.GamePlayer.CloseMainPopup(6);

        MainApp.instance.GamePlayer.OpenCombat();
    }

    /// <summary>
    /// Finished handler for the slide-out started in OnCloseButton_Clicked; the popup is closed
    /// only after the move ends.
    /// </summary>
    private void OnCloseAniFinished(object sender, System.EventArgs e)
    {
        Close(10);
    }

    private void OnCloseButton_Clicked(object sender, System.EventArgs e)
    {
        // Slides the popup left by one full virtual screen width over 0.2 seconds before closing,
        // so it leaves the screen before Close runs.
        GLMoveBy moveBy = GLMoveBy.Create(this, 0.2f, new Vector2(-GLScreen.virtualSize.x, 0));
        moveBy.Finished += OnCloseAniFinished;
        RunAction(moveBy);
    }

    /// <summary>
    /// Shows this popup again when the closing sender is a GLUIPopup; senders of any other type
    /// leave visibility unchanged.
    /// </summary>
    private void OnSubPopup_Closed(object sender, System.EventArgs e)
    {
        if (sender is GLUIPopup)
        {
            visible = true;
        }
    }

    /// <summary>
    /// Content size in virtual pixels, used for SetContentSize, the background stretch and the
    /// goods bar's top edge.
    /// </summary>
    public const int kContentWidth                      = 1920;
    public const int kContentHeight                     = 1080;

    /// <summary>
    /// The back button is the one public child; every other child is private.
    /// </summary>
    public GLUIButton			m_btnBack				= null;
    private GLUILabel           m_labelTitle            = null;

    private GLUISprite          m_sprScenarioBG         = null;

    private GLUILabel           m_labelRanking          = null;
    private GLUILabel           m_labelUserInfo         = null;
    private GLUILabel           m_labelClearDate        = null;
    private STRUCT_STAGE        m_tStage                = null;

    private GLUILabel           m_labelChallengeStage   = null;
    private GLUILabel           m_labelMyInfo           = null;
    private GLUILabel           m_labelChallenge        = null;
    private GLUILabel           m_labelChallengeValue   = null;
    private GLUILabel           m_labelChallengeRegDate = null;

    private GLUILabel           m_labelAddStat          = null;
    private GLUILabel           m_labelAttack           = null;
    private GLUILabel           m_labelHP               = null;
    private GLUILabel           m_labelFightTypeAttack  = null;
    private GLUILabel           m_labelFightTypeDefense = null;
    private GLUILabel           m_labelElementAttack    = null;
    private GLUILabel           m_labelElementDefense   = null;
    private GLUILabel           m_labelAttackValue      = null;
    private GLUILabel           m_labelHPValue          = null;
    private GLUILabel           m_labelFightTypeAttackValue = null;
    private GLUILabel           m_labelFightTypeDefenseValue    = null;
    private GLUILabel           m_labelElementAttackValue     = null;
    private GLUILabel           m_labelElementDefenseValue     = null;

    private GLUILabel           m_labelPageInfo         = null;

    /// <summary>
    /// Target background size, set from the content constants in OnAwake and used only for the
    /// background scale.
    /// </summary>
    private float               m_fBGSizeX              = 0;
    private float               m_fBGSizeY              = 0;

    private UILayerGoodsBar     m_layerGoodsBar         = null;

    /// <summary>
    /// The current 1-based ranking page; it is set to 1 in OnAwake and moved only by the prev and
    /// next handlers.
    /// </summary>
    private int                 m_nPageIndex            = 0;
    /// <summary>
    /// The last total passed to SetTotalCount; it decides whether more entries exist beyond the
    /// current page.
    /// </summary>
    private int                 m_nTotalCount           = 0;

    private UILayerChallengeRankBoard       m_layerChallengeRankBoard = null;
    private GLUIButton                      m_btnPrevRanking = null;
    private GLUIButton                      m_btnNextRanking = null;

    private GLUIButton                      m_btnChallengeStart = null;

};
