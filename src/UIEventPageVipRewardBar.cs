/*
 * Draws one VIP reward row: a background, a title, an invisible full-size click button, reward
 * icons and a finish or pickup mark. OnAwake builds the fixed children. InitLayer_EventBar then
 * fills them from a reward spec and the event state, and decides from the player's VIP grade, the
 * next reward time and one bit of nRewardGrade whether the row can be claimed. A click sends a
 * reward command for the row's grade. On success the reward popup opens, a UIEventMain ancestor
 * receives the new event data, and the row re-initialises itself with that data.
 */
using UnityEngine;

public class UIEventPageVipRewardBar : GLUILayer
{
	private GLUISprite m_sprMainBG;
	
	public GLUIButton m_btnClick;
	private GLUILabel m_labelClick;
	private GLUILabel m_labelSender;
	private GLUILabel m_labelCreateDate;
	private GLUILabel m_labelDeleteDate;
	
	private GLUILabel m_labelTitle;
	
	private SPEC_EVENT_VIP m_specVipReward;
	private UILayerGoodsIcon[] m_layerGoodsIcon;
	
	private GLUISprite m_sprClearMark;
	private GLUISprite m_sprActiveMark;
	
	public UIEventPageVipRewardBar()
	{

	}

	/// <summary>
	/// Each child is created only while its field is still null, so a repeated OnAwake does not add
	/// a second copy.
	/// </summary>
	protected override void OnAwake()
	{
		base.OnAwake();
		SetContentSize(950, 180);
		m_specVipReward = new SPEC_EVENT_VIP();
		
		if(m_sprMainBG == null)
		{
			m_sprMainBG = GLUISprite.Create();
			m_sprMainBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCEvent"),"board_event_panel_active");
			m_sprMainBG.SetAnchor(0.5f,0.5f);
			m_sprMainBG.SetPosition(this.contentSize.x/2f, this.contentSize.y/2f);
			// Stretches the background from its native size to the full 950 by 180 row; for
			// example, a 475-wide frame gets an x scale of 2.
			m_sprMainBG.SetScale(this.contentSize.x/m_sprMainBG.contentSize.x, this.contentSize.y/m_sprMainBG.contentSize.y);
			AddChild(m_sprMainBG);
		}
		
		if(m_labelTitle == null)
		{
			m_labelTitle = GLUILabel.Create();
			m_labelTitle.SetAnchor(0,0.5f);
			m_labelTitle.SetPosition(20,162);
			m_labelTitle.fontSize = 24;
			m_labelTitle.font = DGUTIL.CommonFont("CWCL");
			m_labelTitle.text = "ADD VALUE";
			m_labelTitle.isOutline = true;
			m_labelTitle.outlineColor = DGUTIL.ToColor("000000");
			m_labelTitle.outlineOffset = 2;
			AddChild(m_labelTitle);
		}
		
		if(m_btnClick == null)
		{
			m_btnClick = GLUIButton.Create();
			m_btnClick.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"),"Transparency");
			// Sizing the button to the whole row makes the entire row the click target.
			m_btnClick.SetContentSize(contentSize.x,contentSize.y);
			m_btnClick.Clicked += OnClickButton_Clicked;
			AddChild(m_btnClick);
		}
		
		if(m_labelClick == null)
		{
			m_labelClick = GLUILabel.Create();
			m_labelClick.SetAnchor(1,0.5f);
			m_labelClick.SetPosition(this.contentSize.x-40, this.contentSize.y/2f);
			m_labelClick.fontSize = 40;
			m_labelClick.isOutline = true;
			m_labelClick.outlineColor = DGUTIL.ToColor("000000");
			m_labelClick.outlineOffset = 2;
			AddChild(m_labelClick);
		}
		
		if(m_sprClearMark == null)
		{
			m_sprClearMark = GLUISprite.Create();
			m_sprClearMark.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"),"sprite_event_finish");
			// Dividing 120 by the native size makes each mark 120 by 120 whatever its frame size.
			// Both marks share one position, and the code below turns on at most one of them.
			m_sprClearMark.SetScale(120f/m_sprClearMark.contentSize.x, 120f/m_sprClearMark.contentSize.y);
			m_sprClearMark.SetPosition(780, 30);
			AddChild(m_sprClearMark);
			m_sprClearMark.visible = false;
		}
		
		if(m_sprActiveMark == null)
		{
			m_sprActiveMark = GLUISprite.Create();
			m_sprActiveMark.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"),"sprite_event_pickup");
			m_sprActiveMark.SetScale(120f/m_sprActiveMark.contentSize.x, 120f/m_sprActiveMark.contentSize.y);
			m_sprActiveMark.SetPosition(780, 30);
			AddChild(m_sprActiveMark);
			m_sprActiveMark.visible = false;
		}
	}
	
