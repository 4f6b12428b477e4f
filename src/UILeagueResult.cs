/*
 * Builds and fills the result popup shown after a league battle. OnAwake lays out the sprites,
 * labels and buttons on a fixed 1920x1080 canvas centered on the screen, leaving the value labels
 * blank or with set text. InitBattleResuit must then be called with the server's battle-end
 * response and both teams' hero layers. It picks win or loss art, fills the rank, level,
 * experience and gain labels, and builds and grids the reward icons. The button handlers use the
 * fields it stored: they either pass the teams and win flag to a detail popup, or close this popup
 * and open the lobby or a screen chosen by the current stage's type.
 */
using UnityEngine;
using System;



/// <summary>
/// Popup whose children are all created in OnAwake and positioned in canvas pixels. The constructor
/// does nothing, and instances are built through Create.
/// </summary>
public class UILeagueResult : GLUIPopup
{


	/// <summary>
	/// Canvas size in virtual pixels. Every hard-coded position below assumes this 1920x1080 space,
	/// and the background is stretched to exactly this size.
	/// </summary>
	public const int kContentWidth = 1920;
	public const int kContentHeight = 1080;







	// ROOT
	private GLUISprite 		m_sprResultLogo;
	/// <summary>
	/// Band drawn under the gain row, scaled to 1480x110 in OnAwake.
	/// </summary>
	private GLUISprite 		m_sprResultBand;

	//획득물 
	private GLUISprite		m_sprExp;
	private GLUISprite		m_sprFriendShip;
	private GLUISprite		m_sprSilver;


	// exp
	private GLUILabel		m_labelExp;
	/// <summary>
	/// m_labelLevel and m_labelLevel1 show the same "LV n" text. The second sits two pixels higher,
	/// in a lighter color and without outline, over the outlined first.
	/// </summary>
	private GLUILabel		m_labelLevel;
	private GLUILabel		m_labelLevel1;

	private GLUILabel		m_labelFriendship;// 우정포인트
	private GLUILabel		m_labelSilver;	// 실버
	/// <summary>
	/// Shows the experience gained as "+n" to the right of the gauge.
	/// </summary>
	private GLUILabel 		m_labelAddexp;//경험치

	// button
	private GLUIButton 		m_btnBack;

	/// <summary>
	/// Shared offsets added to every element of the gain row, so moving the row means changing only
	/// these two values. For example, the experience icon lands at (330+220, 24+750) = (550, 774).
	/// </summary>
	private float m_fBandYOffset;
	private float m_fBandXOffset;
	

	/// <summary>
	/// Divider lines at y 750 and 480, both built from the same frame and stretched to different
	/// widths.
	/// </summary>
	private GLUISprite		m_sprLine_1;
	private GLUISprite		m_sprLine_2;
	/// <summary>
	/// Experience gauge. InitBattleResuit sets its x scale to show progress through the current
	/// level.
	/// </summary>
	private GLUISprite		m_sprUserExp;

	/// <summary>
	/// Paired labels with the same text, offset by two pixels in y and colored differently. The
	/// Back and Detail button captions use the same pattern.
	/// </summary>
	private GLUILabel		m_labelGetitem1;
	private GLUILabel		m_labelGetitem2;
	private GLUILabel		m_labelBack1;
	private GLUILabel		m_labelBack2;

	// effect
	private UISpriteRotate			m_sprEffect;





	/// <summary>
	/// Background bar for the ranking block. The four ranking labels are placed relative to its
	/// position, so moving it moves them too.
	/// </summary>
	private GLUISprite		m_sprResultBar;
	private GLUILabel		m_labelPrevRanking;
	/// <summary>
	/// Rank before and after the match. InitBattleResuit replaces the text set in OnAwake.
	/// </summary>
	private GLUILabel		m_labelPrevRankingData;
	private GLUILabel		m_labelNowRanking;
	private GLUILabel		m_labelNowRankingData;


	//획득물 
	private GLUILayer[]		m_layerReward;
	private GLUIButton 		m_btnDetail;
	private GLUILabel		m_labelDetail1;
	private GLUILabel		m_labelDetail2;

	/// <summary>
	/// Both teams' hero layers as handed to InitBattleResuit. They are kept only to pass on to the
	/// detail popup.
	/// </summary>
	private UILayerHero[]		m_arrayHero;
	private UILayerHero[]		m_arrayEnemy;
	

	private GLUILabel 		m_labelStageName;

private GLUIButton 		m_btnHome;
	/// <summary>
	/// True when the response's nWinFlag was 1. It is also passed to the detail popup.
	/// </summary>
	private bool				m_bStageClear;

	/// <summary>
	/// Empty constructor; all setup happens in OnAwake instead.
	/// </summary>
	public UILeagueResult()
	{

	}
	
