/*
 * Builds the sign-up popup shown before login and checks what the user types there. OnAwake lays
 * out a full-screen background, four text-box sprites and the Back and Join buttons in a 1920×1080
 * content space. Every OnGUI pass then draws immediate-mode text and password fields over those
 * sprites, writing what the user types into the public string fields. Pressing Join runs
 * IsAbleJoin on those strings, sends a join command, and disables the button until the command
 * completes. Update opens a quit dialog on a platform back key, but only when no visible sibling
 * in the parent colour layer sits in front of this popup.
 */
using UnityEngine;
using System;
using System.Text.RegularExpressions;

/**
 * @brief 로그인하기 전 인트로에서 뜨는 회원가입 UI.
*/
public class UIJoin : GLUIPopup
{
	/// <summary>
	/// The popup's content size; all field and button positions set in OnAwake are coordinates
	/// inside this 1920×1080 space.
	/// </summary>
	public const int kContentWidth = 1920;
	public const int kContentHeight = 1080;

    /// <summary>
    /// Bounding rect of the scaled full-screen background, captured in OnAwake; OnGUI uses its top
    /// edge as the reference when flipping each field's y coordinate.
    /// </summary>
    private Rect m_BackgroundRect;
    /// <summary>
    /// Each input has a GUISkin copy paired with the sprite drawn underneath it; the skins are
    /// created lazily on the first OnGUI pass, not in OnAwake.
    /// </summary>
    private GUISkin m_gui_ID;
    private GLUISprite m_sprUser_IDField;
    private GUISkin m_gui_PW;
    private GLUISprite m_sprUser_PWField;
    private GUISkin m_gui_PW2;
    private GLUISprite m_sprUser_PW2Field;
    private GUISkin m_gui_Mail;
    private GLUISprite m_sprUser_MailField;

    public string strUserID
    {
        get
        {
            return m_strUserID;
        }
    }
    /// <summary>
    /// Current input text; OnGUI overwrites these on every GUI event with the value returned by the
    /// fields, and IsAbleJoin and OnJoinClicked read them.
    /// </summary>
    public string m_strUserID;
    public string m_strUserPassword;
    public string m_strUserPassword2;
    public string m_strUserEmail;

    public GLUIButton m_btnBack;
    public GLUIButton m_btnJoin;

    private int m_nOldIDLenth = 0;
    private int m_nOldPWLenth = 0;
    private int m_nOldPW2Lenth = 0;
    private int m_nOldMailLenth = 0;

    /// <summary>
    /// When false, OnGUI returns at once, so none of the four fields is drawn and the strings stop
    /// changing.
    /// </summary>
    private bool m_IsDrawTextField = true;

    protected override void OnAwake()
    {
        base.OnAwake();

        // Empty rather than null, because IsAbleJoin reads Length and indexes these strings
        // directly.
        m_strUserID = string.Empty;
        m_strUserPassword = string.Empty;
        m_strUserPassword2 = string.Empty;
        m_strUserEmail = string.Empty;

        SetContentSize(kContentWidth, kContentHeight);
        SetAnchor(0.5f, 0.5f);
        
        // Combined with the centre anchor set just above, this puts the popup's midpoint on the
        // middle of the virtual screen.
        position = GLScreen.virtualSize * 0.5f;

        GLUISprite sprBG = GLUISprite.Create();
        sprBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData( "SCDGCommon" ), "BG_darkgray");
        // Stretches the background to fill the content area whatever the frame's native size; a
        // 64×64 frame, for example, is scaled by 30 on x and 16.875 on y.
        sprBG.SetScale(kContentWidth / sprBG.contentSize.x, kContentHeight / sprBG.contentSize.y);
        AddChild(sprBG);
        // Read after scaling so the stored rect covers the whole 1920×1080 area.
        m_BackgroundRect = sprBG.boundingRect;


