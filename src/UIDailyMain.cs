/*
 * Shows the daily reward screen as a full-screen popup. OnAwake builds the dim backdrop, board
 * sprites, title, the UILayerDailyBoard, a close button and a description label. InitDailyMain
 * must then be called to fetch the player's daily spec group, pass it to the board and choose the
 * description text from the board's bDailyRewardAble flag. The close button, Escape on Android and
 * Backspace on other non-iOS platforms all go through OnBackButtonClicked, which reopens the lobby
 * before closing.
 */
using System;
using LitJson;
using UnityEngine;
using System.Collections.Generic;

public class UIDailyMain : GLUIPopup
{
	public const int        kContentWidth                   = 1920;
	public const int        kContentHeight                  = 1080;

    GLUIButton              m_btnClose;
    UILayerDailyBoard       m_layerDailyBoard;
    List<SPEC_DAILY>        m_listDaily;
    GLUILabel               m_labelDescription;


	

    public UIDailyMain() : base()
	{
	}

	protected override void OnAwake()
	{
		base.OnAwake();

		SetContentSize( kContentWidth, kContentHeight );
		SetAnchor( 0.5f, 0.5f );
		position = GLScreen.virtualSize * 0.5f;

        // Starts as an empty list so UpdateEventData can iterate before InitDailyMain replaces it.
        m_listDaily = new List<SPEC_DAILY>();

		GLUISprite grayBackground = GLUISprite.Create();
		grayBackground.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "BG_darkgray");
		grayBackground.SetAnchor(0.5F, 0.5F);
		grayBackground.SetPosition(contentSize.x/2, contentSize.y/2);
		// Stretched over the whole content and drawn at 80% opacity, so it dims what lies behind
		// the popup.
		grayBackground.SetScale(contentSize.x / grayBackground.contentSize.x, contentSize.y / grayBackground.contentSize.y);
		grayBackground.nodeOpacity = 0.8f;
		AddChild(grayBackground);

