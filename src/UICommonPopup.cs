/*
 * Builds a full-screen modal popup with a dimmed backdrop, a framed window, a title bar and three
 * buttons, with every button hidden until one of two init calls shows it. Callers obtain it
 * through Create, let OnAwake build the widgets, then call InitTwoButtonPopup or
 * InitOneButtonPopup to set the title, add a description label and attach click handlers. When a
 * caller passes no handler, the button falls back to OnBackButton_Clicked, which closes the popup.
 * The title bar, title and buttons are positioned from the window sprite m_sprBG_2, so OnAwake
 * must create that sprite before them.
 */
using System;
using LitJson;
using UnityEngine;
using System.IO;

public class UICommonPopup : GLUIPopup
{
	public const int kContentWidth = 1920;
	public const int kContentHeight = 1080;

	GLUIButton m_btnLeft;
	GLUIButton m_btnRight;
	GLUIButton m_btnCenter;

	GLUISprite m_sprBG;
	GLUISprite m_sprBG_2;
	GLUISprite m_sprBG_3;
	
	// 타이틀, 왼쪽버튼, 오른쪽버튼 설명
	GLUILabel			m_labelTitle1;
	GLUILabel			m_labelLeft;
	GLUILabel			m_labelRight;

	public float m_fOffsetX;
	public float m_fOffsetY;

	public UICommonPopup() : base()
	{
	}

	protected override void OnAwake()
	{
		base.OnAwake();

		// The popup covers the whole 1920x1080 virtual canvas and is centred on screen through the
		// 0.5 anchor.
		SetContentSize( kContentWidth, kContentHeight );
		SetAnchor( 0.5f, 0.5f );
		position = GLScreen.virtualSize * 0.5f;

		m_fOffsetX = 640.0f;
		m_fOffsetY = 140.0f;

		if(m_sprBG == null)
		{
			m_sprBG = GLUISprite.Create();
			m_sprBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "BG_pause");
			// Scale maps the frame's native size onto the full content area; a 480x270 frame, for
			// example, gets a scale of 4 on both axes.
			m_sprBG.SetScale(kContentWidth / m_sprBG.contentSize.x, kContentHeight / m_sprBG.contentSize.y );
			AddChild(m_sprBG);
		}

