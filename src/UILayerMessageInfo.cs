/*
 * Popup that shows one server message with a title, a description and a goods icon, centred on a
 * 1920 by 1080 layer. OnAwake builds the letter box, three buttons, two labels and the icon, all
 * placed relative to m_fOffsetX and m_fOffsetY. InitMessageInfo fills them from a message and must
 * run before the centre button is pressed, because OnGetReward_Clicked reads the stored message.
 * The centre button sends a HEROMessageRewardCommand, and its completion handler hides the popup,
 * refreshes a UIMessageMain parent and opens a notice listing the granted goods. The right button
 * only hides the popup.
 */
using UnityEngine;

public class UILayerMessageInfo : GLUILayer 
{
	// ------------------------------------------------------------
	// member
	// ------------------------------------------------------------
	public const int kContentWidth = 1920;
	public const int kContentHeight = 1080;

	GLUIButton m_btnLeft                							= null;
	GLUIButton m_btnRight               							= null;
	GLUIButton m_btnCenter               							= null;

	/// <summary>
	/// These are the bottom-left offsets of the 940 by 760 letter box, and every child position is
	/// computed from them. With 490, the box spans x 490 to 1430, centred in the 1920 width.
	/// </summary>
	public float m_fOffsetX											= 0f;
	public float m_fOffsetY											= 0f;

	public bool m_bBuy 												= false;
	private int m_nBuyGoodsType 									= 0;
	private int m_nBuyGoodsValue 									= 0;

	GLUILabel 	m_labelTitle										= null;
	GLUILabel 	m_labelDes											= null;
	UILayerGoodsIcon m_xGoodIcon									= null;

	/// <summary>
	/// The message currently shown, read by OnGetReward_Clicked; it stays null until
	/// InitMessageInfo receives a non-null message.
	/// </summary>
	STRUCT_SERVERMESSAGE m_tMessage									= null;

	// ------------------------------------------------------------
	// public method
	// ------------------------------------------------------------

	/// <summary>
	/// \ingroup ui_func
	/// \brief 생성자
	/// </summary>
	public UILayerMessageInfo() 
	{
	}

	// ------------------------------------------------------------
	/// \name virtual method.
	// ------------------------------------------------------------
	//@{

