/*
 * Shows one quest as an 820 by 150 row. OnAwake builds every sprite, label and button once.
 * SetMissionInfo then fills them from a quest spec and the player's server-side quest record, and
 * picks a display state: daily reset, completed, reward waiting, or in progress with a gauge.
 * Tapping the row while a reward waits sends a request for the next reward grade, and its
 * completion handler redraws this same row through SetMissionInfo. The board reads the flags that
 * SetMissionInfo sets, so IsComplete, IsReward and GetStructQuest only mean something after that
 * call.
 */
using UnityEngine;


public class UILayerQuestBar : GLUILayer
{
	//해당 퀘스트 ID
    int m_nQuestID;

	//해당 퀘스트 보상단계
	int m_nRewardGrade;

	//퀘스트 이름
	GLUILabel m_labelName;

	//퀘스트 설명 Line1
	GLUILabel m_labelDetailLine1;

	//퀘스트 설명 Line2
	GLUILabel m_labelDetailLine2;
	
	//보상 아이템 종류
	GLUISprite m_sprRewardType;

	//보상 아이템 수량
	GLUILabel m_labelRewardValue;

	//보상 - 라벨
	GLUILabel m_labelRewardTitle;

	//퀘스트 목표수량
	GLUILabel m_labelGoalValue;

	/// <summary>
	/// Transparent button spanning the whole row. It is shown only in the reward-waiting state, so
	/// a tap anywhere on the row claims the reward.
	/// </summary>
	GLUIButton m_btnGetReward;

	//퀘스트 정보
	SPEC_QUEST m_specQuest;
	/// <summary>
	/// Server record from the last SetMissionInfo call that supplied one; the reward request reads
	/// its quest ID and reward grade.
	/// </summary>
	STRUCT_QUEST m_tQuest;

	/// <summary>
	/// The clear and pickup marks share one spot; SetMissionInfo never leaves both visible at once.
	/// </summary>
	GLUISprite m_sprClearMark;	
	GLUISprite m_sprActiveMark;

	bool m_bCompleted;	// 퀘스트 완료누적횟수보다 같거나 크면 완료
	bool m_bIsReward;	// 받지 못한 보상이 있으면 true
	GLUISprite m_sprBG;

	/// <summary>
	/// Three-part gauge. The left cap is 10 wide at x 630. The middle strip starts at 640 and is
	/// stretched to 1.4 units per percent. The right cap at 780 is shown only at 100 percent, where
	/// the strip meets it (100 × 1.4 = 140, and 640 + 140 = 780).
	/// </summary>
	GLUISprite m_sprGague1;
	GLUISprite m_sprGague2;
	GLUISprite m_sprGague3;
	GLUISprite m_sprSImbol;

	/// <summary>
	/// Shortcut button that opens the content linked to the quest, via OnOpenShortCut.
	/// </summary>
	GLUIButton m_btnQuick;

	//=========================================================================
	//
	//=========================================================================
	protected override void OnAwake()
	{
		// Each child below is built only while its field is still null, and starts with
		// placeholder text or hidden, so SetMissionInfo must run before the row shows real data.
		base.OnAwake();
		
		//=====================================================================
		//  기본
		//=====================================================================
		this.SetContentSize(820.0f, 150.0f);

		// Cleared so that, before SetMissionInfo runs, the board sees the row as having no record
		// and no flags.
		m_specQuest = null;
		m_tQuest = null;
		m_bCompleted = false;
		m_bIsReward = false;

		//=====================================================================
		//  Elements & Callbacks
		//=====================================================================

		#region # Design Elements

		//배경 잠긴칸
		m_sprBG = GLUISprite.Create();
		m_sprBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "sprite_quest_normal");	
		// Target size divided by the frame's native contentSize gives the scale; the same pattern
		// sizes every sprite here. This one fills the whole row.
		m_sprBG.SetScale((this.contentSize.x/m_sprBG.contentSize.x), (this.contentSize.y/m_sprBG.contentSize.y));
		
		AddChild(m_sprBG);

		//퀘스트 이름
		if(m_labelName == null)
		{
			m_labelName = GLUILabel.Create();
			m_labelName.SetPosition(168.0f,120.0f);
			m_labelName.fontSize = 34;
			m_labelName.color = DGUTIL.ToColor("325d84");
			m_labelName.SetAnchor(0.0f,0.5f);
			m_labelName.text = "MissionName";
			AddChild(m_labelName);			
		}

