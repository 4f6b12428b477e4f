/*
 * Builds an event page with a title banner, a date line, an introduction text and one reward bar
 * whose button asks the server for a sweep reward. OnAwake creates the widgets once and places the
 * logo, description and button relative to the bar sprite. InitEventPageDayOfWeek then fills them
 * from the inherited tEvent, so it must run after OnAwake, because it dereferences the labels and
 * sprites created there. A button press sends HeroEventSweepGetCommand. On success the completion
 * handler shows the reward popup, passes the new event data to a UIEventMain parent, stores it in
 * tEvent and runs InitEventPageDayOfWeek again, so the button state follows the server's reply.
 */
using System;
using UnityEngine;

// UIEvent : 드랍 이벤트 스테이지.
public class UIEventPageDayOfWeek : UILayerEventPage
{
	private GLUILabel    m_labelTitle;        // 이벤트 명.
	private GLUILabel    m_labelEventDate;    // 이벤트 일정.
	private GLUILabel    m_labelIntroduce;    // 이벤트 설명.
	private GLUISprite   m_sprBar1;           // 바 1.
	private GLUISprite   m_sprLogo;           // 이벤트 아이콘.
	private GLUILabel    m_labelEventDes;     // 이벤트 바 설명.
	public  GLUIButton   m_btnClick;          // 이벤트 버튼.
	private GLUILabel    m_labelClick;        // 버튼 라벨.

	private STRUCT_EVENT m_tEvent;

