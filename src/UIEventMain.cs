/*
 * Full-screen event popup. OnAwake builds a dimmed background, a framed board, a title label, the
 * event list board and a close button. InitMessageMain asks the server for the event list; when
 * the reply arrives, the board is filled and the first event's page is opened. m_listEvent is the
 * shared state: the board is built from it, SetEventViewPage looks up the shown event in it, and
 * UpdateEventData replaces entries in it by event ID. Closing, by button or by the platform back
 * key, opens the lobby and closes the popup.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
using System.Xml.XPath;
using LitJson;

public class UIEventMain: GLUIPopup
{

	public	const int	kContentWidth	= 1920;
	public	const int	kContentHeight	= 1080;
	
	

	private GLUIButton							m_btnClose;			//닫기

	private UILayerEventBoard					m_layerEventBoard;

	/// <summary>
	/// Events from the last server reply. It is created empty in OnAwake, so the failure branch of
	/// OnEventList_Completed can still build the board from it.
	/// </summary>
	private List<STRUCT_EVENT>					m_listEvent;
	/// <summary>
	/// Page layer for the event on screen. OnEventBarClicked removes it before a new one is made.
	/// </summary>
	private UILayerEventPage					m_layerEventPage;

	public UIEventMain()
	{
		
	}
	
	protected override void OnAwake()
	{
		base.OnAwake();
		
		// A centre anchor plus a position at half the virtual screen size puts the popup in the
		// middle of the screen.
		this.SetContentSize(kContentWidth, kContentHeight);
		this.SetAnchor(0.5f, 0.5f);
		this.position = GLScreen.virtualSize * 0.5f;

		m_listEvent = new List<STRUCT_EVENT>();
		
		// 밑 검은색 반투명 배경
		var l_sprBack = GLUISprite.Create();
		l_sprBack.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "BG_darkgray");
		l_sprBack.SetAnchor(0.5f, 0.5f);
		l_sprBack.SetPosition(contentSize.x / 2.0f, contentSize.y / 2.0f);
		
		// The scale is the target size divided by the frame's own size, so any frame fills the
		// popup exactly. For example, a 64x64 frame gets scale 30 x 16.875 for 1920x1080.
		l_sprBack.SetScale(this.contentSize.x / l_sprBack.contentSize.x, this.contentSize.y / l_sprBack.contentSize.y);
		
		// 밑 검은색 반투명 배경
		l_sprBack.nodeOpacity = 0.8f;
		
		AddChild(l_sprBack);

		var l_sprWhite = 
			GLUISprite.Create();
		l_sprWhite.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), 
		                          "board_friend_list");
		l_sprWhite.SetAnchor(0.5f, 0.0f);
		l_sprWhite.SetPosition(contentSize.x / 2,145);
		// Same target-over-frame scaling, giving a 1500 by 790 board. The bottom-centre anchor
		// puts its lower edge at y 145.
		l_sprWhite.SetScale(1500 / l_sprWhite.contentSize.x, 790 / l_sprWhite.contentSize.y);
		AddChild(l_sprWhite);
		var l_sprEventArea = GLUISprite.Create();
		l_sprEventArea.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCEvent"), 
		                              "sprite_event_area");
		l_sprEventArea.SetAnchor(0.5f, 0.0f);
		l_sprEventArea.SetPosition(contentSize.x / 2,185);
		l_sprEventArea.SetScale(1440 / l_sprEventArea.contentSize.x, 700 / l_sprEventArea.contentSize.y);
		AddChild(l_sprEventArea);

		var l_sprFriendTitleBar = GLUISprite.Create();
		l_sprFriendTitleBar.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), 
		                                   "board_friend_name_bar");
		l_sprFriendTitleBar.SetAnchor(0.5f, 0.0f);
		l_sprFriendTitleBar.SetPosition(contentSize.x / 2, 900);
		l_sprFriendTitleBar.SetScale(1500 / l_sprFriendTitleBar.contentSize.x, 92 / l_sprFriendTitleBar.contentSize.y);
		AddChild(l_sprFriendTitleBar);

		var l_weeklyBossTitle = GLUILabel.Create();
		l_weeklyBossTitle.SetAnchor(0.5f, 0.5f);
		l_weeklyBossTitle.SetPosition(contentSize.x / 2, 946);
		l_weeklyBossTitle.fontSize = 50;
		l_weeklyBossTitle.color = DGUTIL.ToColor("FFEEBB");
		l_weeklyBossTitle.isOutline = true;
		l_weeklyBossTitle.outlineOffset = 2;
		l_weeklyBossTitle.outlineColor = DGUTIL.ToColor("000000");
		l_weeklyBossTitle.text = Singleton<SpecManager>.Instance.GetText_Value("ui_event_title");
		AddChild(l_weeklyBossTitle);

		if(m_layerEventBoard == null)
		{
			m_layerEventBoard = UILayerEventBoard.Create();
			m_layerEventBoard.SetPosition(250, 200);
			AddChild(m_layerEventBoard);
		}
		// 닫기
		if (m_btnClose == null)
		{
			m_btnClose = GLUIButton.Create();
			m_btnClose.SetRegularSpriteFrame(0, 
			                                 Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), 
			                                 "button_close_normal");
			m_btnClose.SetRegularSpriteFrame(1, 
			                                 Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), 
			                                 "button_close_press");
			m_btnClose.SetScale(120 / m_btnClose.contentSize.x, 120 / m_btnClose.contentSize.y);
			m_btnClose.SetPosition(1690, 950);
			m_btnClose.Clicked += OnBackButtonClicked;
			m_btnClose.SetSound("btn_common_2");
			AddChild(m_btnClose);
		}

	}
	/// <summary>
	/// Only sends the request. The board stays unfilled until OnEventList_Completed runs.
	/// </summary>
	public void InitMessageMain()
	{
		HEROEventListCommand command = new HEROEventListCommand();
		command.Completed += OnEventList_Completed;
		command.Send();
	}
	/// <summary>
	/// sender must be the HEROEventListCommand sent by InitMessageMain. On success, the stored list
	/// becomes the reply's list and the board is rebuilt from it. If the reply has at least one
	/// event, the first event's page is opened and its bar selected. On any other strSuccess value,
	/// the board is rebuilt from whatever m_listEvent already holds.
	/// </summary>
	void OnEventList_Completed (object sender, EventArgs e)
	{
		HEROEventListCommand command = (HEROEventListCommand)sender;
		Response response = command.response;
		HEROEventListResponse Response = response as HEROEventListResponse;
		if(Response.strSuccess== "true")
		{
			
			// Clear empties the previous list object. The field then refers to the reply's list,
			// which later lookups and UpdateEventData work on.
			m_listEvent.Clear();
			m_listEvent = Response.listEvent;
			
			m_layerEventBoard.InitLayer_EventBoard(m_listEvent);


			if(Response.listEvent.Count>0)
			{
				SetEventViewPage(Response.listEvent[0].nEventID);
				m_layerEventBoard.SetSelected(Response.listEvent[0].nEventID);
			}

			
		}
		else
		{

			m_layerEventBoard.InitLayer_EventBoard(m_listEvent);
			
		}
		
	}
	
	/// <summary>
	/// A null event is only logged. Otherwise the current page layer is taken out of the popup
	/// before SetEventViewPage creates the new one, so one page is a child at a time.
	/// </summary>
	public void OnEventBarClicked(STRUCT_EVENT tEvent)
	{
		if(tEvent == null)
		{
			DGDEFINE.LOG(" OnMessageBarClicked Error tMessage is NULL ");
			return;
		}

		if(m_layerEventPage !=null)
		{
			this.RemoveChild(m_layerEventPage, true);
			m_layerEventPage = null;
		}
		SetEventViewPage(tEvent.nEventID);
		m_layerEventBoard.SetSelected(tEvent.nEventID);
	}
	/// <summary>
	/// The page type depends on the event ID. IDs 1 and 2 each have their own page, 10 through 20
	/// inclusive share the day-of-week page, and any other ID gets the not-found page. For example,
	/// ID 15 gives a day-of-week page and ID 21 the not-found page. For a matched type,
	/// InitEventPage runs only if m_listEvent holds that ID. Every page sits at (720, 200), beside
	/// the board at (250, 200).
	/// </summary>
	void SetEventViewPage(int nEventID)
	{

		if(nEventID == 1)
		{

			m_layerEventPage = UIEventPageVipReward.Create();
			m_layerEventPage.SetPosition(720, 200);
				// The whole list is scanned, so if several entries share the ID, each is passed in
				// turn and the last one is applied last.
				for(int i =0; i<m_listEvent.Count; i++)
				{
				if(m_listEvent[i].nEventID == nEventID)
					{
					m_layerEventPage.InitEventPage(m_listEvent[i]);
					}
			}
			((UIEventPageVipReward)m_layerEventPage).InitEventPageVipReward();
			AddChild(m_layerEventPage);
		}
		else if(nEventID == 2)
		{
			m_layerEventPage = UIEventPageLevelUpReward.Create();
			m_layerEventPage.SetPosition(720, 200);
			for(int i =0; i<m_listEvent.Count; i++)
			{
				if(m_listEvent[i].nEventID == nEventID)
				{
					m_layerEventPage.InitEventPage(m_listEvent[i]);
				}
			}
			((UIEventPageLevelUpReward)m_layerEventPage).InitEventPageLevelUpReward();
			AddChild(m_layerEventPage);
		}
		else if(nEventID >= 10 && nEventID <= 20)
		{

			m_layerEventPage = UIEventPageDayOfWeek.Create();
			m_layerEventPage.SetPosition(720, 200);
			for(int i =0; i<m_listEvent.Count; i++)
			{
				if(m_listEvent[i].nEventID == nEventID)
				{
					m_layerEventPage.InitEventPage(m_listEvent[i]);
				}
			}
			((UIEventPageDayOfWeek)m_layerEventPage).InitEventPageDayOfWeek();
			AddChild(m_layerEventPage);
		}
		else
		{
			// The not-found page gets no event data.
			m_layerEventPage = UIEventPageNotFound.Create();
			((UIEventPageNotFound)m_layerEventPage).InitEventPageNotFound();
			m_layerEventPage.SetPosition(720, 200);

			AddChild(m_layerEventPage);
		}


	}
	/// <summary>
	/// Replaces the first stored entry whose event ID matches tEvent. If none matches, nothing is
	/// added. The board and the current page are not refreshed here.
	/// </summary>
	public void UpdateEventData(STRUCT_EVENT tEvent)
	{

		for(int i =0; i<m_listEvent.Count; i++)
		{
			if(m_listEvent[i].nEventID == tEvent.nEventID)
			{
				m_listEvent[i] = tEvent;
				return;
			}
		}
	}

	
	void OnBackButtonClicked(object sender, EventArgs e)
	{
		
		MainApp.instance.GamePlayer.OpenLobby();
		// The lobby is opened before this popup is closed.
		Close(10);
	}

	/// <summary>
	/// Back key: Escape on Android, and Backspace on other platforms except the Windows editor. It
	/// acts only when the parent is a GLUIColorLayer and no visible sibling has a smaller z than
	/// this popup; any such sibling makes it return. It then does what the close button does and
	/// plays the same sound.
	/// </summary>
	public void Update()
	{
		if (Application.platform == RuntimePlatform.Android)
		{	
			// Android 플랫폼에서 뒤로 가기 키가 눌려지면.
			if (Input.GetKeyUp(KeyCode.Escape) && this.parent is GLUIColorLayer)
			{
				GLUIColorLayer _parent = this.parent as GLUIColorLayer;

				for(int i = 0 ; i < _parent.childrenCount ; ++i)
				{
					if(!_parent.ChildAt(i).visible)
					{
						continue;
					}
					
					if(transform.position.z > _parent.ChildAt(i).transform.position.z)
					{
						return;
					}
				}
				
				OnBackButtonClicked(null, null);
				AudioManager.instance.PlaySfx("btn_common_2");
			}
			
		}
		else
		{
			if(Application.platform != RuntimePlatform.WindowsEditor && Input.GetKeyUp(KeyCode.Backspace) && this.parent is GLUIColorLayer)
			{
				GLUIColorLayer _parent = this.parent as GLUIColorLayer;
				
				for(int i = 0 ; i < _parent.childrenCount ; ++i)
				{
					if(!_parent.ChildAt(i).visible)
					{
						continue;
					}
					
					if(transform.position.z > _parent.ChildAt(i).transform.position.z)
					{
						return;
					}
				}
				
				OnBackButtonClicked(null, null);
				AudioManager.instance.PlaySfx("btn_common_2");
			}
		}	
	}
	
	/// <summary>
	/// Runs when the slide started by OnCloseButton_Clicked finishes, so the popup closes only
	/// after moving off screen.
	/// </summary>
	void OnCloseAniFinished(object sender, EventArgs e)
	{
		Close(10);	// 다른 메인씬으로 넘어가는 작업을 먼저 해줌.
	}
	void OnCloseButton_Clicked(object sender, EventArgs e)
	{
		// Moves the popup left by one full virtual-screen width with a duration of 0.2.
		GLMoveBy _action = GLMoveBy.Create(this, 0.2f, new Vector2(-GLScreen.virtualSize.x,0.0f));
		_action.Finished += OnCloseAniFinished;
		RunAction(_action);
	}

	/// <summary>
	/// Shows this popup again when a popup sender reports closing. Other senders are ignored.
	/// </summary>
	void OnSubPopup_Closed(object sender, EventArgs e)
	{
		if(sender is GLUIPopup)
		{
			visible = true;
		}
	}
	
	/// <summary>
	/// Instances come from GLUtil.CreateComponent, not from the constructor.
	/// </summary>
	public static UIEventMain Create()
	{
		return GLUtil.CreateComponent<UIEventMain>();
	}
	
}