	/// <summary>
	/// If the spec is null or its grade is negative, only a log line results. With a null event,
	/// the row gets a title and icons but keeps the click state it had before.
	/// </summary>
	public void InitLayer_EventBar(SPEC_EVENT_VIP specEventVIP, STRUCT_EVENT tEvent)
	{
		if(specEventVIP != null && specEventVIP.nVipGrade >= 0)
		{
			m_specVipReward = specEventVIP;

			m_labelTitle.text = specEventVIP.nVipGrade+"보상? 관련 스트링!";
			
			// Counts the positive reward types; the icon loop then takes that many entries from
			// index 0. For example, types {3,5,0} give icons for 3 and 5.
			int arrNum = 0;
			for(int i=0;i<specEventVIP.nRewardType.Length;i++)
			{
				if(specEventVIP.nRewardType[i] > 0)
				{
					arrNum = arrNum + 1;
				}
			}
			
			m_layerGoodsIcon = new UILayerGoodsIcon[arrNum];
			
			for(int i=0;i<arrNum;i++)
			{
				m_layerGoodsIcon[i] = UILayerGoodsIcon.Create();
				m_layerGoodsIcon[i].SetAnchor(0f,0f);
				// Icons run left to right from x=20 in steps of 140: 20, 160, 300 and so on.
				m_layerGoodsIcon[i].SetPosition(20+i*140, 10);
				m_layerGoodsIcon[i].initLayer_GoodsIcon(specEventVIP.nRewardType[i],specEventVIP.nRewardValue1[i],specEventVIP.nRewardvalue2[i]);
				AddChild(m_layerGoodsIcon[i]);
			}
			
			if (tEvent != null)
			{
				// A player below this row's VIP grade gets a disabled row with an explanatory
				// label, and the method returns before the claim logic runs.
				if(MainApp.instance.GamePlayer.GetSpecVip().nVipGrade < specEventVIP.nVipGrade)
				{
					m_labelTitle.text = "VIP "+specEventVIP.nVipGrade;
					m_btnClick.touchEnabled = false;
					m_labelClick.text = "VIP 레벨 부족";
					return;
				}
				int nRetNextReward = 1;
				
				// Once the current time has passed nNextRewardTime, the row counts as claimable
				// (0) whatever the mask holds.
				if(MainApp.instance.GamePlayer.GetTimeSecond() > tEvent.nNextRewardTime)
				{
					nRetNextReward = 0;
				}
				else
				{
					// Otherwise nRewardGrade is read as a bitmask, and bit g for grade g decides
					// the row. A mask below 2^g cannot have bit g set, so the row is claimable.
					// For larger masks, the digit for bit g is read from the end of the binary
					// string. With mask 5 ("101"), grade 2 reads index 0, which is '1' (cleared),
					// and grade 1 reads index 1, which is '0' (claimable).
					string strBinary = System.Convert.ToString(tEvent.nRewardGrade,2);
					
					if (System.Math.Pow(2, specEventVIP.nVipGrade) <= tEvent.nRewardGrade)
					{
						if (strBinary.Length > 0)
						{
							nRetNextReward = int.Parse (strBinary.Substring (strBinary.Length - specEventVIP.nVipGrade - 1, 1));
						}
					}
					else
					{
						nRetNextReward = 0;	// give
					}
				}
				
				// A result of 0 enables the click and shows the pickup mark; any other value
				// disables the click and shows the finish mark. The click label is hidden in both
				// cases.
				if(nRetNextReward == 0)
				{
					m_labelTitle.text = "VIP "+specEventVIP.nVipGrade;
					m_btnClick.touchEnabled = true;
					m_sprClearMark.visible = false;
					m_sprActiveMark.visible = true;
					m_labelClick.visible = false;
				}
				else
				{
					m_labelTitle.text = "VIP "+specEventVIP.nVipGrade;
					m_btnClick.touchEnabled = false;
					m_sprClearMark.visible = true;
					m_sprActiveMark.visible = false;
					m_labelClick.visible = false;
				}
			}
		}
		else
		{
			Debug.Log ("InitLayer_EventBar specEventVIP error.");
		}
	}
	
	void OnClickButton_Clicked(object sender, System.EventArgs e)
	{
		HeroEventVipRewardCommand tCommand = new HeroEventVipRewardCommand();
		tCommand.Completed += OnCmdVipRewardCompleted;
		// The request carries only the grade from the last spec accepted by InitLayer_EventBar, or
		// from the blank spec set in OnAwake if none was accepted.
		tCommand.intVipRewardCmd(m_specVipReward.nVipGrade);
		tCommand.Send();
	}
	
	void OnCmdVipRewardCompleted(object sender, System.EventArgs e )
	{
		HeroEventVipRewardCommand command = (HeroEventVipRewardCommand)sender;
		
		Response response = command.response;
		HeroEventVipRewardResponse resp = response as HeroEventVipRewardResponse;
		
		// Success is signalled only by the exact string "true".
		if(resp.strSuccess == "true")
		{
			MainApp.instance.GamePlayer.OpenSimpleNoticePopup(resp.arrayRewardGoods);

			// UIEventMain is expected five parents up. If the hierarchy differs, that update is
			// skipped, but the row still refreshes itself from the response.
			if(this.parent.parent.parent.parent.parent is UIEventMain)
			{
				UIEventMain parentPanel = this.parent.parent.parent.parent.parent as UIEventMain;
				parentPanel.UpdateEventData(resp.tEvent);
			}
			InitLayer_EventBar(m_specVipReward, resp.tEvent);
		}
		else
		{
			// On failure the error code replaces the button text, and the row stays disabled until
			// it is initialised again.
			this.m_btnClick.text = resp.nErrorCode.ToString();
			this.m_btnClick.touchEnabled = false;
		}
	}
	
	public static UIEventPageVipRewardBar Create()
	{
		return	GLUtil.CreateComponent< UIEventPageVipRewardBar > ();
	}
}