	protected override void OnAwake()
	{
		base.OnAwake();

		SetContentSize(contentSize.x, contentSize.y);

		GLUISprite sprTitleEvent = GLUISprite.Create();
		sprTitleEvent.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCEvent"), "sprite_event_title_vip");
		// Stretches the banner to the page width and to 110 units high by dividing each target
		// size by the sprite's own size.
		sprTitleEvent.SetScale(contentSize.x / sprTitleEvent.contentSize.x, 110.0f / sprTitleEvent.contentSize.y);
		sprTitleEvent.SetPosition(0.0f, 570.0f);
		AddChild(sprTitleEvent);

		// Each widget is created only while its field is still null, so a repeated OnAwake does
		// not add duplicates.
		if(m_labelTitle == null)
		{
			m_labelTitle = GLUILabel.Create();
			m_labelTitle.SetAnchor(0.5f, 0.5f);
			m_labelTitle.SetPosition(contentSize.x / 2.0f, 640.0f);
			m_labelTitle.fontSize = 34;
			m_labelTitle.color    = DGUTIL.ToColor("FEE95F");
			m_labelTitle.isOutline     = true;
			m_labelTitle.outlineColor  = DGUTIL.ToColor("724702");
			m_labelTitle.outlineOffset = 2.0f;
			AddChild(m_labelTitle);
		}

		if(m_labelEventDate == null)
		{
			m_labelEventDate = GLUILabel.Create();
			m_labelEventDate.SetAnchor(0.5f, 0.5f);
			m_labelEventDate.SetPosition(contentSize.x / 2.0f, 590.0f);
			m_labelEventDate.fontSize = 24;
			m_labelEventDate.color = DGUTIL.ToColor("6FFF57");
			AddChild(m_labelEventDate);
		}

		if(m_labelIntroduce == null)
		{
			m_labelIntroduce = GLUILabel.Create();
			m_labelIntroduce.SetPosition(25.0f, 380.0f);
			m_labelIntroduce.SetAnchor(0.0f, 1.0f);
			m_labelIntroduce.fontSize = 28;
			m_labelIntroduce.color = DGUTIL.ToColor("ffffff");
			m_labelIntroduce.isOutline = true;
			m_labelIntroduce.outlineColor  = DGUTIL.ToColor("000000");
			m_labelIntroduce.outlineOffset = 1.0f;
			m_labelIntroduce.text = Singleton<SpecManager>.Instance.GetText_Value("ui_event_daily_introduce");
			AddChild(m_labelIntroduce);
		}

		// The bar must exist before the logo, description, button and button label below, because
		// their positions are offsets from its position and size.
		if(m_sprBar1 == null)
		{
			m_sprBar1 = GLUISprite.Create();
			m_sprBar1.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCEvent"), "board_event_panel_active");
			m_sprBar1.SetScale(950.0f / m_sprBar1.contentSize.x, 150.0f / m_sprBar1.contentSize.y);
			m_sprBar1.SetPosition(0.0f, 400.0f);
			AddChild(m_sprBar1);
		}

		if(m_sprLogo == null)
		{
			m_sprLogo = GLUISprite.Create();
			m_sprLogo.SetPosition(m_sprBar1.position.x + 20.0f, m_sprBar1.position.y + 10.0f);
			AddChild(m_sprLogo);
		}

		if(m_labelEventDes == null)
		{
			m_labelEventDes = GLUILabel.Create();
			m_labelEventDes.SetAnchor(0.0f, 0.5f);
			m_labelEventDes.SetPosition(m_sprBar1.position.x + 170.0f, m_sprBar1.position.y + 75.0f);
			m_labelEventDes.fontSize = 32;
			m_labelEventDes.font = DGUTIL.CommonFont("CWCL");
			m_labelEventDes.isOutline = true;
			m_labelEventDes.outlineColor  = DGUTIL.ToColor("000000");
			m_labelEventDes.outlineOffset = 2.0f;
			AddChild(m_labelEventDes);
		}

		if(m_btnClick == null)
		{
			m_btnClick = GLUIButton.Create();
			m_btnClick.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_orange_normal");
			m_btnClick.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_orange_press");
			m_btnClick.SetRegularSpriteFrame(2, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_green_normal");
			m_btnClick.SetAnchor(1.0f, 0.5f);
			// Anchored on its right edge 20 units inside the bar's right edge and centered
			// vertically on the bar.
			m_btnClick.SetPosition(m_sprBar1.position.x + m_sprBar1.contentSize.x - 20.0f, m_sprBar1.position.y + m_sprBar1.contentSize.y / 2.0f);
			// Scaled to a 160 by 60 box. With the right edge 20 units in, the button's center sits
			// 100 units in from the bar's right edge, which is where the button label is placed.
			m_btnClick.SetScale(160.0f / m_btnClick.contentSize.x, 60.0f / m_btnClick.contentSize.y);
			m_btnClick.Clicked += new EventHandler(OnSweepGetCommand);
			AddChild(m_btnClick);
		}

		if(m_labelClick == null)
		{
			m_labelClick = GLUILabel.Create();
			m_labelClick.SetAnchor(0.5f, 0.5f);
			m_labelClick.SetPosition(m_sprBar1.position.x + m_sprBar1.contentSize.x - 100.0f, m_sprBar1.position.y + m_sprBar1.contentSize.y / 2.0f);
			m_labelClick.fontSize = 30;
			m_labelClick.isOutline     = true;
			m_labelClick.outlineColor  = DGUTIL.ToColor("000000");
			m_labelClick.outlineOffset = 2.0f;
			// Placeholder text; every branch of InitEventPageDayOfWeek replaces it.
			m_labelClick.text = "보상받기?적용중..?";
			AddChild(m_labelClick);
		}
	}

	/// <summary>
	/// Only a GLUIButton sender starts the request, and the command reports back through
	/// OnSweepGetCommandCompleted.
	/// </summary>
	void OnSweepGetCommand(object sender, EventArgs e)
	{
		if(sender is GLUIButton)
		{
			HeroEventSweepGetCommand commandSweepGet = new HeroEventSweepGetCommand();
			commandSweepGet.Completed += new EventHandler(OnSweepGetCommandCompleted);
			commandSweepGet.Send();
		}
	}

	// 서버 응답 처리.
	public void OnSweepGetCommandCompleted(object sender, EventArgs e)
	{
		// The sender is the command that raised Completed, so its response is read from it.
		HeroEventSweepGetCommand command = (HeroEventSweepGetCommand)sender;
		Response res = command.response;
		HeroEventSweepGetResponse sres = res as HeroEventSweepGetResponse;
		// Success is signalled by the literal string "true"; any other value goes to the error
		// branch.
		if(sres.strSuccess == "true" )
		{
			// 아이템 획듣 팝업.
			MainApp.instance.GamePlayer.OpenSimpleNoticePopup(sres.arrayRewardGoods);
			//이벤트 메인에 재화 갯수 갱신요청!
			if(parent is UIEventMain)
				(parent as UIEventMain).UpdateEventData(sres.tEvent);
			// 이벤트 바 초기화.
			tEvent = sres.tEvent;
			// Rerun with the updated event so that the counter and button state reflect the
			// claimed reward.
			InitEventPageDayOfWeek();
		}
		else
		{
			// On failure the button shows the server's error code and stays disabled.
			m_btnClick.visible = true;
			m_btnClick.text = sres.nErrorCode.ToString();
			m_btnClick.touchEnabled = false;
		}
	}

	public void InitEventPageDayOfWeek()
	{
		// 이벤트 제목 초기화.
		m_labelTitle.text = Singleton<SpecManager>.Instance.GetText_Value(tEvent.strTexitID);
		// The description key is built from the event id; for example, nEventID 16 gives
		// ui_event_daily_des_16.
		m_labelEventDes.text = Singleton<SpecManager>.Instance.GetText_Value("ui_event_daily_des_"+tEvent.nEventID);
		// A flag of 99 marks an always-open event, which gets fixed text instead of a start and
		// end range.
		if (tEvent.nAlwaysOpenFlag == 99) 
		{
			//상시 오픈 이벤트 (날짜표시 없음)
			m_labelEventDate.text = Singleton<SpecManager>.Instance.GetText_Value("ui_event_always_open");
		}
		else
		{
			// 이벤트 날짜 설정.
			m_labelEventDate.text = string.Format("{0} - {1}", DGUTIL.GetLocalStartTime(), DGUTIL.GetLocalEndTime());
		}
		
		// 이벤트 로고 초기화.
		if(m_sprLogo.spriteFrame == null)
		{
			// Set only while the logo has no frame, so repeated calls keep the first icon; the
			// frame is scaled to 130 by 130.
			m_sprLogo.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCEvent"), tEvent.strIcon);
			m_sprLogo.SetScale(130.0f / m_sprLogo.contentSize.x, 130.0f / m_sprLogo.contentSize.y);
		}

		// Event id 16 gets a claimable button with a counter. Every other id shows the apply text
		// with the button disabled.
		if(tEvent.nEventID == 16)
		{
			int nRewardTemp = 0;
			// The reward grade counts only while nNextRewardTime is still ahead of the player's
			// current time, and drops to 0 once that time passes. For example, grade 1 with a
			// future time gives 1, which disables the button and appends (1/1). The same grade
			// after that time gives (0/1) and an enabled button.
			if(tEvent.nNextRewardTime > MainApp.instance.GamePlayer.GetTimeSecond())
			{
				nRewardTemp = tEvent.nRewardGrade;
			}
			if(1 <= nRewardTemp)
			{
				m_btnClick.touchEnabled = false;
				m_labelClick.text = Singleton<SpecManager>.Instance.GetText_Value("ui_event_button_2");
			}
			else
			{
				m_btnClick.touchEnabled = true;
				m_labelClick.text = Singleton<SpecManager>.Instance.GetText_Value("ui_event_button_1");
			}
			// Appends the counter line to the description set above, with a fixed maximum of 1.
			m_labelEventDes.text = string.Format("{0}\n{1}({2}/{3})", m_labelEventDes.text, Singleton<SpecManager>.Instance.GetText_Value("ui_event_buy_stamina_count"), nRewardTemp, 1);
		}
		else
		{
			m_labelClick.text = Singleton<SpecManager>.Instance.GetText_Value("ui_event_apply");
			m_btnClick.touchEnabled = false;
		}
	}

	public static UIEventPageDayOfWeek Create()
	{
		return GLUtil.CreateComponent<UIEventPageDayOfWeek>();
	}
}
