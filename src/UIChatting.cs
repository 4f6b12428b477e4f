/*
 * Builds a full-screen chat popup in a 1920x1080 content space: a dimmed background, a three-part
 * board, a scrollable message log, a send button and a close button. Typing happens in an
 * immediate-mode GUI text field that OnGUI draws on every GUI event over the input-box sprite,
 * mapping that sprite's rectangle through the tk2d camera into screen pixels. The typed draft
 * lives in m_strUserID, and OnGUI enables the send button whenever it is non-empty. The send
 * handler strips a few characters, sends the draft as a chatting-message command and clears it.
 * ReflushText rebuilds the log from the player's stored messages and resizes the scroll content to
 * fit.
 */
using UnityEngine;

public class UIChatting : GLUIPopup {
    #region Definition
    public const int kContentWidth = 1920;
    public const int kContentHeight = 1080;
    #endregion

    #region Resource
    GLUIButton m_btnClose;

    #endregion

    #region Variable
    private GLUISprite m_sprChatting;
    private GLUIButton m_btnChatting;
    private GLUILabel m_labelChatting;

    /// <summary>
    /// Background bounds in this popup's local space, captured once in OnAwake and mapped to parent
    /// space on every OnGUI pass to place the text field vertically.
    /// </summary>
    private Rect m_BackgroundRect;
    /// <summary>
    /// Copy of the default GUI skin, made lazily on the first OnGUI pass so the text-field style
    /// can be edited on the copy rather than on the original skin object.
    /// </summary>
    private GUISkin m_guiSkin;
    /// <summary>
    /// Holds the text currently typed in the chat field: OnGUI writes the field's contents here
    /// each pass, and the send handler reads, sanitizes and clears it.
    /// </summary>
    public System.String m_strUserID;

    GLUISprite m_sprUserIDField;

    GLUIScrollView m_scrollStoryText;
    GLUILayer m_layerStoryText;
    GLUILabel m_labelStoryText;

    public string strUserID { get { return m_strUserID; } }

    /// <summary>
    /// When false, OnGUI returns at once, so neither the text field nor the send button's enabled
    /// state is updated.
    /// </summary>
    bool m_IsDrawTextField = true;
    #endregion

    #region Operation
    protected override void OnAwake()
    {
        base.OnAwake();

        // A centre anchor plus half the virtual screen size puts the 1920x1080 content exactly
        // over the screen.
        SetContentSize(kContentWidth, kContentHeight);
        SetAnchor(0.5f, 0.5f);
        position = GLScreen.virtualSize * 0.5f;

        m_strUserID = System.String.Empty;

        GLUISprite sprBackground = GLUISprite.Create();
        sprBackground.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "BG_pause");
        // Dividing the target size by the sprite's native size gives a scale that stretches any
        // source image to exactly 1920x1080; the same pattern sizes every sprite and button below.
        sprBackground.SetScale(kContentWidth / sprBackground.contentSize.x, kContentHeight / sprBackground.contentSize.y);
        sprBackground.nodeOpacity = 0.8f;
        AddChild(sprBackground);

        // Read after scaling, so the stored rect reflects the stretched background rather than the
        // source image.
        m_BackgroundRect = sprBackground.boundingRect;

        GLUISprite sprBoardLoby1 = GLUISprite.Create();
        sprBoardLoby1.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCLobby"), "board_lobby_chatting_1");
        // The three boards form one panel 900 tall: a 42-wide left cap at x 160, a 1520-wide
        // middle at 202 (160 + 42) and a 42-wide right cap at 1722 (202 + 1520), ending at 1764.
        sprBoardLoby1.SetPosition(160, 90);
        sprBoardLoby1.SetScale(42 / sprBoardLoby1.contentSize.x, 900 / sprBoardLoby1.contentSize.y);
        AddChild(sprBoardLoby1);

        GLUISprite sprBoardLoby2 = GLUISprite.Create();
        sprBoardLoby2.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCLobby"), "board_lobby_chatting_2");
        sprBoardLoby2.SetPosition(202, 90);
        sprBoardLoby2.SetScale(1520 / sprBoardLoby2.contentSize.x, 900 / sprBoardLoby2.contentSize.y);
        AddChild(sprBoardLoby2);

        GLUISprite sprBoardLoby3 = GLUISprite.Create();
        sprBoardLoby3.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCLobby"), "board_lobby_chatting_3");
        sprBoardLoby3.SetPosition(1722, 90);
        sprBoardLoby3.SetScale(42 / sprBoardLoby3.contentSize.x, 900 / sprBoardLoby3.contentSize.y);
        AddChild(sprBoardLoby3);

