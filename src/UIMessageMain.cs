/*
 * Shows a full-screen notice list. OnAwake builds a dimmed background, a board, a title and a
 * close button, plus a message board layer and a hidden message detail layer. InitMessageMain then
 * requests the message list and hands the result to the board layer. Clicking a message bar fills
 * and shows the detail layer, and Update hides the close button while that layer is visible. The
 * close button or the back key returns to the lobby and closes the popup, but the back key is
 * ignored when a visible sibling in the parent color layer has a smaller z.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class UIMessageMain : GLUIPopup
{
	#region member func

	#region override func

	protected override void OnAwake()
	{
		base.OnAwake();
		SetContentSize(kContentWidth, kContentHeight);		
		SetAnchor(0.5f, 0.5f);
		position = GLScreen.virtualSize * 0.5f;

		// Starts empty so OnMessageList_Completed has a list to pass even if the request fails.
		m_listMessage = new List<STRUCT_SERVERMESSAGE>();

		GLUISprite bg = GLUISprite.Create();
		bg.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "BG_darkgray");
		bg.SetAnchor(0.5f, 0.5f);
		bg.SetPosition(contentSize.x /2f, contentSize.y /2f);
		// Stretches the background over the full 1920x1080 content at 80 percent opacity.
		bg.SetScale(contentSize.x/bg.contentSize.x, contentSize.y/bg.contentSize.y);
		bg.nodeOpacity = 0.8f;
		AddChild(bg);

		GLUISprite sprMessageBoard =GLUISprite.Create();
		sprMessageBoard.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "board_friend_list"); 
		sprMessageBoard.SetAnchor(0.5f, 0f);
		sprMessageBoard.SetPosition(contentSize.x /2f, 160f);
		// The board is 940x760 with a bottom anchor at y 160, so its top edge is at 920.
		sprMessageBoard.SetScale(940 / sprMessageBoard.contentSize.x, 760 / sprMessageBoard.contentSize.y); 
		AddChild(sprMessageBoard);

		GLUISprite sprMessageBar =GLUISprite.Create();
		sprMessageBar.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "board_friend_name_bar");			
		sprMessageBar.SetAnchor(0.5f, 0f);
		sprMessageBar.SetPosition(contentSize.x /2f, 828f);
		// The bar is 92 high starting at 828, so it also ends at 920 and sits on the board's top
		// band.
		sprMessageBar.SetScale(940 / sprMessageBar.contentSize.x, 92 / sprMessageBar.contentSize.y);
		AddChild(sprMessageBar);

		GLUILabel pLabel= GLUILabel.Create();
		pLabel.SetAnchor(0.5f, 0.5f);
		// y 874 is 828 + 46, the vertical centre of the bar.
		pLabel.SetPosition(contentSize.x /2f, 874f);
		pLabel.fontSize = 50;
		pLabel.color = DGUTIL.ToColor("FFEEBB");
		pLabel.isOutline = true;
		pLabel.outlineOffset =2f;
		pLabel.outlineColor = DGUTIL.ToColor("000000");
		pLabel.text = Singleton<SpecManager>.Instance.GetText_Value("ui_main_notice");
		AddChild(pLabel);

	
		if(m_btnClose == null)
		{
			m_btnClose = GLUIButton.Create();
			m_btnClose.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_close_normal");
			m_btnClose.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_close_press");
			m_btnClose.SetPosition(1430f, 900f);
			m_btnClose.SetScale(120 / m_btnClose.contentSize.x, 120 / m_btnClose.contentSize.y);			
			m_btnClose.Clicked += OnBackButtonClicked;
			m_btnClose.SetSound("btn_common_2");
			AddChild(m_btnClose);
		}

		if(m_layerMessageBoard == null)
		{
			m_layerMessageBoard = UILayerMessageBoard.Create();
			m_layerMessageBoard.SetAnchor(0.5f, 0f);
			m_layerMessageBoard.SetPosition(contentSize.x /2f , 190f );
			AddChild(m_layerMessageBoard);
		}

		if (m_layerMessageInfo == null)
		{
			m_layerMessageInfo = UILayerMessageInfo.Create();
			// Stays hidden until OnMessageBarClicked fills it.
			m_layerMessageInfo.visible = false;

			AddChild(m_layerMessageInfo);
		}
	
	}

	public void InitMessageMain()
	{
		HEROMessageListCommand command = new HEROMessageListCommand();
		command.Completed += OnMessageList_Completed;
		command.Send();
	}

	private void OnMessageList_Completed(object sender, EventArgs e)
	{
		HEROMessageListCommand command = (HEROMessageListCommand )sender;
		HEROMessageListResponse response = command.response as HEROMessageListResponse;

		// On success the field is replaced by the response's list. On failure the previous list is
		// kept, and the board is initialised in either case.
		if (response.strSuccess == "true")
		{
			m_listMessage.Clear();
			m_listMessage = response.listMessage;
		}
		m_layerMessageBoard.InitLayer_MessageBoard(m_listMessage);
	}

	public void OnMessageBarClicked(STRUCT_SERVERMESSAGE tMessage)
	{
		// A null message is logged and ignored.
		if (tMessage == null)
		{
			DGDEFINE.LOG(" OnMessageBarClicked Error tMessage is NULL ");
			return;
		}
		
		else
		{
			// While the detail layer is already shown, further clicks do not replace its content.
			if (!m_layerMessageInfo.visible)
			{
				m_layerMessageInfo.InitMessageInfo(tMessage);
				m_layerMessageInfo.visible = true;
			}			
		}
	}
	private void OnBackButtonClicked(object sender, EventArgs e)
	{
		MainApp.instance.GamePlayer.OpenLobby();
		Close(10);
	}

	/// <summary>
	/// Back-key handling matches UILogin.Update: Escape on Android, Backspace elsewhere except the
	/// iPhone player. The action goes to the lobby instead of an exit prompt.
	/// </summary>
	public void Update()
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			if (Input.GetKeyUp(KeyCode.Escape))
			{
				if (this.parent is GLUIColorLayer)
				{
					GLUIColorLayer layer = this.parent as GLUIColorLayer;
					for (int i = 0; i < layer.childrenCount; i++)
					{
						if (!layer.ChildAt(i).visible)
							continue;
						else
						{
							if (this.transform.position.z > layer.ChildAt(i).transform.position.z)
							{
								return;
							}
						}
					}
					OnBackButtonClicked(null, null);

					AudioManager.instance.PlaySfx("btn_common_2");
				}
			}
		}
		else if(Application.platform != RuntimePlatform.IPhonePlayer)
		{
			if (Input.GetKeyUp(KeyCode.Backspace))
			{
				if (this.parent is GLUIColorLayer)
				{
					GLUIColorLayer layer = this.parent as GLUIColorLayer;
					for (int i = 0; i < layer.childrenCount; i++)
					{
						if (!layer.ChildAt(i).visible)
							continue;
						else
						{
							if (this.transform.position.z > layer.ChildAt(i).transform.position.z)
							{
								return;
							}
						}
					}
					OnBackButtonClicked(null, null);

					AudioManager.instance.PlaySfx("btn_common_2");
				}
			}
		}

		// Evaluated every frame, so the close button reappears as soon as the detail layer is
		// hidden.
		if(!m_layerMessageInfo.visible)
		{
			m_btnClose.visible = true;
		}
		else
		{
			m_btnClose.visible = false;
		}
	}
	
	#endregion
	
	//---------------------------------------------------------------------------------

	private void OnCloseAniFinished(object sender, EventArgs e)
	{
		Close(10);
	}
	
	private void OnCloseButton_Clicked(object sender, EventArgs e)
	{
		// Slides left by one screen width over 0.2 seconds, then closes through
		// OnCloseAniFinished.
		GLMoveBy moveAction = GLMoveBy.Create(this, 0.2f, new Vector2(-GLScreen.virtualSize.x, 0));
		moveAction.Finished += OnCloseAniFinished;
		RunAction(moveAction);
	}
	
	private void OnSubPopup_Closed(object sender, EventArgs e)
	{
		// Visibility is restored only when the sender is a popup.
		if (sender is GLUIPopup)
		{
			this.visible = true;
		}
	}
	
	//---------------------------------------------------------------------------------
	public static UIMessageMain Create()
	{
		// GLUtil.CreateComponent builds the component, and the cast returns it as UIMessageMain.
		UIMessageMain popUp = (UIMessageMain)GLUtil.CreateComponent<UIMessageMain>();
		
		return popUp;
	}
	
	#endregion
	
	//---------------------------------------------------------------------------------
	#region member var
	public const int kContentWidth  = 1920;
	public const int kContentHeight = 1080;

	private GLUIButton m_btnClose;
	private UILayerMessageBoard m_layerMessageBoard;
	private List<STRUCT_SERVERMESSAGE> m_listMessage;

	private UILayerMessageInfo m_layerMessageInfo;

	#endregion
}