	/// <summary>
	/// Most blocks below are guarded by a null check, so a repeated call skips children that
	/// already exist. The background and the two divider lines are not guarded. Sizes follow one
	/// pattern: the desired pixels divided by the sprite's natural size.
	/// </summary>
	protected override void OnAwake ()
	{
		base.OnAwake ();
		
		// 컨텐츠 크기 설정.
		SetContentSize(kContentWidth, kContentHeight);
		// Anchoring at the center and placing at half the virtual screen size centers the
		// 1920x1080 content on screen.
		SetAnchor(0.5f, 0.5f);
		position = GLScreen.virtualSize * 0.5f;
		
		//--------------------------
		// 전체 사이즈만큼 테두리 흐리게 
		//--------------------------
		m_fBandYOffset =750;
		m_fBandXOffset = 220;

		{
			GLUISprite	sprBack = GLUISprite.Create();
			sprBack.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "BG_pause");
			sprBack.SetAnchor(0.5f, 0.5f);
			sprBack.SetPosition(contentSize.x/2,  contentSize.y/2);
			// Scale is target size divided by natural size. A sprite 64 pixels wide gets 1920/64 =
			// 30 along x, so it fills the canvas whatever its source size.
			sprBack.SetScale(kContentWidth/sprBack.contentSize.x,  kContentHeight/sprBack.contentSize.y);
			AddChild(sprBack);	
		}






		
		m_sprLine_1 = GLUISprite.Create();
		m_sprLine_1.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCInplay"), "sprite_result_gap");
		m_sprLine_1.SetPosition(960, 750);
		m_sprLine_1.SetAnchor(0.5f, 0.5f);
		m_sprLine_1.SetScale(930.0f / m_sprLine_1.contentSize.x,  26.0f / m_sprLine_1.contentSize.y);
		AddChild(m_sprLine_1);


		m_sprLine_2 = GLUISprite.Create();
		m_sprLine_2.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCInplay"), "sprite_result_gap");
		m_sprLine_2.SetPosition(960, 480);
		m_sprLine_2.SetAnchor(0.5f, 0.5f);
		m_sprLine_2.SetScale(1200.0f / m_sprLine_2.contentSize.x,  26.0f / m_sprLine_2.contentSize.y);
		AddChild(m_sprLine_2);







		// effect
		if (m_sprEffect == null)
		{
			// The rotating effect gets no frame here. InitBattleResuit picks the win or loss light
			// and starts it turning.
			m_sprEffect = UISpriteRotate.Create();
			m_sprEffect.SetPosition(960 , 950);
			m_sprEffect.SetAnchor(0.5f, 0.5f);
			AddChild(m_sprEffect);
		}



		if (m_sprResultLogo == null)
		{
			// The logo frame is also chosen in InitBattleResuit. The logo is anchored at its
			// bottom center at y 890.
			m_sprResultLogo = GLUISprite.Create();
			m_sprResultLogo.SetPosition(960 , 890);
			m_sprResultLogo.SetAnchor(0.5f, 0.0f);
			AddChild(m_sprResultLogo);
		}
		




