using UnityEngine;

public class UISimpleChatting : GLUILayer
{
	
	//변수 선언
	private GLUIButton		m_btnClick;
	private GLUILabel		m_labelChatting;
	private GLUISprite		m_sprMark;
	private GLUISprite		m_sprBG;
	//======================================================================================
	// Use this for initialization
	protected override void OnAwake()
	{
		base.OnAwake ();

		SetContentSize(820.0f, 60.0f);
		
		//위젯 초기화
		//바탕


		if (m_sprBG == null)
		{
			m_sprBG		= GLUISprite.Create();
			m_sprBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), 
									"BG_darkgray");
			// Scale is target size over frame size, so the background always fills the 820 by 60
			// strip.
			m_sprBG.SetScale( 820.0f / m_sprBG.contentSize.x, 60.0f / m_sprBG.contentSize.y);
			AddChild(m_sprBG);
		}
		
		//채팅 라벨 
		if (m_labelChatting == null)
		{
			m_labelChatting	= GLUILabel.Create();
			// The label starts 80 units in, leaving space on the left for the mark icon.
			m_labelChatting.SetPosition(80.0f, 15.0f);
			m_labelChatting.fontSize	= 30;
			m_labelChatting.color	= DGUTIL.ToColor("33DDBB");
			AddChild(m_labelChatting);
		}


		if (m_sprMark == null)
		{
			m_sprMark							= GLUISprite.Create();
			m_sprMark.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCLobby"), 
							"button_lobby_chatting_normal");
			AddChild(m_sprMark);
		}

		if (m_btnClick == null)
		{
			m_btnClick	= GLUIButton.Create();
			m_btnClick.SetRegularSpriteFrame(0,Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "Transparency");
			m_btnClick.SetRegularSpriteFrame(1,Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "Transparency");
			// Given the strip's full 820 by 60 size with transparent frames, so a tap anywhere on
			// the strip reaches OnClickButton_Clicked.
			m_btnClick.SetContentSize(820.0f, 60.0f);
			m_btnClick.Clicked	+= OnClickButton_Clicked;
			AddChild(m_btnClick);
		}
		
	}

	// Update is called once per frame
	public void Update()
	{

	}

	public void ClickCheck(bool bClickCheck)
	{
		// True shows the normal icon frame and false shows the disabled one; the button stays
		// clickable either way.
		if (bClickCheck)
		{
						m_sprMark.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCLobby"), 
							"button_lobby_chatting_normal");

		}
		else
		{

			m_sprMark.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCLobby"), 
							"button_lobby_chatting_disable");
		}
	}

	private void OnClickButton_Clicked(object sender, System.EventArgs e)
	{
		// In any player state other than 1 the tap is ignored.
		if (MainApp.instance.GamePlayer.GetPlayerState() == 1)
		{
			(MainApp.instance.scene as MainScene).OpenChatting();
		}
	}

	public void InitSimpleChatting(string strChattingMessage)
	{
		m_labelChatting.text					= strChattingMessage;
		MainApp.instance.GamePlayer.AddChatting(strChattingMessage);
		
		// Fits the label to a 730-unit width; it runs after the text is set because the fit
		// depends on the new string.
		DGUTIL.StringResize(m_labelChatting, 730.0f);
	}


	//============================================================================================================
	/// <summary>
	/// Creates a blank new instance of the <see cref="UISimpleChatting"/> class.
	/// </summary>
	public static UISimpleChatting Create()
	{
		return GLUtil.CreateComponent<UISimpleChatting>();
	}
}
