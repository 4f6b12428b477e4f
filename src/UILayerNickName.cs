/*
 * Builds a 960×600 layer where the player types a new nickname: OnAwake lays out sprites and
 * labels around a text-box sprite, and OnGUI draws a Unity IMGUI TextField over that sprite,
 * storing the typed text in m_strCouponID. The confirm button runs OnCouponRewardButton_Clicked,
 * which checks the weighted length and forbidden characters, then compares the player's ruby with
 * a price and opens either a store popup or a confirmation popup. Confirming sends
 * HEROUserNickNameChangeCommand, and its completion handler clears the text and opens the lobby on
 * success. While any notice or popup is open, the box sprite, button label and text field stay
 * hidden, and OnPopupCloseEvent shows them again.
 */
using UnityEngine;
using System;
using System.Text.RegularExpressions;

public class UILayerNickName : GLUILayer
{
	/// <summary>
	/// Layer size in tk2d pixels; the child positions below are worked out from it, so the button's
	/// x of 320 centres a 320-wide button in the 960 width.
	/// </summary>
	public const int kContentWidth = 960;
	public const int kContentHeight = 600;
	
	private GLUISprite				m_sprOption				= null;
	
	private GLUILabel				m_labelTitle			= null;
	public  GLUIButton				m_btnCoupon 			= null;
	private GLUILabel				m_labelCoupon			= null;
	
	private GUISkin					m_guiSkin 				= null;
	/// <summary>
	/// OnGUI draws the IMGUI text field only while this is true; every popup-opening path clears it
	/// and OnPopupCloseEvent sets it again.
	/// </summary>
	private bool					m_IsDrawTextField		= true;
    /// <summary>
    /// Holds the text being edited: OnGUI writes the TextField result back into it each GUI pass,
    /// and the command handler sends it as the nickname.
    /// </summary>
    public string					m_strCouponID			= null;
	private GLUISprite				m_sprCouponIDField 		= null;

    public string strCouponID
    {
        get { return m_strCouponID; }
    }

    protected override void OnAwake()
    {
        base.OnAwake();

        SetContentSize(kContentWidth, kContentHeight);

        float fGapX = 30;
        float fGapY = 160;

        if( m_sprOption == null )
		{
			m_sprOption = GLUISprite.Create();
			m_sprOption.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "board_seting_menu_2");
			m_sprOption.SetPosition(fGapX, fGapY);
			// Scales the board to 900×300 whatever its native frame size is, so at x 30 it spans
			// 30..930 and is centred on 480.
			m_sprOption.SetScale(900.0f / m_sprOption.contentSize.x, 300.0f / m_sprOption.contentSize.y);
			AddChild(m_sprOption);
		}
		
		if( m_labelTitle == null )
		{
			m_labelTitle = GLUILabel.Create();
			m_labelTitle.fontSize = 40;
			m_labelTitle.SetAnchor(0.5f, 0.5f);
			m_labelTitle.SetPosition(fGapX + 450.0f, fGapY + 230.0f);
			m_labelTitle.color = DGUTIL.ToColor("C0F8FF");
			m_labelTitle.outlineColor = DGUTIL.ToColor("142A3F"); 
			m_labelTitle.isOutline = true;
			m_labelTitle.outlineOffset = 2.0f;
			m_labelTitle.text = Singleton<SpecManager>.Instance.GetText_Value("ui_setting_nickname_des_1");
			AddChild(m_labelTitle);
		}
		
		// Starts the input empty so the length check treats an untouched field as too short.
		m_strCouponID = string.Empty;
		if( m_sprCouponIDField == null )
		{
			m_sprCouponIDField = GLUISprite.Create();
			m_sprCouponIDField.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon") , "sprite_login_text_box");
		    m_sprCouponIDField.SetAnchor(0.5f, 0.0f);
			m_sprCouponIDField.SetPosition(fGapX + 450.0f, fGapY + 60.0f);
			// Anchored at bottom centre, this 840×100 box sits at (480, 220); OnGUI reads its
			// bounding rect to place the text field.
			m_sprCouponIDField.SetScale(840 / m_sprCouponIDField.contentSize.x , 100 / m_sprCouponIDField.contentSize.y);
			m_sprCouponIDField.visible = true;
			AddChild(m_sprCouponIDField);
		}
		
