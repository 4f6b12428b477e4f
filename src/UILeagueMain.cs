/*
 * Builds a full-screen league popup on a 1920x1080 canvas and, once InitLeagueMain runs, fills it
 * through a chain of server commands: a league fetch leads either to a registration request or to
 * the top battle log, the player's battle log and the battle list, each sent from the previous
 * completion handler. Buttons open point-purchase, ranking and rule popups or send a reward-claim
 * command, and a successful purchase, claim or registration calls OpenLeague on the game player.
 * League data is stored on the game player, and both the fetch handler and Update read it back
 * from there. Update also redraws the reward countdown every frame and turns Escape or Backspace
 * into the back button.
 */
using System;
using UnityEngine;

public class UILeagueMain : GLUIPopup
{
	/// <summary>
	/// Design size of the popup. OnAwake uses it for the content size and as the target size the
	/// background sprite is stretched to.
	/// </summary>
	public const int kContentWidth = 1920;
	public const int kContentHeight = 1080;

	/// <summary>
	/// Every child widget below is created in OnAwake behind a null check, so a second OnAwake pass
	/// does not add duplicate children.
	/// </summary>
	private GLUISprite m_sprScenarioBG;
	private GLUILabel m_labelUserRanking;
	private GLUILabel m_labelUserInfo;
	/// <summary>
	/// Heading label for the remaining league count. The value itself is shown by
	/// m_labelRemainCountValue.
	/// </summary>
	private GLUILabel m_labelRemainCount;
	private GLUILabel m_labelRemainCountValue;
	private GLUIButton m_btnAddRemainCount;
	private GLUILabel m_labelRankingTitle;
	private GLUILabel m_labelLeagueRanking;
	private GLUILabel m_labelRecord;
	private GLUILabel m_labelRecordTopData;
	private GLUILabel m_labelRecordData;
	/// <summary>
	/// Three reward icon slots. They are indexed in step with the three nRewardType, nRewardValue1
	/// and nRewardValue2 entries of a league reward spec.
	/// </summary>
	private UILayerGoodsIcon[] m_layerGoodsIcon;
	private GLUILabel m_labelReward;
	private GLUILabel m_labelRewardDate;
	private GLUIButton m_btnRewardData;
	private GLUILabel m_labelRewardData;
	private GLUIButton m_btnRankingTop;
	private GLUILabel m_labelRankingTop;
	private GLUIButton m_btnRule;
	private GLUILabel m_labelRule;

	/// <summary>
	/// Target background size. It is set from the content constants before the background sprite is
	/// scaled to it.
	/// </summary>
	float m_fBGSizeX;
	float m_fBGSizeY;

	UILayerGoodsBar m_layerGoodsBar;
	GLUILabel m_labelTitle;
	public GLUIButton m_btnBack;

	/// <summary>
	/// Filled by the battle list handler, which is the last link of the request chain.
	/// </summary>
	UILayerLeagueRankBoard m_layerLeagueRankBoard;
	
	public UILeagueMain()
	{
	}

