/*
 * Shows one row of the level-up reward list: the required level, an icon per reward, and a mark
 * telling whether the reward is claimable or already cleared. InitLayer_EventBar stores the spec
 * and picks the state from the player's level and the event's nRewardGrade bit mask. A tap
 * anywhere on the row sends HeroEventLevelRewardCommand with the spec's nIndex. On a successful
 * reply the handler updates a UIEventMain found five parents up, then calls InitLayer_EventBar
 * again with the stored spec and the new event.
 */
using System;
using UnityEngine;

// UIEvent : 레벨업 보상 바.
public class UIEventPageLevelUpRewardBar : GLUILayer
{
	private GLUISprite m_sprMainBG;
	public  GLUIButton m_btnClick;
	private GLUILabel  m_labelClick;
	private GLUILabel  m_labelSender;
	private GLUILabel  m_labelCreateDate;
	private GLUILabel  m_labelDeleteDate;
	private GLUILabel  m_labelTitle;
		
	private UILayerGoodsIcon[] m_layerGoodsIcon;	// 재화나 다른 정보들을 가진 아이콘 레이어.
	private SPEC_EVENT_LEVEL_UP m_specLevelUpReward;				// 스팩 정보.
	private GLUISprite m_sprClearMark;
	private GLUISprite m_sprActiveMark;

	protected override void OnAwake()
	{
		base.OnAwake();

		SetContentSize(950.0f, 180.0f);
		// An empty spec is kept until InitLayer_EventBar stores the real one, so the click handler
		// always has a spec to read nIndex from.
		m_specLevelUpReward = new SPEC_EVENT_LEVEL_UP();

		if(m_sprMainBG == null)
		{
			m_sprMainBG = GLUISprite.Create();
			m_sprMainBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCEvent"), "board_event_panel_active");
			m_sprMainBG.SetAnchor(0.5f, 0.5f);
			m_sprMainBG.SetPosition(contentSize.x / 2.0f, contentSize.y / 2.0f);
			m_sprMainBG.SetScale(contentSize.x / m_sprMainBG.contentSize.x, contentSize.y / m_sprMainBG.contentSize.y);
			AddChild(m_sprMainBG);
		}

		if(m_labelTitle == null)
		{
			m_labelTitle = GLUILabel.Create();
			m_labelTitle.SetAnchor(0.0f, 0.5f);
			m_labelTitle.SetPosition(20.0f, 162.0f);
			m_labelTitle.fontSize = 24;
			m_labelTitle.font = DGUTIL.CommonFont("CWCL");
			m_labelTitle.text = "ADD VALUE";
			m_labelTitle.isOutline = true;
			m_labelTitle.outlineColor  = DGUTIL.ToColor("000000");
			m_labelTitle.outlineOffset = 2.0f;
			AddChild(m_labelTitle);
		}

		if(m_btnClick == null)
		{
			m_btnClick = GLUIButton.Create();
			// A transparent frame sized to the whole bar makes the entire row act as the button.
			m_btnClick.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "Transparency");
			m_btnClick.SetContentSize(contentSize.x, contentSize.y);
			m_btnClick.Clicked += new EventHandler(OnClickButton_Clicked);
			AddChild(m_btnClick);
		}

		if(m_labelClick == null)
		{
			m_labelClick = GLUILabel.Create();
			m_labelClick.SetAnchor(1.0f, 0.5f);
			m_labelClick.SetPosition(contentSize.x - 40.0f, contentSize.y / 2.0f);
			m_labelClick.fontSize = 40;
			m_labelClick.isOutline     = true;
			m_labelClick.outlineColor  = DGUTIL.ToColor("000000");
			m_labelClick.outlineOffset = 2.0f;
			AddChild(m_labelClick);
		}