		//퀘스트 설명 Line1
		if(m_labelDetailLine1 == null)
		{
			m_labelDetailLine1 = GLUILabel.Create();
			m_labelDetailLine1.SetPosition(180.0f,80.0f);
			m_labelDetailLine1.fontSize = 26;
			m_labelDetailLine1.color = DGUTIL.ToColor("325d84");
			m_labelDetailLine1.SetAnchor(0.0f,0.5f);		
			m_labelDetailLine1.text = "MissionDetail 01";
				
			AddChild(m_labelDetailLine1);
		}
			
		//보상 - 라벨
		if(m_labelRewardTitle == null)
		{
			m_labelRewardTitle = GLUILabel.Create();			
			m_labelRewardTitle.SetPosition(180.0f,36.0f);
			m_labelRewardTitle.fontSize = 24;
			m_labelRewardTitle.color = DGUTIL.ToColor("fea212");
			m_labelRewardTitle.SetAnchor(0.0f,0.5f);		
			m_labelRewardTitle.text = Singleton<SpecManager>.Instance.GetText_Value("ui_quest_reward");
			m_labelRewardTitle.isOutline = true;
			m_labelRewardTitle.outlineColor = DGUTIL.ToColor("fcf895");
			m_labelRewardTitle.outlineOffset = 2.0f;	
			AddChild(m_labelRewardTitle);
		}

		//심볼 아이콘
		if(m_sprSImbol == null)
		{
			m_sprSImbol = GLUISprite.Create();
			m_sprSImbol.SetPosition(74.0f,74.0f);
			m_sprSImbol.SetAnchor(0.5f,0.5f);			
			AddChild(m_sprSImbol);
		}
			
		//보상 아이템 종류
		if(m_sprRewardType == null)
		{
			m_sprRewardType = GLUISprite.Create();
			m_sprRewardType.SetPosition(290.0f,36.0f);
			m_sprRewardType.SetAnchor(0.5f,0.5f);			
			AddChild(m_sprRewardType);
		}
			
		//보상 아이템 수량
		if(m_labelRewardValue == null)
		{
			m_labelRewardValue = GLUILabel.Create();
			m_labelRewardValue.SetAnchor(0.0f, 0.5f);
			m_labelRewardValue.SetPosition(320.0f,36.0f);
			m_labelRewardValue.fontSize = 24;
			m_labelRewardValue.color = DGUTIL.ToColor("ffffff");
			m_labelRewardValue.isOutline = true;
			m_labelRewardValue.outlineColor = DGUTIL.ToColor("000000");
			m_labelRewardValue.outlineOffset = 1.0f;	
			AddChild(m_labelRewardValue);
		}

