/*
 * Shows a page for an event that is not running. It has a title banner, a title label that
 * InitEventPageNotFound fills from tEvent.strTexitID, and a fixed notice centered on the page.
 * OnAwake must run before InitEventPageNotFound, which writes to the label created there.
 */
using UnityEngine;

// UIEvent : 해당 이벤트 없음.
public class UIEventPageNotFound : UILayerEventPage
{
	private GLUILabel    m_labelNotice;       // 해당 이벤트 없음.
	private GLUILabel    m_labelTitle;        // 이벤트 명.

	protected override void OnAwake()
	{
		base.OnAwake();

		SetContentSize(contentSize.x, contentSize.y);

		GLUISprite sprTitleEvent = GLUISprite.Create();
		sprTitleEvent.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCEvent"), "sprite_event_title_vip");
		sprTitleEvent.SetScale(contentSize.x / sprTitleEvent.contentSize.x, 110.0f / sprTitleEvent.contentSize.y);
		sprTitleEvent.SetPosition(0.0f, 570.0f);
		AddChild(sprTitleEvent);

		// Created only while the field is null, so repeated OnAwake calls do not stack labels.
		if(m_labelTitle == null)
		{
			m_labelTitle = GLUILabel.Create();
			m_labelTitle.SetAnchor(0.5f, 0.5f);
			m_labelTitle.SetPosition(contentSize.x / 2.0f, 640.0f);
			m_labelTitle.fontSize = 34;
			m_labelTitle.color    = DGUTIL.ToColor("FEE95F");
			m_labelTitle.isOutline = true;
			m_labelTitle.outlineColor = DGUTIL.ToColor("724702");
			m_labelTitle.outlineOffset = 2.0f;
			AddChild(m_labelTitle);
		}

		if(m_labelNotice == null)
		{
			m_labelNotice = GLUILabel.Create();
			m_labelNotice.fontSize = 40;
			m_labelNotice.text = "종료된 이벤트? 닫힌이벤트? 관련스트링?\n어째뜬 진행중인 이벤트 아닐때요 ㅎㅎ";
			// The half-size position combined with the 0.5 anchor centers the notice on the page.
			m_labelNotice.SetPosition(base.contentSize.x / 2, base.contentSize.y / 2);
			m_labelNotice.SetAnchor(0.5f, 0.5f);
			m_labelNotice.alignment = TextAlignment.Center;
			AddChild(m_labelNotice);
		}
	}

	public void Update()
	{

	}

	// 이벤트 바 초기화 설정.
	public void InitEventPageNotFound()
	{
		// 이벤트 제목 초기화.
		m_labelTitle.text = Singleton<SpecManager>.Instance.GetText_Value(tEvent.strTexitID); 
	}

	public static UIEventPageNotFound Create()
	{
		return GLUtil.CreateComponent<UIEventPageNotFound>();
	}
}