	/// <summary>
	/// 초기화한다.
	/// </summary>
	protected override void OnAwake()
	{
		base.OnAwake();

		m_bBuy = false;

		SetContentSize( kContentWidth, kContentHeight );

		this.SetAnchor( 0.5f , 0.5f );

		// With a centre anchor, placing the layer at half the virtual screen size centres the
		// popup on screen.
		this.position = GLScreen.virtualSize*0.5f;

		m_fOffsetX = 490f;
		m_fOffsetY = 160f;

		GLUISprite sprBox = GLUISprite.Create();
		sprBox.SetSpriteFrame( Singleton<TK2DSCManager>.Instance.GetData("SCSubpage") , "board_massege_letter" );
		sprBox.SetPosition( m_fOffsetX  , m_fOffsetY  );
		// The sprite is scaled to exactly 940 by 760 whatever the frame's source size; the buttons
		// below use the same pattern.
		sprBox.SetScale( 940f/sprBox.contentSize.x , 760f/sprBox.contentSize.y );
		AddChild( sprBox );

		if( m_btnLeft == null )
		{
			m_btnLeft = GLUIButton.Create();
			m_btnLeft.SetRegularSpriteFrame( 0 , Singleton<TK2DSCManager>.Instance.GetData("SCCommon") , "button_blue_normal" );
			m_btnLeft.SetRegularSpriteFrame( 1 , Singleton<TK2DSCManager>.Instance.GetData("SCCommon") , "button_blue_press" );
			m_btnLeft.SetPosition( m_fOffsetX  +18f, m_fOffsetY + 22f );
			m_btnLeft.SetScale( 300f/m_btnLeft.contentSize.x , 130f/m_btnLeft.contentSize.y );
			
			m_btnLeft.fontSize = 40;

			m_btnLeft.visible = false;

			AddChild( m_btnLeft );
		}

		if( m_btnRight == null )
		{
			m_btnRight = GLUIButton.Create();
			m_btnRight.SetRegularSpriteFrame( 0 , Singleton<TK2DSCManager>.Instance.GetData("SCCommon") , "button_yellow_normal" );
			m_btnRight.SetRegularSpriteFrame( 1 , Singleton<TK2DSCManager>.Instance.GetData("SCCommon") , "button_yellow_press" );
			m_btnRight.SetPosition( m_fOffsetX  + 690f , m_fOffsetY + 20f );
			m_btnRight.SetScale( 230f/m_btnRight.contentSize.x , 94f/m_btnRight.contentSize.y );

			m_btnRight.Clicked += new System.EventHandler(OnRightButton_Clicked);
			m_btnRight.text = (Singleton<SpecManager>.Instance.GetText_Value("ui_close"));
			m_btnRight.fontSize = 40;

			AddChild( m_btnRight );
		}

		if( m_btnCenter == null )
		{
			m_btnCenter = GLUIButton.Create();
			m_btnCenter.SetRegularSpriteFrame( 0 , Singleton<TK2DSCManager>.Instance.GetData("SCCommon") , "button_orange_normal" );
			m_btnCenter.SetRegularSpriteFrame( 1 , Singleton<TK2DSCManager>.Instance.GetData("SCCommon") , "button_orange_press" );
			m_btnCenter.SetPosition( m_fOffsetX  + 440f , m_fOffsetY + 20f );
			m_btnCenter.SetScale( 230f/m_btnCenter.contentSize.x , 94f/m_btnCenter.contentSize.y );

			m_btnCenter.Clicked += new System.EventHandler(OnGetReward_Clicked);
			m_btnCenter.text = (Singleton<SpecManager>.Instance.GetText_Value("ui_botton_2"));
			m_btnCenter.fontSize = 40;

			m_btnCenter.visible = true;

			AddChild( m_btnCenter );
		}

		if( m_labelTitle == null )
		{
			m_labelTitle = GLUILabel.Create();
			m_labelTitle.SetAnchor( 0.5f , 0.5f );
			m_labelTitle.SetPosition( m_fOffsetX + 470f , m_fOffsetY + 710f );
			m_labelTitle.fontSize = 50;
			m_labelTitle.color = DGUTIL.ToColor("864725");
			m_labelTitle.isOutline = false;
			m_labelTitle.outlineOffset = 2f;
			m_labelTitle.outlineColor = DGUTIL.ToColor("000000");

			AddChild( m_labelTitle );
		}

		if( m_labelDes == null )
		{
			m_labelDes = GLUILabel.Create();
			m_labelDes.SetAnchor( 0.0f , 1.0f );
			m_labelDes.SetPosition( m_fOffsetX + 60f , m_fOffsetY + 636f );
			m_labelDes.fontSize = 40;
			m_labelDes.color = DGUTIL.ToColor("864725");
			m_labelDes.isOutline = false;
			m_labelDes.outlineOffset = 2f;
			m_labelDes.outlineColor = DGUTIL.ToColor("000000");

			AddChild( m_labelDes );
		}

		if( m_xGoodIcon == null )
		{
			m_xGoodIcon = UILayerGoodsIcon.Create();
			// 1920/2 gives x 960, the same as the title's 490 + 470, so the icon and title share a
			// centre line.
			m_xGoodIcon.SetPosition( 1920f/2f , m_fOffsetY + 200f );
			m_xGoodIcon.SetAnchor( 0.5f , 0.0f );
			AddChild( m_xGoodIcon ); 
		}

	}
	