        if (m_sprUser_IDField == null)
        {
            m_sprUser_IDField = GLUISprite.Create();
            m_sprUser_IDField.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData( "SCDGCommon" ), "sprite_login_text_box");
            // The four boxes share x 960 with a bottom-centre anchor and step down by 150 (830,
            // 680, 530, 380); each is 120 high, which leaves a 30-unit gap.
            m_sprUser_IDField.SetPosition(960,830);
            m_sprUser_IDField.SetAnchor(0.5f, 0f);
            // Dividing the target size by the frame's content size makes every box 600×120 on
            // screen, whatever the frame's own size.
            m_sprUser_IDField.SetScale(600 / m_sprUser_IDField.contentSize.x, 120 / m_sprUser_IDField.contentSize.y);
            AddChild(m_sprUser_IDField);
        }

        if (m_sprUser_PWField == null)
        {
            m_sprUser_PWField = GLUISprite.Create();
            m_sprUser_PWField.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData( "SCDGCommon" ), "sprite_login_text_box");
            m_sprUser_PWField.SetPosition(960, 680);
            m_sprUser_PWField.SetAnchor(0.5f, 0f);
            m_sprUser_PWField.SetScale(600 / m_sprUser_PWField.contentSize.x, 120 / m_sprUser_PWField.contentSize.y);
            AddChild(m_sprUser_PWField);
        }

        if (m_sprUser_PW2Field == null)
        {
            m_sprUser_PW2Field = GLUISprite.Create();
            m_sprUser_PW2Field.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData( "SCDGCommon" ), "sprite_login_text_box");
            m_sprUser_PW2Field.SetPosition(960, 530);
            m_sprUser_PW2Field.SetAnchor(0.5f, 0f);
            m_sprUser_PW2Field.SetScale(600 / m_sprUser_PW2Field.contentSize.x, 120 / m_sprUser_PW2Field.contentSize.y);
            AddChild(m_sprUser_PW2Field);
        }

        if (m_sprUser_MailField == null)
        {
            m_sprUser_MailField = GLUISprite.Create();
            m_sprUser_MailField.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData( "SCDGCommon" ), "sprite_login_text_box");
            m_sprUser_MailField.SetPosition(960, 380);
            m_sprUser_MailField.SetAnchor(0.5f, 0f);
            m_sprUser_MailField.SetScale(600 / m_sprUser_MailField.contentSize.x, 120 / m_sprUser_MailField.contentSize.y);
            AddChild(m_sprUser_MailField);
        }

        if (m_btnJoin == null)
        {
            m_btnJoin = GLUIButton.Create();
            m_btnJoin.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData( "SCCommon" ), "button_yellow_normal");
            m_btnJoin.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData( "SCCommon" ), "button_yellow_press");
            m_btnJoin.SetAnchor(0f, 0f);
            // Both buttons use a bottom-left anchor and are scaled to 300×150, so Join spans x
            // 1000 to 1300 and Back spans 650 to 950.
            m_btnJoin.SetScale(300 / m_btnJoin.contentSize.x, 150 / m_btnJoin.contentSize.y);
            m_btnJoin.SetPosition(1000, 30);
            m_btnJoin.fontSize = 60;
            // Join's click handler validates the input and sends the request.
            m_btnJoin.Clicked += OnJoinClicked;
            m_btnJoin.text = "JOIN";
            // Font size is set twice; the later value, 64, is the one that stays.
            m_btnJoin.fontSize = 64;
            AddChild(m_btnJoin);
        }

        if (m_btnBack == null)
        {
            m_btnBack = GLUIButton.Create();
            m_btnBack.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData( "SCCommon" ), "button_orange_2_normal");
            m_btnBack.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData( "SCCommon" ), "button_orange_2_press");
            m_btnBack.SetAnchor(0f, 0f);
            m_btnBack.SetScale(300 / m_btnBack.contentSize.x, 150 / m_btnBack.contentSize.y);
            m_btnBack.SetPosition(650, 30);
            m_btnBack.fontSize = 60;
            m_btnBack.Clicked += OnBackButtonClick;
            m_btnBack.text = "BACK";
            m_btnBack.fontSize = 64;
            AddChild(m_btnBack);
        }
	}

    /// <summary>
    /// Runs every frame: Android uses Escape, iOS does nothing, and every other platform uses
    /// Backspace to ask whether to quit.
    /// </summary>
    public void Update()
    {
        //Platform - Android
        if( Application.platform == RuntimePlatform.Android ) 
		{
			// Only a popup whose parent is a colour layer takes part, because the loop below
			// compares it with that layer's other children.
			if (Input.GetKeyUp(KeyCode.Escape) && this.parent is GLUIColorLayer)
			{
                GLUIColorLayer colorLayer = this.parent as GLUIColorLayer;
				// If any visible child of the layer has a smaller z than this popup, the method
				// returns without opening the dialog. This popup's own z is equal, not greater, so
				// it never blocks itself. The dialog therefore opens only when this popup is
				// frontmost among the visible children.
				for (int i = 0; i < colorLayer.childrenCount; i++)
				{
					if (!colorLayer.ChildAt(i).visible)
						continue;
					if (this.transform.position.z > colorLayer.ChildAt(i).transform.position.z)
						return;
				}

                // Each key release that passes the checks creates and opens a new two-button
                // dialog, with its texts looked up by key; OnExitGame is the handler passed to
                // quit the application.
                UIQuickStorePopup popup = UIQuickStorePopup.Create();
                popup.InitTwoButtonQuickStorePopup
                ( Singleton<SpecManager>.Instance.GetText_Value("ui_exit_title"), Singleton<SpecManager>.Instance.GetText_Value("ui_exit_btn_2"), Singleton<SpecManager>.Instance.GetText_Value("ui_exit_btn_1"), 0, 0 , string.Format(Singleton<SpecManager>.Instance.GetText_Value("ui_exit_des")), null, OnExitGame);
				popup.Open();
                
                AudioManager.instance.PlaySfx("btn_common_2");
			}
        }
        //Platform - IOS
        else if( Application.platform == RuntimePlatform.IPhonePlayer ) {}
        //Platform - others
        else
		{
			// On desktop the Backspace key triggers the exit dialog. Backspace is also the editing
			// key inside the text fields, so it is ignored while a field has keyboard focus.
			if (Input.GetKeyUp(KeyCode.Backspace) && GUIUtility.keyboardControl == 0 && this.parent is GLUIColorLayer)
			{
                GLUIColorLayer colorLayer = this.parent as GLUIColorLayer;
				// Same frontmost test as the Android branch.
				for (int i = 0; i < colorLayer.childrenCount; i++)
				{
					if (!colorLayer.ChildAt(i).visible)
						continue;
					if (this.transform.position.z > colorLayer.ChildAt(i).transform.position.z)
						return;
				}

                UIQuickStorePopup popup = UIQuickStorePopup.Create();
                popup.InitTwoButtonQuickStorePopup
                ( Singleton<SpecManager>.Instance.GetText_Value("ui_exit_title"), Singleton<SpecManager>.Instance.GetText_Value("ui_exit_btn_2"), Singleton<SpecManager>.Instance.GetText_Value("ui_exit_btn_1"), 0, 0, string.Format(Singleton<SpecManager>.Instance.GetText_Value("ui_exit_des")), null, OnExitGame);
				popup.Open();
                
                AudioManager.instance.PlaySfx("btn_common_2");
			}
        }
    }

    /// <summary>
    /// Quits the running player; in the editor, Application.Quit has no effect.
    /// </summary>
    void OnExitGame( object sender, System.EventArgs e )
	{
        Application.Quit();
	}
    
    void OnExitButton_Clicked( object sender, System.EventArgs e )
    {
        Application.Quit();
    }

    /// <summary>
    /// Immediate-mode pass that overlays editable fields on the four box sprites. For each field it
    /// flips the sprite's y against the background's top, converts the corners to screen points
    /// through the tk2d camera, and sizes the font from the resulting height. It then draws the
    /// field and stores what it returns. Unity calls OnGUI several times per frame (layout and
    /// repaint, among others), so this whole computation repeats on every event.
    /// </summary>
    void OnGUI()
    {
        if ( m_IsDrawTextField == false ) return;
        
        tk2dCamera cam = tk2dCamera.Instance;

// 아이디
        if (m_gui_ID == null) 
        {
            // Cloning the current skin means the font, size and alignment changes below touch only
            // this copy, not the shared default skin.
            m_gui_ID = GameObject.Instantiate(GUI.skin) as GUISkin;
            m_gui_ID.name = "ID";
        }

        // Hack to make the skin font resolution-independent.
        m_gui_ID.font = DGUTIL.CommonFont("CWCL");

        // Retrieve the relevant bounds of the GLUIControl in world space.
        Rect mer = LocalToParent(m_sprUser_IDField.boundingRect);
        // This flips the field's y against the background top. With the ID box's local bottom at
        // 830 and height 120, a background top of 1080 gives 1080 − 120 − 830 = 130, the distance
        // from the top edge down to the box's top. GUI rects also measure from the top.
        Rect mmr = LocalToParent(m_BackgroundRect);

        // Invert the y-axis because GL uses an inverted y-axis.
        float invertedYMin = mmr.yMax - m_sprUser_IDField.boundingRect.height - (m_sprUser_IDField.boundingRect.center.y - (m_sprUser_IDField.boundingRect.height * 0.5f));

        Vector2 topleft = new Vector2(mer.xMin, mer.yMin);
        Vector2 bottomright = new Vector2(mer.xMax, mer.yMax);

        // Convert the bounds to a rect.
        Rect boundRect = new Rect(topleft.x, invertedYMin, bottomright.x - topleft.x, bottomright.y - topleft.y);

        // Convert the world-space coordinate at the top-left of the bound rect
        // to a screen-space coordinate.
        Vector3 screenPosition = cam.SettingsRoot.GetComponent<Camera>().WorldToScreenPoint
            (
                new Vector2(boundRect.xMin, boundRect.yMin)
            );

        // Adjust the size by multiplying the relative size by the current screen dimension.
        Vector3 screenTopLeft = cam.SettingsRoot.GetComponent<Camera>().WorldToScreenPoint(new Vector2(boundRect.xMin, boundRect.yMin));
        Vector3 screenBottomRight = cam.SettingsRoot.GetComponent<Camera>().WorldToScreenPoint(new Vector2(boundRect.xMax, boundRect.yMax));
        // Screen-pixel width and height of the box, found by projecting both corners; these size
        // the GUI rect and the font.
        float xMaxMin = screenBottomRight.x - screenTopLeft.x;
        float yMaxMin = screenBottomRight.y - screenTopLeft.y;

        // Apply font scaling.
        m_gui_ID.textField.fontSize = (int)(yMaxMin * 0.7f);
        // The font size just set is 70% of the box's pixel height (a 120-pixel box gives 84);
        // MiddleLeft centres the text vertically at the left edge.
        m_gui_ID.textField.alignment = TextAnchor.MiddleLeft;

        // Draw the input text box.
        GUI.skin = m_gui_ID;
        // A zero alpha tint hides the skin's own field background, so only the sprite's box
        // graphic shows behind the text.
        GUI.backgroundColor = new Color(1,1,1, 0.0f);

        // GUI.TextField returns the edited string, so assigning it back is what keeps the typed
        // text from one event to the next.
        m_strUserID = GUI.TextField(new Rect(screenPosition.x, screenPosition.y, xMaxMin, yMaxMin), m_strUserID);

// PW
        if (m_gui_PW == null) 
        {
            // GUI.skin was set to m_gui_ID a few lines above, so on the first pass this copy
            // starts as a clone of the ID skin rather than of the default skin.
            m_gui_PW = GameObject.Instantiate(GUI.skin) as GUISkin;
        }
        
        // Hack to make the skin font resolution-independent.
        m_gui_PW.font = DGUTIL.CommonFont("CWCL");
        
        // Retrieve the relevant bounds of the GLUIControl in world space.
        Rect pwr = LocalToParent(m_sprUser_PWField.boundingRect);
        Rect mpr = LocalToParent(m_BackgroundRect);
        
        // Invert the y-axis because GL uses an inverted y-axis.
        float pwInvertedYMin = mpr.yMax - m_sprUser_PWField.boundingRect.height - (m_sprUser_PWField.boundingRect.center.y - (m_sprUser_PWField.boundingRect.height * 0.5f));
        
        Vector2 pwtopleft = new Vector2(pwr.xMin, pwr.yMin);
        Vector2 pwbottomright = new Vector2(pwr.xMax, pwr.yMax);
        
        // Convert the bounds to a rect.
        Rect pwboundRect = new Rect(pwtopleft.x, pwInvertedYMin, pwbottomright.x - pwtopleft.x, pwbottomright.y - pwtopleft.y);
        
        // Convert the world-space coordinate at the top-left of the bound rect
        // to a screen-space coordinate.
        Vector3 pwScreenPosition = cam.SettingsRoot.GetComponent<Camera>().WorldToScreenPoint(new Vector2(pwboundRect.xMin, pwboundRect.yMin));
        
        // Adjust the size by multiplying the relative size by the current screen dimension.
        Vector3 pwScreenTopLeft = cam.SettingsRoot.GetComponent<Camera>().WorldToScreenPoint(new Vector2(pwboundRect.xMin, pwboundRect.yMin));
        Vector3 pwScreenBottomRight = cam.SettingsRoot.GetComponent<Camera>().WorldToScreenPoint(new Vector2(pwboundRect.xMax, pwboundRect.yMax));
        float pwXMaxMin = pwScreenBottomRight.x - pwScreenTopLeft.x;
        float pwYMaxMin = pwScreenBottomRight.y - pwScreenTopLeft.y;
        
        // Apply font scaling.
        m_gui_PW.textField.fontSize = (int)(pwYMaxMin * 0.7f);
        m_gui_PW.textField.alignment = TextAnchor.MiddleLeft;

        // Draw the input text box.
        GUI.skin = m_gui_PW;
        GUI.backgroundColor = new Color(1,1,1, 0.0f);
        
        // Masks each character with '*' on screen; m_strUserPassword itself holds the unmasked
        // text.
        m_strUserPassword = GUI.PasswordField(new Rect(pwScreenPosition.x, pwScreenPosition.y, pwXMaxMin, pwYMaxMin), m_strUserPassword, "*"[0]);

// PW2
        if (m_gui_PW2 == null) 
        {
            // On the first pass this clones the PW skin, which is current at this point.
            m_gui_PW2 = GameObject.Instantiate(GUI.skin) as GUISkin;
        }
        
        // Hack to make the skin font resolution-independent.
        m_gui_PW.font = DGUTIL.CommonFont("CWCL");
        
        // Retrieve the relevant bounds of the GLUIControl in world space.
        Rect pwr2 = LocalToParent(m_sprUser_PW2Field.boundingRect);
        Rect mpr2 = LocalToParent(m_BackgroundRect);
        
        // Invert the y-axis because GL uses an inverted y-axis.
        float pw2InvertedYMin = mpr2.yMax - m_sprUser_PW2Field.boundingRect.height - (m_sprUser_PW2Field.boundingRect.center.y - (m_sprUser_PW2Field.boundingRect.height * 0.5f));
        
        Vector2 pw2topleft = new Vector2(pwr2.xMin, pwr2.yMin);
        Vector2 pw2bottomright = new Vector2(pwr2.xMax, pwr2.yMax);
        
        // Convert the bounds to a rect.
        Rect pw2boundRect = new Rect(pw2topleft.x, pw2InvertedYMin, pw2bottomright.x - pw2topleft.x, pw2bottomright.y - pw2topleft.y);
        
        // Convert the world-space coordinate at the top-left of the bound rect
        // to a screen-space coordinate.
        Vector3 pw2ScreenPosition = cam.SettingsRoot.GetComponent<Camera>().WorldToScreenPoint(new Vector2(pw2boundRect.xMin, pw2boundRect.yMin));
        
        // Adjust the size by multiplying the relative size by the current screen dimension.
        Vector3 pw2ScreenTopLeft = cam.SettingsRoot.GetComponent<Camera>().WorldToScreenPoint(new Vector2(pw2boundRect.xMin, pw2boundRect.yMin));
        Vector3 pw2ScreenBottomRight = cam.SettingsRoot.GetComponent<Camera>().WorldToScreenPoint(new Vector2(pw2boundRect.xMax, pw2boundRect.yMax));
        float pw2XMaxMin = pw2ScreenBottomRight.x - pw2ScreenTopLeft.x;
        float pw2YMaxMin = pw2ScreenBottomRight.y - pw2ScreenTopLeft.y;
        
        // Apply font scaling.
        m_gui_PW2.textField.fontSize = (int)(pw2YMaxMin * 0.7f);
        m_gui_PW2.textField.alignment = TextAnchor.MiddleLeft;
        
        // Draw the input text box.
        GUI.skin = m_gui_PW2;
        GUI.backgroundColor = new Color(1,1,1, 0.0f);
        
        // The confirmation entry is masked the same way; IsAbleJoin compares it with the first
        // password.
        m_strUserPassword2 = GUI.PasswordField(new Rect(pw2ScreenPosition.x, pw2ScreenPosition.y, pw2XMaxMin, pw2YMaxMin), m_strUserPassword2, "*"[0]);

// Mail
        if (m_gui_Mail == null) 
        {
            // On the first pass this clones the PW2 skin, which is current at this point.
            m_gui_Mail = GameObject.Instantiate(GUI.skin) as GUISkin;
        }
        
        // Hack to make the skin font resolution-independent.
        m_gui_PW.font = DGUTIL.CommonFont("CWCL");
        
        // Retrieve the relevant bounds of the GLUIControl in world space.
        Rect mailr = LocalToParent(m_sprUser_MailField.boundingRect);
        Rect mmailr = LocalToParent(m_BackgroundRect);
        
        // Invert the y-axis because GL uses an inverted y-axis.
        float mailInvertedYMin = mmailr.yMax - m_sprUser_MailField.boundingRect.height - (m_sprUser_MailField.boundingRect.center.y - (m_sprUser_MailField.boundingRect.height * 0.5f));
        
        Vector2 mailtopleft = new Vector2(pwr.xMin, pwr.yMin);
        Vector2 mailbottomright = new Vector2(pwr.xMax, pwr.yMax);
        
        // Convert the bounds to a rect.
        Rect mailboundRect = new Rect(mailtopleft.x, mailInvertedYMin, mailbottomright.x - mailtopleft.x, mailbottomright.y - mailtopleft.y);
        
        // Convert the world-space coordinate at the top-left of the bound rect
        // to a screen-space coordinate.
        Vector3 mailScreenPosition = cam.SettingsRoot.GetComponent<Camera>().WorldToScreenPoint(new Vector2(mailboundRect.xMin, mailboundRect.yMin));
        
        // Adjust the size by multiplying the relative size by the current screen dimension.
        Vector3 mailScreenTopLeft = cam.SettingsRoot.GetComponent<Camera>().WorldToScreenPoint(new Vector2(mailboundRect.xMin, mailboundRect.yMin));
        Vector3 mailScreenBottomRight = cam.SettingsRoot.GetComponent<Camera>().WorldToScreenPoint(new Vector2(mailboundRect.xMax, mailboundRect.yMax));
        float mailXMaxMin = mailScreenBottomRight.x - mailScreenTopLeft.x;
        float mailYMaxMin = mailScreenBottomRight.y - mailScreenTopLeft.y;
        
        // Apply font scaling.
        m_gui_Mail.textField.fontSize = (int)(mailYMaxMin * 0.7f);
        m_gui_Mail.textField.alignment = TextAnchor.MiddleLeft;
        
        // Draw the input text box.
        GUI.skin = m_gui_Mail;
        GUI.backgroundColor = new Color(1,1,1, 0.0f);
        
        // The email field is a plain, unmasked text field.
        m_strUserEmail = GUI.TextField(new Rect(mailScreenPosition.x, mailScreenPosition.y, mailXMaxMin, mailYMaxMin), m_strUserEmail);
    }

   /// <summary>
   /// Checks the fields in a fixed order: ID, password, password match, email. At the first failure
   /// it opens a notice popup with text looked up for that case and returns false. It returns true
   /// only when every check passes.
   /// </summary>
   bool IsAbleJoin()
   { 
        string textConvert;
        int checkLenth;
        // Scanned character by character rather than used as a regex, so every character in the
        // string is rejected, including the brackets, the backslashes and the trailing full-width
        // space.
        string invaildChar = "[!@#$%^&*()\\-_=+{}'\\\"\\[\\]:;<>,.?/\\\\|`~]　";

////////////////ID
        textConvert = System.Text.RegularExpressions.Regex.Replace(m_strUserID, "[^a-zA-Z0-9]", string.Empty, System.Text.RegularExpressions.RegexOptions.IgnorePatternWhitespace);
        // Weighted length: ASCII letters and digits count 1, and every other character counts 2.
        // For example, "ab" plus one Hangul syllable gives 2 + 2 = 4 and passes the 4 to 16 range,
        // while "abc" gives 3 and fails. An empty ID gives 0 and fails here before any character
        // check runs.
        checkLenth = textConvert.Length * 1 + (m_strUserID.Length - textConvert.Length) * 2;

        if( checkLenth < 4 || checkLenth > 16 )
        {
            MainApp.instance.GamePlayer.OpenSimpleNoticePopup(Singleton<SpecManager>.Instance.GetText_Value("아이디 길이 잘못 됨"));
            return false;
        }

        // For each character the inner loop first tests the banned set; an ordinary space is not
        // in that set, so it falls to the else branch and triggers the space notice on the first
        // comparison.
        for( int i = 0; i < m_strUserID.Length; i++ )
        {
            for( int o = 0; o < invaildChar.Length; o++ )
            {
                if( m_strUserID[i].ToString() == invaildChar[o].ToString() )
                {
                    MainApp.instance.GamePlayer.OpenSimpleNoticePopup(Singleton<SpecManager>.Instance.GetText_Value("잘못된 문자가 아이디에 포함"));
                     return false;
                }
                else if ( (m_strUserID[i].ToString()) == (" ") )
                {
                    MainApp.instance.GamePlayer.OpenSimpleNoticePopup(Singleton<SpecManager>.Instance.GetText_Value("아이디에 공백이 포함되어 있음"));
                     return false;
                }
            }
        }

/////////////////PW
        textConvert = System.Text.RegularExpressions.Regex.Replace(m_strUserPassword, "[^a-zA-Z0-9]", string.Empty, System.Text.RegularExpressions.RegexOptions.IgnorePatternWhitespace);
        // Same weighting and the same 4 to 16 range as the ID.
        checkLenth = textConvert.Length * 1 + (m_strUserPassword.Length - textConvert.Length) * 2;
        
        if( checkLenth < 4 || checkLenth > 16 )
        {
            MainApp.instance.GamePlayer.OpenSimpleNoticePopup(Singleton<SpecManager>.Instance.GetText_Value("비밀번호 길이 잘못 됨"));

            return false;
        }
        
        for( int i = 0; i < m_strUserPassword.Length; i++ )
        {
            for( int o = 0; o < invaildChar.Length; o++ )
            {
                if( m_strUserPassword[i].ToString() == invaildChar[o].ToString() )
                {
                    MainApp.instance.GamePlayer.OpenSimpleNoticePopup(Singleton<SpecManager>.Instance.GetText_Value("잘못된 문자가 비밀번호에 포함"));

                    return false;
                }
                else if ( (m_strUserPassword[i].ToString()) == (" ") )
                {
                    MainApp.instance.GamePlayer.OpenSimpleNoticePopup(Singleton<SpecManager>.Instance.GetText_Value("비밀번호에 공백이 포함되어 있음"));

                    return false;
                }
            }
        }
        
////////////////PW2
        if( m_strUserPassword != m_strUserPassword2 ) 
        {
            // Runs only after the first password has passed its own checks, so a mismatch is
            // reported only for an otherwise valid password.
            MainApp.instance.GamePlayer.OpenSimpleNoticePopup(Singleton<SpecManager>.Instance.GetText_Value("입력한 비밀번호가 일치 하지 않음"));
            
            return false;
        }

////////////////Email        
        string invaildMailChar = "[!#$%^&*()\\-_=+{}'\\\"\\[\\]:;<>,?/\\\\|`~]　";
        // The email's banned set omits '@' and '.', which addresses need, but it still rejects '-'
        // and '_'.
        textConvert = System.Text.RegularExpressions.Regex.Replace(m_strUserEmail, "[^a-zA-Z0-9]", string.Empty, System.Text.RegularExpressions.RegexOptions.IgnorePatternWhitespace);
        checkLenth = textConvert.Length * 1 + (m_strUserEmail.Length - textConvert.Length) * 2;

        if( checkLenth < 4 || checkLenth > 30 )
        {
            MainApp.instance.GamePlayer.OpenSimpleNoticePopup(Singleton<SpecManager>.Instance.GetText_Value("메일 길이 잘못 됨"));

            return false;
        }
        
        // Counts the '@' characters; these bypass the banned-set scan because the else-if catches
        // them first.
        int checkAdress = 0;
        for( int i = 0; i < m_strUserEmail.Length; i++ )
        {
            if ( (m_strUserEmail[i].ToString()) == (" ") )
            {
                MainApp.instance.GamePlayer.OpenSimpleNoticePopup(Singleton<SpecManager>.Instance.GetText_Value("메일에 공백이 포함되어 있음"));

                return false;
            }
            else if( m_strUserEmail[i].ToString() == "@" )
            {
                checkAdress++;
            }
            else
            {
                for( int o = 0; o < invaildMailChar.Length; o++ )
                {
                    if( m_strUserEmail[i].ToString() == invaildMailChar[o].ToString() )
                    {
                        MainApp.instance.GamePlayer.OpenSimpleNoticePopup(Singleton<SpecManager>.Instance.GetText_Value("잘못된 문자가 메일에 포함"));

                        return false;
                    }
                }
            }
        }

        // Exactly one '@' is required; "ab.com" (0) and "a@@b.com" (2) are both rejected.
        if( checkAdress != 1 ) 
        {
            MainApp.instance.GamePlayer.OpenSimpleNoticePopup(Singleton<SpecManager>.Instance.GetText_Value("잘못된 메일 형식"));

            return false;
        }
        
        return true;
   }

    /// <summary>
    /// Asks the game player to open the login screen; this method does not close the popup itself.
    /// </summary>
    private void OnBackButtonClick(object sender, EventArgs e)
    {
        MainApp.instance.GamePlayer.OpenLogin();
    }

    /// <summary>
    /// Nothing is sent unless IsAbleJoin passes; any failure has already shown its notice.
    /// </summary>
    void OnJoinClicked( object sender, EventArgs e )
    {
        if ( IsAbleJoin() == false ) 
        {
            return;
        }

        // The completion handler is attached before Send so the response is not missed.
        HEROUserJoinCommand command = new HEROUserJoinCommand();
        command.Completed += new EventHandler(OnJoinCommand_Completed);
        // The typed ID fills both the command's ID and nickname fields; the image field gets a
        // fixed default-image address passed through DGUTIL.MakeCommandSendString.
        command.strGoogleID = m_strUserID;
        command.strGoogleNickname = m_strUserID;
        command.strEmail = m_strUserEmail;
        command.strPassword = m_strUserPassword;
        command.strGoogleImageURL = DGUTIL.MakeCommandSendString("http://game-server.example/user_image/sns_default_image.png");
        command.Send();

        // Disabled after sending so repeated taps cannot send more requests while one is pending;
        // the completion handler turns it back on when the join fails.
        m_btnJoin.touchEnabled = false;   
    }
    /// <summary>
    /// Reads the typed join response from the command that raised the event.
    /// </summary>
    void OnJoinCommand_Completed(object sender, EventArgs e)
    {
        HEROUserJoinCommand nameCmd = (HEROUserJoinCommand)sender;
        Command cmd = nameCmd as Command;
        Response res = cmd.response;
        HEROUserJoinResponse entireRes = res as HEROUserJoinResponse;

        // Success is signalled by the exact string "true"; any other value counts as failure.
        if (entireRes.strSuccess == "true")
        {
            MainApp.instance.GamePlayer.OpenSimpleNoticePopup( "회원가입에 성공 하였습니다" );
            MainApp.instance.GamePlayer.OpenLogin();
            // On success it shows a notice, opens login, and closes this popup, then returns
            // early, leaving the button disabled.
            Close( 10 );
            return;
        }
        
        // Re-enables Join after a failed attempt so the user can edit the fields and retry.
        m_btnJoin.touchEnabled = true;
    }
    
    /// <summary>
    /// Turns field drawing back on so the IMGUI inputs reappear.
    /// </summary>
    void OpenJoinPopup( object sender, EventArgs e )
    {
        m_IsDrawTextField = true;
    }

    /// <summary>
    /// Shows this popup again when a popup sender reports that it has closed.
    /// </summary>
    void OnSubPopup_Closed( object sender, EventArgs e )
    {
        if (sender is GLUIPopup)
        {
            this.visible = true;
        }
    }

    /// <summary>
    /// Factory; creates the popup component through GLUtil, which triggers OnAwake's layout.
    /// </summary>
    public static UIJoin Create()
    {
        return GLUtil.CreateComponent<UIJoin>();
    }
}
