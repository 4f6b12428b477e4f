/*
 * Shows a full-screen modal where the player types a new nickname, checks it locally and sends it
 * to the server. OnAwake builds the sprites, labels and confirm button. The text is typed into a
 * Unity IMGUI TextField that OnGUI draws on each GUI pass over the m_sprCouponIDField sprite, and
 * it is stored in m_strCouponID. Pressing the confirm button checks that string and then either
 * opens a notice or sends a HEROUserNickNameChangeCommand. While a notice is open,
 * m_IsDrawTextField is false so OnGUI draws no field, and OnPopupCloseEvent turns it back on when
 * the notice closes.
 */
using UnityEngine;
using System;
using System.Text.RegularExpressions;

public class UIPopupNickName : GLUIPopup
{
	/// <summary>
	/// Design resolution of the popup. OnAwake uses it as the content size and also to stretch the
	/// dimmed backdrop over the whole area.
	/// </summary>
	public const int kContentWidth = 1920;
    public const int kContentHeight = 1080;
	private GLUIButton m_btnLeft;
	private GLUIButton m_btnRight;
	private GLUIButton m_btnCenter;
	private GLUISprite m_sprBG;
	private GLUISprite m_sprBG_2;
	private GLUISprite m_sprBG_3;
	private GLUILabel m_labelTitle1;
	private GLUILabel m_labelLeft;
	private GLUILabel m_labelRight;
	public float m_fOffsetX;
	public float m_fOffsetY;

	private GUISkin m_guiSkin;
	public string m_strCouponID;
	private GLUISprite m_sprCouponIDField;
	private GLUILabel m_labelDes;
	/// <summary>
	/// Gate for OnGUI. It is cleared whenever a notice is opened and set again by
	/// OnPopupCloseEvent, so the IMGUI field, which draws on top of the sprite-based UI, is hidden
	/// while the notice is up.
	/// </summary>
	private bool m_IsDrawTextField = true;
	/// <summary>
	/// Read-only access to the text currently typed into the field.
	/// </summary>
	public string strCouponID
	{
		get { return this.m_strCouponID; }
	}

    protected override void OnAwake()
    {
        base.OnAwake();

        SetContentSize(kContentWidth, kContentHeight);
		m_fOffsetX = 640f;
		m_fOffsetY = 140f;
		m_strCouponID = string.Empty;

        if (m_sprBG == null)
        {
            m_sprBG = GLUISprite.Create();
            m_sprBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "BG_pause");
            // Each scale factor is the target size divided by the frame's own size, so the
            // backdrop fills exactly 1920x1080 whatever its texture size.
            m_sprBG.SetScale((float)kContentWidth / m_sprBG.contentSize.x, (float)kContentHeight / m_sprBG.contentSize.y);
            AddChild(m_sprBG);
        }