		if(m_sprClearMark == null)
		{
			m_sprClearMark = GLUISprite.Create();
			m_sprClearMark.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "sprite_event_finish");
			m_sprClearMark.SetScale(120.0f / m_sprClearMark.contentSize.x, 120.0f / m_sprClearMark.contentSize.y);
			// The clear and active marks share one spot and start hidden; InitLayer_EventBar shows
			// at most one of them.
			m_sprClearMark.SetPosition(780.0f, 30.0f);
			AddChild(m_sprClearMark);
			m_sprClearMark.visible = false;
		}

		if(m_sprActiveMark == null)
		{
			m_sprActiveMark = GLUISprite.Create();
			m_sprActiveMark.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "sprite_event_pickup");
			m_sprActiveMark.SetScale(120.0f / m_sprActiveMark.contentSize.x, 120.0f / m_sprActiveMark.contentSize.y);
			m_sprActiveMark.SetPosition(780.0f, 30.0f);
			AddChild(m_sprActiveMark);
			m_sprActiveMark.visible = false;
		}
	}

	// EventBar 정보 설정.
	public void InitLayer_EventBar(SPEC_EVENT_LEVEL_UP specEventLevelUp, STRUCT_EVENT tEvent)
	{
		// A null spec or a negative level only logs a message and leaves the bar unchanged.
		if(specEventLevelUp != null && specEventLevelUp.nLevel >= 0)
		{
			m_specLevelUpReward = specEventLevelUp;
			m_labelTitle.text = specEventLevelUp.nLevel.ToString() + "보상? 관련 스트링!";
			int nReward = 0;
			// Counts the reward slots that have a positive type.
			for(int i = 0; i < specEventLevelUp.nRewardType.Length; i++)
			{
				if(specEventLevelUp.nRewardType[i] > 0)
				{
					nReward++;
				}
			}

			// 재화 아이콘 설정.
			m_layerGoodsIcon = new UILayerGoodsIcon[nReward];
			// Icons are taken from the first nReward slots, so the positive types are expected to
			// lead the arrays. Each icon sits 140 units right of the previous one; for example,
			// types {3, 5, 0} give two icons at x 20 and 160.
			for(int i = 0; i < nReward; i++)
			{
				m_layerGoodsIcon[i] = UILayerGoodsIcon.Create();
				m_layerGoodsIcon[i].SetAnchor(0.0f, 0.0f);
				m_layerGoodsIcon[i].SetPosition(20.0f + i * 140, 10.0f);
				m_layerGoodsIcon[i].initLayer_GoodsIcon(specEventLevelUp.nRewardType[i], specEventLevelUp.nRewardValue1[i], specEventLevelUp.nRewardvalue2[i]);
				AddChild(m_layerGoodsIcon[i]);
			}

			// Without event data the row keeps its level text and no claim state is set.
			if(tEvent != null)
			{
				// Below the required level the button is hidden and the label reports the missing
				// level.
				if(MainApp.instance.GamePlayer.GetUserLevel() < specEventLevelUp.nLevel)
				{
					m_labelTitle.text = Singleton<SpecManager>.Instance.GetText_Value("ui_event_level_up_lv") + specEventLevelUp.nLevel.ToString();
					m_btnClick.visible = false;
					m_labelClick.text = Singleton<SpecManager>.Instance.GetText_Value("ui_level_lack");
				}
				else
				{
					int nRewardCheck = 1;
					string sRewardCheck = Convert.ToString(tEvent.nRewardGrade,2);
					// Bit nIndex of nRewardGrade decides the state. The grade must be at least
					// 2^nIndex for its binary string to reach that bit; smaller values count as 0.
					// For example, grade 5 is 101: nIndex 1 reads the middle 0, nIndex 2 reads the
					// leading 1, and nIndex 3 fails the test 8 <= 5, so it gives 0.
					if(Math.Pow(2, specEventLevelUp.nIndex) <= tEvent.nRewardGrade)
					{
						if(sRewardCheck.Length > 0)
						{
							nRewardCheck = int.Parse(sRewardCheck.Substring(sRewardCheck.Length - specEventLevelUp.nIndex - 1, 1));
						}
					}
					else
					{
						nRewardCheck = 0;
					}


					// A 0 enables the row and shows the active mark; a 1 disables it and shows the
					// clear mark.
					if(nRewardCheck == 0)
					{
						m_labelTitle.text = Singleton<SpecManager>.Instance.GetText_Value("ui_event_level_up_lv") + specEventLevelUp.nLevel.ToString();
						m_btnClick.touchEnabled = true;
						m_sprClearMark.visible  = false;
						m_sprActiveMark.visible = true;
						m_labelClick.visible    = false;
					}
					else
					{
						m_labelTitle.text = Singleton<SpecManager>.Instance.GetText_Value("ui_event_level_up_lv") + specEventLevelUp.nLevel.ToString();
						m_btnClick.touchEnabled = false;
						m_sprClearMark.visible  = true;
						m_sprActiveMark.visible = false;
						m_labelClick.visible    = false;
					}
				}
			}

		}
		else
		{
			Debug.Log("InitLayer_EventBar specEventVIP error.");
		}
	}
	
	void OnClickButton_Clicked(object sender, EventArgs e)
	{
		HeroEventLevelRewardCommand commandRewardGet = new HeroEventLevelRewardCommand();
		commandRewardGet.Completed += new EventHandler(OnCmdVipRewardCompleted);
		// The stored spec's nIndex tells the server which reward is claimed.
		commandRewardGet.intLevelRewardCmd(m_specLevelUpReward.nIndex);
		commandRewardGet.Send();
	}
	
	private void OnCmdVipRewardCompleted(object sender, EventArgs e)
	{
		HeroEventLevelRewardCommand command = (HeroEventLevelRewardCommand)sender;
		Response res = command.response;
		HeroEventLevelRewardResponse sres = res as HeroEventLevelRewardResponse;
		if(sres.strSuccess == "true")
		{
			// 아이템 획듣 팝업.
			MainApp.instance.GamePlayer.OpenSimpleNoticePopup(sres.arrayRewardGoods);
			// The event main page is looked up five levels above this bar, and receives the
			// updated event data only if it is found there.
			if(parent.parent.parent.parent.parent is UIEventMain)
				(parent.parent.parent.parent.parent as UIEventMain).UpdateEventData(sres.tEvent);
			InitLayer_EventBar(m_specLevelUpReward, sres.tEvent);
		}
		else
		{
			// On failure the button shows the server's error code and stops taking touches.
			m_btnClick.visible = true;
			m_btnClick.text = sres.nErrorCode.ToString();
			m_btnClick.touchEnabled = false;
		}
	}



	public static UIEventPageLevelUpRewardBar Create()
	{
		return GLUtil.CreateComponent<UIEventPageLevelUpRewardBar>();
	}

}
