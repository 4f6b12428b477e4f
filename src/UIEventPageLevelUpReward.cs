/*
 * Builds a level-up reward page: a title banner, title and date labels, and a
 * UIEventPageLevelUpRewardBoard at the page origin that holds the reward bars. OnAwake creates the
 * widgets, and InitEventPageLevelUpReward must follow it. That method hands the inherited tEvent
 * and the page size to the board, which rebuilds its bars, and then fills the labels.
 */
using UnityEngine;

// UIEvent : 레벨업 보상.
public class UIEventPageLevelUpReward : UILayerEventPage
{
	private UIEventPageLevelUpRewardBoard  m_layerEventBoard; 
	private GLUILabel           m_labelTitle;       // 이벤트 명.
	private GLUILabel           m_labelEventDate;   // 이벤트 일정.

	protected override void OnAwake()
	{
		base.OnAwake();

		SetContentSize(contentSize.x, contentSize.y);

		GLUISprite sprTitleEvent = GLUISprite.Create();
		sprTitleEvent.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCEvent"), "sprite_event_title_vip");
		sprTitleEvent.SetScale(contentSize.x / sprTitleEvent.contentSize.x, 110.0f / sprTitleEvent.contentSize.y);
		sprTitleEvent.SetPosition(0.0f, 570.0f);
		AddChild(sprTitleEvent);

		if(m_labelTitle == null)
		{
			m_labelTitle = GLUILabel.Create();
			m_labelTitle.SetAnchor(0.5f, 0.5f);
			m_labelTitle.SetPosition(contentSize.x / 2.0f, 640.0f);
			m_labelTitle.fontSize = 34;
			m_labelTitle.color = DGUTIL.ToColor("FEE95F");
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

		// 이벤트 보드.
		if(m_layerEventBoard == null)
		{
			// The board sits at the page origin and takes the page's full size when it is
			// initialised.
			m_layerEventBoard = UIEventPageLevelUpRewardBoard.Create();
			m_layerEventBoard.SetPosition(0.0f, 0.0f);
			AddChild(m_layerEventBoard);
		}

	}

	public void Update()
	{

	}

	// 이벤트 바 초기화 설정.
	public void InitEventPageLevelUpReward()
	{
		// The board is resized to this page and rebuilt from the event on each call.
		m_layerEventBoard.InitLayer_EventVipBoard(tEvent, contentSize.x, contentSize.y);

		// 이벤트 제목 초기화.
		m_labelTitle.text = Singleton<SpecManager>.Instance.GetText_Value(tEvent.strTexitID);
		// A flag of 99 marks an always-open event with fixed text. Otherwise the open and close
		// times are converted to local date strings and joined with a dash.
		if (tEvent.nAlwaysOpenFlag == 99) 
		{
			//상시 오픈 이벤트 (날짜표시 없음)
			m_labelEventDate.text = Singleton<SpecManager>.Instance.GetText_Value("ui_event_always_open");
		}
		else{
			// 이벤트 날짜 설정.
			m_labelEventDate.text = string.Format("{0} - {1}", DGUTIL.GetLocalDateTime(tEvent.nOpenTime), DGUTIL.GetLocalDateTime(tEvent.nCloseTime));
		}
	}

	public static UIEventPageLevelUpReward Create()
	{
		return GLUtil.CreateComponent<UIEventPageLevelUpReward>();
	}
}
