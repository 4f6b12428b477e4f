/*
 * A 220 by 400 scenario card. OnAwake builds a name bar, a star-count bar and a full-card button.
 * initLayer_ScenarioButton fills them from a scenario spec, and SetClearValue writes the
 * earned-star count. A tap opens the stage screen, or on a tutorial map shows a two-button popup.
 * That popup's callback sends a start-set command, updates the player from the reply, plays a hero
 * popup and then starts a tutorial step. The star icon and count label are re-centered as a pair
 * whenever the count text changes.
 */
using UnityEngine;
using System;


public class UILayerScenarioButton : GLUILayer
{
	//=========================================================================
	//  Design sizes here.
	//=========================================================================
	public const int kContentWidth  = 220;
	public const int kContentHeight = 400;

	//=========================================================================
	//  Elements & Callbacks here.
	//=========================================================================
	public GLUIButton m_btnClick;
	
	GLUISprite m_sprNameBG;
	GLUILabel m_labelScenarioName;
	
	GLUISprite m_sprClearBG;
	GLUISprite m_sprClearStar;
	GLUILabel m_labelClearData;

	SPEC_SCENARIO m_tScenarioData = null;
	bool m_bTutorial;	// 튜토리얼 맵일 경우
	//=========================================================================
	//  Arrangements.
	//=========================================================================
	protected override void OnAwake()
	{
		base.OnAwake();
		
		//=====================================================================
		//  Create.
		//=====================================================================
		SetContentSize(kContentWidth, kContentHeight);
		
		m_bTutorial = false;
		// An empty spec is set here so GetScenario and SetClearValue have an object before init;
		// init refuses null specs, so this field stays non-null.
		m_tScenarioData = new SPEC_SCENARIO();
		
		//=================================================================
		//  Design elements.
		//=================================================================
		if ( m_sprNameBG == null)
		{
			m_sprNameBG = GLUISprite.Create();
			m_sprNameBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCScenario"), "sprite_scenario_namebar");
			m_sprNameBG.SetAnchor(0.5f, 0.5f);
			m_sprNameBG.SetScale((220.0f/m_sprNameBG.contentSize.x), (70.0f/m_sprNameBG.contentSize.y));
			m_sprNameBG.SetPosition(contentSize.x/2, 75.0f);
			AddChild(m_sprNameBG);
		}

		if ( m_labelScenarioName == null)
		{
			m_labelScenarioName = GLUILabel.Create();
			m_labelScenarioName.SetAnchor(0.5f, 0.5f);
			m_labelScenarioName.SetPosition(contentSize.x/2, 70.0f);
			m_labelScenarioName.fontSize = 30;
			m_labelScenarioName.color = DGUTIL.ToColor("E5DAA1");
			m_labelScenarioName.isOutline = true;
			m_labelScenarioName.outlineColor = DGUTIL.ToColor("79511C");
			m_labelScenarioName.outlineOffset = 2.0f;
			m_labelScenarioName.text = "시나리오이름";
			AddChild(m_labelScenarioName);
		}
		
		if ( m_sprClearBG == null)
		{
			m_sprClearBG = GLUISprite.Create();
			m_sprClearBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCScenario"), "sprite_scenario_starbar");
			m_sprClearBG.SetAnchor(0.5f, 0.5f);
			m_sprClearBG.SetPosition(contentSize.x/2, 20.0f);
			AddChild(m_sprClearBG);
		}
		
		if ( m_sprClearStar == null)
		{
			m_sprClearStar = GLUISprite.Create();
			m_sprClearStar.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "sprite_star");
			m_sprClearStar.SetAnchor(0.5f, 0.5f);
			m_sprClearStar.SetScale((30.0f/m_sprClearStar.contentSize.x), (30.0f/m_sprClearStar.contentSize.y));
			AddChild(m_sprClearStar);
		}
		
		if ( m_labelClearData == null)
		{
			m_labelClearData = GLUILabel.Create();
			m_labelClearData.SetAnchor(0.5f, 0.5f);
			m_labelClearData.fontSize = 32;
			m_labelClearData.color = DGUTIL.ToColor("FFFFFF");
			m_labelClearData.text = "108/108";
			AddChild(m_labelClearData);
		}

		// Centers star and label as one group. The group's width is the label width plus 30 for
		// the star plus a 10 gap. Its left edge is (220 − width)/2. The star center is 15 past
		// that edge, and the label center is 40 plus half the label width past it. Example: an
		// 80-wide label gives width 120, left 50, star at 65 and label center 130, spanning 50 to
		// 170 around the card center 110.
		float nPositionX = m_labelClearData.contentSize.x;
		m_sprClearStar.SetPosition((220 - (nPositionX +30+10))/2+15, 20.0f);
		m_labelClearData.SetPosition((220 - (nPositionX +30+10))/2+15+25+ nPositionX/2 , 20.0f);