        // Each widget below is created only if its field is still null, so an existing widget is
        // kept rather than duplicated.
        if (m_layerStoryText == null)
        {
            m_layerStoryText = GLUILayer.Create();
            m_layerStoryText.SetContentSize(1530f, 720f);
        }

        if (m_scrollStoryText == null)
        {
            m_scrollStoryText = GLUIScrollView.Create();
            m_scrollStoryText.SetAnchor(0.0f, 0.0f);
            m_scrollStoryText.SetPosition(190, 230f);
            // The layer becomes the scroll view's content, and the label is added to the layer, so
            // scrolling moves the text inside the 1530x720 window placed at (190, 230).
            m_scrollStoryText.container = m_layerStoryText;
            m_scrollStoryText.contentSize = new Vector2(1530.0f, 720f);
            m_scrollStoryText.useGUILayout = true;
            m_scrollStoryText.springEnabled = false;
            m_scrollStoryText.inertiaEnabled = true;

            AddChild(m_scrollStoryText);
        }

        if (m_labelStoryText == null)
        {
            m_labelStoryText = GLUILabel.Create();
            // Anchored at its top-left corner and placed at the layer's top (y 720), so the text
            // grows downward; ReflushText repeats this after resizing the layer.
            m_labelStoryText.SetAnchor(0.0f, 1f);
            m_labelStoryText.SetPosition(0, 720);
            m_labelStoryText.fontSize = 42;
            m_labelStoryText.color = DGUTIL.ToColor("FFFFFF");
            m_layerStoryText.AddChild(m_labelStoryText);
            m_labelStoryText.text = 
                "123456789012345678901234567890123456789012345678901234567890123456789012345678901234567890123456789012345678901234567890" +
                "\n1234567890\n1234567890\n1234567890\n1234567890\n1234567890\n1234567890\n1234567890\n1234567890\n1234567890\n1234567890" +
                "\n1234567890\n1234567890\n1234567890\n1234567890\n1234567890\n1234567890";
        }

        if (m_sprChatting == null)
        {
            m_sprChatting = GLUISprite.Create();
            m_sprChatting.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCLobby"), "sprite_lobby_chatting_disable");
            m_sprChatting.SetPosition(205, 135);
            AddChild(m_sprChatting);
        }