		////////////////////////////////////////////////////////////////////////////////////////////////////////
		if(m_sprGague1 == null)
		{
			m_sprGague1 = GLUISprite.Create();
			m_sprGague1.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "sprite_quest_gauge_1");	
			m_sprGague1.SetScale((10.0f/m_sprGague1.contentSize.x), (32.0f/m_sprGague1.contentSize.y));
			m_sprGague1.SetPosition(630.0f,100.0f);	
			m_sprGague1.visible = false;
			AddChild(m_sprGague1);
		}

		if(m_sprGague2 == null)
		{
			m_sprGague2 = GLUISprite.Create();
			m_sprGague2.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "sprite_quest_gauge_2");	
			m_sprGague2.SetScale((10.0f/m_sprGague2.contentSize.x), (32.0f/m_sprGague2.contentSize.y));
			m_sprGague2.SetPosition(640.0f,100.0f);	
			m_sprGague2.visible = false;
			AddChild(m_sprGague2);
		}

		if(m_sprGague3 == null)
		{
			m_sprGague3 = GLUISprite.Create();
			m_sprGague3.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "sprite_quest_gauge_3");	
			m_sprGague3.SetScale((10.0f/m_sprGague3.contentSize.x), (32.0f/m_sprGague3.contentSize.y));
			m_sprGague3.SetPosition(780.0f,100.0f);	
			m_sprGague3.visible = false;
			AddChild(m_sprGague3);
		}

		//퀘스트 목표수량
		if(m_labelGoalValue == null)
		{
			m_labelGoalValue = GLUILabel.Create();
			m_labelGoalValue.SetAnchor(0.5f,0.5f);
			m_labelGoalValue.SetPosition(706.0f,116.0f);
			m_labelGoalValue.fontSize = 24;
			m_labelGoalValue.color = DGUTIL.ToColor("ffffff");
			m_labelGoalValue.isOutline = true;
			m_labelGoalValue.outlineColor = DGUTIL.ToColor("000000");
			m_labelGoalValue.outlineOffset = 1.0f;		
			AddChild(m_labelGoalValue);
		}

		if(m_btnGetReward == null)
		{
			m_btnGetReward = GLUIButton.Create();
			m_btnGetReward.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "Transparency");
			// Sized to the full row so the whole bar acts as the claim button when visible.
			m_btnGetReward.SetContentSize(this.contentSize.x, this.contentSize.y);
			m_btnGetReward.visible = false;
			m_btnGetReward.Clicked += onRewardButtonClicked;
			AddChild(m_btnGetReward);
		}

		if(m_sprClearMark == null)
		{
			m_sprClearMark = GLUISprite.Create();
			m_sprClearMark.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "sprite_event_finish");	
			m_sprClearMark.SetScale((120f/m_sprClearMark.contentSize.x), (120f/m_sprClearMark.contentSize.y));
			m_sprClearMark.visible = false;
			m_sprClearMark.SetPosition(660f,20.0f);			
			AddChild(m_sprClearMark);
		}

		if(m_sprActiveMark == null)
		{
			m_sprActiveMark = GLUISprite.Create();
			m_sprActiveMark.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "sprite_event_pickup");	
			m_sprActiveMark.SetScale((120f/m_sprActiveMark.contentSize.x), (120f/m_sprActiveMark.contentSize.y));
			m_sprActiveMark.visible = false;
			m_sprActiveMark.SetPosition(660f,20.0f);
			AddChild(m_sprActiveMark);
		}

		if(m_btnQuick == null)
		{
			m_btnQuick = GLUIButton.Create();
			m_btnQuick.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_sky_normal");	
			m_btnQuick.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_sky_press");
			m_btnQuick.SetPosition(630,24.0f);
			m_btnQuick.SetScale((160.0f/m_btnQuick.contentSize.x), (60.0f/m_btnQuick.contentSize.y));
			m_btnQuick.visible = false;
			m_btnQuick.Clicked += OnOpenShortCut;
			m_btnQuick.text = Singleton<SpecManager>.Instance.GetText_Value("ui_quick_button");
			m_btnQuick.fontSize = 34;
			m_btnQuick.label.color = DGUTIL.ToColor("ffffff");
			m_btnQuick.label.isOutline = true;
			m_btnQuick.label.outlineColor = DGUTIL.ToColor("1c5779");
			m_btnQuick.label.outlineOffset = 2.0f;
			AddChild(m_btnQuick);
		}

		#endregion
	}
	/// <summary>
	/// The board compares this spec's quest number when the same quest ID is added again.
	/// </summary>
	public SPEC_QUEST GetSpecQuest()
	{
		return m_specQuest;
	}
	//=========================================================================
	//=========================================================================
	public void	SetMissionInfo(SPEC_QUEST specQuest, STRUCT_QUEST tQuest, bool bCompletedFlag = false)
	{
		//=====================================================================
		//  Body
		//=====================================================================
		m_nQuestID	= specQuest.nQuestID;
		// Resets the reward flag, claim button, pickup mark and gauge before the branches below
		// decide what to show for the new data.
		m_bIsReward = false;
		m_btnGetReward.visible = false;
		m_sprActiveMark.visible = false;
		m_sprGague1.visible = false;
		m_sprGague2.visible = false;
		m_sprGague3.visible = false;
		m_btnQuick.visible = true;
		m_specQuest = specQuest;
		
		m_sprBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "sprite_quest_normal");
		m_labelName.text = Singleton<SpecManager>.Instance.GetText_Value(m_specQuest.strQuestTitle);

		// The reward icon frame is chosen from the reward goods type and scaled to 40 by 40.
		m_sprRewardType.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), DGDEFINE.GetGoodsTypeIconString(m_specQuest.nQuestRewardType));
		m_sprRewardType.SetScale((40.0f/m_sprRewardType.contentSize.x), (40.0f/m_sprRewardType.contentSize.y));		
		m_labelDetailLine1.text = Singleton<SpecManager>.Instance.GetText_Value(specQuest.strQuestDes);

		m_labelRewardValue.text = " x " + specQuest.nQuestRewardValue.ToString();
		// Without a server record the row shows zero progress, for example 0/10 for a goal of 10.
		m_labelGoalValue.text = string.Format("{0}/{1}",0,specQuest.nQuestValue);

		m_sprSImbol.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), specQuest.strQuestIcon);
		m_sprSImbol.SetScale((80.0f/m_sprSImbol.contentSize.x), (80.0f/m_sprSImbol.contentSize.y));

		// A null record skips all state handling, leaving the zero-progress row with its shortcut
		// button; m_tQuest and m_bCompleted then keep their earlier values.
		if(tQuest != null)
		{
			m_tQuest       = tQuest;
			m_bCompleted   = bCompletedFlag;

			// The count is blanked first. Only the daily-reset path and the in-progress branch
			// with progress above zero write it back.
			m_labelGoalValue.text = string.Format("");
			//오늘의 미션
			if (m_specQuest.nQuestType == 1)
			{
				// Quest type 1 resets daily. Once the player's time in seconds passes the record's
				// reset time, the stored progress is stale, so the row shows zero progress and
				// returns early. m_tQuest and m_bCompleted are already set by then, but the
				// completion, reward and main-type-12 checks are skipped.
				int nNowTime = MainApp.instance.GamePlayer.GetTimeSecond();
				
				if (nNowTime > tQuest.nResetTime)
				{					
					m_labelRewardValue.text = " x " + specQuest.nQuestRewardValue.ToString();
					m_labelGoalValue.text = string.Format("{0}/{1}",0,specQuest.nQuestValue);
						
					m_labelDetailLine1.text = Singleton<SpecManager>.Instance.GetText_Value(specQuest.strQuestDes);
						
					return;
				}
			}

			//퀘스트 이미 깼을때
			if( bCompletedFlag)
			{
				// Completed state: the disabled background and clear mark, with no count, claim
				// button or shortcut.
				m_sprClearMark.visible = true;
				m_sprActiveMark.visible = false;
				m_labelGoalValue.visible = false;
				m_btnGetReward.visible = false;
				m_btnQuick.visible = false;
				m_sprBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "sprite_quest_disable");
			}
			else
			{
				//퀘스트 보상 받지 못했을때
				if( tQuest.nRewardGrade < tQuest.nClearGrade )
				{
					// A reward grade below the clear grade means a cleared grade is unclaimed, for
					// example reward grade 1 with clear grade 2. The row turns active, and
					// m_bIsReward puts it in the board's top band.
					m_sprClearMark.visible = false;
					m_sprActiveMark.visible = true;
					m_btnGetReward.visible = true;
					m_bIsReward = true;
					m_btnQuick.visible = false;
					m_sprBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "sprite_quest_active");
				}
				else
				{
					//퀘스트 보상 받았지만 진행중일때 
					//퀘스트 목표수량
					if(tQuest.nQuestValue >0)
					{
						// Progress of 0 skips this block, leaving the gauge hidden and the count
						// blank.
						m_labelGoalValue.text = string.Format("{0}/{1}",tQuest.nQuestValue, specQuest.nQuestValue);

						// Integer percent, truncated. For 3 of 10 this gives 30, which stretches
						// the middle strip to 42 units. Progress past the goal gives over 100 and
						// a strip longer than 140.
						int a_nRatio =	tQuest.nQuestValue*100/specQuest.nQuestValue;
						if(a_nRatio >= 100)
						{
							m_sprGague3.visible = true;		
						}
						m_sprGague1.visible = true;		
						m_sprGague2.visible = true;		

						m_sprGague2.SetScale( 1.4f*a_nRatio/m_sprGague2.contentSize.x, (32.0f/m_sprGague2.contentSize.y));
					}
				}
			}			
		}

		// Main type 12 hides the shortcut whatever state was chosen above; the daily-reset early
		// return never reaches this line.
		if(specQuest.nQuestMainType == 12)
		{
			m_btnQuick.visible = false;
		}
	}

	//=========================================================================
	//=========================================================================
	void	onRewardButtonClicked ( object sender, System.EventArgs e)
	{
		//=====================================================================
		// Do it.
		//=====================================================================
		if (sender is GLUIButton)
		{
			// Requests the grade right after the last claimed one; the result arrives in
			// OnHEROQuestRewardCommandCompleted.
			HEROQuestRewardCommand command = new HEROQuestRewardCommand();
			command.InitQuestRewardCommand(m_tQuest.nQuestID,m_tQuest.nRewardGrade+1);
			command.Completed += OnHEROQuestRewardCommandCompleted;
			command.Send();
		}
		else
		{
			DGDEFINE.LOG("onRewardButtonClicked sender is ERROR");			
		}
	}
	
	//=========================================================================
	//=========================================================================
	private void OnHEROQuestRewardCommandCompleted(object sender, System.EventArgs e)
	{	
		// The sender is the command this row sent; its response is read as a quest reward
		// response.
		HEROQuestRewardCommand  command	= (HEROQuestRewardCommand)sender;		
		Response		response		= command.response;
		
		HEROQuestRewardResponse commandResponse = response as HEROQuestRewardResponse;
		
		if ( commandResponse.strSuccess == "true")
		{
			// Wraps the single granted reward in a one-element goods array for the notice popup.
			STRUCT_GOODS[] a_tReward = new STRUCT_GOODS[1];
			a_tReward[0] = new STRUCT_GOODS();
			a_tReward[0].nGoodsType = commandResponse.nRewardType;
			a_tReward[0].nGoodsValue = commandResponse.nRewardValue;
			MainApp.instance.GamePlayer.OpenSimpleNoticePopup(a_tReward);
			
			//다음 보상이 있는지 확인 (해당 퀘스트 id, 레그러당 최대 보상까지)
			bool bCheck = false;
	
			
			// Looks for the spec one grade past the one just claimed. If none exists, the current
			// grade's spec is reused and bCheck redraws the row as completed. The quest main
			// screen four parents up is told to hide its new icon for the record's daily flag in
			// two cases: when no next grade exists, and when the next grade's goal exceeds the
			// returned progress.
			SPEC_QUEST specQuest = Singleton<SpecManager>.Instance.GetSpec_Quest(commandResponse.tQuest.nQuestID , commandResponse.tQuest.nRewardGrade+1);
			if(specQuest == null)
			{
				specQuest = Singleton<SpecManager>.Instance.GetSpec_Quest(commandResponse.tQuest.nQuestID , commandResponse.tQuest.nRewardGrade);
				bCheck = true;

				//받지 못한 보상 없을 경우. 
				if(parent.parent.parent.parent is UIQuestMain)
				{
					(parent.parent.parent.parent as UIQuestMain).DisAbleNewIcon(commandResponse.tQuest.nDailyFlag);
				}
			}
			else if( specQuest.nQuestValue > commandResponse.tQuest.nQuestValue)
			{
				(parent.parent.parent.parent as UIQuestMain).DisAbleNewIcon(commandResponse.tQuest.nDailyFlag);
			}

			// Redraws this same row from the server's updated record, so the claim button and
			// flags change without rebuilding the board.
			SetMissionInfo(specQuest,commandResponse.tQuest,bCheck);		
		}
		else
		{
			// On failure, a popup shows the server's error code with the reward type and value
			// from the reply.
			UIQuestRewardPopup uiPopupReward = UIQuestRewardPopup.Create();
			
			uiPopupReward.InitQuestPopup(commandResponse.nErrorCode, commandResponse.nRewardType, commandResponse.nRewardValue);
			uiPopupReward.Open();
		}
	}

	public void OnOpenShortCut(object sender, System.EventArgs e)
	{
		// Needs a spec from SetMissionInfo and a positive shortcut ID; otherwise it only logs.
		if(m_specQuest == null || m_specQuest.nShortCutID <= 0)
		{
			DGDEFINE.LOG("QuestBar error OnOpenShortCut");
			return;
		}
		
		SPEC_SHORTCUT specShortCut =  Singleton<SpecManager>.Instance.GetSpec_ShortCut(m_specQuest.nShortCutID);
		if(specShortCut == null)
		{
			DGDEFINE.LOG("QuestBar error OnOpenShortCut specShortCut is null ");
			return;
		}
		
		MainApp.instance.GamePlayer.OpenShortCut(specShortCut);
	}

	//=========================================================================
	//=========================================================================
	public bool IsComplete()
	{
		// The completion flag passed to the last SetMissionInfo call that had a server record.
		return m_bCompleted;
	}
	public bool IsReward()
	{
		// True only after the reward-waiting branch of SetMissionInfo; each call first resets it
		// to false.
		return m_bIsReward;
	}
	public STRUCT_QUEST GetStructQuest()
	{
		// Null until SetMissionInfo receives a record; the board treats null as a quest with no
		// server data.
		return m_tQuest;
	}
	public bool ISCompletedMission()
	{
		if( m_nRewardGrade == 3)
		{
			return true;
		}
		
		return false;		
	}
	private void OnPopUpCloseEvent(object sender, System.EventArgs e)
	{
		// Stores this layer's parent as the player's last popup; the `as` cast gives null when the
		// parent is not a GLUIPopup.
		MainApp.instance.GamePlayer.m_xLastPopup = this.parent as GLUIPopup;
	}

	//=========================================================================
	//=========================================================================
	public static UILayerQuestBar Create()
	{
		return GLUtil.CreateComponent<UILayerQuestBar>();
	}	
}