	public void InitMessageInfo( STRUCT_SERVERMESSAGE tMessage )
	{
		// The message is cleared first. With a null tMessage it stays null, while the labels and
		// icon keep their earlier content.
		m_tMessage = null;
		m_btnCenter.text = (Singleton<SpecManager>.Instance.GetText_Value("ui_botton_2"));
		
		if( tMessage != null )
		{
			m_tMessage = tMessage;

			m_labelTitle.text = (Singleton<SpecManager>.Instance.GetText_Value(tMessage.strMessage));
			m_labelDes.text = (Singleton<SpecManager>.Instance.GetText_Value(tMessage.strMessageDes));	

			m_xGoodIcon.initLayer_GoodsIcon( tMessage.nAddGoodsType , tMessage.nAddGoodsValue , tMessage.nAddGoodsCount  );
		}

	}
	
	
	public void Update()
	{
	}

	void OnGetReward_Clicked( object sender, System.EventArgs e )
	{
		// An nAddGoodsType of -1 means nothing is sent and the popup just hides. m_tMessage must
		// be non-null here.
		if(m_tMessage.nAddGoodsType == -1)
		{
			visible = false;
			return;
		}

		HEROMessageRewardCommand kHeroMessageRewardCommand = new HEROMessageRewardCommand();
		kHeroMessageRewardCommand.InitMessageRewardCommand(m_tMessage.nMessageUID); 
		kHeroMessageRewardCommand.Completed += new System.EventHandler(OnHeroMessageReward_Completed);
		// The popup stays visible until OnHeroMessageReward_Completed handles the server response.
		kHeroMessageRewardCommand.Send();
	}

	void OnRightButton_Clicked( object sender, System.EventArgs e )
	{
		visible = false;
	}

	void OnHeroMessageReward_Completed( object sender, System.EventArgs e )
	{
		// The sender is the command whose Completed event fired, and the response is read from it.
		HEROMessageRewardCommand kHeroMessageRewardCommand = (HEROMessageRewardCommand)sender;
		
		Response response = kHeroMessageRewardCommand.response;
		
		HEROMessageRewardResponse xResult = response as HEROMessageRewardResponse;
		
		
		
		// Success is the string "true". Any other value only hides the popup and logs.
		if (xResult.strSuccess == "true")
		{	
			visible = false;  
			
			// The parent list is refreshed only when the parent is a UIMessageMain; otherwise the
			// reward notice is not opened either.
			if( this.parent is UIMessageMain )
			{ 
				( this.parent as UIMessageMain ).InitMessageMain(); 
				
				MainApp.instance.GamePlayer.OpenSimpleNoticePopup( xResult.tGoodsArray );
			}
			else
			{
				Debug.Log("OnHeroMessageReward_Completed Parent Error");
			}
		}
		else
		{
			visible = false;  
			
			Debug.Log("OnHeroMessageReward_Completed xResult.strSuccess == false");
		}
		
	}

	void OnCloseAniFinished( object sender, System.EventArgs e )
    {
		visible = false;
	}

    void OnCloseButton_Clicked(object sender, System.EventArgs e)
    {
        // The layer slides left by one full virtual screen width over 0.2 seconds, and
        // OnCloseAniFinished hides it when the move ends.
        GLMoveBy popupMoveBy = GLMoveBy.Create(this, 0.2f, new UnityEngine.Vector2(-GLScreen.virtualSize.x, 0f));
        popupMoveBy.Finished += new System.EventHandler(OnCloseAniFinished);
        this.RunAction(popupMoveBy);
    }

	void OnSubPopup_Closed( object sender, System.EventArgs e )
	{
		// The popup reappears only when the closed sender is a GLUIPopup.
		if( sender is GLUIPopup )
		{
			visible = true;
		}
	}

	//@}

	// ------------------------------------------------------------
	// static method
	// ------------------------------------------------------------

	/// <summary>
	/// \ingroup ui_func
	/// \brief UILayerMessageInfo 을 생성한다.
	/// </summary>
	static public UILayerMessageInfo Create()
	{
		return GLUtil.CreateComponent< UILayerMessageInfo >();
	}
	
}