		if (m_sprResultBand == null)
		{
			m_sprResultBand = GLUISprite.Create();
			m_sprResultBand.SetPosition(960 ,750);
			m_sprResultBand.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCInplay"), "sprite_result_band");
			// The band is scaled to 1480x110 and bottom-anchored at y 750, the same y as the first
			// divider, so it rises above that line.
			m_sprResultBand.SetScale(1480.0f / m_sprResultBand.contentSize.x,  110.0f / m_sprResultBand.contentSize.y);
			m_sprResultBand.SetAnchor(0.5f, 0.0f);
			AddChild(m_sprResultBand);
		}

	


	
		if (m_sprExp == null)
		{
			m_sprExp = GLUISprite.Create();
			m_sprExp.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "sprite_exp");
			m_sprExp.SetPosition(330 + m_fBandXOffset,24 +m_fBandYOffset );
			m_sprExp.SetScale(64.0f / m_sprExp.contentSize.x,  64.0f / m_sprExp.contentSize.y);
			AddChild(m_sprExp);
		}



		if (m_sprFriendShip == null)
		{
			m_sprFriendShip = GLUISprite.Create();
			m_sprFriendShip.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "sprite_friendship");
			m_sprFriendShip.SetPosition(890 + m_fBandXOffset,24 +m_fBandYOffset );
			m_sprFriendShip.SetScale(64.0f / m_sprFriendShip.contentSize.x,  64.0f / m_sprFriendShip.contentSize.y);
			AddChild(m_sprFriendShip);
		}



		if (m_sprSilver == null)
		{
			m_sprSilver = GLUISprite.Create();
			m_sprSilver.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "sprite_silver");
			m_sprSilver.SetPosition(1110 + m_fBandXOffset,24 +m_fBandYOffset );
			m_sprSilver.SetScale(64.0f / m_sprSilver.contentSize.x,  64.0f / m_sprSilver.contentSize.y);
			AddChild(m_sprSilver);
		}

		if (m_sprUserExp == null)
		{
			m_sprUserExp = GLUISprite.Create();
			m_sprUserExp.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCLobby"), "sprite_lobby_profile_EXPgauge");
			// No scale is set here. The gauge shows at natural size until InitBattleResuit sets
			// its width.
			m_sprUserExp.SetPosition(412  + m_fBandXOffset,33 +m_fBandYOffset );
			AddChild(m_sprUserExp);
		}





		if (m_labelExp == null)
		{
			m_labelExp = GLUILabel.Create();
			m_labelExp.fontSize = 32;
			m_labelExp.color = DGUTIL.ToColor("f6ffe2");
			m_labelExp.SetPosition(552 + m_fBandXOffset, 52 +m_fBandYOffset);
			m_labelExp.SetAnchor(0.5f , 0.5f );
			m_labelExp.isOutline = true;
			m_labelExp.outlineOffset = 2;
			m_labelExp.outlineColor = DGUTIL.ToColor("032714");
			AddChild(m_labelExp);
		}
	

		if (m_labelAddexp == null)
		{
			m_labelAddexp = GLUILabel.Create();
			m_labelAddexp.fontSize = 36;
			m_labelAddexp.color = DGUTIL.ToColor("ffffff");
			m_labelAddexp.SetPosition(710  + m_fBandXOffset, 52 +m_fBandYOffset);
			// Left-anchored, so the "+n" text grows to the right from x 930 instead of spreading
			// both ways.
			m_labelAddexp.SetAnchor(0 , 0.5f );
			AddChild(m_labelAddexp);
		}
		

		
		if (m_labelFriendship == null)
		{
			m_labelFriendship = GLUILabel.Create();
			m_labelFriendship.fontSize = 36;
			m_labelFriendship.color = DGUTIL.ToColor("ffffff");
			m_labelFriendship.SetPosition(1000 + m_fBandXOffset , 52 +m_fBandYOffset);
			m_labelFriendship.SetAnchor(0.5f , 0.5f );
			AddChild(m_labelFriendship);
		}
		




		if (m_labelSilver == null)
		{
			m_labelSilver = GLUILabel.Create();
			m_labelSilver.fontSize = 36;
			m_labelSilver.color = DGUTIL.ToColor("ffffff");
			m_labelSilver.SetPosition(1270 + m_fBandXOffset , 52 +m_fBandYOffset);
			m_labelSilver.SetAnchor(0.5f , 0.5f );
			AddChild(m_labelSilver);
		}
		

		if (m_labelLevel == null)
		{
			m_labelLevel = GLUILabel.Create();
			m_labelLevel.fontSize = 42;
			m_labelLevel.color = DGUTIL.ToColor("d97133");
			m_labelLevel.SetPosition(180 + m_fBandXOffset, 52+m_fBandYOffset);
			m_labelLevel.SetAnchor(0.5f , 0.5f );
			m_labelLevel.isOutline = true;
			m_labelLevel.outlineColor = DGUTIL.ToColor("8c5600");
			m_labelLevel.outlineOffset = 1;

			AddChild(m_labelLevel);
		}
		

		if (m_labelLevel1 == null)
		{
			m_labelLevel1 = GLUILabel.Create();
			m_labelLevel1.fontSize = 42;
			m_labelLevel1.color = DGUTIL.ToColor("ffe44f");
			m_labelLevel1.SetPosition(180 + m_fBandXOffset, 54+m_fBandYOffset);
			m_labelLevel1.SetAnchor(0.5f , 0.5f );
			AddChild(m_labelLevel1);
		}
		


		
		if (m_labelGetitem2 == null)
		{
			m_labelGetitem2 = GLUILabel.Create();
			m_labelGetitem2.fontSize = 36;
			// Right-anchored at x 320, so the caption ends there whatever its length.
			m_labelGetitem2.SetAnchor(1f , 0.5f );
			m_labelGetitem2.SetPosition(320 , 408 );
			m_labelGetitem2.color = DGUTIL.ToColor("825430");
			m_labelGetitem2.isOutline = true;
			m_labelGetitem2.outlineOffset = 2;
			m_labelGetitem2.outlineColor = DGUTIL.ToColor("5e3726");
			// Both captions read the same text key, so they always match.
			m_labelGetitem2.text = Singleton<SpecManager>.Instance.GetText_Value("ui_game_result_get_item");
			AddChild(m_labelGetitem2);
		}

		if (m_labelGetitem1 == null)
		{
			m_labelGetitem1 = GLUILabel.Create();
			m_labelGetitem1.fontSize = 36;
			m_labelGetitem1.SetAnchor(1f , 0.5f );
			m_labelGetitem1.SetPosition(320 ,410 );
			m_labelGetitem1.color = DGUTIL.ToColor("fff1dc");
			m_labelGetitem1.isOutline = true;
			m_labelGetitem1.outlineOffset = 2;
			m_labelGetitem1.outlineColor = DGUTIL.ToColor("5e3726");
			m_labelGetitem1.text = Singleton<SpecManager>.Instance.GetText_Value("ui_game_result_get_item");
			AddChild(m_labelGetitem1);
		}




		
		if (m_btnBack == null)
		{
			m_btnBack = GLUIButton.Create();
			m_btnBack.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_sky_2_normal");
			m_btnBack.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_sky_2_press");
			// The click handler chooses the next screen from the current stage type before
			// closing.
			m_btnBack.Clicked += new System.EventHandler(OnBackButton_Clicked);
			m_btnBack.SetPosition(980, 50);
			m_btnBack.SetSound("btn_common_2");
			m_btnBack.SetScale(290.0f/m_btnBack.contentSize.x,140.0f/ m_btnBack.contentSize.y );
			AddChild(m_btnBack);
		}






		if (m_labelBack1 == null)
		{
			m_labelBack1 = GLUILabel.Create();
			m_labelBack1.fontSize = 60;
			m_labelBack1.SetAnchor(0.5f , 0.5f );
			// The offsets 145 and 68 are about half the 290x140 size the button was scaled to.
			// This puts the caption near the button's middle, measured from its position; the
			// second caption uses 70.
			m_labelBack1.SetPosition(m_btnBack.position.x + 145 , m_btnBack.position.y +68  );
			m_labelBack1.color = DGUTIL.ToColor("298b99");
			m_labelBack1.isOutline = true;
			m_labelBack1.outlineOffset = 2;
			m_labelBack1.outlineColor = DGUTIL.ToColor("00698c");
			m_labelBack1.text = Singleton<SpecManager>.Instance.GetText_Value("ui_botton_1");
			
			AddChild(m_labelBack1);
		}

		if (m_labelBack2 == null)
		{
			m_labelBack2 = GLUILabel.Create();
			m_labelBack2.fontSize = 60;
			m_labelBack2.SetAnchor(0.5f , 0.5f );
			m_labelBack2.SetPosition(m_btnBack.position.x + 145 , m_btnBack.position.y + 70 );
			m_labelBack2.color = DGUTIL.ToColor("d2fffd");
			m_labelBack2.text = Singleton<SpecManager>.Instance.GetText_Value("ui_botton_1");
			
			AddChild(m_labelBack2);
		}







		//---------------------------------------
		// 
		// 결과 정보 
		// 

		if (m_sprResultBar == null)
		{
			m_sprResultBar = GLUISprite.Create();
			m_sprResultBar.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "sprite_league_result_bar");
			// Scaled to 1440x230 at (240, 464). The ranking labels are offset from this position;
			// for example, the previous-rank title sits at (240+460, 464+170) = (700, 634).
			m_sprResultBar.SetPosition(240, 464);
			m_sprResultBar.SetScale(1440.0f / m_sprResultBar.contentSize.x,  230.0f / m_sprResultBar.contentSize.y);
			AddChild(m_sprResultBar);
		}

	

		if (m_labelPrevRanking == null)
		{
			m_labelPrevRanking = GLUILabel.Create();
			m_labelPrevRanking.fontSize = 32;
			m_labelPrevRanking.SetAnchor(0.5f , 0.5f );
			m_labelPrevRanking.SetPosition(460+  m_sprResultBar.position.x , 170 + m_sprResultBar.position.y );
			m_labelPrevRanking.color = DGUTIL.ToColor("A9835B");
			m_labelPrevRanking.text = Singleton<SpecManager>.Instance.GetText_Value("ui_league_rank_before");

			AddChild(m_labelPrevRanking);
		}
		
		if (m_labelNowRanking == null)
		{
			m_labelNowRanking = GLUILabel.Create();
			m_labelNowRanking.fontSize = 32;
			m_labelNowRanking.SetAnchor(0.5f , 0.5f );
			m_labelNowRanking.SetPosition(1030+  m_sprResultBar.position.x , 170 + m_sprResultBar.position.y );
			m_labelNowRanking.color = DGUTIL.ToColor("A9835B");
			m_labelNowRanking.text = Singleton<SpecManager>.Instance.GetText_Value("ui_league_rank_current");
			AddChild(m_labelNowRanking);
		}

		// 순위 

		if (m_labelPrevRankingData == null)
		{
			m_labelPrevRankingData = GLUILabel.Create();
			m_labelPrevRankingData.fontSize = 60;
			m_labelPrevRankingData.SetAnchor(0.5f , 0.5f );
			m_labelPrevRankingData.SetPosition(460+  m_sprResultBar.position.x , 100 + m_sprResultBar.position.y );
			m_labelPrevRankingData.color = DGUTIL.ToColor("FFFFFF");
			m_labelPrevRankingData.isOutline = true;
			m_labelPrevRankingData.outlineOffset = 2;
			m_labelPrevRankingData.outlineColor = DGUTIL.ToColor("2F2710");
			m_labelPrevRankingData.text = Singleton<SpecManager>.Instance.GetText_Value("999위");
			
			AddChild(m_labelPrevRankingData);
		}
		
		if (m_labelNowRankingData == null)
		{
			m_labelNowRankingData = GLUILabel.Create();
			m_labelNowRankingData.fontSize = 60;
			m_labelNowRankingData.SetAnchor(0.5f , 0.5f );
			m_labelNowRankingData.SetPosition(1030+  m_sprResultBar.position.x , 100 + m_sprResultBar.position.y );
			m_labelNowRankingData.color = DGUTIL.ToColor("FFFFFF");
			m_labelNowRankingData.isOutline = true;
			m_labelNowRankingData.outlineOffset = 2;
			m_labelNowRankingData.outlineColor = DGUTIL.ToColor("2F2710");
			m_labelNowRankingData.text = Singleton<SpecManager>.Instance.GetText_Value("999위");
			
			AddChild(m_labelNowRankingData);
		}


		//---------------------------------------
		// 
		// 상세 정보 
		// 

		
		if (m_btnDetail == null)
		{
			m_btnDetail = GLUIButton.Create();
			m_btnDetail.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_sky_2_normal");
			m_btnDetail.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_sky_2_press");
			m_btnDetail.Clicked += new System.EventHandler(OnDetail_Clicked);
			// Sits left of the Back button, at x 650 versus 980, and uses the same frames and
			// scale.
			m_btnDetail.SetPosition(650, 50);
			m_btnDetail.SetScale(290.0f/m_btnDetail.contentSize.x,140.0f/ m_btnDetail.contentSize.y );
			AddChild(m_btnDetail);
		}





			
		if (m_labelDetail1 == null)
		{
			m_labelDetail1 = GLUILabel.Create();
			m_labelDetail1.fontSize = 60;
			m_labelDetail1.SetAnchor(0.5f , 0.5f );
			m_labelDetail1.SetPosition(m_btnDetail.position.x + 145 , m_btnDetail.position.y +68  );
			m_labelDetail1.color = DGUTIL.ToColor("298b99");
			m_labelDetail1.isOutline = true;
			m_labelDetail1.outlineOffset = 2;
			m_labelDetail1.outlineColor = DGUTIL.ToColor("00698c");
			m_labelDetail1.text = Singleton<SpecManager>.Instance.GetText_Value("자세히");
			
			AddChild(m_labelDetail1);
		}
		
		if (m_labelDetail2 == null)
		{
			m_labelDetail2 = GLUILabel.Create();
			m_labelDetail2.fontSize = 60;
			m_labelDetail2.SetAnchor(0.5f , 0.5f );
			m_labelDetail2.SetPosition(m_btnDetail.position.x + 145 , m_btnDetail.position.y + 70 );
			m_labelDetail2.color = DGUTIL.ToColor("d2fffd");
			m_labelDetail2.text = Singleton<SpecManager>.Instance.GetText_Value("자세히");
			
			AddChild(m_labelDetail2);
		}








		if (m_labelStageName == null)
		{
			m_labelStageName = GLUILabel.Create();
			m_labelStageName.fontSize = 36;
			m_labelStageName.SetAnchor(0 , 0.5f );
			m_labelStageName.SetPosition(50 , 1048 );
			m_labelStageName.color = DGUTIL.ToColor("d2fffd");
			// Set as a literal string, not looked up through SpecManager like the other captions.
			m_labelStageName.text = "투기장";
			AddChild(m_labelStageName);
		}


		if (m_btnHome == null)
		{
			m_btnHome = GLUIButton.Create();
			m_btnHome.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_home_normal");
			m_btnHome.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_home_press");
			m_btnHome.Clicked += new System.EventHandler(OnHomeButton_Clicked);
			
			// Anchored at its top-right corner, so it sits 30 pixels in from the canvas's top and
			// right edges (1920-30, 1080-30).
			m_btnHome.SetAnchor(1 , 1 );
			m_btnHome.SetPosition(1890 , 1050);
			m_btnHome.SetSound("btn_common_2");
			AddChild(m_btnHome);
		}
	}


	

	
	/// <summary>
	/// Closes this popup first, then asks the game player to open the lobby.
	/// </summary>
	private void OnHomeButton_Clicked(System.Object sender, System.EventArgs e)
	{
		Close(10);

		// 로비로 이동.
		MainApp.instance.GamePlayer.OpenLobby();
	}
	


	//
	// 상대 정보.
	//
	private void OnDetail_Clicked(System.Object sender, System.EventArgs e)
	{
	    // Opens a separate detail popup with the stored teams and result. If InitBattleResuit has
	    // not run yet, these fields are still null and false.
	    UIBattleResultDetail tAni = UIBattleResultDetail.Create();
	    tAni.InitBattleResuitDetail(m_arrayHero, m_arrayEnemy, m_bStageClear);
	    tAni.Open();

	
	}


	/// <summary>
	/// Fills the popup from the battle-end response. It must run after OnAwake, because it writes
	/// to the labels and sprites created there. The win and loss branches do the same label, gauge
	/// and reward work; they differ in the logo, the effect frame and the sound.
	/// </summary>
	public void InitBattleResuit(HEROLeagueBattleEndResponse xLeagueResult, UILayerHero[] arrayHero, UILayerHero[] arrayEnemy)
	{

		m_arrayHero = arrayHero;
	        m_arrayEnemy = arrayEnemy;

	        bool bStageWin = false;

		// Only a flag of exactly 1 counts as a win; any other value takes the loss branch.
		if(xLeagueResult.nWinFlag == 1){
			bStageWin = true;
		}



		m_bStageClear = bStageWin;

		// Rewards are laid out five per row.
		int iMax = 5;


	        // Created here rather than taken from the response. The null checks below therefore
	        // always pass, and the gained amounts shown come from this new object's initial
	        // fields.
	        STURCT_STAGECLEARDATA xStageClearData = new STURCT_STAGECLEARDATA();

		STRUCT_GOODS[] arrayArenaGoods = xLeagueResult.arrayRewardGoods;


			// Previous rank is read from the player's stored league data, and current rank from
			// the response. Each is followed by the grade text.
			m_labelPrevRankingData.text = string.Format("{0} {1}", MainApp.instance.GamePlayer.tLeagueData.nLeagueRanking ,  Singleton<SpecManager>.Instance.GetText_Value("ui_league_grade"));
			m_labelNowRankingData.text = string.Format("{0} {1}", xLeagueResult.tLeagueData.nLeagueRanking , Singleton<SpecManager>.Instance.GetText_Value("ui_league_grade"));

		



	
		// 성공.
		if (bStageWin == true)
		{
			// Plays the win effect at the canvas center.
			Singleton<DGFXManager>.Instance.PlayFX("ui_stage_clear_1", new Vector2(960 , 540) , false);
			
			// 그림 차이.
			m_sprResultLogo.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCInplay"), "sprite_result_success");
			// The logo is sized to 432x90 from the success frame's natural size.
			m_sprResultLogo.SetScale(432.0f / m_sprResultLogo.contentSize.x,  90.0f / m_sprResultLogo.contentSize.y);
			
			// 그림 차이.
			m_sprEffect.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCInplay"), "sprite_ani_back_light");
			m_sprEffect.SetScale(512.0f / m_sprEffect.contentSize.x,  512.0f / m_sprEffect.contentSize.y);
			m_sprEffect.InitSpriteRotate(true, 1.0f);
			
			// 경험치, 우정포인트, 실버등 처리.
			if (xStageClearData != null)
			{
				//--------------------------------
				// 획득 정보 처리.
				//-------------------------------
				
				SPEC_LEVEL xSpecLevelCur = Singleton<SpecManager>.Instance.GetSpec_Level(MainApp.instance.GamePlayer.GetUserLevel());
				// Next level's spec. A null result means no further level exists, so the gauge is
				// drawn full and the label reads MAX.
				SPEC_LEVEL xSpecLevelNext= Singleton<SpecManager>.Instance.GetSpec_Level(MainApp.instance.GamePlayer.GetUserLevel()+ 1);
				
				if (xSpecLevelNext == null)
				{
					m_sprUserExp.SetScale(282.0f / m_sprUserExp.contentSize.x, 42.0f / m_sprUserExp.contentSize.y);
					m_labelExp.text = string.Format("{0}", "MAX");
				}
				else
				{
					// Gauge width is 282 times the progress through the current level. With 100
					// needed for this level, 300 for the next and 200 experience,
					// 282*(200-100)/(300-100) = 141 pixels. That is then divided by the natural
					// width to get a scale, and the label reads 100 / 200. The 282.0f literal
					// makes the division float.
					m_sprUserExp.SetScale((282.0f * (MainApp.instance.GamePlayer.tUserData.nExp  - xSpecLevelCur.nNeedExp) ) / (xSpecLevelNext.nNeedExp - xSpecLevelCur.nNeedExp) / m_sprUserExp.contentSize.x,  42.0f / m_sprUserExp.contentSize.y);
					m_labelExp.text = string.Format("{0} / {1}", (MainApp.instance.GamePlayer.tUserData.nExp- xSpecLevelCur.nNeedExp), xSpecLevelNext.nNeedExp - xSpecLevelCur.nNeedExp);
				}
				
				// Gained experience, friendship and silver are formatted as plain integers, with a
				// leading plus only on experience.
				m_labelAddexp.text = string.Format("+{0}" , xStageClearData.nAddExp);
				m_labelFriendship.text = string.Format("{0}" , xStageClearData.nAddFriendShip);
				m_labelSilver.text = string.Format("{0}", xStageClearData.nAddSilver);
				m_labelLevel.text = string.Format("LV {0}", MainApp.instance.GamePlayer.GetUserLevel());
				m_labelLevel1.text = string.Format("LV {0}", MainApp.instance.GamePlayer.GetUserLevel());

				//--------------------------------
				// 보상 정보 처리.
				//--------------------------------
				if (arrayArenaGoods != null )
				{
					
					// One slot per reward entry. Slots stay null for items merged into an earlier
					// icon, and the layout loop skips them.
					m_layerReward = new GLUILayer[arrayArenaGoods.Length];
					
					for (int i = 0 ; i < arrayArenaGoods.Length; i++)
					{
						// Type 1 gives a hero thumbnail and type 2 an item icon. Every other type
						// gives a generic goods icon built from type, value and count.
						if (arrayArenaGoods[i].nGoodsType == 1)
						{
							//---------------------------------
							// 추가 영웅 .
							STRUCT_CARDDATA tAddedHeroCard = new STRUCT_CARDDATA();
							// Builds a card from the hero spec looked up by the goods value, so
							// for this type the value is used as a hero ID.
							tAddedHeroCard.SetHero( Singleton<SpecManager>.Instance.GetSpec_Hero( arrayArenaGoods[i].nGoodsValue));
							
							// 썸네일.
							m_layerReward[i] = UIlayerHeroThumbnail.Create();
							(m_layerReward[i] as UIlayerHeroThumbnail).initLayer_HeroThumbnail(tAddedHeroCard, false, 0,98);
							AddChild(m_layerReward[i]);
						}else if (arrayArenaGoods[i].nGoodsType == 2)
						{
							// 중복 아이템 처리 .
							bool bNew = true;
							// Only earlier slots can be filled at this point, since slot i and
							// later ones are still null. The scan therefore finds any earlier icon
							// with the same item ID. After a match, slot i is left null.
							for (int j = 0 ; j < m_layerReward.Length; j++)
							{
								if (m_layerReward[j] is UILayerItem)
								{
									if ((m_layerReward[j] as UILayerItem).m_tItem != null)
									{
										if ((m_layerReward[j] as UILayerItem).m_tItem.specItem.nItemID == arrayArenaGoods[i].nGoodsValue)
										{
											STRUCT_ITEM tItem = (m_layerReward[j] as UILayerItem).m_tItem;
											// A repeated item ID adds its count to the existing
											// layer and redraws it, instead of adding a second icon.
											tItem.nItemCount = tItem.nItemCount+ arrayArenaGoods[i].nGoodsCount;
											
											(m_layerReward[j] as UILayerItem).initLayer_Item(tItem,false);
											bNew = false;
											break;
										}
									}
									
								}
							}
							
							
							if (bNew == true )
							{
								STRUCT_ITEM tItem = new STRUCT_ITEM();
								tItem.nItemCount = arrayArenaGoods[i].nGoodsCount;
								// A new item starts with this entry's count and the spec looked up
								// by the goods value as item ID.
								tItem.specItem =  Singleton<SpecManager>.Instance.GetSpec_Item( arrayArenaGoods[i].nGoodsValue);
								
								m_layerReward[i] = UILayerItem.Create();
								(m_layerReward[i] as UILayerItem).initLayer_Item(tItem, false);
								AddChild(m_layerReward[i]);
							}
							
						}else
						{
							m_layerReward[i] = UILayerGoodsIcon.Create();
							(m_layerReward[i] as UILayerGoodsIcon).initLayer_GoodsIcon( arrayArenaGoods[i].nGoodsType, arrayArenaGoods[i].nGoodsValue, arrayArenaGoods[i].nGoodsCount);
							Debug.Log(arrayArenaGoods[i].nGoodsType);
							AddChild(m_layerReward[i]);
						}
						
					}
					
					
					// 줄맞춤/
					float fItemWidth = 180;
					float fStartWidth = 340;
					float fItemHeight = 230;
					float fStartHeight = 430;
					
					int iRewardItemRow = 0;
					// The counter advances only for non-null slots, so merged duplicates leave no
					// gaps. With five per row, the seventh placed icon (counter 6) goes to x = 340
					// + (6%5)*180 = 520 and y = 430 - (6/5)*230 = 200. Integer division picks the
					// row.
					for (int i = 0 ; i < m_layerReward.Length; i++)
					{
						if (m_layerReward[i] == null)
						continue;
						
						m_layerReward[i].SetAnchor(0 , 1);
						m_layerReward[i].SetPosition( fStartWidth + iRewardItemRow%iMax * fItemWidth ,  fStartHeight - iRewardItemRow/iMax * fItemHeight);
						iRewardItemRow++;
					}
					// Played once after layout whenever the reward array is present, even if it is
					// empty.
					AudioManager.instance.PlaySfx("ui_item_get_1");
				}
				
				
				
				
			}
			
			
		}else // 실패 .
		{
			// 그림 차이.
			AudioManager.instance.PlaySfx("ui_stage_fail_1");
			
			// 그림 차이.
			m_sprEffect.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCInplay"), "sprite_ani_back_light_2");
			// The loss uses a different light frame but the same 512x512 size and rotation setup
			// as a win.
			m_sprEffect.SetScale(512.0f / m_sprEffect.contentSize.x,  512.0f / m_sprEffect.contentSize.y);
			m_sprEffect.InitSpriteRotate(true, 1.0f);
			
			// 그림 차이.
			m_sprResultLogo.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCInplay"), "sprite_result_fail");
			
			
			
			
			// 경험치, 우정포인트, 실버등 처리.
			if (xStageClearData != null)
			{
				//--------------------------------
				// 획득 정보 처리.
				//-------------------------------
				SPEC_LEVEL xSpecLevelCur = Singleton<SpecManager>.Instance.GetSpec_Level(MainApp.instance.GamePlayer.GetUserLevel());
				// Same gauge, label and reward handling as the win branch. A change to one branch
				// needs the same change in the other.
				SPEC_LEVEL xSpecLevelNext= Singleton<SpecManager>.Instance.GetSpec_Level(MainApp.instance.GamePlayer.GetUserLevel()+ 1);
				
				if (xSpecLevelNext == null)
				{
					m_sprUserExp.SetScale(282.0f / m_sprUserExp.contentSize.x, 42.0f / m_sprUserExp.contentSize.y);
					m_labelExp.text = string.Format("{0}", "MAX");
				}
				else
				{
					m_sprUserExp.SetScale((282.0f * (MainApp.instance.GamePlayer.tUserData.nExp  - xSpecLevelCur.nNeedExp) ) / (xSpecLevelNext.nNeedExp - xSpecLevelCur.nNeedExp) / m_sprUserExp.contentSize.x,  42.0f / m_sprUserExp.contentSize.y);
					m_labelExp.text = string.Format("{0} / {1}", (MainApp.instance.GamePlayer.tUserData.nExp- xSpecLevelCur.nNeedExp), xSpecLevelNext.nNeedExp - xSpecLevelCur.nNeedExp);
				}
				
				m_labelAddexp.text = string.Format("+{0}" , xStageClearData.nAddExp);
				m_labelFriendship.text = string.Format("{0}" , xStageClearData.nAddFriendShip);
				m_labelSilver.text = string.Format("{0}", xStageClearData.nAddSilver);
				m_labelLevel.text = string.Format("LV {0}", MainApp.instance.GamePlayer.GetUserLevel());
				m_labelLevel1.text = string.Format("LV {0}", MainApp.instance.GamePlayer.GetUserLevel());				
				//--------------------------------
				// 보상 정보 처리.
				//--------------------------------
				if (arrayArenaGoods != null )
				{
					
					m_layerReward = new GLUILayer[arrayArenaGoods.Length];
					
					for (int i = 0 ; i < arrayArenaGoods.Length; i++)
					{
						if (arrayArenaGoods[i].nGoodsType == 1)
						{
							//---------------------------------
							// 추가 영웅 .
							STRUCT_CARDDATA tAddedHeroCard = new STRUCT_CARDDATA();
							tAddedHeroCard.SetHero( Singleton<SpecManager>.Instance.GetSpec_Hero( arrayArenaGoods[i].nGoodsValue));
							
							// 썸네일.
							m_layerReward[i] = UIlayerHeroThumbnail.Create();
							(m_layerReward[i] as UIlayerHeroThumbnail).initLayer_HeroThumbnail(tAddedHeroCard, false, 0,98);
							AddChild(m_layerReward[i]);
						}else if (arrayArenaGoods[i].nGoodsType == 2)
						{
							// 중복 아이템 처리 .
							bool bNew = true;
							for (int j = 0 ; j < m_layerReward.Length; j++)
							{
								if (m_layerReward[j] is UILayerItem)
								{
									if ((m_layerReward[j] as UILayerItem).m_tItem != null)
									{
										if ((m_layerReward[j] as UILayerItem).m_tItem.specItem.nItemID == arrayArenaGoods[i].nGoodsValue)
										{
											STRUCT_ITEM tItem = (m_layerReward[j] as UILayerItem).m_tItem;
											tItem.nItemCount = tItem.nItemCount+ arrayArenaGoods[i].nGoodsCount;
											
											(m_layerReward[j] as UILayerItem).initLayer_Item(tItem,false);
											bNew = false;
											break;
										}
									}
									
								}
							}
							
							
							if (bNew == true )
							{
								STRUCT_ITEM tItem = new STRUCT_ITEM();
								tItem.nItemCount = arrayArenaGoods[i].nGoodsCount;
								tItem.specItem =  Singleton<SpecManager>.Instance.GetSpec_Item( arrayArenaGoods[i].nGoodsValue);
								
								m_layerReward[i] = UILayerItem.Create();
								(m_layerReward[i] as UILayerItem).initLayer_Item(tItem, false);
								AddChild(m_layerReward[i]);
							}
							
						}else
						{
							m_layerReward[i] = UILayerGoodsIcon.Create();
							(m_layerReward[i] as UILayerGoodsIcon).initLayer_GoodsIcon( arrayArenaGoods[i].nGoodsType, arrayArenaGoods[i].nGoodsValue, arrayArenaGoods[i].nGoodsCount);
							Debug.Log(arrayArenaGoods[i].nGoodsType);
							AddChild(m_layerReward[i]);
						}
					}
					// 줄맞춤/
					float fItemWidth = 180;
					float fStartWidth = 340;
					float fItemHeight = 230;
					float fStartHeight = 430;
					
					int iRewardItemRow = 0;
					// Same five-per-row grid as in the win branch, skipping null slots.
					for (int i = 0 ; i < m_layerReward.Length; i++)
					{
						if (m_layerReward[i] == null)
						continue;
						
						m_layerReward[i].SetAnchor(0 , 1);
						m_layerReward[i].SetPosition( fStartWidth + iRewardItemRow%iMax * fItemWidth ,  fStartHeight - iRewardItemRow/iMax * fItemHeight);
						iRewardItemRow++;
					}
					AudioManager.instance.PlaySfx("ui_item_get_1");				
				}
				
			}
			
		}
	}
	
	
	
	//
	// 버튼 처리.
	private void OnBackButton_Clicked(System.Object sender, System.EventArgs e)
	{
		// Stage type 1 returns to the league screen for stage 2001 and to the stage map otherwise.
		// Types 2 and 3 open their own screens, and any other type opens nothing.
		if (MainApp.instance.GamePlayer.tCurrentStage.nStageType == 1)
		{
			if (MainApp.instance.GamePlayer.tCurrentStage.nStageID == 2001)
			{
				MainApp.instance.GamePlayer.OpenLeague();
				
			}else
			{
				MainApp.instance.GamePlayer.OpenStageMain(null, 0);
			}
			
		}else if (MainApp.instance.GamePlayer.tCurrentStage.nStageType == 2)
		{
			MainApp.instance.GamePlayer.OpenAdvent();
		}else if (MainApp.instance.GamePlayer.tCurrentStage.nStageType == 3)
		{
			MainApp.instance.GamePlayer.OpenChallenge();		
		}
		// Close runs after the next screen is requested, the reverse of the home button's order.
		Close(10);
	}
	
	private void OnCloseAniFinished(System.Object sender, System.EventArgs e)
	{
		Close(10);
	}

	private void OnCloseButton_Clicked(System.Object sender, System.EventArgs e)
	{

		// Slides the popup left by one full screen width over 0.2 seconds. The popup closes only
		// when the move finishes.
		GLMoveBy action = GLMoveBy.Create(this, 0.2f, new Vector2(-GLScreen.virtualSize.x, 0));
		action.Finished += new System.EventHandler(OnCloseAniFinished);
		RunAction(action);
		
	}
	
	
	private void OnSubPopup_Closed(System.Object sender, System.EventArgs e)
	{
		// Shows this popup again when a child popup reports closing; other senders are ignored.
		if (sender is GLUIPopup)
		{
			visible = true;
		}
	}
	
	
	public static UILeagueResult Create()
	{
		
		// Builds the component through GLUtil, and its children are then laid out in OnAwake.
		return GLUtil.CreateComponent<UILeagueResult>();
	}
	
	
}