		if( m_btnCoupon == null )
        {
            m_btnCoupon = GLUIButton.Create();
			m_btnCoupon.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_sky_normal");
            m_btnCoupon.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_sky_press");
			m_btnCoupon.SetRegularSpriteFrame(2, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_check_disable_normal"); 
            m_btnCoupon.SetScale(320.0f / m_btnCoupon.contentSize.x, 100.0f / m_btnCoupon.contentSize.y);
            m_btnCoupon.SetPosition(contentSize.x / 2.0f - 160.0f, 40.0f);
			m_btnCoupon.Clicked += OnCouponRewardButton_Clicked;
            AddChild(m_btnCoupon);
        }
		
		if( m_labelCoupon == null )
      	{
          	m_labelCoupon = GLUILabel.Create();
          	m_labelCoupon.fontSize = 40;
          	m_labelCoupon.SetAnchor(0.5f, 0.5f);
			// Puts the centre-anchored label at the middle of the 320×100 button, offset (160, 50)
			// from the button's position.
			m_labelCoupon.SetPosition(m_btnCoupon.position.x + 160, m_btnCoupon.position.y + 50);
			m_labelCoupon.text = Singleton<SpecManager>.Instance.GetText_Value("ui_setting_nickname_confirm");
			m_labelCoupon.color = DGUTIL.ToColor("ffffff");
			m_labelCoupon.isOutline = true;
			m_labelCoupon.outlineOffset = 2.0f;
			m_labelCoupon.outlineColor = DGUTIL.ToColor("37638d"); 
			AddChild(m_labelCoupon);
      	}	
    }
	
	#region OnGUI
	/// <summary>
	/// Runs on every IMGUI event and turns the box sprite's tk2d rect into screen pixels, so the
	/// native text field follows the sprite at any resolution.
	/// </summary>
	private void OnGUI()
	{	
		if(!m_IsDrawTextField)
		{
			return;
		}
		
		if( m_guiSkin == null )
		{	
			// Clones the default skin so the font and text-field style changes below stay off the
			// global GUI.skin.
			m_guiSkin = GameObject.Instantiate( GUI.skin ) as GUISkin;
		}
		m_guiSkin.font = DGUTIL.CommonFont("CWCL");
		
		// 로비 에서 OnGUI 함수 실제 화면 픽셀단위.
		float 		tX 			= 0.0f;
		float		tY			= 0.0f;
		float		tXEdge		= 0.0f; 
		float		tYEdge		= 0.0f; 
		float		dWid 		= 0.0f; 
		float		dHgt		= 0.0f; 
						
		// The field rect goes into parent space, and its y is replaced with a value measured down
		// from the top of the 1920×1080 camera rect, because IMGUI's y origin is at the top while
		// tk2d's is at the bottom.
		tk2dCamera tk2dCam = tk2dCamera.Instance;			
		
		//	RECT안쪽 값이 진짜 TK2D SPRITE 기준 픽셀.
		Rect rt = LocalToParent(m_sprCouponIDField.boundingRect);	

		// TK2D CAMERA CAMERA RECT 기준 픽셀 
		Rect tk2dRect  = LocalToParent(new Rect(0.0f, 0.0f, 1920.0f, 1080.0f));		
		
		// 실제 사용되는 Y값.
		float yEdge = tk2dRect.yMax - (m_sprCouponIDField.boundingRect.center.y + (-m_sprCouponIDField.boundingRect.height * 0.5f)) - boundingRect.center.y;
		
		//	실제 픽셀단위로 환산 하는 영역.
		Vector2 v		= new Vector2(rt.xMin, rt.yMin);
		Vector2 v1		= new Vector2(rt.xMax, rt.yMax);
		
		Rect hr = new Rect(v.x, yEdge, v1.x - v.x, v1.y - v.y);
		
		Vector2 vS = new Vector2(hr.xMin, hr.yMin);
		// Both corners are projected through the tk2d camera to get real screen pixels for the
		// field's origin and far edge.
		tX = tk2dCam.SettingsRoot.GetComponent<Camera>().WorldToScreenPoint(vS).x * 1.0f;
		tY = tk2dCam.SettingsRoot.GetComponent<Camera>().WorldToScreenPoint(vS).y;
		
		Vector2 vE = new Vector2(hr.xMax, hr.yMax);
		tXEdge = (tk2dCam.SettingsRoot.GetComponent<Camera>().WorldToScreenPoint(vE).x) * 1.0f;
		tYEdge = tk2dCam.SettingsRoot.GetComponent<Camera>().WorldToScreenPoint(vE).y;
	
		//	입력창 사이즈 
		dWid = tXEdge - tX;
		// Width and height in screen pixels come from the two projected corners.
		dHgt = tYEdge - tY;	
		
		// The font is 70% of the field height, so a 100-pixel-high field gives size 70.
		m_guiSkin.textField.fontSize = (int)(dHgt* 0.7f);
		m_guiSkin.textField.alignment = TextAnchor.MiddleLeft;
		
		GUI.skin = m_guiSkin;
		// A zero-alpha background makes the text field's own box invisible, so only the sprite
		// frame underneath shows.
		GUI.backgroundColor = new Color(1.0f, 1.0f, 1.0f, 0.0f);
		
		// GUI.TextField returns the edited string, so assigning it back is what keeps keystrokes
		// across frames.
		m_strCouponID = GUI.TextField(new Rect(tX, tY, dWid, dHgt), m_strCouponID); 
		
		GUIStyleState sTitle	= new GUIStyleState();
		sTitle.textColor		= Color.red;
		GUIStyle s				= new GUIStyle();
		s.fontSize				= 20;
		s.fontStyle				= FontStyle.Bold;
		s.margin				= new RectOffset(10, 10, 50, 50);
		s.normal				= sTitle;
	}
	#endregion	
	
