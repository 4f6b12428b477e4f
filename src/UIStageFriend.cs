/*
 * Shows a full-screen list of friends for a stage. It has a dimmed backdrop, a framed board with a
 * title bar and label, a close button, and a board layer that holds one bar per friend.
 * InitStageFriend stores the stage spec and asks the server for the battle friend list. On a
 * successful reply each friend is appended to the board in the order received. Update closes the
 * popup on the back key when no visible child of its parent has a smaller z; that key is Escape on
 * Android and Backspace on other platforms except iPhone.
 */
using UnityEngine;

public class UIStageFriend : GLUIPopup
{
	public const int kContentWidth		= 1920;
	public const int kContentHeight		= 1080;
	//변수선언
	public GLUIButton	m_btnClose;
	
	//공통
	private GLUILabel	m_labelStageFriend;
	
	
	private UILayerStageFriendBoard			m_xStageFriendBoard;
	public	SPEC_STAGE						m_tStageData;



	public float		m_fOffsetX;
	public float		m_fOffsetY;
	//=========================================================================================================
	// Use this for initialization
	protected override void OnAwake()
	{
		base.OnAwake ();

		SetContentSize(kContentWidth, kContentHeight);
		SetAnchor(0.5f, 0.5f);
		position = GLScreen.virtualSize * 0.5f;


		// Empty placeholder until InitStageFriend supplies the real stage.
		m_tStageData		= new SPEC_STAGE();

		// Corner of the friend board: the 1500-wide board with 210 on each side spans the 1920
		// width. The title bar, close button and friend list are all placed from these offsets.
		m_fOffsetX			= 210.0f;
		m_fOffsetY			= 120.0f;
		//위젯 초기화
		//바탕
		GLUISprite	sprBG			= GLUISprite.Create();
		sprBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"),"BG_pause");
		
		

		sprBG.SetAnchor(0.5f,0.5f);
		sprBG.SetPosition(contentSize.x / 2.0f , contentSize.y / 2.0f);
		sprBG.SetScale(kContentWidth / sprBG.contentSize.x, kContentHeight / sprBG.contentSize.y);
		
		AddChild(sprBG);



		GLUISprite	sprBack			= GLUISprite.Create();
		sprBack.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"),"board_friend_list");
		sprBack.SetPosition(m_fOffsetX, m_fOffsetY);
		sprBack.SetScale(1500.0f / sprBack.contentSize.x, 790.0f / sprBack.contentSize.y);
		AddChild(sprBack);




		GLUISprite	sprTitleBar		= GLUISprite.Create();
		sprTitleBar.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"),"board_friend_name_bar");
		sprTitleBar.SetScale(1500.0f / sprTitleBar.contentSize.x, 92.0f / sprTitleBar.contentSize.y);
		// Title bar sits 770 above the board's corner, at y 890.
		sprTitleBar.SetPosition(m_fOffsetX, m_fOffsetY + 770.0f );
		
		AddChild(sprTitleBar);

		//스테이지 정보 라벨
		if (m_labelStageFriend == null)
		{
			m_labelStageFriend			= GLUILabel.Create();
			m_labelStageFriend.SetAnchor(0.5f, 0.5f);
			// Centred horizontally at x 960, on the title bar.
			m_labelStageFriend.SetPosition(contentSize.x / 2.0f, 945.0f);
			m_labelStageFriend.fontSize	= 50;
			m_labelStageFriend.color	= DGUTIL.ToColor("1f2a47");
			m_labelStageFriend.isOutline= true;
			m_labelStageFriend.outlineOffset	= 2;
			m_labelStageFriend.outlineColor	= DGUTIL.ToColor("5ccfe5");
			m_labelStageFriend.text		= Singleton<SpecManager>.Instance.GetText_Value("ui_friendteam_title");
			AddChild(m_labelStageFriend);
		}
		
		if (m_btnClose == null)
		{
			m_btnClose	= GLUIButton.Create();
			m_btnClose.SetRegularSpriteFrame(0,Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_close_normal");
			m_btnClose.SetRegularSpriteFrame(1,Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_close_press");
			// Close button lands at x 1690, y 950, near the title bar's right end.
			m_btnClose.SetPosition(1480.0f + m_fOffsetX, 830.0f + m_fOffsetY);
			m_btnClose.SetScale(120.0f / m_btnClose.contentSize.x, 120.0f / m_btnClose.contentSize.y);
			m_btnClose.Clicked	+= OnCloseButton_Clicked;
			m_btnClose.SetSound("btn_common_2");

			AddChild(m_btnClose);

		}
		
		
		if (m_xStageFriendBoard == null)
		{
			m_xStageFriendBoard		= UILayerStageFriendBoard.Create();
			// The friend list is inset 30 and 40 from the board's corner.
			m_xStageFriendBoard.SetPosition(m_fOffsetX + 30.0f, m_fOffsetY + 40.0f);
			AddChild(m_xStageFriendBoard);
		}

	}





	public void		InitStageFriend(SPEC_STAGE tStage)
	{
		m_tStageData			= tStage;


		// Each call sends a new request; replies append bars without clearing the board.
		BattleFriendList_Send();
	}

	//==========================================================================================================

	public void		BattleFriendList_Send()
	{
		HEROBattleFriendListCommand		tCommand	= new HEROBattleFriendListCommand();
		tCommand.Completed					+= OnBattleFriendList_Completed;
		tCommand.Send();
	}
	
	void OnBattleFriendList_Completed(object sender, System.EventArgs e)
	{
		HEROBattleFriendListCommand		tCommand	= (HEROBattleFriendListCommand)sender;
		Response							tResponse	= tCommand.response;
		
		HEROBattleFriendListResponse			tShopResponse	= tResponse as HEROBattleFriendListResponse;
		
		// A failed reply adds nothing and leaves the popup open.
		if (tShopResponse.strSuccess == "true")
		{

			for (int i = 0 ; i < tShopResponse.tBattleFriend.Length ; i++)
			{
				m_xStageFriendBoard.AddStageFriendBar(tShopResponse.tBattleFriend[i]);
			}
		}
	}

	public void Update()
	{
		// Android listens for Escape. Every other platform except iPhone listens for Backspace;
		// iPhone gets no key handling.
		if (Application.platform == RuntimePlatform.Android)
		{
			if (Input.GetKeyUp(KeyCode.Escape))
			{
				if (parent is GLUIColorLayer)
				{
					GLUIColorLayer pParent		= parent as GLUIColorLayer;
					
					
					// Gives up without closing if this popup's z is greater than that of any
					// visible child of the parent. Hidden children are skipped, and the popup's
					// own z equals itself, so it never blocks itself.
					for (int i = 0 ; i < pParent.childrenCount ; i++)
					{
						if (!pParent.ChildAt(i).visible)
							continue;
						
						
						if (transform.position.z > pParent.ChildAt(i).transform.position.z)
						{
							return;
						}
					}
					
					// Null sender and arguments are fine because the close handler ignores them;
					// the sound matches the one the close button plays.
					OnCloseButton_Clicked(null, null);
					AudioManager.instance.PlaySfx("btn_common_2");
				}
			}
		}
		else if (Application.platform != RuntimePlatform.IPhonePlayer)
		{
			if (Input.GetKeyUp(KeyCode.Backspace))
			{
				if (parent is GLUIColorLayer)
				{
					GLUIColorLayer pParent		= parent as GLUIColorLayer;
					
					
					for (int i = 0 ; i < pParent.childrenCount ; i++)
					{
						if (!pParent.ChildAt(i).visible)
							continue;
						
						
						if (transform.position.z > pParent.ChildAt(i).transform.position.z)
						{
							return;
						}
					}
					
					// Same closing path and sound as the Android branch.
					OnCloseButton_Clicked(null, null);
					AudioManager.instance.PlaySfx("btn_common_2");
				}
			}
		}
	}
	//==========================================================================================================
	//끝
	private void OnCloseAniFinished(object sender, System.EventArgs e)
	{
		Close(10);
	}
	
	
	//백 버튼
	private void OnCloseButton_Clicked(object sender, System.EventArgs e)
	{
		Close(10);
	}
	
	//============================================================================================================
	//서브팝업에서 메인 팝업가 닫히면 클릭 가능하게
	private void OnSubPopup_Closed(object sender, System.EventArgs e)
	{
		// Senders that are not popups are ignored.
		if (sender is GLUIPopup)
		{
			visible	= true;
		}
	}

	//============================================================================================================
	/// <summary>
	/// Creates a blank new instance of the <see cref="UIStageFriend"/> class.
	/// </summary>
	public static UIStageFriend Create()
	{
		return GLUtil.CreateComponent<UIStageFriend>();
	}
}