        if (m_sprUserIDField == null)
        {
            m_sprUserIDField = GLUISprite.Create();
            m_sprUserIDField.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "sprite_login_text_box");
            m_sprUserIDField.SetPosition(270, 120f);
            // Sprite over which OnGUI draws the transparent GUI text field; its bounding rect
            // decides where and how large that field appears on screen.
            m_sprUserIDField.SetScale(1230f / m_sprUserIDField.contentSize.x, 80f / m_sprUserIDField.contentSize.y);
            AddChild(m_sprUserIDField);
        }


        if (m_btnChatting == null)
        {
            m_btnChatting = GLUIButton.Create();
            m_btnChatting.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCLobby"), "button_lobby_chatting_send_active");
            m_btnChatting.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCLobby"), "button_lobby_chatting_send_active");
            m_btnChatting.SetRegularSpriteFrame(2, Singleton<TK2DSCManager>.Instance.GetData("SCLobby"), "button_lobby_chatting_send_disable");
            m_btnChatting.SetPosition(1524, 120);
            m_btnChatting.SetScale(200f / m_btnChatting.contentSize.x, 80f / m_btnChatting.contentSize.y);
            m_btnChatting.Clicked += OnChattingButtonClicked;
            AddChild(m_btnChatting);

            // Starts untouchable; OnGUI is the only place that turns touch on, and only while the
            // draft text is non-empty.
            m_btnChatting.touchEnabled = false;
        }

        if (m_labelChatting == null)
        {
            m_labelChatting = GLUILabel.Create();
            m_labelChatting.SetAnchor(0.5f, 0.5f);
            m_labelChatting.SetPosition(1624, 160);
            m_labelChatting.fontSize = 42;
            m_labelChatting.color = DGUTIL.ToColor("FDF0D1");
            m_labelChatting.text = "전송";
            AddChild(m_labelChatting);
        }



        if (m_btnClose == null)
        {
            m_btnClose = GLUIButton.Create();
            m_btnClose.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_close_normal");
            m_btnClose.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_close_press");
            m_btnClose.SetPosition(1750f, 944f);
            m_btnClose.SetScale(120f / m_btnClose.contentSize.x, 120f / m_btnClose.contentSize.y);
            m_btnClose.Clicked += OnBackButtonClicked;
            m_btnClose.SetSound("btn_common_2");
            AddChild(m_btnClose);
        }
    }

    /// <summary>
    /// Clears the draft so the text field starts empty when the popup is shown again.
    /// </summary>
    public void InitChatting()
    {
        m_strUserID = System.String.Empty;
    }

    /// <summary>
    /// Joins GamePlayer.strChattingMessage in reverse index order, so the last element is printed
    /// first and element 0 last with no trailing newline. For messages a, b, c at indices 0 to 2,
    /// the loop adds c and b, each followed by a newline, and the final step adds a, giving c, b, a
    /// on three lines. The array needs at least one element because index 0 is read
    /// unconditionally.
    /// </summary>
    public void ReflushText()
    {
        System.String strChatting = System.String.Empty;

        for (int i = MainApp.instance.GamePlayer.strChattingMessage.Length -1; i > 0; i--)
        {
            strChatting += (string.Format("{0}\n", MainApp.instance.GamePlayer.strChattingMessage[i]));
        }
        strChatting += string.Format("{0}", MainApp.instance.GamePlayer.strChattingMessage[0]);

        // The joined text goes through SpecManager.GetText_Value before display, then
        // StringSetSize is called with the 1530 view width before the label's height is read.
        m_labelStoryText.text = Singleton<SpecManager>.Instance.GetText_Value(strChatting);

        DGUTIL.StringSetSize(m_labelStoryText, 1530f);

        // The layer is resized to the label's height so the scroll view has the full scroll range;
        // the label is then re-anchored at the new top so the first line stays at the top of the
        // layer.
        m_layerStoryText.SetContentSize(1530f, m_labelStoryText.contentSize.y);
        m_labelStoryText.SetAnchor(0.0f, 1f);
        m_labelStoryText.SetPosition(0, m_layerStoryText.contentSize.y);
        // Called last so the scroll target uses the label height after all resizing.
        m_scrollStoryText.ScrollTo(0, m_labelStoryText.contentSize.y);
    }

	/// <summary>
	/// Runs on every IMGUI event, so the send controls are refreshed and the text field is redrawn
	/// continuously while the component is active.
	/// </summary>
	void OnGUI() {
        if (m_IsDrawTextField == false)
            return;

        // The send button's touch state, its label colour and the input-box sprite all switch
        // between active and disabled looks depending on whether the draft is empty.
        if (m_strUserID != string.Empty)
        {
            m_labelChatting.color = DGUTIL.ToColor("FFFFFF");
            m_btnChatting.touchEnabled = true;

            m_sprChatting.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCLobby"), "sprite_lobby_chatting_active");
        }
        else
        {
            m_labelChatting.color = DGUTIL.ToColor("FDF0D1");
            m_btnChatting.touchEnabled = false;

            m_sprChatting.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCLobby"), "sprite_lobby_chatting_disable");
        }

        if (m_guiSkin == null) {
			m_guiSkin = GameObject.Instantiate(GUI.skin) as GUISkin;
		}

		tk2dCamera camera = tk2dCamera.Instance;

		// idRect, the input sprite's rect in parent space, supplies the x range and the height;
		// the y position is computed separately below.
		Rect idRect = LocalToParent(m_sprUserIDField.boundingRect);
        Rect bgRect = LocalToParent(m_BackgroundRect);

        // fRate is the background's top edge in parent space, minus the field height, minus the
        // field's bottom edge in local space (centre y less half the height). For example, with a
        // background top of 1080, a field 80 high and a centre y of 160, the bottom is 120 and
        // fRate is 1080 - 80 - 120 = 880.
        float fRate = (bgRect.yMax - m_sprUserIDField.boundingRect.height) - ((m_sprUserIDField.boundingRect.center.y) - m_sprUserIDField.boundingRect.height * 0.5f);

        Vector2 idMin = new Vector2(idRect.xMin, idRect.yMin);
		Vector2 idMax = new Vector2(idRect.xMax, idRect.yMax);

		Rect uiIdRect = new Rect(idMin.x, fRate, idMax.x - idMin.x, idMax.y - idMin.y);
        // Both corners go through the Unity Camera on the tk2d camera's settings root into screen
        // pixels, so the field's size follows the actual screen resolution.
        Vector3 scrMin = camera.SettingsRoot.GetComponent<Camera>().WorldToScreenPoint(new Vector2(uiIdRect.xMin, uiIdRect.yMin));
		Vector3 scrMax = camera.SettingsRoot.GetComponent<Camera>().WorldToScreenPoint(new Vector2(uiIdRect.xMax, uiIdRect.yMax));

        float idWidth = scrMax.x - scrMin.x;
		float idHeight = scrMax.y - scrMin.y;

		// The font is 70% of the field's screen height, so a field 100 pixels high gets size 70.
		m_guiSkin.textField.fontSize = (int)(idHeight * 0.7f);
		m_guiSkin.textField.alignment = TextAnchor.MiddleLeft;
        GUI.skin = m_guiSkin;
        // An alpha of 0 makes the GUI field's box invisible so the input sprite underneath shows
        // through.
        GUI.backgroundColor = new Color(1f, 1f, 1f, 0f);
        // GUI.TextField returns the edited text on each pass; storing it back into m_strUserID is
        // what keeps the typed characters.
        m_strUserID  = GUI.TextField(new Rect(scrMin.x, scrMin.y, idWidth, idHeight), m_strUserID);

		GUIStyleState styleState = new GUIStyleState();
		styleState.textColor = Color.red;

		GUIStyle style = new GUIStyle();
		style.fontSize = 20;
		style.fontStyle = FontStyle.Bold;
		style.margin = new RectOffset(10, 10, 50, 50);
		style.normal = styleState;
	}
    #region Rsc Management
    #endregion

    #region Sound
    #endregion

    #region Callback
    /// <summary>
    /// Replaces each asterisk, parenthesis, backslash and slash with a space, then sends the draft
    /// only if it is neither empty nor exactly one space, and clears it after sending. For example,
    /// "(hi)" is sent as " hi ", while a lone "/" becomes " " and is neither sent nor cleared.
    /// </summary>
    void OnChattingButtonClicked(System.Object sender, System.EventArgs e)
    {
        m_strUserID = m_strUserID.Replace('*', ' ');
        m_strUserID = m_strUserID.Replace('(', ' ');
        m_strUserID = m_strUserID.Replace(')', ' ');
        m_strUserID = m_strUserID.Replace('\\', ' ');
        m_strUserID = m_strUserID.Replace('/', ' ');

        if (m_strUserID != string.Empty && m_strUserID != " ")
        {
            new HEROUserChattingMessageCommand()
            {
                strChattingMessage = m_strUserID
            }.Send();

            m_strUserID = string.Empty;
        }
    }

    /// <summary>
    /// Only hides the popup, so its fields keep their values and it can be shown again.
    /// </summary>
    void OnBackButtonClicked(System.Object sender, System.EventArgs e)
    {
        visible = false;
    }

    /// <summary>
    /// On Android and on every platform except iPhone, releasing Escape hides the popup, but only
    /// when the parent is a GLUIColorLayer and no visible child of that layer has a smaller z than
    /// this popup. The popup never blocks itself, because its z is not greater than its own. On
    /// iPhone nothing happens.
    /// </summary>
    public void Update()
    {
        #region Android
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                if (parent is GLUIColorLayer)
                {
                    GLUIColorLayer layer = parent as GLUIColorLayer;

                    for (int i = 0; i < layer.childrenCount; i++)
                    {
                        if (layer.ChildAt(i).visible == false)
                            continue;
                        if (transform.position.z > layer.ChildAt(i).transform.position.z)
                            return;
                    }
                    OnBackButtonClicked(null, null);

                    AudioManager.instance.PlaySfx("btn_common_2");
                }
            }
        }
        #endregion
        #region Desktop
        else if (Application.platform != RuntimePlatform.IPhonePlayer)
        {
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                if (parent is GLUIColorLayer)
                {
                    GLUIColorLayer layer = parent as GLUIColorLayer;

                    for (int i = 0; i < layer.childrenCount; i++)
                    {
                        if (layer.ChildAt(i).visible == false)
                            continue;
                        if (transform.position.z > layer.ChildAt(i).transform.position.z)
                            return;
                    }
                    OnBackButtonClicked(null, null);
                    AudioManager.instance.PlaySfx("btn_common_2");
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Final step of the slide-out close, calling Close(10) once the move action has finished.
    /// </summary>
    void OnCloseAniFinished(System.Object sender, System.EventArgs e) {
		Close(10);
	}

	/// <summary>
	/// Slides the popup left by one full virtual screen width over 0.2 seconds and closes it
	/// through OnCloseAniFinished when the move ends.
	/// </summary>
	void OnCloseButton_Clicked(System.Object sender, System.EventArgs e) {
		GLMoveBy act = GLMoveBy.Create(this, 0.2f, new Vector2(-GLScreen.virtualSize.x, 0));
		act.Finished += OnCloseAniFinished;
		RunAction(act);
	}

	/// <summary>
	/// Shows this popup again only when the sender is a GLUIPopup; any other sender is ignored.
	/// </summary>
	void OnSubPopup_Closed(System.Object sender, System.EventArgs e) {
		if(sender is GLUIPopup)
			visible = true;
	}
    #endregion
	#region Extern Control
	/// <summary>
	/// Creates the popup through GLUtil.CreateComponent rather than a constructor.
	/// </summary>
	public static UIChatting Create() {
		return GLUtil.CreateComponent<UIChatting>();
	}
	#endregion
	#endregion
}