		GLUISprite tempBackground = GLUISprite.Create();
		tempBackground.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "board_friend_list");
		tempBackground.SetAnchor(0.5F, 0F);
		// Bottom-anchored at y 250 with a height of 580, the board's top edge lands at 830.
		tempBackground.SetPosition(contentSize.x/2, 250);
		tempBackground.SetScale(1400F / tempBackground.contentSize.x, 580F / tempBackground.contentSize.y);
		AddChild(tempBackground);

		GLUISprite tempBackground1 = GLUISprite.Create();
		tempBackground1.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "board_friend_name_bar");
		tempBackground1.SetAnchor(0.5F, 0F);
		// 738 plus the bar's 92 height also ends at 830, so the name bar forms the board's header
		// strip.
		tempBackground1.SetPosition(contentSize.x/2, 738);
		tempBackground1.SetScale(1400F / tempBackground1.contentSize.x, 92F / tempBackground1.contentSize.y);
		AddChild(tempBackground1);

		GLUISprite tempBackground2 = GLUISprite.Create();
		tempBackground2.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "board_friend_list_add_1");
		tempBackground2.SetAnchor(0.5F, 0F);
		// A 120-tall footer strip overlays the board's bottom, from y 250 to 370.
		tempBackground2.SetPosition(contentSize.x/2, 250);
		tempBackground2.SetScale(1400F / tempBackground2.contentSize.x, 120F / tempBackground2.contentSize.y);
		AddChild(tempBackground2);

		GLUILabel easterTitle = GLUILabel.Create();
		easterTitle.SetAnchor(0.5F, 0.5F);
		// 784 is 738 + 92 / 2, the vertical centre of the name bar.
		easterTitle.SetPosition(contentSize.x/2, 784);
		easterTitle.fontSize = 50;
		easterTitle.color = DGUTIL.ToColor("FFEEBB");
		easterTitle.isOutline = true;
		easterTitle.outlineOffset = 2;
		easterTitle.outlineColor = DGUTIL.ToColor("000000");
		easterTitle.text = Singleton<SpecManager>.Instance.GetText_Value("ui_main_daily");
		AddChild(easterTitle);

		if(m_layerDailyBoard == null) {
			m_layerDailyBoard = UILayerDailyBoard.Create();
			m_layerDailyBoard.SetPosition(300, 350);
			AddChild(m_layerDailyBoard);
		}

		if (m_btnClose == null)
		{
			m_btnClose = GLUIButton.Create();
			m_btnClose.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_close_normal" );
			m_btnClose.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_close_press" );
			m_btnClose.SetScale( 120 / m_btnClose.contentSize.x, 120 / m_btnClose.contentSize.y );
			// The board spans x 260 to 1660 (960 ± 700), so the button sits near its top-right
			// corner.
			m_btnClose.SetPosition( 1640, 810 );
			m_btnClose.Clicked += OnBackButtonClicked;
            m_btnClose.SetSound("btn_common_2");
			AddChild( m_btnClose );
		}

		if ( m_labelDescription == null )
		{
			m_labelDescription = GLUILabel.Create();
			m_labelDescription.SetAnchor( 0,0.5f );
			// Left-anchored at y 300, inside the 250 to 370 footer strip.
			m_labelDescription.SetPosition(300,300);
			m_labelDescription.fontSize = 40;
			m_labelDescription.color = DGUTIL.ToColor( "FFFF00" );

			AddChild( m_labelDescription );
		}
	}

	public void InitDailyMain()
	{
        // Gets the spec rows grouped under the player's current daily ID.
        List<SPEC_DAILY> activeDaily = Singleton<SpecManager>.Instance.GetSpec_Daily_GroupBY_DailyID( MainApp.instance.GamePlayer.GetUserDailyID() );
        m_listDaily = activeDaily;

		m_layerDailyBoard.InitLayer_DailyBoard(activeDaily);

        // bDailyRewardAble is read only after InitLayer_DailyBoard has run on the new list, so the
        // two calls must stay in this order.
        if(m_layerDailyBoard.bDailyRewardAble)
		{
			m_labelDescription.text = Singleton<SpecManager>.Instance.GetText_Value( "ui_daily_des1" );
		}
		else
		{
			m_labelDescription.text = Singleton<SpecManager>.Instance.GetText_Value( "ui_daily_des2" );
		}
	}

	public void OnEventBarClicked( STRUCT_EVENT tEvent )
	{
		if ( tEvent == null )
		{
			// A null event is logged and ignored.
			DGDEFINE.LOG( " OnMessageBarClicked Error tMessage is NULL " );
			return;
		}
	}

	public void UpdateEventData(STRUCT_EVENT tEvent)
	{
		for (int i = 0; i < m_listDaily.Count; i++) {


		}
	}

    void OnBackButtonClicked( object sender, EventArgs e )
    {
        // The lobby is opened before this popup closes.
        MainApp.instance.GamePlayer.OpenLobby();
		Close( 10 );
    }

	/// <summary>
	/// Handles the hardware back key: Escape on Android, Backspace on other platforms except
	/// iPhone, where nothing is checked.
	/// </summary>
	public void Update()
	{
		//모바일 처리.
		if ( Application.platform == RuntimePlatform.Android ) {
			if (Input.GetKeyUp (KeyCode.Escape)) {
				if (this.parent is GLUIColorLayer) {
					GLUIColorLayer p = (this.parent as GLUIColorLayer);
					// Loops over every visible child of the parent colour layer, this popup
					// included. It returns if any child has a smaller z than this popup, so only
					// the lowest-z visible child reacts to the key.
					for (int i = 0; i < p.childrenCount; ++i) {
						if (!p.ChildAt(i).visible)
							continue;
						if (this.transform.position.z > p.ChildAt(i).transform.position.z)
						{
							return;
						}
					}
					//back 버튼구현.
					OnBackButtonClicked(null, null);	
					// The handler is called directly rather than through a click, so the close
					// button's sound is played here by hand.
					AudioManager.instance.PlaySfx("btn_common_2");
				}
			}
		}
		else if ( Application.platform != RuntimePlatform.IPhonePlayer ) {
			if (Input.GetKeyUp (KeyCode.Backspace)) {
				if (this.parent is GLUIColorLayer) {
					GLUIColorLayer p = (this.parent as GLUIColorLayer);
					for (int i = 0; i < p.childrenCount; ++i) {
						if (!p.ChildAt(i).visible)
							continue;
						if (this.transform.position.z > p.ChildAt(i).transform.position.z)
						{
							return;
						}
					}
					//back 버튼구현.
					OnBackButtonClicked (null, null);	
					AudioManager.instance.PlaySfx("btn_common_2");
				}
			}
		}
	}

	void OnCloseAniFinished( object sender, EventArgs e )
	{
		Close( 10 );
	}

	void OnCloseButton_Clicked( object sender, EventArgs e )
	{
		// Slides the popup left by one full virtual screen width over 0.2 seconds and closes it
		// when the move finishes.
		GLMoveBy action = GLMoveBy.Create( this, 0.2f, new Vector2( - GLScreen.virtualSize.x, 0 ) );
		action.Finished += OnCloseAniFinished;
		RunAction( action );
	}

	void OnSubPopup_Closed( object sender, EventArgs e )
	{
		// Makes this popup visible again when a child popup reports closing.
		if ( sender is GLUIPopup )
		{
			visible = true;
		}
	}

	public static UIDailyMain Create()
	{
		return GLUtil.CreateComponent<UIDailyMain>();
	}
}