	private void OnSettingButton_Clicked(System.Object sender, System.EventArgs e)
	{
		if( sender is GLUIButton)
		{
			GLUIButton btn = sender as GLUIButton;
			if( btn.selected == false )
			{
				btn.selected = true;
				btn.touchEnabled = false;
			}
		}
	}

	/// <summary>
	/// Checks run in order: empty input, weighted length, forbidden characters or spaces, then ruby
	/// balance; each failure opens a notice and stops.
	/// </summary>
	private void OnCouponRewardButton_Clicked(System.Object sender, System.EventArgs e)
	{
		// Each character of this string is treated as forbidden, including the full-width space at
		// its end.
		string pattern = @"[!@#$%^&*()\-_=+{}'\""\[\]:;<>,.?/\\|`~]　";
		if( m_strCouponID.Length > 0)
		{
			// Keeps only ASCII letters and digits, so the length difference counts every other
			// character.
			string pStr = Regex.Replace(m_strCouponID, "[^a-zA-Z0-9]", string.Empty, RegexOptions.Singleline);
			// ASCII alphanumerics weigh 1 and all other characters 2: "hero12" scores 6, and eight
			// Hangul syllables score 16.
			int kor = pStr.Length * 1 + (m_strCouponID.Length - pStr.Length) * 2;

			// Scores below 4 or above 16 are rejected, so "abc" (3) fails and nine
			// non-alphanumeric characters (18) fail.
			if(kor < 4 || kor > 16)
			{
				UISimpleNotice notice = UISimpleNotice.Create();
				notice.InitSimpleNotice(Singleton<SpecManager>.Instance.GetText_Value("ui_nickname_notice_3"));
				notice.Closed += OnPopupCloseEvent;
				notice.Open();
				
				// Hides the box and text field while the notice is up; OnPopupCloseEvent restores
				// them when it closes.
				m_sprCouponIDField.visible = false;
				m_labelCoupon.visible = false;
				m_IsDrawTextField= false;
				return;
			}
			
			// Compares every input character against every pattern character, and a plain space is
			// rejected too.
			for(int i=0; i<m_strCouponID.Length; i++)
			{
				for(int j=0; j<pattern.Length; j++)
				{
					if(m_strCouponID[i].ToString() == pattern[j].ToString())
					{
						UISimpleNotice notice = UISimpleNotice.Create();
						notice.InitSimpleNotice(Singleton<SpecManager>.Instance.GetText_Value("ui_nickname_notice_2"));
						notice.Closed += OnPopupCloseEvent;
						notice.Open();
						
						m_sprCouponIDField.visible = false;
						m_labelCoupon.visible = false;
						m_IsDrawTextField= false;
						return;
					}
					else if(m_strCouponID[i].ToString() == " ")
					{
						UISimpleNotice notice = UISimpleNotice.Create();
						notice.InitSimpleNotice(Singleton<SpecManager>.Instance.GetText_Value("ui_nickname_notice_2"));
						notice.Closed += OnPopupCloseEvent;
						notice.Open();
						
						m_sprCouponIDField.visible = false;
						m_labelCoupon.visible = false;
						m_IsDrawTextField= false;
						return;
					}
				}
			}
			
			
			// 루비 감소.
			int tTestRuby		= 100;

			// The field is hidden before either popup opens, and both popups restore it through
			// OnPopupCloseEvent.
			m_sprCouponIDField.visible = false;
			m_labelCoupon.visible = false;
			m_IsDrawTextField= false;
			
			// When the player holds less ruby than the price, the popup's action button goes to
			// the store through OnGoStore instead of confirming.
			if(tTestRuby > MainApp.instance.GamePlayer.GetUserRuby())
			{
				UIQuickStorePopup popup = UIQuickStorePopup.Create();
				popup.InitTwoButtonQuickStorePopup(Singleton<SpecManager>.Instance.GetText_Value("ui_nickname_change_title"),
												  Singleton<SpecManager>.Instance.GetText_Value("ui_close"),
												  Singleton<SpecManager>.Instance.GetText_Value("ui_cashbuy"),
												  0,
												  0,
												  string.Format(Singleton<SpecManager>.Instance.GetText_Value("ui_nickname_change_need_ruby")),
												  null,
												  OnGoStore);
				popup.Closed += OnPopupCloseEvent;
				popup.Open();
			}
			else
			{
				UIQuickStorePopup popup = UIQuickStorePopup.Create();	
				// The confirm button calls OnNickNameChangeCommand, which sends the text as it
				// stands.
				popup.InitTwoButtonQuickStorePopup(
					Singleton<SpecManager>.Instance.GetText_Value("ui_nickname_change_title"),
					Singleton<SpecManager>.Instance.GetText_Value("ui_nickname_change_cancle"),
					Singleton<SpecManager>.Instance.GetText_Value("ui_nickname_change_confirm"),
					54,
					100,
					string.Format("{0}",Singleton<SpecManager>.Instance.GetText_Value("ui_nickname_change_des")),
				null,
					OnNickNameChangeCommand
				);
				popup.Closed += OnPopupCloseEvent;
				popup.Open();
			}
		}
		else
		{
			// Empty input gets the same notice as an out-of-range length.
			UISimpleNotice notice = UISimpleNotice.Create();
			notice.InitSimpleNotice(Singleton<SpecManager>.Instance.GetText_Value("ui_nickname_notice_3"));
			notice.Closed += OnPopupCloseEvent;
			notice.Open();
			
			m_sprCouponIDField.visible = false;
			m_labelCoupon.visible = false;
			m_IsDrawTextField= false;
		}
	}
	
	/// <summary>
	/// Shared Closed handler for every notice and popup here; it undoes the hiding done before each
	/// one opened.
	/// </summary>
	private void OnPopupCloseEvent(System.Object sender, System.EventArgs e)
	{
		m_sprCouponIDField.visible = true;
		m_labelCoupon.visible = true;
		m_IsDrawTextField= true;
	}
		
	/// <summary>
	/// Closes the confirmation popup that owns the clicked button with result 1, then sends the
	/// change request with the current text.
	/// </summary>
	private void OnNickNameChangeCommand(System.Object sender, System.EventArgs e)
	{
		if( sender is GLUIButton)
		{
			(((sender as GLUIButton).parent) as GLUIPopup).Close(1);
			HEROUserNickNameChangeCommand cmd = new HEROUserNickNameChangeCommand();
            cmd.Completed += OnNickChangeCommand_Completed;
			cmd.strNickName = m_strCouponID;
			cmd.Send();
		}
	}
	
	/// <summary>
	/// Only acts when this layer sits inside a UISetting, which it closes before opening the store.
	/// </summary>
	private void OnGoStore(System.Object sender, System.EventArgs e)
	{
		if(this.parent is UISetting)
		{
			(this.parent as UISetting).Close(10);
			MainApp.instance.GamePlayer.OpenStore(2);
		}
	}
	
	/// <summary>
	/// The request's response is read as HEROUserNickNameChangeResponse; any strSuccess other than
	/// "true" does nothing.
	/// </summary>
	private void OnNickChangeCommand_Completed(System.Object sender, System.EventArgs e)
	{
		HEROUserNickNameChangeCommand cmd = (HEROUserNickNameChangeCommand)sender;
		Response response = cmd.response;
		HEROUserNickNameChangeResponse coupon_response = response as HEROUserNickNameChangeResponse;
		
		// On success the input is cleared and a notice shown, then the lobby opens.
		if(coupon_response.strSuccess == "true")
		{
			m_strCouponID = string.Empty;
			
			UISimpleNotice notice = UISimpleNotice.Create();
			notice.InitSimpleNotice(Singleton<SpecManager>.Instance.GetText_Value("ui_nickname_ok"));
			notice.Closed += OnPopupCloseEvent;
			notice.Open();
			
			m_sprCouponIDField.visible = false;
		    m_labelCoupon.visible = false;
			m_IsDrawTextField= false;
			
			MainApp.instance.GamePlayer.OpenLobby();
		}
	}
	/// <summary>
	/// Builds the component through GLUtil, which is what leads to OnAwake running.
	/// </summary>
	public static UILayerNickName Create()
	{
		return GLUtil.CreateComponent<UILayerNickName>();
	}
}
