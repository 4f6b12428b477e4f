/*
 * A single row of a league ranking list. OnAwake builds an 800x134 row holding a background, a
 * user image, name, level, challenge and ranking labels, and a play button with its caption.
 * InitLayer_LeagueRankBar then fills the labels from a STRUCT_LEAGUE and chooses between a battle
 * row, with a clickable button, and a record row, where the caption shows a registration date.
 * Update polls the user image manager every frame to swap in the user's picture and name once
 * loaded. Clicking the button sends a deck list request for the row's user, and a successful
 * response builds the player's battle formation and opens battle.
 */
using UnityEngine;

public class UILayerLeagueRankBar : GLUILayer
{
	private GLUISprite m_sprMainBG;
	private GLUISprite m_sprUserImage;
	private GLUILabel m_labelUserName;
	private GLUILabel m_labelUserLevel;
	private GLUILabel m_labelUserChallenge;
	private GLUILabel m_labelRegDate;
	private GLUILabel m_labelRanking;
	public GLUIButton m_btnClick;
	private GLUILabel m_labelClick;
	/// <summary>
	/// Row data read by Update and both click handlers. OnAwake sets a fresh instance so Update can
	/// check nUserUID before InitLayer_LeagueRankBar has run.
	/// </summary>
	private STRUCT_LEAGUE m_tLeagueData;
	public UILayerLeagueRankBar()
	{
	}
	protected override void OnAwake()
	{
		base.OnAwake();

		// The size is set before any child is made, because the positions below are derived from
		// contentSize.
		SetContentSize(800,134);

		m_tLeagueData = new STRUCT_LEAGUE();

		if(m_sprMainBG == null) 
		{
			m_sprMainBG = GLUISprite.Create();
			m_sprMainBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCChallenge"), "sprite_challenge_rank_list");
			m_sprMainBG.SetAnchor(0.5f, 0.5f);
			m_sprMainBG.SetPosition(contentSize.x / 2, contentSize.y / 2);
			// Scale factors turn the frame's native size into exactly 800x134; for example, a
			// 400x67 frame gets a scale of 2 on both axes.
			m_sprMainBG.SetScale(800 / m_sprMainBG.contentSize.x, 134 / m_sprMainBG.contentSize.y);
			AddChild(m_sprMainBG);
		}

		if(m_sprUserImage == null)
		{
			m_sprUserImage = GLUISprite.Create();
			// Placeholder frame until Update swaps in the user's picture. Update only swaps when
			// spriteFrame is non-null, so this frame must be set.
			m_sprUserImage.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "BG_white");
			m_sprUserImage.SetAnchor(0f, 0f);
			m_sprUserImage.SetPosition(158, 13);
			m_sprUserImage.SetScale(110 / m_sprUserImage.contentSize.x, 110 / m_sprUserImage.contentSize.y);
			AddChild(m_sprUserImage);
		}

		if(m_labelUserName == null)
		{
			m_labelUserName = GLUILabel.Create();
			m_labelUserName.SetAnchor(0f, 0.5f);
			m_labelUserName.SetPosition(294, 34);
			m_labelUserName.fontSize = 34;
			m_labelUserName.color = DGUTIL.ToColor("9D6F24");
			// Default texts like this one are overwritten by InitLayer_LeagueRankBar.
			m_labelUserName.text = "UNKNOWN";			
			AddChild(m_labelUserName);
		}

		if(m_labelUserChallenge == null)
		{
			m_labelUserChallenge = GLUILabel.Create();
			m_labelUserChallenge.SetAnchor(0f, 0.5f);
			m_labelUserChallenge.SetPosition(294, 110);
			m_labelUserChallenge.fontSize = 24;
			m_labelUserChallenge.color = DGUTIL.ToColor("FFD400");
			m_labelUserChallenge.isOutline = true;
			m_labelUserChallenge.outlineOffset = 1;
			m_labelUserChallenge.outlineColor = DGUTIL.ToColor("663D14");
			m_labelUserChallenge.text = "UNKNOWN";	
			AddChild(m_labelUserChallenge);
		}

		if(m_labelUserLevel == null)
		{
			m_labelUserLevel = GLUILabel.Create();
			m_labelUserLevel.SetAnchor(0f, 0.5f);
			m_labelUserLevel.SetPosition(294, 74);
			m_labelUserLevel.fontSize = 24;
			m_labelUserLevel.color = DGUTIL.ToColor("FF9C00");
			m_labelUserLevel.isOutline = true;
			m_labelUserLevel.outlineOffset = 1;
			m_labelUserLevel.outlineColor = DGUTIL.ToColor("663D14");
			m_labelUserLevel.text = "LV 99";	
			AddChild(m_labelUserLevel);
		}