	/// <summary>
	/// Lays out every child in content coordinates and wires the button handlers. No server data is
	/// read here, so the texts are literals, text keys or placeholders until the request chain
	/// replaces them.
	/// </summary>
	protected override void OnAwake()
    {
        base.OnAwake();

		// Scene Content Size
		SetContentSize(kContentWidth, kContentHeight);
		SetAnchor(0.5f, 0.5f);
		// With the anchor centred, placing the popup at half the virtual screen size centres it on
		// screen.
		position = GLScreen.virtualSize * 0.5f;
		
		m_fBGSizeX = kContentWidth;
		m_fBGSizeY = kContentHeight;
		
		if(m_sprScenarioBG == null)
        {
			m_sprScenarioBG = GLUISprite.Create();
			m_sprScenarioBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCBackground"), "BG_league");
			// The scale is the target size divided by the sprite's own size per axis. For example,
			// a 960x540 frame gets 2 by 2, and a frame with another aspect ratio is stretched
			// unevenly.
			m_sprScenarioBG.SetScale(m_fBGSizeX / m_sprScenarioBG.contentSize.x, m_fBGSizeY / m_sprScenarioBG.contentSize.y);
			AddChild(m_sprScenarioBG);
		}
        
		if(m_labelUserRanking == null)
        {
			m_labelUserRanking = GLUILabel.Create();
			m_labelUserRanking.SetAnchor(0.5f, 0.5f);
			m_labelUserRanking.SetPosition(240f, 850f);
			m_labelUserRanking.fontSize = 34;
			m_labelUserRanking.color = DGUTIL.ToColor("D3EDFF");
			m_labelUserRanking.isOutline = true;
			m_labelUserRanking.outlineOffset = 1f;
			m_labelUserRanking.outlineColor = DGUTIL.ToColor("376A98");
			m_labelUserRanking.text = Singleton<SpecManager>.Instance.GetText_Value("ui_league_rank");
			AddChild(m_labelUserRanking);
		}
        
		if(m_labelUserInfo == null)
        {
			m_labelUserInfo = GLUILabel.Create();
			m_labelUserInfo.SetAnchor(0.5f, 0.5f);
			m_labelUserInfo.SetPosition(520f, 850f);
			m_labelUserInfo.fontSize = 34;
			m_labelUserInfo.color = DGUTIL.ToColor("D3EDFF");
			m_labelUserInfo.isOutline = true;
			m_labelUserInfo.outlineOffset = 1f;
			m_labelUserInfo.outlineColor = DGUTIL.ToColor("376A98");
			m_labelUserInfo.text = Singleton<SpecManager>.Instance.GetText_Value("ui_league_username");
			AddChild(m_labelUserInfo);
		}
        
		if(null == m_labelRemainCount)
        {
			m_labelRemainCount = GLUILabel.Create();
			m_labelRemainCount.SetAnchor(0.5f, 0.5f);
			m_labelRemainCount.SetPosition(850f, 900f);
			m_labelRemainCount.fontSize = 34;
			m_labelRemainCount.color = DGUTIL.ToColor("D3EDFF");
			m_labelRemainCount.isOutline = true;
			m_labelRemainCount.outlineOffset = 1f;
			m_labelRemainCount.outlineColor = DGUTIL.ToColor("376A98");
			m_labelRemainCount.text = Singleton<SpecManager>.Instance.GetText_Value("ui_league_stage_point");
			AddChild(m_labelRemainCount);
		}
        
		if(null == m_labelRemainCountValue)
        {
			m_labelRemainCountValue = GLUILabel.Create();
			m_labelRemainCountValue.SetAnchor(0.5f, 0.5f);
			m_labelRemainCountValue.SetPosition(850f, 850f);
			m_labelRemainCountValue.fontSize = 34;
			m_labelRemainCountValue.color = DGUTIL.ToColor("FFFFFF");
			// Placeholder. The league fetch handler overwrites it with nRemainCount over the same
			// fixed denominator of 10.
			m_labelRemainCountValue.text = "10/10";
			AddChild(m_labelRemainCountValue);
		}
        
		if(null == m_btnAddRemainCount)
        {
			m_btnAddRemainCount = GLUIButton.Create();
			// Frames are set for slots 0, 1 and 2. This button reuses its press frame in slot 2,
			// while the reward, ranking and rule buttons give slot 2 a separate frame.
			m_btnAddRemainCount.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_add_normal");
			m_btnAddRemainCount.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_add_press");
			m_btnAddRemainCount.SetRegularSpriteFrame(2, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_add_press");
			m_btnAddRemainCount.SetPosition(930f, 815f);
			m_btnAddRemainCount.Clicked += new EventHandler(OnBuyLeaguePointButton_Clicked);
			AddChild(m_btnAddRemainCount);
		}
        
		if(null == m_labelRankingTitle)
        {
			m_labelRankingTitle = GLUILabel.Create();
			m_labelRankingTitle.SetAnchor(0.5f, 0.5f);
			m_labelRankingTitle.SetPosition(1400f, 890f);
			m_labelRankingTitle.fontSize = 34;
			m_labelRankingTitle.color = DGUTIL.ToColor("D3EDFF");
			m_labelRankingTitle.isOutline = true;
			m_labelRankingTitle.outlineOffset = 2f;
			m_labelRankingTitle.outlineColor = DGUTIL.ToColor("376A98");
			m_labelRankingTitle.text = Singleton<SpecManager>.Instance.GetText_Value("ui_league_my_rank");
			AddChild(m_labelRankingTitle);
		}
        
		if(null == m_labelLeagueRanking)
        {
			m_labelLeagueRanking = GLUILabel.Create();
			m_labelLeagueRanking.SetAnchor(0.5f, 0.5f);
			m_labelLeagueRanking.SetPosition(1400f, 824f);
			m_labelLeagueRanking.fontSize = 70;
			m_labelLeagueRanking.color = DGUTIL.ToColor("FFF7B2");
			m_labelLeagueRanking.isOutline = true;
			m_labelLeagueRanking.outlineOffset = 2f;
			m_labelLeagueRanking.outlineColor = DGUTIL.ToColor("806626");
			// Placeholder rank text, replaced only when the fetch reports the player as
			// registered.
			m_labelLeagueRanking.text = "없음";
			AddChild(m_labelLeagueRanking);
		}
        
		if(null == m_labelRecord)
        {
			m_labelRecord = GLUILabel.Create();
			m_labelRecord.SetAnchor(0.5f, 0.5f);
			m_labelRecord.SetPosition(1400f, 720f);
			m_labelRecord.fontSize = 34;
			m_labelRecord.color = DGUTIL.ToColor("FFEEBB");
			m_labelRecord.isOutline = true;
			m_labelRecord.outlineOffset = 1f;
			m_labelRecord.outlineColor = DGUTIL.ToColor("663D14");				
			m_labelRecord.text = Singleton<SpecManager>.Instance.GetText_Value("ui_league_recode");
			AddChild(m_labelRecord);
		}
        
		if(null == m_labelRecordTopData)
        {
			m_labelRecordTopData = GLUILabel.Create();
			// Left-aligned at x 1044, so the top battle log grows to the right from that edge.
			m_labelRecordTopData.SetAnchor(0.0f, 0.5f);
			m_labelRecordTopData.SetPosition(1044f, 646f);
			m_labelRecordTopData.fontSize = 30;
			m_labelRecordTopData.color = DGUTIL.ToColor("33DDBB");
			m_labelRecordTopData.text = "[리그 미등록 상황]";
			AddChild(m_labelRecordTopData);
		}
        
		if(null == m_labelRecordData)
        {
			m_labelRecordData = GLUILabel.Create();
			// Anchor y of 1.0 hangs the multi-line personal log from y 610 so that added lines
			// grow downward. The leading newlines push the placeholder two lines lower.
			m_labelRecordData.SetAnchor(0.0f, 1.0f);
			m_labelRecordData.SetPosition(1044f, 610f);
			m_labelRecordData.fontSize = 30;
			m_labelRecordData.color = DGUTIL.ToColor("148D96");
			m_labelRecordData.text = "\n\n[리그 미등록 상황]";
			AddChild(m_labelRecordData);
		}
		
		if(null == m_labelReward)
        {
			m_labelReward = GLUILabel.Create();
			m_labelReward.SetAnchor(0.0f, 0.5f);
			// Evaluates to y 390. The text is only set by the league fetch handler.
			m_labelReward.SetPosition(1060f, 400f-10f);
			m_labelReward.fontSize = 34;
			m_labelReward.color = DGUTIL.ToColor("D3EDFF");
			m_labelReward.isOutline = true;
			m_labelReward.outlineOffset = 2f;
			m_labelReward.outlineColor = DGUTIL.ToColor("376A98");	
			AddChild(m_labelReward);
		}
        
		if(null == m_labelRewardDate)
        {
			m_labelRewardDate = GLUILabel.Create();
			m_labelRewardDate.SetAnchor(0.5f, 0.5f);
			// Countdown label. Its text is written by the fetch handler and then every frame by
			// Update while nLastRewardDate is nonzero.
			m_labelRewardDate.SetPosition(1630f, 330f);
			m_labelRewardDate.fontSize = 30;
			m_labelRewardDate.color = DGUTIL.ToColor("FFFFFF");
			AddChild(m_labelRewardDate);
		}
		
		if(null == m_btnRewardData)
        {
			m_btnRewardData = GLUIButton.Create();
			m_btnRewardData.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_orange_normal");
			m_btnRewardData.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_orange_press");
			m_btnRewardData.SetRegularSpriteFrame(2, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_disabel_normal");
			m_btnRewardData.SetAnchor(0.5f, 0.5f);
			m_btnRewardData.SetPosition(1630f, 260f);
			// Stretches the button to a 200 by 80 box whatever its frame size. A 100x40 frame, for
			// instance, gets a scale of 2 by 2.
			m_btnRewardData.SetScale(200f / m_btnRewardData.contentSize.x, 80f / m_btnRewardData.contentSize.y);
			m_btnRewardData.Clicked += new EventHandler(OnClickButton_Clicked);		
			AddChild(m_btnRewardData);
			// The claim button starts untouchable. The fetch handler turns touch on only when
			// nLastRewardFlag is 0.
			m_btnRewardData.touchEnabled = false;
		}
		
		if(null == m_layerGoodsIcon)
        {
			m_layerGoodsIcon = new UILayerGoodsIcon[3];
			for(int i = 0; i < m_layerGoodsIcon.Length; i++)
            {
				m_layerGoodsIcon[i] = UILayerGoodsIcon.Create();
				// The slots sit 150 apart, at x 1040, 1190 and 1340.
				m_layerGoodsIcon[i].SetPosition(1040f + i*150f, 216f);
				AddChild(m_layerGoodsIcon[i]);
			}	
		}
		
		if(null == m_labelRewardData)
        {
			m_labelRewardData = GLUILabel.Create();
			m_labelRewardData.SetAnchor(0.5f, 0.5f);
			// Same position as m_btnRewardData, so this label serves as the button's caption.
			m_labelRewardData.SetPosition(1630f, 260f);
			m_labelRewardData.fontSize = 40;
			m_labelRewardData.color = DGUTIL.ToColor("FFFFFF");
			m_labelRewardData.isOutline = true;
			m_labelRewardData.outlineOffset = 2f;
			m_labelRewardData.outlineColor = DGUTIL.ToColor("A56513");
			m_labelRewardData.text = Singleton<SpecManager>.Instance.GetText_Value("ui_story_confirm");
			AddChild(m_labelRewardData);
		}
        
		if(null == m_btnRankingTop)
        {
			m_btnRankingTop = GLUIButton.Create();
			m_btnRankingTop.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_sky_normal");
			m_btnRankingTop.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_sky_press");
			m_btnRankingTop.SetRegularSpriteFrame(2, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_disabel_normal");
			m_btnRankingTop.SetAnchor(0.5f, 0.5f);
			// The ranking button and its label share the position 1110,130, just as the rule
			// button and its label share 1680,130.
			m_btnRankingTop.SetPosition(1110f, 130f);
			m_btnRankingTop.SetScale(200f / m_btnRankingTop.contentSize.x, 80f / m_btnRankingTop.contentSize.y);
			m_btnRankingTop.Clicked += new EventHandler(OnRankingTopButton_Clicked);		
			AddChild(m_btnRankingTop);
		}
        
		if(null == m_labelRankingTop)
        {
			m_labelRankingTop = GLUILabel.Create();
			m_labelRankingTop.SetAnchor(0.5f, 0.5f);
			m_labelRankingTop.SetPosition(1110f, 130f);
			m_labelRankingTop.fontSize = 40;
			m_labelRankingTop.color = DGUTIL.ToColor("FFFFFF");
			m_labelRankingTop.isOutline = true;
			m_labelRankingTop.outlineOffset = 2f;
			m_labelRankingTop.outlineColor = DGUTIL.ToColor("376A98");
			m_labelRankingTop.text = Singleton<SpecManager>.Instance.GetText_Value("ui_league_toprank");
			AddChild(m_labelRankingTop);
		}
        
		if(null == m_btnRule)
        {
			m_btnRule = GLUIButton.Create();
			m_btnRule.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_sky_normal");
			m_btnRule.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_sky_press");
			m_btnRule.SetRegularSpriteFrame(2, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_disabel_normal");
			m_btnRule.SetAnchor(0.5f, 0.5f);
			m_btnRule.SetPosition(1680f, 130f);
			m_btnRule.SetScale(200f / m_btnRule.contentSize.x, 80f / m_btnRule.contentSize.y);
			m_btnRule.Clicked += new EventHandler(OnRuleClicked);	
			AddChild(m_btnRule);
		}
		
		if(null == m_labelRule)
        {
			m_labelRule = GLUILabel.Create();
			m_labelRule.SetAnchor(0.5f, 0.5f);
			m_labelRule.SetPosition(1680f, 130f);
			m_labelRule.fontSize = 40;
			m_labelRule.color = DGUTIL.ToColor("FFFFFF");
			m_labelRule.isOutline = true;
			m_labelRule.outlineOffset = 2f;
			m_labelRule.outlineColor = DGUTIL.ToColor("376A98");
			m_labelRule.text = Singleton<SpecManager>.Instance.GetText_Value("ui_league_information");
			AddChild(m_labelRule);
		}
        
		if(null == m_layerLeagueRankBoard)
        {
			m_layerLeagueRankBoard = UILayerLeagueRankBoard.Create();
			m_layerLeagueRankBoard.SetPosition(160f, 100f);
			AddChild(m_layerLeagueRankBoard);
		}
        
		if(null == m_layerGoodsBar)
        {
			m_layerGoodsBar = UILayerGoodsBar.Create();
			// Anchor (0,1) pins that corner of the bar to the point (0, 1080), the upper bound of
			// the content height.
			m_layerGoodsBar.SetPosition(0f, 1080f);
			m_layerGoodsBar.SetAnchor(0f, 1f);
			AddChild(m_layerGoodsBar);
			
			m_layerGoodsBar.SetUnvisible(51);
		}
        
		if(null == m_labelTitle)
        {
			m_labelTitle = GLUILabel.Create();
			m_labelTitle.SetAnchor(0f, 0.5f);
			m_labelTitle.SetPosition(80f, 1034f);
			m_labelTitle.fontSize = 60;
			m_labelTitle.color = DGUTIL.ToColor("FFEE93");
			m_labelTitle.isOutline = true;
			m_labelTitle.outlineOffset = 2f;
			m_labelTitle.outlineColor = DGUTIL.ToColor("000000");
			m_labelTitle.text = Singleton<SpecManager>.Instance.GetText_Value("ui_main_league");
			AddChild(m_labelTitle);
		}
        
		if(null == m_btnBack)
        {
			m_btnBack = GLUIButton.Create();
			m_btnBack.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_back_normal");
			m_btnBack.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_back_press");
			m_btnBack.SetAnchor(0.5f, 0.5f);
			m_btnBack.SetPosition(1823f, 1033f);
			// Scales the back button to a 100 by 100 box regardless of its frame size.
			m_btnBack.SetScale(100f / m_btnBack.contentSize.x, 100f / m_btnBack.contentSize.y);
			m_btnBack.Clicked += new EventHandler(OnBackButton_Clicked);
			m_btnBack.SetSound("btn_common_2");
			AddChild(m_btnBack);
		}
	}

	/// <summary>
	/// Must run after OnAwake, because it calls into m_layerGoodsBar. It resets the league
	/// formation selection to 0 and sends only the first request; every later request is sent from
	/// a completion handler.
	/// </summary>
	public void InitLeagueMain()
	{
		AudioManager.instance.PlayBgm("music_map_1");
		
		m_layerGoodsBar.InitGoodsBar();
		
		MainApp.instance.GamePlayer.SetLeagueSelectFormation(0);
		
		HEROLeagueGetCommand cmdLeagueGetCommand = new HEROLeagueGetCommand();
		cmdLeagueGetCommand.Completed += new EventHandler(OnLeagueGetCommand_Complated);
		cmdLeagueGetCommand.Send();
	}

	/// <summary>
	/// Uses the league data already stored on the game player and the VIP spec, so it depends on a
	/// prior league fetch. It chooses one of three popups: a purchase-limit notice, a
	/// not-enough-rubies offer, or a purchase confirmation.
	/// </summary>
	void OnBuyLeaguePointButton_Clicked(object sender, EventArgs e)
	{
		if((sender as GLUIButton) != null)
        {
			// 리그 구매 횟수 체크
			int nDailyCurrentBuyPointCount = 0;
			{
				nDailyCurrentBuyPointCount = MainApp.instance.GamePlayer.tLeagueData.nDailyBuyRemainCount;
			}
			// 리그 구매 횟수 값 비교
			int nEnableBuyCount = MainApp.instance.GamePlayer.GetSpecVip().nLeagueCount;
			// nDailyBuyRemainCount is treated as the number of purchases already made today. For
			// example, an allowance of 3 with 3 purchases made gives 3 <= 3, and the limit popup
			// opens, whose confirm button goes to the store.
			if(nEnableBuyCount <= nDailyCurrentBuyPointCount)
			{
				if(MainApp.instance.GamePlayer.GetSpecVip().nVipGrade == 0)
				{
					UIQuickStorePopup uiQucikStore = UIQuickStorePopup.Create();
					uiQucikStore.InitTwoButtonQuickStorePopup(
						Singleton<SpecManager>.Instance.GetText_Value("ui_buy_leaguepoint_title"), 
						Singleton<SpecManager>.Instance.GetText_Value("ui_close"), 
						Singleton<SpecManager>.Instance.GetText_Value("ui_cashbuy"), 
						0, 0,
						string.Format(Singleton<SpecManager>.Instance.GetText_Value("ui_buy_limit_leaguepoint")), 
						null, OnGoStore);
					uiQucikStore.Open();
				}
				else
				{
					UIQuickStorePopup uiQucikStore = UIQuickStorePopup.Create();
					uiQucikStore.InitTwoButtonQuickStorePopup(
						Singleton<SpecManager>.Instance.GetText_Value("ui_buy_leaguepoint_title"), 
						Singleton<SpecManager>.Instance.GetText_Value("ui_close"), 
						Singleton<SpecManager>.Instance.GetText_Value("ui_cashbuy"), 
						0, 0,
						string.Format(Singleton<SpecManager>.Instance.GetText_Value("ui_buy_limit_leaguepoint")), 
						null, OnGoStore);
					uiQucikStore.Open();
				}
				return;
			}
            else
            {
                // 리그 구매 구간 값 체크
                // 배열 값이기 때문에 1을 더하여 계산
                SPEC_SIMPLESHOP spec = Singleton<SpecManager>.Instance.GetSpec_SimpleSHop(nDailyCurrentBuyPointCount + 1);
                // The price tier is looked up at count + 1, so 0 purchases so far reads tier 1. A
                // missing tier only logs, and no popup opens.
                if(spec == null)
                {
			        Debug.Log("error");
			    }
				else
                {
                    // The tier price is compared with the ruby balance. Both resulting popups show
                    // the price, the literal 3, and purchases made over the allowance (for example
                    // "1/5"), and differ only in the confirm handler.
                    int nNeedRuby = spec.nLeaguePoint;
                    if(nNeedRuby > MainApp.instance.GamePlayer.GetUserRuby())
					{
						UIQuickStorePopup uiQucikStore = UIQuickStorePopup.Create();
						uiQucikStore.InitTwoButtonQuickStorePopup(
							Singleton<SpecManager>.Instance.GetText_Value("ui_buy_leaguepoint_title"), 
							Singleton<SpecManager>.Instance.GetText_Value("ui_close"), 
							Singleton<SpecManager>.Instance.GetText_Value("ui_buy"),
							54, nNeedRuby,
							string.Format("{0}{1}\n{2}{3}\n{4}{5}/{6}\n", Singleton<SpecManager>.Instance.GetText_Value("ui_buy_leaguepoint_pay"), nNeedRuby, Singleton<SpecManager>.Instance.GetText_Value("ui_buy_leaguepoint_value"), 3, Singleton<SpecManager>.Instance.GetText_Value("ui_buy_leaguepoint_number"), nDailyCurrentBuyPointCount, nEnableBuyCount), 
							null, OnNeedRubyPopup);
						uiQucikStore.Open();
						return;
					}
					else
					{
					    UIQuickStorePopup uiQucikStore = UIQuickStorePopup.Create();
						uiQucikStore.InitTwoButtonQuickStorePopup(
							Singleton<SpecManager>.Instance.GetText_Value("ui_buy_leaguepoint_title"), 
							Singleton<SpecManager>.Instance.GetText_Value("ui_close"), 
							Singleton<SpecManager>.Instance.GetText_Value("ui_buy"),
							54, nNeedRuby,
							string.Format("{0}{1}\n{2}{3}\n{4}{5}/{6}\n", Singleton<SpecManager>.Instance.GetText_Value("ui_buy_leaguepoint_pay"), nNeedRuby, Singleton<SpecManager>.Instance.GetText_Value("ui_buy_leaguepoint_value"), 3,  Singleton<SpecManager>.Instance.GetText_Value("ui_buy_leaguepoint_number"), nDailyCurrentBuyPointCount, nEnableBuyCount), 
							null, OnBuyLeaguePointCommand); //네
						uiQucikStore.Open();
					}
				}
			}
		}
	}

    /// <summary>
    /// Confirm handler of the not-enough-rubies popup. It closes the popup that owns the pressed
    /// button, which assumes the button's parent is a GLUIPopup, then opens a second popup whose
    /// confirm button leads to the store.
    /// </summary>
    void OnNeedRubyPopup(object sender, EventArgs e)
	{
		if(!(sender is GLUIButton))
		{
			return;
		}
		
		((sender as GLUIButton).parent as GLUIPopup).Close(1);
		
		UIQuickStorePopup uiQucikStore = UIQuickStorePopup.Create();
		uiQucikStore.InitTwoButtonQuickStorePopup(
			Singleton<SpecManager>.Instance.GetText_Value("ui_notice_need_ruby_title"), 
			Singleton<SpecManager>.Instance.GetText_Value("ui_close"), 
			Singleton<SpecManager>.Instance.GetText_Value("ui_cashbuy"), 
			0, 0,
			string.Format(Singleton<SpecManager>.Instance.GetText_Value("ui_notice_need_ruby")), 
			null, OnGoStore);
		uiQucikStore.Open();
	}
	
	void OnGoStore(object sender, EventArgs e)
	{
		MainApp.instance.GamePlayer.OpenStore(2);	
	}

	/// <summary>
	/// Confirm handler of the purchase popup. The confirmation is closed before the buy command is
	/// sent, so the popup is gone whether or not the purchase later succeeds.
	/// </summary>
	void OnBuyLeaguePointCommand(object sender, EventArgs e)
	{
		if((sender as GLUIButton) != null)
        {
			((sender as GLUIButton).parent as GLUIPopup).Close(1);
			
			HEROLeagueBuyPointCommand cmdLeaguePointCommand = new HEROLeagueBuyPointCommand();
			cmdLeaguePointCommand.Completed += new EventHandler(OnLeagueBuyPointCommandCompleted);
			cmdLeaguePointCommand.Send();
		}
	}

	/// <summary>
	/// Success is signalled by the literal string "true". On success a notice is shown and
	/// OpenLeague is called; any other value produces no visible reaction.
	/// </summary>
	public void OnLeagueBuyPointCommandCompleted(object sender, EventArgs e)
	{
		HEROLeagueBuyPointCommand cmdLeaguePointCommand = sender as HEROLeagueBuyPointCommand;
		Response baseRes = cmdLeaguePointCommand.response;
		HEROLeagueBuyPointResponse responseData = baseRes as HEROLeagueBuyPointResponse;
		
		if(responseData.strSuccess == "true")
        {
			MainApp.instance.GamePlayer.OpenSimpleNoticePopup(Singleton<SpecManager>.Instance.GetText_Value("ui_simpleshop_confirm"));
			
			MainApp.instance.GamePlayer.OpenLeague();
		}
	}

	/// <summary>
	/// Passes text keys, not resolved text, to InitBigPopup, unlike the other popups here, which
	/// resolve their text through SpecManager first.
	/// </summary>
	void OnRuleClicked(object sender, EventArgs e)
	{
		UIPopupBig uiPopupLeagueRule = UIPopupBig.Create();
		uiPopupLeagueRule.InitBigPopup("ui_league_information_title", "ui_league_information_des", null);
		uiPopupLeagueRule.Open();
	}

	/// <summary>
	/// Central link of the chain. A registered player (nIsRegister 1) gets the screen filled and
	/// the log requests sent. Any other value sends a registration request instead, whose handler
	/// reopens the league. A failed fetch only logs, and nothing later in the chain runs.
	/// </summary>
	void OnLeagueGetCommand_Complated(object sender, EventArgs e)
	{
		HEROLeagueGetCommand cmdLeagueGetCommand = sender as HEROLeagueGetCommand;
		Response baseRes = cmdLeagueGetCommand.response;
		HEROLeagueGetResponse responseData = baseRes as HEROLeagueGetResponse;
		
		if(responseData.strSuccess == "true")
        {
			int nIsRegister = responseData.nIsRegister;
			if(nIsRegister == 1)
            {
				// Registered players get the ranking and rule buttons made touchable here.
				m_btnRankingTop.touchEnabled = true;
				m_btnRule.touchEnabled = true;
				
				// Stored before anything else, because the lines below and Update read tLeagueData
				// from the game player, not from the response.
				MainApp.instance.GamePlayer.SetLeagueData(responseData.tLeagueData);

				m_labelLeagueRanking.text 
					= string.Format("{0}{1}", MainApp.instance.GamePlayer.tLeagueData.nLeagueRanking, Singleton<SpecManager>.Instance.GetText_Value("ui_league_grade"));
				
				// 리그 보상 보여주기
				if(MainApp.instance.GamePlayer.tLeagueData.nLastRewardFlag == 0)
                {
					// With nLastRewardFlag 0, the label shows last season's rank out of last
					// season's field size and the claim button is enabled. Otherwise a fixed text
					// is shown and claiming is disabled, while the countdown stays visible in both
					// cases.
					m_labelReward.text 
						= string.Format("{0} ( {1}{2} / {3} )", Singleton<SpecManager>.Instance.GetText_Value("ui_league_reward_1"), 
							MainApp.instance.GamePlayer.tLeagueData.nLastLeagueRanking, Singleton<SpecManager>.Instance.GetText_Value("ui_league_grade"), 
							MainApp.instance.GamePlayer.tLeagueData.nLastLeagueRankingMax);
					m_btnRewardData.touchEnabled = true;
					m_labelRewardDate.visible = true;
				}
                else
                {
					m_labelReward.text 
						= string.Format("{0}", Singleton<SpecManager>.Instance.GetText_Value("ui_league_reward_3"));
					m_btnRewardData.touchEnabled = false;
					m_labelRewardDate.visible = true;
				}
				
				// The reward spec is found from a rank and a percentile computed with integer
				// division. Rank 5 of 200 gives 5*100/200 = 2, since 2.5 is truncated, and rank 1
				// of 3 gives 33.
				SPEC_LEAGUE_REWARD specLeagueReward = new SPEC_LEAGUE_REWARD();
				if(MainApp.instance.GamePlayer.tLeagueData.nLastRewardFlag == 0)
				{
					// A field size of 0 would divide by zero, so that case uses a percentile of
					// 100.
					if(0 != MainApp.instance.GamePlayer.tLeagueData.nLastLeagueRankingMax)
					{
						specLeagueReward 
							= Singleton<SpecManager>.Instance.GetSpec_LeagueReward(
								MainApp.instance.GamePlayer.tLeagueData.nLastLeagueRanking, 
								(MainApp.instance.GamePlayer.tLeagueData.nLastLeagueRanking 
									* 100 / MainApp.instance.GamePlayer.tLeagueData.nLastLeagueRankingMax));
					}
					else
					{
						specLeagueReward 
							= Singleton<SpecManager>.Instance.GetSpec_LeagueReward(
								MainApp.instance.GamePlayer.tLeagueData.nLastLeagueRanking, 100);
					}
					
					// Only slots whose reward type is nonzero are initialised. Slots with type 0
					// keep whatever they showed before, and a spec with nRewardID 0 leaves all
					// three untouched.
					if(specLeagueReward != null)
					{
						if(specLeagueReward.nRewardID != 0)
						{
							Debug.Log(string.Format("===== {0} =====", specLeagueReward.nRewardID));
							for(int i=0 ; i<3 ; i++)
							{
								if(specLeagueReward.nRewardType[i] != 0)
								{
									m_layerGoodsIcon[i].initLayer_GoodsIcon(
										specLeagueReward.nRewardType[i],
										specLeagueReward.nRewardValue1[i], 
										specLeagueReward.nRewardValue2[i]);
								}
							}
						}
					}
				}
				else
				{
					// This branch divides by the current field size from the response, not the
					// last season's; a field of one or zero is treated as 100 percent.
					if(responseData.nRankingMax != 1 && responseData.nRankingMax != 0)
					{
						// For example, current rank 10 in a field of 40 gives 10*100/40 = 25.
						specLeagueReward 
							= Singleton<SpecManager>.Instance.GetSpec_LeagueReward(
								MainApp.instance.GamePlayer.tLeagueData.nLeagueRanking,
								(MainApp.instance.GamePlayer.tLeagueData.nLeagueRanking 
									* 100 / responseData.nRankingMax));
					}
					else
					{
						specLeagueReward 
							= Singleton<SpecManager>.Instance.GetSpec_LeagueReward(
								MainApp.instance.GamePlayer.tLeagueData.nLeagueRanking, 
								100);
					}
					
					if(specLeagueReward != null)
					{
						if(specLeagueReward.nRewardID != 0)
						{
							for(int i=0 ; i<3 ; i++)
							{
								if(specLeagueReward.nRewardType[i] != 0)
								{
									m_layerGoodsIcon[i].initLayer_GoodsIcon(
										specLeagueReward.nRewardType[i], 
										specLeagueReward.nRewardValue1[i], 
										specLeagueReward.nRewardValue2[i]);
								}
							}
						}
					}
				}
				
				// The countdown uses the absolute gap in seconds, so a reward date already passed
				// shows elapsed time instead of a negative value. For example, 3725 seconds prints
				// 01:02:05; hours are not wrapped at 24, so 90000 prints 25:00:00.
				int nTempTime = MainApp.instance.GamePlayer.tLeagueData.nLastRewardDate - MainApp.instance.GamePlayer.GetTimeSecond();
				nTempTime = Math.Abs(nTempTime);
				m_labelRewardDate.text 
						= string.Format("{0} {1:00}:{2:00}:{3:00}", Singleton<SpecManager>.Instance.GetText_Value("ui_league_time"), 
							nTempTime/3600, 
							nTempTime%3600/60,
							(nTempTime%3600)%60);
				
				// The denominator is the same fixed 10 as the placeholder set in OnAwake.
				m_labelRemainCountValue.text = string.Format("{0}/10", MainApp.instance.GamePlayer.tLeagueData.nRemainCount);

				// The remaining requests are sent only for a registered player, and each one is
				// sent only after the previous one succeeds.
				SendLeagueBattleLogListTop();
			}
            else
            {
				// The deck is the first three hero UIDs followed by six zeros, each ending in a
				// semicolon. UIDs 11, 12 and 13 give "11;12;13;0;0;0;0;0;0;". This reads indices 0
				// to 2, so nUserHeroUID needs at least three entries.
				string strLeagueDeckList = string.Empty;
				strLeagueDeckList = string.Format("{0};{1};{2};0;0;0;0;0;0;", 
					MainApp.instance.GamePlayer.tUserData.nUserHeroUID[0], 
					MainApp.instance.GamePlayer.tUserData.nUserHeroUID[1], 
					MainApp.instance.GamePlayer.tUserData.nUserHeroUID[2]);
				HEROLeagueRegisterCommand cmdLeagueRegisterCommand = new HEROLeagueRegisterCommand();
				cmdLeagueRegisterCommand.strLeagueDeckList = strLeagueDeckList;
				cmdLeagueRegisterCommand.Completed += new EventHandler(OnLeagueRegisterCommand_Complated);
				cmdLeagueRegisterCommand.Send();
			}
		}
        else
        {
			Debug.Log("error");	
		}
	}

	/// <summary>
	/// After a successful registration the league is opened again through OpenLeague. When tutorial
	/// step 6 reports 0, a tutorial is opened as well.
	/// </summary>
	void OnLeagueRegisterCommand_Complated(object sender, EventArgs e)
	{
		HEROLeagueRegisterCommand cmdLeagueRegisterCommand = sender as HEROLeagueRegisterCommand;
		Response baseRes = cmdLeagueRegisterCommand.response;
		HEROLeagueRegisterResponse responseData = baseRes as HEROLeagueRegisterResponse;
		
		if(responseData.strSuccess == "true")
        {
			MainApp.instance.GamePlayer.OpenLeague();
			
			if(0 == MainApp.instance.GamePlayer.GetStepTutorialClear(6))
			{
				MainApp.instance.GamePlayer.OpenTutorial(56);
			}
		}
        else
        {
			Debug.Log("error");	
		}
	}
	
	/// <summary>
	/// Second link of the chain, sent only from the registered branch of the league fetch handler.
	/// </summary>
	public void SendLeagueBattleLogListTop()
	{
		HEROLeagueBattleLogListTopCommand cmdLeagueBattleLogListTop = new HEROLeagueBattleLogListTopCommand();
		cmdLeagueBattleLogListTop.Completed += new EventHandler(OnLeagueBattleLogListTopCommand_Complated);
		cmdLeagueBattleLogListTop.Send();
	}

	void OnLeagueBattleLogListTopCommand_Complated(object sender, EventArgs e)
	{
		HEROLeagueBattleLogListTopCommand cmdLeagueBattleLogListTop = sender as HEROLeagueBattleLogListTopCommand;
		Response baseRes = cmdLeagueBattleLogListTop.response;
		HEROLeagueBattleLogListTopResponse responseData = baseRes as HEROLeagueBattleLogListTopResponse;

		if(responseData.strSuccess == "true")
        {
			string strBattleLog = string.Empty;
			
			// An empty log gets a placeholder text, and the chain still continues to the personal
			// battle log.
			if(responseData.tLeagueLogData.Length == 0)
            {
				m_labelRecordTopData.text = "\n\n[대전 기록 없음]";
		    }
            else
            {
				for(int i=0 ; i<responseData.tLeagueLogData.Length ; i++)
                {
					strBattleLog = string.Format("[정상탈환] {0}님이 {1}님에게 도전하여 승리", 
						responseData.tLeagueLogData[0].strAttackGoogleNickname,
						responseData.tLeagueLogData[0].strDefenseGoogleNickname);
				}
				m_labelRecordTopData.text = strBattleLog;
			}
			
			// Sent only on success, so a failed top-log request also stops the personal log and
			// the rank board from loading.
			SendLeagueBattleLogList();
		}
        else
        {
			Debug.Log("error");	
		}
	}
	
	public void SendLeagueBattleLogList()
	{
		HEROLeagueBattleLogListCommand cmdLeagueBattleLogList = new HEROLeagueBattleLogListCommand();
		cmdLeagueBattleLogList.Completed += new EventHandler(OnLeagueBattleLogListCommand_Complated);
		cmdLeagueBattleLogList.Send();
	}
	
	/// <summary>
	/// Builds one text line per log entry by formatting strBattleLog into itself, so entries keep
	/// server order and each ends with a newline. The entry is read from the player's side: an
	/// attacker entry with nWinFlag &gt; 0, or a defender entry with nWinFlag 0, switches strResult
	/// away from its default literal.
	/// </summary>
	void OnLeagueBattleLogListCommand_Complated(object sender, EventArgs e)
	{
		HEROLeagueBattleLogListCommand cmdLeagueBattleLogList = sender as HEROLeagueBattleLogListCommand;
		Response baseRes = cmdLeagueBattleLogList.response;
		HEROLeagueBattleLogListResponse responseData = baseRes as HEROLeagueBattleLogListResponse;
		
		if(responseData.strSuccess == "true")
        {
			string strBattleLog = string.Empty;
			
			if(responseData.tLeagueLogData.Length == 0)
            {
				m_labelRecordData.text = "\n\n[대전 기록 없음]";		
			}
            else
            {
				for(int i=0 ; i<responseData.tLeagueLogData.Length ; i++)
                {
					string strResult = "패배";
					// An entry counts as the player's own attack when its attacker UID equals the
					// player's UID. Such an entry shows the defender's nickname and the counts in
					// win-then-loss order.
					if(responseData.tLeagueLogData[i].nAttackUserUID == MainApp.instance.GamePlayer.GetUserUID())
					{
						if(responseData.tLeagueLogData[i].nWinFlag > 0)
                            strResult = "승리";
						
						strBattleLog = string.Format("{0}[{1}] {2}님에게 도전하여 {3} ( {4}승 {5}패)\n", 
							strBattleLog, DGUTIL.ToLocalDateTimeString(responseData.tLeagueLogData[i].nRegisterDate, 0), 
							responseData.tLeagueLogData[i].strDefenseGoogleNickname, 
							strResult, 
							responseData.tLeagueLogData[i].nWinCount,
							responseData.tLeagueLogData[i].nLoseCount);
						// Skips the defender formatting below, so each entry is appended exactly
						// once.
						continue;
					}
					
					if(responseData.tLeagueLogData[i].nWinFlag == 0)
                        strResult = "승리";
					
					// Defender entries swap the counts, putting nLoseCount in the first slot and
					// nWinCount in the second, so the figures are shown from the player's side
					// rather than the attacker's.
					strBattleLog = string.Format("{0}[{1}] {2}님이 도전하여 {3} ( {4}승 {5}패)\n", 
						strBattleLog, DGUTIL.ToLocalDateTimeString(responseData.tLeagueLogData[i].nRegisterDate, 0), 
						responseData.tLeagueLogData[i].strAttackGoogleNickname, 
						strResult, 
						responseData.tLeagueLogData[i].nLoseCount,
						responseData.tLeagueLogData[i].nWinCount);
			    }
				m_labelRecordData.text = strBattleLog;
			}
			
			// Last request of the chain, sent only after the personal log succeeds.
			SendLeagueBattleData();
		}
        else
        {
			Debug.Log("error");	
		}
	}
	
	public void SendLeagueBattleData()
	{
		HEROLeagueBattleListCommand cmdLeagueBattleListCommand = new HEROLeagueBattleListCommand();
		cmdLeagueBattleListCommand.Completed += new EventHandler(OnLeagueBattleListCommand_Complated);
		cmdLeagueBattleListCommand.Send();
	}
	
	/// <summary>
	/// The board is reset before the bars are added, and the bar positions are recomputed once
	/// after the loop. One profile request is sent per entry, so N entries produce N separate
	/// requests whose replies can arrive in any order.
	/// </summary>
	void OnLeagueBattleListCommand_Complated(object sender, EventArgs e)
	{
		HEROLeagueBattleListCommand cmdLeagueBattleListCommand = sender as HEROLeagueBattleListCommand;
		Response baseRes = cmdLeagueBattleListCommand.response;
		HEROLeagueBattleListResponse responseData = baseRes as HEROLeagueBattleListResponse;
		
		if(responseData.strSuccess == "true")
        {
			m_layerLeagueRankBoard.InitLayer_LeagueRankBoard();
			for(int i=0 ; i<responseData.tLeagueData.Length ; i++)
            {
				m_layerLeagueRankBoard.AddLeagueRankBar(responseData.tLeagueData[i], true);
				
				// 유저들 정보 추가 하기
				HEROUserOtherViewInfoCommand cmdUserOtherViewInfo = new HEROUserOtherViewInfoCommand();
				cmdUserOtherViewInfo.nOtherUserUID = responseData.tLeagueData[i].nUserUID;
				cmdUserOtherViewInfo.Completed += new EventHandler(OnUserOtherInfo_Completed);
				cmdUserOtherViewInfo.Send();
			}
			m_layerLeagueRankBoard.ResetBarPosition();
		}
        else
        {
			Debug.Log("error");	
		}
	}

	void OnUserOtherInfo_Completed(object sender, EventArgs e)
	{
		HEROUserOtherViewInfoCommand UserOtherInfoCommand = sender as HEROUserOtherViewInfoCommand;		
		Response baseRes = UserOtherInfoCommand.response;
		HEROUserOtherViewInfoResponse responseData = baseRes as HEROUserOtherViewInfoResponse;
		
		if(responseData.strSuccess == "true")
		{
			// A profile reply only adds the view data to the shared image data manager. Nothing on
			// this popup is updated directly here.
			Singleton<DGUserImageDataManager>.Instance.AddUserImageData(responseData.tUserViewData);
		}
	}

	/// <summary>
	/// Runs every frame. Escape on Android, or Backspace on platforms other than Android and
	/// iPhone, acts as the back button. It does so only when the parent is a GLUIColorLayer and no
	/// visible child of that parent has a z lower than this popup's. The check includes this popup
	/// itself, which never blocks, since its z is not greater than its own.
	/// </summary>
	public void Update()
    {
        if(Application.platform == RuntimePlatform.Android)
        {
		    if(Input.GetKeyUp (KeyCode.Escape) && parent is GLUIColorLayer)
            {
			    GLUIColorLayer colorLayer = parent as GLUIColorLayer;
			    for(int i = 0; i < colorLayer.childrenCount; i++)
                {
				    if(!colorLayer.ChildAt(i).visible)
					    continue;
				    if(this.transform.position.z > colorLayer.ChildAt(i).transform.position.z)
				        return;
			    }
			    // Called with null arguments, which OnBackButton_Clicked does not read. The sound
			    // is played by hand to match the sound set on m_btnBack.
			    OnBackButton_Clicked(null, null);
			    AudioManager.instance.PlaySfx("btn_common_2");
		    }
        }
        else if(Application.platform != RuntimePlatform.IPhonePlayer)
        {
		    if(Input.GetKeyUp (KeyCode.Backspace) && parent is GLUIColorLayer)
            {
			    GLUIColorLayer colorLayer = parent as GLUIColorLayer;
			    for(int i = 0; i < colorLayer.childrenCount; i++)
                {
				    if(!colorLayer.ChildAt(i).visible)
					    continue;
				    if(this.transform.position.z > colorLayer.ChildAt(i).transform.position.z)
				        return;
			    }
			    OnBackButton_Clicked(null, null);
			    AudioManager.instance.PlaySfx("btn_common_2");
		    }
        }
		
		// Same countdown formula as in the fetch handler. It is skipped while nLastRewardDate is
		// 0, which leaves the last written text in place.
		if(MainApp.instance.GamePlayer.tLeagueData.nLastRewardDate != 0)
        {
			int nTempTime = MainApp.instance.GamePlayer.tLeagueData.nLastRewardDate - MainApp.instance.GamePlayer.GetTimeSecond();
			nTempTime = Math.Abs(nTempTime);
			m_labelRewardDate.text 
					= string.Format("{0} {1:00}:{2:00}:{3:00}", Singleton<SpecManager>.Instance.GetText_Value("ui_league_time"), 
						nTempTime/3600, 
						nTempTime%3600/60,
						(nTempTime%3600)%60);
		}
	}

	/// <summary>
	/// Opens the top-ranking popup as a separate popup, leaving this one open underneath.
	/// </summary>
	void OnRankingTopButton_Clicked(object sender, EventArgs e)
	{
		UILeagueRankTop uiLeagueRankTop = UILeagueRankTop.Create();
		uiLeagueRankTop.InitLeagueRankTop();
		uiLeagueRankTop.Open();			
	}

	/// <summary>
	/// Claim handler for m_btnRewardData. That button is touchable only when the last fetch
	/// reported nLastRewardFlag 0.
	/// </summary>
	void OnClickButton_Clicked(object sender, EventArgs e)
	{
		HEROLeagueRankRewardCommand cmdRankReward = new HEROLeagueRankRewardCommand();
		cmdRankReward.Completed += new EventHandler(OnRankRewardCommand_Completed);
		cmdRankReward.Send();
	}

	void OnRankRewardCommand_Completed(object sender, EventArgs e)
	{
		HEROLeagueRankRewardCommand cmdRankReward = sender as HEROLeagueRankRewardCommand;
		Response baseRes = cmdRankReward.response;
		HEROLeagueRankRewardResponse responseData = baseRes as HEROLeagueRankRewardResponse;
		
		if(responseData.strSuccess == "true")
        {
			// On success the granted goods are shown and OpenLeague is called. A failed claim
			// gives no feedback.
			MainApp.instance.GamePlayer.OpenSimpleNoticePopup(responseData.arrayRewardGoods);
			
			MainApp.instance.GamePlayer.OpenLeague();
		}
	}

	/// <summary>
	/// Closes main popup 7 and then opens the lobby. Both the back button and the Escape or
	/// Backspace key in Update arrive here.
	/// </summary>
	void OnBackButton_Clicked(object sender, EventArgs e)
	{
		MainApp.instance.GamePlayer.CloseMainPopup(7);
		MainApp.instance.GamePlayer.OpenLobby();
	}
	
	void OnCloseAniFinished(object sender, EventArgs e)
	{
		Close(10);
	}
			
	/// <summary>
	/// Slides the popup left by one full screen width over 0.2 seconds. The move action's Finished
	/// event then closes it through OnCloseAniFinished.
	/// </summary>
	void OnCloseButton_Clicked(object sender, EventArgs e)
	{
		GLMoveBy ltMoveAction = GLMoveBy.Create(this, 0.2f, new Vector2(-GLScreen.virtualSize.x, 0f));
		ltMoveAction.Finished += new EventHandler(OnCloseAniFinished);
		RunAction(ltMoveAction);		
	}
	
	/// <summary>
	/// Makes this popup visible again when a sub-popup reports closing. Senders that are not a
	/// GLUIPopup are ignored.
	/// </summary>
	void OnSubPopup_Closed(object sender, EventArgs e)
	{
		if(sender is GLUIPopup)
        {
			visible = true;
		}
    }
    
    /// <summary>
    /// Factory. InitLeagueMain must be called on the result after its children exist, because
    /// InitLeagueMain uses the goods bar that OnAwake creates.
    /// </summary>
    public static UILeagueMain Create()
	{
		return GLUtil.CreateComponent<UILeagueMain>();
	}
}