		if (m_sprBG_2 == null)
		{
			m_sprBG_2 = GLUISprite.Create();
			m_sprBG_2.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "board_simple_window");
			m_sprBG_2.SetScale(960f / m_sprBG_2.contentSize.x, 540f / m_sprBG_2.contentSize.y);
			m_sprBG_2.SetPosition(480f, 270f);
			AddChild(m_sprBG_2);
		}
		if (m_sprBG_3 == null)
		{
			m_sprBG_3 = GLUISprite.Create();
			m_sprBG_3.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "board_simple_window_1");
			m_sprBG_3.SetScale(838f / m_sprBG_3.contentSize.x, 72f / m_sprBG_3.contentSize.y);
			// Placed relative to the window board, so this strip and the title placed from it move
			// together if the board moves.
			m_sprBG_3.SetPosition(m_sprBG_2.position.x + 60f, m_sprBG_2.position.y + 400f);
			AddChild(m_sprBG_3);
		}
	
		if (m_labelTitle1 == null)
		{
			m_labelTitle1 = GLUILabel.Create();
			m_labelTitle1.fontSize = 40;
			m_labelTitle1.SetAnchor(0.5f, 0.5f);
 			m_labelTitle1.SetPosition(m_sprBG_3.position.x + 419f, m_sprBG_3.position.y + 36f);
			m_labelTitle1.text =Singleton<SpecManager>.Instance.GetText_Value("ui_nickname_setting_title");
			m_labelTitle1.color = DGUTIL.ToColor("fff837");
			AddChild(m_labelTitle1);
		}
		if (m_labelDes == null )
		{
			m_labelDes = GLUILabel.Create ();
			m_labelDes.fontSize = 36;
			m_labelDes.SetAnchor (0.5f, 0.5f);
			m_labelDes.SetPosition (m_sprBG_2.position.x+480f, m_sprBG_2.position.y+350f);
			m_labelDes.text = Singleton<SpecManager>.Instance.GetText_Value ("ui_nickname_setting_des");
			m_labelDes.color = DGUTIL.ToColor ("ffffff");
			AddChild (m_labelDes);
		}

		if(m_btnCenter == null)
		{
			m_btnCenter = GLUIButton.Create();
			m_btnCenter.SetRegularSpriteFrame(0,Singleton<TK2DSCManager>.Instance.GetData("SCCommon"),"button_sky_normal");
			m_btnCenter.SetRegularSpriteFrame(1,Singleton<TK2DSCManager>.Instance.GetData("SCCommon"),"button_sky_press");
			m_btnCenter.SetPosition(this.contentSize.x/2f,m_sprBG_2.position.y+34f);
			m_btnCenter.SetAnchor(.5f,0);
			m_btnCenter.SetScale(300f/m_btnCenter.contentSize.x,130f/m_btnCenter.contentSize.y);
			m_btnCenter.text = Singleton<SpecManager>.Instance.GetText_Value("ui_nickname_setting_confirm");
			m_btnCenter.fontSize = 40;
			
			// The confirm button runs all nickname checks before anything is sent.
			m_btnCenter.Clicked += OnCouponRewardButton_Clicked;
			AddChild(m_btnCenter);
		}

		// This is only the frame of the input box. The editable text comes from OnGUI, which reads
		// this sprite's bounding rect on each pass to place the IMGUI field.
		if(m_sprCouponIDField == null)
		{
			m_sprCouponIDField = GLUISprite.Create();
			
			m_sprCouponIDField.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"),"sprite_login_text_box");
			m_sprCouponIDField.SetAnchor(0.5f,0f);
			m_sprCouponIDField.SetPosition(960f,m_sprBG_2.position.y+220f);
			m_sprCouponIDField.SetScale(760f / m_sprCouponIDField.contentSize.x, 80f / m_sprCouponIDField.contentSize.y);
			
			m_sprCouponIDField.visible = true;
			AddChild(m_sprCouponIDField);
		}
	}

	private void OnCouponRewardButton_Clicked(object sender, EventArgs e)
	{

		// Characters refused anywhere in the nickname. Each character of this literal, including
		// the escaping backslashes and the trailing full-width space, is compared one by one; it
		// is not used as a regex.
		string s = "[!@#$%^&*()\\-_=+{}'\\\"\\[\\]:;<>,.?/\\\\|`~]　";

		// An empty string gets the same notice as a nickname that is too short.
		if(m_strCouponID.Length >0){
			string val = string.Empty;
			val = Regex.Replace(m_strCouponID, "[^a-zA-Z0-9]", string.Empty, RegexOptions.Singleline);
			// Weighted length: ASCII letters and digits count 1 and every other character counts
			// 2. For example, two ASCII letters plus two non-ASCII letters give 2*1 + 2*2 = 6 and
			// pass, while "abc" gives 3 and is refused. The allowed range is 4 to 16 inclusive.
			int lenth = (val.Length * 1) + ((m_strCouponID.Length - val.Length) * 2);
			if (lenth < 4 || lenth > 16)
			{
				UISimpleNotice pNotice = UISimpleNotice.Create();
				pNotice.InitSimpleNotice(Singleton<SpecManager>.Instance.GetText_Value("ui_nickname_notice_3"));
				pNotice.Closed += OnPopupCloseEvent;
				pNotice.Open();
				// Hiding both the frame and the IMGUI field lets the notice be seen;
				// OnPopupCloseEvent brings them back.
				m_sprCouponIDField.visible = false;
				m_IsDrawTextField = false;
				return;
			}		
			for (int i = 0; i < m_strCouponID.Length; ++i)
			{
				for (int j = 0; j < s.Length; ++j)
				{
					if ((m_strCouponID[i].ToString() == s[j].ToString()))
					{
						UISimpleNotice pNotice = UISimpleNotice.Create();
						pNotice.InitSimpleNotice (Singleton<SpecManager>.Instance.GetText_Value ("ui_nickname_notice_2"));
						pNotice.Closed += OnPopupCloseEvent;
						pNotice.Open ();

						m_sprCouponIDField.visible = false;
						m_IsDrawTextField = false;

						return;
					}
					// A plain ASCII space is refused with the same notice as punctuation.
					if (m_strCouponID [i].ToString () == " ")
					{
						UISimpleNotice pNotice = UISimpleNotice.Create();
						pNotice.InitSimpleNotice (Singleton<SpecManager>.Instance.GetText_Value ("ui_nickname_notice_2"));
						pNotice.Closed += OnPopupCloseEvent;
						pNotice.Open ();
						
						m_sprCouponIDField.visible = false;
						m_IsDrawTextField = false;
						
						return;
					}
				}	
			}	

			// Reached only when the length and character checks all pass. The reply arrives later
			// in OnNickChangeCommand_Completed.
			HEROUserNickNameChangeCommand pCommand = new HEROUserNickNameChangeCommand();
			pCommand.Completed += OnNickChangeCommand_Completed;
			pCommand.strNickName = m_strCouponID;
			pCommand.nFreeFlag = 99;
			pCommand.Send();
							
		}
		else {
			UISimpleNotice pNotice = UISimpleNotice.Create();
			pNotice.InitSimpleNotice(Singleton<SpecManager>.Instance.GetText_Value("ui_nickname_notice_3"));
			pNotice.Closed += OnPopupCloseEvent;
			pNotice.Open();			
			m_sprCouponIDField.visible = false;
			m_IsDrawTextField = false;
		}
  
	
    }

	/// <summary>
	/// Handles the server reply. The sender is the command that raised Completed, and its response
	/// is cast to the nickname-change response type. A reply whose strSuccess is not "true" leaves
	/// the popup open with the typed text unchanged.
	/// </summary>
	private void OnNickChangeCommand_Completed(object sender, EventArgs e)
	{
		HEROUserNickNameChangeCommand pCommand = (HEROUserNickNameChangeCommand)sender;
		Response pResponse = (Response)pCommand.response;
		HEROUserNickNameChangeResponse pResult = pResponse as HEROUserNickNameChangeResponse;

		if (pResult.strSuccess == "true") 
		{	
			// Clearing the buffer means the field is empty if it is drawn again.
			m_strCouponID = string.Empty;
		
			UISimpleNotice pNotice = UISimpleNotice.Create();
			pNotice.InitSimpleNotice(Singleton<SpecManager>.Instance.GetText_Value("ui_nickname_ok"));
			pNotice.Closed+=OnPopupCloseEvent;
			pNotice.Open();

			m_sprCouponIDField.visible = false;
			m_IsDrawTextField = false;
			
			// Right after the success notice opens, the lobby is opened and this popup is closed.
			MainApp.instance.GamePlayer.OpenLobby( );
			Close(10);

		}
	}
	/// <summary>
	/// Closed handler shared by every notice this popup opens; it turns drawing of the input field
	/// back on.
	/// </summary>
	private void OnPopupCloseEvent(object sender,EventArgs e)
	{
		m_sprCouponIDField.visible = true;
		m_IsDrawTextField = true;
	}


	/// <summary>
	/// Unity calls this for GUI events. In immediate-mode GUI the text field exists only while this
	/// method draws it, so returning early hides it.
	/// </summary>
	void OnGUI()
	{
		if (!(m_IsDrawTextField))
			return;

		m_sprCouponIDField.visible = true;

		if(m_guiSkin == null)
		{
			// The default skin is cloned once and then reused, so the font and text-field changes
			// below affect only this copy and not the shared GUI.skin.
			m_guiSkin = (GUISkin)GameObject.Instantiate(GUI.skin);
		}

		m_guiSkin.font = DGUTIL.CommonFont("CWCL");

		tk2dCamera tkCamera = tk2dCamera.Instance;

		Rect rtTextFieldRect = LocalToParent(m_sprCouponIDField.boundingRect);
		Rect rtBGRect = LocalToParent(m_sprBG.boundingRect);

        // The bracketed term is the field's bottom edge, and adding the height gives its top edge.
        // The whole expression is therefore the backdrop's top minus the field's top: a distance
        // measured down from the top, which flips the y axis before the screen conversion.
        float retyrn_pos_y = rtBGRect.yMax - m_sprCouponIDField.boundingRect.height -
            (m_sprCouponIDField.boundingRect.center.y - ( m_sprCouponIDField.boundingRect.height * 0.5f));

		Vector2 pos = new Vector2(rtTextFieldRect.xMin, rtTextFieldRect.yMin);
		Vector2 pos2 = new Vector2(rtTextFieldRect.xMax,rtTextFieldRect.yMax);

        Rect frameRect = new Rect(pos.x, retyrn_pos_y, pos2.x - pos.x, pos2.y - pos.y);

        // Both corners are converted to pixels through the tk2d camera. The font is then set to
        // 70% of the field's pixel height, so the text scales with screen resolution.
        Vector2 screenPos = tkCamera.SettingsRoot.GetComponent<Camera>().WorldToScreenPoint(frameRect.min);
        Vector2 screenPos2 = tkCamera.SettingsRoot.GetComponent<Camera>().WorldToScreenPoint(frameRect.max);
        float screenWidth = screenPos2.x - screenPos.x;
        float screenHeight = screenPos2.y - screenPos.y;
        m_guiSkin.textField.fontSize = (int)(screenHeight * 0.7f);
        m_guiSkin.textField.alignment = TextAnchor.MiddleLeft;


		GUI.skin = m_guiSkin;
		// A fully transparent background lets the input-box sprite show under the typed text.
		GUI.backgroundColor = new Color(1.0f,1.0f,1.0f, 0f);
		// The result is written back on every pass, so m_strCouponID always holds the current text
		// that the confirm handler checks.
		m_strCouponID = GUI.TextField(new Rect(screenPos.x, screenPos.y, screenWidth, screenHeight), m_strCouponID);

        
        GUIStyleState stateNormal = new GUIStyleState();
        stateNormal.textColor = Color.red;

        GUIStyle my_Style = new GUIStyle();
        my_Style.fontSize = 20;
        my_Style.fontStyle = FontStyle.Bold;
        my_Style.margin = new RectOffset(10, 10, 50, 50);        
        my_Style.normal = stateNormal;


     

	}
    private void OnBackButton_Clicked(object sender, EventArgs e)
    {
        Close(2);
    }

    private void OnCloseAniFinished(object sender, EventArgs e)
    {
        Close(10);
    }

    /// <summary>
    /// Slides the popup left by one virtual screen width over 0.2 seconds. The popup closes only
    /// when the move finishes, through OnCloseAniFinished.
    /// </summary>
    private void OnCloseButton_Clicked(object sender, EventArgs e)
    {
        GLMoveBy pMoveBy = GLMoveBy.Create(this, 0.2f, new Vector2(-GLScreen.virtualSize.x, 0));
        pMoveBy.Finished += OnCloseAniFinished;
        RunAction(pMoveBy);
    }

    /// <summary>
    /// Shows this popup again when a child popup closes. Closed events from any other sender are
    /// ignored.
    /// </summary>
    private void OnSubPopup_Closed(object sender, EventArgs e)
    {
        // subpopup 인 경우
        if (sender is GLUIPopup)
        {
            visible = true;
        }
    }

    /// <summary>
    /// Factory that creates the popup as a component. OnAwake then builds its contents.
    /// </summary>
    public static UIPopupNickName Create()
    {
        return GLUtil.CreateComponent<UIPopupNickName>();
    }
}