		if (m_sprBG_2 == null)
		{
			m_sprBG_2 = GLUISprite.Create();
			m_sprBG_2.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "board_simple_window");
			// The window is sized to 960x540, half the content area on each axis.
			m_sprBG_2.SetScale((960f / m_sprBG_2.contentSize.x), (540f / m_sprBG_2.contentSize.y));
			m_sprBG_2.SetPosition(480, 270);
			AddChild(m_sprBG_2);
		}

		if(m_sprBG_3 == null)
		{
			m_sprBG_3 = GLUISprite.Create();
			m_sprBG_3.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "board_simple_window_1");
			m_sprBG_3.SetScale((838 / m_sprBG_3.contentSize.x), (72 / m_sprBG_3.contentSize.y));
			// The 838-wide bar placed 60 units in from the 960-wide window leaves margins of 60
			// and 62 on its two sides.
			m_sprBG_3.SetPosition(m_sprBG_2.position.x + 60, m_sprBG_2.position.y + 400);
			AddChild(m_sprBG_3);
		}

		if (m_labelTitle1 == null)
		{
			m_labelTitle1 = GLUILabel.Create();
			m_labelTitle1.fontSize = 40;
			m_labelTitle1.SetAnchor(0.5f, 0.5f);

			// Adding half the bar's 838 width and half its 72 height (36) puts the centre-anchored
			// title in the middle of the bar.
			m_labelTitle1.SetPosition(m_sprBG_3.position.x + (838/2) , m_sprBG_3.position.y + 36);
			m_labelTitle1.text = Singleton<SpecManager>.Instance.GetText_Value("ui_setting_title");
			m_labelTitle1.color = DGUTIL.ToColor("fff837");
			AddChild(m_labelTitle1);
		}

		// 버튼
		if (m_btnLeft == null)
		{
			m_btnLeft = GLUIButton.Create();
			m_btnLeft.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_sky_normal");
			m_btnLeft.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_sky_press");
			// Both side buttons are 320x140; the left one sits 74 in from the window's x and the
			// right one 554 in, exactly 480 (half the window width) further right.
			m_btnLeft.SetPosition(m_sprBG_2.position.x + 74, m_sprBG_2.position.y + 34);
			m_btnLeft.SetScale(320 / m_btnLeft.contentSize.x, 140 / m_btnLeft.contentSize.y);
			m_btnLeft.fontSize = 40;
			m_btnLeft.visible = false;

			AddChild(m_btnLeft);
		}

		if (m_btnRight == null)
		{
			m_btnRight = GLUIButton.Create();
			m_btnRight.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_orange_normal");
			m_btnRight.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_orange_press");
			m_btnRight.SetPosition(m_sprBG_2.position.x + 554, m_sprBG_2.position.y + 34);
			m_btnRight.SetScale(320 / m_btnRight.contentSize.x, 140 / m_btnRight.contentSize.y);
			// This subscription stays in place, so a handler added later by InitTwoButtonPopup
			// runs alongside this close.
			m_btnRight.Clicked += OnBackButton_Clicked;
			m_btnRight.fontSize = 40;
			m_btnRight.visible = false;

			AddChild(m_btnRight);

		}

		// 버튼 텍스트
		if (m_labelLeft == null)
		{
			m_labelLeft = GLUILabel.Create();
			m_labelLeft.fontSize = 60;
			m_labelLeft.SetAnchor(0.5f, 0.5f);
			// Offsetting by 160 and 70, half of the 320x140 button size, centres the text on the
			// left button.
			m_labelLeft.SetPosition(m_btnLeft.position.x + 160 , m_btnLeft.position.y + 70);
			m_labelLeft.text = Singleton<SpecManager>.Instance.GetText_Value("ui_shop_popup_button_2");
			m_labelLeft.color = DGUTIL.ToColor("ffffff");
			m_labelLeft.isOutline = true;
			m_labelLeft.outlineColor = DGUTIL.ToColor("37638d");
			m_labelLeft.outlineOffset = 2;
			AddChild(m_labelLeft);
		}

		if (m_labelRight == null)
		{
			m_labelRight = GLUILabel.Create();
			m_labelRight.fontSize = 60;
			m_labelRight.SetAnchor(0.5f, 0.5f);
			m_labelRight.SetPosition(m_btnRight.position.x + 160, m_btnRight.position.y + 70);
			m_labelRight.text = Singleton<SpecManager>.Instance.GetText_Value("ui_shop_popup_button_1");
			m_labelRight.color = DGUTIL.ToColor("ffffff");
			m_labelRight.isOutline = true;
			m_labelRight.outlineColor = DGUTIL.ToColor("b15216");
			m_labelRight.outlineOffset = 2;
			AddChild(m_labelRight);
		}

		// 버튼1개 팝업
		if (m_btnCenter == null)
		{
			m_btnCenter = GLUIButton.Create();
			m_btnCenter.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_blue_normal");
			m_btnCenter.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_blue_press");
			// With a (0.5, 0) anchor, x = contentSize.x / 2 = 960 centres the single button
			// horizontally on the content.
			m_btnCenter.SetPosition((contentSize.x / 2), m_sprBG_2.position.y + 34);
			m_btnCenter.SetAnchor(0.5f, 0);
			m_btnCenter.SetScale(300 / m_btnCenter.contentSize.x, 130 / m_btnCenter.contentSize.y);
			m_btnCenter.text = Singleton<SpecManager>.Instance.GetText_Value("ui_severerror_btn");
			m_btnCenter.fontSize = 40;
			m_btnCenter.visible = false;

			AddChild(m_btnCenter);
		}
	}

	/// <summary>
	/// Each call creates a new description label and adds new handlers without removing earlier
	/// ones. The side button labels were left visible by OnAwake, so only the buttons need showing
	/// here.
	/// </summary>
	public void InitTwoButtonPopup(string strTitle, string nDesString, EventHandler xLeftEvent, EventHandler xRightEvent)
	{
		m_labelTitle1.text = strTitle;
		m_btnLeft.visible = true;
		m_btnRight.visible = true;

		GLUILabel labelDes = GLUILabel.Create();
		labelDes.text = nDesString;
		labelDes.fontSize = 36;
		// A top-centre anchor at window x + 480 (its horizontal middle) and 370 above it makes the
		// text hang downward from that point.
		labelDes.SetPosition(m_sprBG_2.position.x + 480, m_sprBG_2.position.y + 370);
		labelDes.SetAnchor(0.5F, 1F);
		AddChild(labelDes);

		// 838 matches the title bar width.
		DGUTIL.StringSetSize(labelDes, 838);

		// A null handler means the button just closes the popup.
		if(xLeftEvent != null)
		{
			m_btnLeft.Clicked += xLeftEvent;
		}
		else
		{
			m_btnLeft.Clicked += OnBackButton_Clicked;
		}

		if(xRightEvent != null)
		{
			m_btnRight.Clicked += xRightEvent;
		}
		else
		{
			m_btnRight.Clicked += OnBackButton_Clicked;

		}

	}


	/// <summary>
	/// Side buttons and their labels are hidden so that only the centre button remains; its text
	/// was set in OnAwake.
	/// </summary>
	public void InitOneButtonPopup(string strTitle, string nDesString, EventHandler xCenterEvent = null)
	{
		m_labelLeft.visible = false;
		m_btnLeft.visible = false;

		m_labelRight.visible = false;
		m_btnRight.visible = false;

		m_labelTitle1.text = strTitle;

		m_btnCenter.visible = true;

		GLUILabel labelDes = GLUILabel.Create();
		labelDes.text = nDesString;
		labelDes.fontSize = 36;
		labelDes.SetPosition(m_sprBG_2.position.x + 480, m_sprBG_2.position.y + 370);
		labelDes.SetAnchor(0.5F, 1F);
		AddChild(labelDes);
		DGUTIL.StringSetSize(labelDes, 838);
		
		if(xCenterEvent != null)
		{
			m_btnCenter.Clicked += xCenterEvent;
		}
		else
		{
			m_btnCenter.Clicked += OnBackButton_Clicked;
		}
		
		
	}

	public void Update()
	{

	}

	/// <summary>
	/// Fallback handler for any button without a caller-supplied one.
	/// </summary>
	void OnBackButton_Clicked( object sender, EventArgs e )
	{
		Close(2);
	}

	void OnCloseAniFinished( object sender, EventArgs e )
	{
		Close( 10 );
	}

	void OnCloseButton_Clicked( object sender, EventArgs e )
	{
		// Slides the popup left by one full virtual screen width over 0.2 seconds and closes it
		// only once the move finishes.
		GLMoveBy action = GLMoveBy.Create( this, 0.2f, new Vector2( - GLScreen.virtualSize.x, 0 ) );
		action.Finished += OnCloseAniFinished;
		RunAction( action );
	}

	void OnSubPopup_Closed( object sender, EventArgs e )
	{
		// Re-shows this popup when a child popup reports closing; other senders are ignored.
		if ( sender is GLUIPopup )
		{
			visible = true;
		}
	}

	public static UICommonPopup Create()
	{
		return GLUtil.CreateComponent<UICommonPopup>();
	}
}