		if(m_labelRanking == null)
		{
			m_labelRanking = GLUILabel.Create();
			m_labelRanking.SetAnchor(0.5f, 0.5f);
			m_labelRanking.SetPosition(70, contentSize.y / 2);
			m_labelRanking.fontSize = 30;
			m_labelRanking.color = DGUTIL.ToColor("FFFFFF");
			m_labelRanking.text = "99999";
			m_labelRanking.isOutline = true;
			m_labelRanking.outlineColor = DGUTIL.ToColor("000000");
			m_labelRanking.outlineOffset = 2;
			AddChild(m_labelRanking);
		}

		if(m_btnClick == null) 
		{
			m_btnClick = GLUIButton.Create();
			m_btnClick.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_orange_normal");
			m_btnClick.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_orange_press");
			m_btnClick.SetRegularSpriteFrame(2, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_disabel_normal");
			m_btnClick.SetAnchor(1f, 0.5f);
			m_btnClick.SetPosition(contentSize.x - 20, contentSize.y / 2);
			m_btnClick.SetScale(160 / m_btnClick.contentSize.x, 100 / m_btnClick.contentSize.y);
			// The handler is attached once, when the button is created, so repeated InitLayer
			// calls don't add duplicate subscriptions.
			m_btnClick.Clicked += new System.EventHandler(OnClickButton_Clicked);
			m_btnClick.SetSound("btn_play_1");
			AddChild(m_btnClick);
		}

		if(m_labelClick == null)
		{
			m_labelClick = GLUILabel.Create();
			m_labelClick.SetAnchor(0.5f, 0.5f);
			// The button is right-anchored 20 from the right edge and scaled to 160 wide, so it
			// spans 620 to 780 and is centred at 700, which equals contentSize.x - 100. The
			// caption therefore sits on the button.
			m_labelClick.SetPosition(contentSize.x - 100, contentSize.y / 2);
			m_labelClick.fontSize = 30;
			m_labelClick.isOutline = true;
			m_labelClick.outlineColor = DGUTIL.ToColor("000000");
			m_labelClick.outlineOffset = 2;
			m_labelClick.alignment = TextAlignment.Center;
			m_labelClick.text = Singleton<SpecManager>.Instance.GetText_Value("ui_challenge_play");
			AddChild(m_labelClick);
		}
	}

	/// <summary>
	/// Needs the labels and button that OnAwake creates. With bBattleType false, the row shows a
	/// date instead of a usable button.
	/// </summary>
	public void InitLayer_LeagueRankBar(STRUCT_LEAGUE tLeague, bool bBattleType = true)
	{
		m_tLeagueData = tLeague;

		// The font shrinks as the rank gains digits: rank 7 gives 50, rank 42 gives 40, rank 512
		// gives 35, and 1000 or more gives 30.
		if(m_tLeagueData.nLeagueRanking < 10)
		{
			m_labelRanking.fontSize = 50;
		}
		else if(m_tLeagueData.nLeagueRanking < 100)		
		{
			m_labelRanking.fontSize = 40;
		}
		else if(m_tLeagueData.nLeagueRanking < 1000)		
		{
			m_labelRanking.fontSize = 35;
		}
		else
		{
			m_labelRanking.fontSize = 30;
		}
		m_labelRanking.text = m_tLeagueData.nLeagueRanking.ToString();
		m_labelUserChallenge.text = string.Format ("{0} {1}{2}", Singleton<SpecManager>.Instance.GetText_Value("ui_challenge_title"), m_tLeagueData.nChallengClearNumber, Singleton<SpecManager>.Instance.GetText_Value("ui_challenge_grade"));
		m_labelUserLevel.text = string.Format ("{0} {1}{2}", Singleton<SpecManager>.Instance.GetText_Value("ui_league_friend_toprank"), m_tLeagueData.nLeagueRankingTop, Singleton<SpecManager>.Instance.GetText_Value("ui_league_grade"));

		// Record mode hides the button and reuses its caption for the registration date and time,
		// each converted to local time, on two lines.
		if (bBattleType == false)
		{
			m_btnClick.visible = false;
			m_labelClick.text = string.Format ("{0}\n{1}",DGUTIL.GetLocalDateTime(m_tLeagueData.nRegisterDate).ToShortDateString(),DGUTIL.GetLocalDateTime(m_tLeagueData.nRegisterDate).ToShortTimeString());
		}
		else
		{
			m_btnClick.visible = true;
			m_labelClick.text = Singleton<SpecManager>.Instance.GetText_Value("ui_challenge_play");

			// With no remaining count, the button stays visible but ignores touches.
			if(MainApp.instance.GamePlayer.tLeagueData.nRemainCount == 0)
			{
				m_btnClick.touchEnabled = false;
			}
			else
			{
				m_btnClick.touchEnabled = true;
			}
		}
	}