		if ( m_btnClick == null)
		{
			m_btnClick = GLUIButton.Create();
			m_btnClick.SetContentSize(contentSize.x, contentSize.y);
			m_btnClick.Clicked += OnClickButton_Clicked;
			AddChild(m_btnClick);
		}
		
	}

	public void		initLayer_ScenarioButton(SPEC_SCENARIO tScenarioData, bool bTutorialMap = false)
	{
		// A null spec or scenario ID 0 leaves the card unchanged, keeping its earlier data.
		if( tScenarioData == null || tScenarioData.nScenarioID == 0)	return;
		
		m_tScenarioData = tScenarioData;

		// The pressed frame's name is the normal image name with _press appended.
		m_btnClick.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCScenario"), m_tScenarioData.strImageName);
		m_btnClick.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCScenario"), m_tScenarioData.strImageName + "_press");
		m_btnClick.SetAnchor(0.5f, 0.5f);
		m_btnClick.SetPosition(contentSize.x/2, 210.0f);
		
		m_labelScenarioName.text = Singleton<SpecManager>.Instance.GetText_Value(m_tScenarioData.strScenarioName);
		
		// Placeholder count until SetClearValue supplies the real one; the text changed, so the
		// pair is re-centered.
		m_labelClearData.text = "108/108";

		float nPositionX = m_labelClearData.contentSize.x;
		m_sprClearStar.SetPosition((220 - (nPositionX +30+10))/2+15, 20.0f);
		m_labelClearData.SetPosition((220 - (nPositionX +30+10))/2+15+25+ nPositionX/2 , 20.0f);
		
		//튜토리얼용 맵일때 클리어 정보 표시 없앤다. 
		if(bTutorialMap == true)
		{
			m_bTutorial = bTutorialMap;
			m_sprClearBG.visible = false;
			m_labelClearData.visible = false;
			m_sprClearStar.visible =false;
		}
		
	}
	
	public SPEC_SCENARIO GetScenario()
	{

		return m_tScenarioData;
	}
	public void SetClearValue(int nClearValue)
	{
		// The maximum is three stars per stage, so 12 stages with 20 earned shows 20/36. Without a
		// prior successful init, the empty spec's stage count is used.
		m_labelClearData.text = string.Format("{0}/{1}",nClearValue,m_tScenarioData.nStageCount * 3);

		float nPositionX = m_labelClearData.contentSize.x;
		m_sprClearStar.SetPosition((220 - (nPositionX +30+10))/2+15, 20.0f);
		m_labelClearData.SetPosition((220 - (nPositionX +30+10))/2+15+25+ nPositionX/2 , 20.0f);
	}
	//=========================================================================
	//  Event Handlings.
	//=========================================================================
	void	OnClickButton_Clicked( object sender, System.EventArgs e)
	{
		//=================================================================
		//  Do it.
		//=================================================================
		if( m_bTutorial == false)
		{
			MainApp.instance.GamePlayer.OpenStageMain( m_tScenarioData, 0 );
		}
		else
		{
			//튜토리얼
			UIQuickStorePopup uiQuickStore = UIQuickStorePopup.Create();
			// The popup's title, buttons and description come from the text table, and the
			// description key ends with the scenario ID. Of the two callback slots, one is null
			// and the other is OnUserStartSet_Command.
			uiQuickStore.InitTwoButtonQuickStorePopup(Singleton<SpecManager>.Instance.GetText_Value("ui_tutorial_title"), Singleton<SpecManager>.Instance.GetText_Value("ui_tutorial_button2"), Singleton<SpecManager>.Instance.GetText_Value("ui_tutorial_button1"), 0, 0,Singleton<SpecManager>.Instance.GetText_Value("ui_tutorial_desc_"+m_tScenarioData.nScenarioID) , null, OnUserStartSet_Command);
			uiQuickStore.Open();
		}
	}

	private void OnUserStartSet_Command(object sender, EventArgs e)
	{
		HEROUserStartSetCommand command = new HEROUserStartSetCommand();
		
		// The scenario ID is sent as the start-set ID.
		command.nStartSetID = m_tScenarioData.nScenarioID;
		
		command.Completed += OnUserStartSet_Completed;
		command.Send();
	}
	
	private void OnUserStartSet_Completed(object sender, EventArgs e)
	{
		HEROUserStartSetCommand command = (HEROUserStartSetCommand)sender;
		
		Response response = command.response;
		
		HEROUserStartSetResponse commandResponse = response as HEROUserStartSetResponse;
		
		// On failure the card does nothing further.
		if(commandResponse.strSuccess == "true")
		{
			//Player Status 갱신 
			//GUIPlayer에 이미 추가 되어있다. hero출력
			Singleton<ConfigManager>.Instance.SetTutorialStep(1);
			// Tutorial step 1 is stored before the player is replaced from the reply. Closing the
			// hero popup that follows triggers OnCloseEvent.
			MainApp.instance.GamePlayer.SetGameUser(commandResponse.tHeroUser);
			UIPopupBuyHeroDirection uiPopupBuyHeroDirection = UIPopupBuyHeroDirection.Create();
			uiPopupBuyHeroDirection.InitPopupBuyHeroDirection(commandResponse.tGetHeroData);
			uiPopupBuyHeroDirection.Closed += OnCloseEvent;
			uiPopupBuyHeroDirection.Open();
		}
	}
	
	private void OnCloseEvent(object sender, System.EventArgs e)
	{
		// 튜토리얼 팝업이 닫히면 몬스터 여관 연출 시작
		MainApp.instance.GamePlayer.OpenTutorial(15);
	}
	//=========================================================================
	//  Static creator.
	//=========================================================================
	public static UILayerScenarioButton Create()
	{
		return GLUtil.CreateComponent<UILayerScenarioButton>();
	}	
}