	private void Update()
	{
		// A UID of 0 means no user is set, so the lookup is skipped.
		if(m_tLeagueData.nUserUID != 0)
		{
			DGUserImageData slotdata = Singleton<DGUserImageDataManager>.Instance.GetUserImageData(m_tLeagueData.nUserUID.ToString());
			if(slotdata != null && slotdata.IsLoadImage())
			{
				// The frame is replaced only when a loaded frame differs from the current one.
				// Anchor, position and scale are reapplied because the new frame can have a
				// different native size.
				if(m_sprUserImage.spriteFrame != null && m_sprUserImage.spriteFrame != slotdata.GetSpriteFrame(false))
				{
					m_sprUserImage.spriteFrame = slotdata.GetSpriteFrame(false);
					m_sprUserImage.SetAnchor(0f, 0f);
					m_sprUserImage.SetPosition(158, 13);
					m_sprUserImage.SetScale(110 / m_sprUserImage.contentSize.x, 110 / m_sprUserImage.contentSize.y);
				}

				// userData caches the full name, so the label is rewritten only when the name
				// changes; the shown text is shortened with StringResize to 15.
				if(m_labelUserName.userData == null || m_labelUserName.userData != slotdata.strUserName)
				{
					m_labelUserName.text = DGUTIL.StringResize(slotdata.strUserName, 15);
					m_labelUserName.userData = slotdata.strUserName;
				}
			}
		}
	}

	private void OnClickButton_Clicked(object sender, System.EventArgs e)
	{
		HEROLeagueDeckListCommand cmd = new HEROLeagueDeckListCommand();
		// The opponent is whichever user the row holds at click time.
		cmd.nBattleUserUID = m_tLeagueData.nUserUID;
		cmd.Completed += new System.EventHandler(OnDeckListCommand_Completed);
		cmd.Send();
	}

	private void OnDeckListCommand_Completed(object sender, System.EventArgs e)
	{
		HEROLeagueDeckListCommand cmd = (HEROLeagueDeckListCommand)sender;
		Response res = cmd.response;
		HEROLeagueDeckListResponse resLeagueDeckList = res as HEROLeagueDeckListResponse;

		// Success is the string "true". Any other value leaves the screen unchanged.
		if (resLeagueDeckList.strSuccess == "true")
		{
			MainApp.instance.GamePlayer.SetBattleUserData(m_tLeagueData);
			MainApp.instance.GamePlayer.ResetCurrentStageFriend();
			MainApp.instance.GamePlayer.InitBattleFormationList(1);

			// Copies the fetched deck slot by slot. A card UID missing from the player's
			// listCardData becomes 0 in that slot. nBattleFormationList must be at least as long
			// as tLeagueDeckData.
			for(int i = 0; i < MainApp.instance.GamePlayer.tLeagueDeckData.Length; i++)
			{
				if(MainApp.instance.GamePlayer.listCardData.ContainsKey(MainApp.instance.GamePlayer.tLeagueDeckData[i].nCardUID))
				{
					MainApp.instance.GamePlayer.nBattleFormationList[i] = MainApp.instance.GamePlayer.tLeagueDeckData[i].nCardUID;
				}
				else
				{
					MainApp.instance.GamePlayer.nBattleFormationList[i] = 0;
				}
			}
			
			MainApp.instance.GamePlayer.SetCurrentStage(Singleton<SpecManager>.Instance.GetSpec_Stage(2001));
			MainApp.instance.GamePlayer.OpenBattleMain();
		}
	}

	/// <summary>
	/// Hides the base Create so callers get this type; the component's OnAwake then builds the
	/// children.
	/// </summary>
	public new static UILayerLeagueRankBar Create()
	{
		return GLUtil.CreateComponent<UILayerLeagueRankBar>();
	}

}
