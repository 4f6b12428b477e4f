/*
 * Confirmation dialog for quick purchases in a one-button or two-button form. OnAwake builds a
 * centred 960x540 window with a title bar, left and right buttons with their own labels, and a
 * centre button, all buttons hidden. InitTwoButtonQuickStorePopup or InitOneButtonQuickStorePopup
 * then shows the buttons it needs, adds the description text and attaches click handlers. A
 * handler that isn't supplied falls back to closing the popup. Update maps the hardware back key
 * to the same close.
 */
using UnityEngine;

public class UIQuickStorePopup : GLUIPopup
{
    public const int kContentWidth = 1920;
    public const int kContentHeight = 1080;

    GLUIButton m_btnLeft;
    GLUIButton m_btnRight;
    GLUIButton m_btnCenter;

    GLUISprite m_sprBG;
    GLUISprite m_sprBG_2;
    GLUISprite m_sprBG_3;
    GLUILabel m_labelTitle1;

    GLUILabel m_labelLeft;
    GLUILabel m_labelRight;


    public float   m_fOffsetX;
    public float   m_fOffsetY;

    /// <summary>
    /// Returned by GetIsBuy; OnAwake resets it to false.
    /// </summary>
    public bool m_bBuy;
    /// <summary>
    /// Goods type and amount stored by either Init method; the one-button form also uses the type
    /// to pick the icon.
    /// </summary>
    int m_nBuyGoodsType;
    int m_nBuyGoodsValue;

	public UIQuickStorePopup ()
	{
	}
	
	protected override void OnAwake ()
	{
		base.OnAwake();
        m_bBuy = false;

        SetContentSize(kContentWidth, kContentHeight);
        SetAnchor(0.5f, 0.5f);
        position = GLScreen.virtualSize * 0.5f;
        

        // These offsets position only the centre button; the other elements are placed relative to
        // m_sprBG_2.
        m_fOffsetX = 640.0f;
        m_fOffsetY = 140.0f;

        if (m_sprBG == null)
        {
            m_sprBG = GLUISprite.Create();
            m_sprBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "BG_pause");
            m_sprBG.SetScale(1920.0f / m_sprBG.contentSize.x,
                                 1080.0f / m_sprBG.contentSize.y);
            AddChild(m_sprBG);
        }

        if (m_sprBG_2 == null )
        {
            m_sprBG_2 = GLUISprite.Create();
            m_sprBG_2.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "board_simple_window");
            m_sprBG_2.SetScale(960.0f / m_sprBG_2.contentSize.x,
                                 540.0f / m_sprBG_2.contentSize.y);
            // The 960x540 window at (480, 270) is centred in the 1920x1080 frame, spanning x 480
            // to 1440 and y 270 to 810.
            m_sprBG_2.SetPosition(480.0f, 270.0f);
            AddChild(m_sprBG_2);
        }

        if (m_sprBG_3 == null)
        {
            m_sprBG_3 = GLUISprite.Create();
            m_sprBG_3.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "board_simple_window_1");
            m_sprBG_3.SetScale( 838.0f / m_sprBG_3.contentSize.x,
                                 72.0f / m_sprBG_3.contentSize.y);
            // Title bar inset 60 pixels from the window's left edge and 400 pixels up, so the
            // 838x72 bar spans y 670 to 742.
            m_sprBG_3.SetPosition(m_sprBG_2.position.x + 60.0f, m_sprBG_2.position.y + 400.0f);
            AddChild(m_sprBG_3);
        }

        if (m_labelTitle1 == null)
        {
            m_labelTitle1 = GLUILabel.Create();
            m_labelTitle1.fontSize = 40;
            m_labelTitle1.SetAnchor(0.5f, 0.5f);
            // Half of the bar's 838x72 size (419, 36) puts the centre-anchored title at the bar's
            // centre, x 960.
            m_labelTitle1.SetPosition(m_sprBG_3.position.x + 419.0f, m_sprBG_3.position.y + 36.0f);
            m_labelTitle1.text = Singleton<SpecManager>.Instance.GetText_Value("ui_setting_title");
            m_labelTitle1.color = DGUTIL.ToColor("fff837");
            AddChild(m_labelTitle1);
        }

        if (m_btnLeft == null)
        {
            m_btnLeft = GLUIButton.Create();
            m_btnLeft.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_sky_normal");
            m_btnLeft.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_sky_press");
            // Left and right buttons sit at x 554 and 1034, both 320x140 and both hidden until
            // InitTwoButtonQuickStorePopup shows them.
            m_btnLeft.SetPosition(m_sprBG_2.position.x + 74.0f, m_sprBG_2.position.y + 34.0f);
            m_btnLeft.SetScale(320.0f / m_btnLeft.contentSize.x,
                                     140.0f / m_btnLeft.contentSize.y);
            m_btnLeft.fontSize = 40;
            m_btnLeft.visible = false;
            AddChild(m_btnLeft);
        }

        if (m_btnRight == null)
        {
            m_btnRight = GLUIButton.Create();
            m_btnRight.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_orange_normal");
            m_btnRight.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_orange_press");
            m_btnRight.SetPosition(m_sprBG_2.position.x + 554.0f, m_sprBG_2.position.y + 34.0f);
            m_btnRight.SetScale(320.0f / m_btnRight.contentSize.x,
                               140.0f / m_btnRight.contentSize.y);
            m_btnRight.Clicked += OnBackButton_Clicked;
            m_btnRight.fontSize = 40;
            m_btnRight.visible = false;
            AddChild(m_btnRight);
        }

        if (m_labelLeft == null)
        {
            m_labelLeft = GLUILabel.Create();
            m_labelLeft.fontSize = 60;
            m_labelLeft.SetAnchor(0.5f, 0.5f);
            // Button text comes from these separate outlined labels, centred on each button by
            // adding half its 320x140 size (160, 70).
            m_labelLeft.SetPosition(m_btnLeft.position.x + 160.0f, m_btnLeft.position.y + 70.0f);
            m_labelLeft.text = Singleton<SpecManager>.Instance.GetText_Value("ui_setting_title");
            m_labelLeft.color = DGUTIL.ToColor("ffffff");
            m_labelLeft.isOutline = true;
            m_labelLeft.outlineColor = DGUTIL.ToColor("37638d");
            m_labelLeft.outlineOffset = 2;
            AddChild(m_labelLeft);
        }

        if (m_labelRight == null)
        {
            m_labelRight = GLUILabel.Create();
            m_labelRight.fontSize = 60;
            m_labelRight.SetAnchor(0.5f, 0.5f);
            m_labelRight.SetPosition(m_btnRight.position.x + 160.0f, m_btnRight.position.y + 70.0f);
            m_labelRight.text = Singleton<SpecManager>.Instance.GetText_Value("ui_setting_title");
            m_labelRight.color = DGUTIL.ToColor("ffffff");
            m_labelRight.isOutline = true;
            m_labelRight.outlineColor = DGUTIL.ToColor("b15216");
            m_labelRight.outlineOffset = 2;
            AddChild(m_labelRight);
        }

		if(m_btnCenter == null)
		{
			m_btnCenter = GLUIButton.Create();
            m_btnCenter.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_blue_normal");
            m_btnCenter.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_blue_press");
			// Centre button anchored at its bottom-centre at x 960, matching the one-button
			// layout's icon and text.
			m_btnCenter.SetPosition(320.0f + m_fOffsetX, 
                                  m_fOffsetY + 22);
			m_btnCenter.SetAnchor(0.5f, 0.0f);
			m_btnCenter.SetScale(300.0f / m_btnCenter.contentSize.x, 
                                130.0f / m_btnCenter.contentSize.y);
			m_btnCenter.Clicked += OnBackButton_Clicked;
			m_btnCenter.fontSize = 40;
			m_btnCenter.visible = false;
            AddChild(m_btnCenter);
		}
	}

    /// <summary>
    /// Call once after Create; the left/right labels and the description are filled in, and the
    /// description hangs from y 640, top-centre anchored, with the title bar's 838-pixel width
    /// passed to DGUTIL.StringSetSize.
    /// </summary>
    public void InitTwoButtonQuickStorePopup(string strTitle,string strLeftBtn, string strRightBtn, int nBuyGoodsType, int nBuyGoodsValue, string nDesString, System.EventHandler xLeftEvent, System.EventHandler xRightEvent)
    {
        m_nBuyGoodsType = nBuyGoodsType;
        m_nBuyGoodsValue = nBuyGoodsValue;

        m_labelTitle1.text = strTitle;

        m_labelLeft.text = strLeftBtn;
        m_btnLeft.visible = true;

        m_labelRight.text = strRightBtn;
        m_btnRight.visible = true;

        GLUILabel label1 = GLUILabel.Create();
        label1.text = nDesString;
        label1.fontSize = 36;
        label1.SetPosition(m_sprBG_2.position.x + 480.0f, m_sprBG_2.position.y + 370.0f);
        label1.SetAnchor(0.5f, 1.0f);
        AddChild(label1);


        DGUTIL.StringSetSize(label1, 838.0f);

        // Handlers are appended with +=, so anything already subscribed to a button still runs; a
        // null handler falls back to closing the popup.
        if (xLeftEvent != null)
        {
            m_btnLeft.Clicked += xLeftEvent;
        }
        else
        {
            m_btnLeft.Clicked += OnBackButton_Clicked;
        }

        if (xRightEvent != null)
        {
            m_btnRight.Clicked += xRightEvent;
        }
        else
        {
            m_btnRight.Clicked += OnBackButton_Clicked;
        }
    }

    /// <summary>
    /// Shows only the centre button, plus the goods icon above the description at x 960.
    /// </summary>
    public void InitOneButtonQuickStorePopup(string strCenter, int nBuyGoodsType, int nBuyGoodsValue, string nDesString, System.EventHandler xCenterEvent)
    {
        m_nBuyGoodsType = nBuyGoodsType;
        m_nBuyGoodsValue = nBuyGoodsValue;

        m_btnCenter.text = strCenter;
        m_btnCenter.visible = true;

        GLUISprite sprGoldIcon = GLUISprite.Create();
        sprGoldIcon.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), DGDEFINE.GetGoodsTypeIconString(nBuyGoodsType));
        sprGoldIcon.SetScale(50.0f / sprGoldIcon.contentSize.x,
                            50.0f / sprGoldIcon.contentSize.y);
        sprGoldIcon.SetPosition(960, m_fOffsetY + 500);
        sprGoldIcon.SetAnchor(0.5f, 0.0f);
        AddChild(sprGoldIcon);

        GLUILabel label1 = GLUILabel.Create();
        label1.text = nDesString;
        label1.fontSize = 50;
        label1.SetPosition(960, m_fOffsetY + 400);
        label1.SetAnchor(0.5f, 0.0f);
        AddChild(label1);

        // With no handler supplied, the popup closes immediately instead of waiting for a click.
        if (xCenterEvent != null)
        {
            m_btnCenter.Clicked += xCenterEvent;
        }
        else
        {
            OnBackButton_Clicked(null, null);
        }
    }

    public void Update()
    {
        // Same back-key rule as the other popups: Escape on Android, Backspace on non-iPhone
        // platforms, and only when no visible sibling in the parent GLUIColorLayer has a lower z.
        if(Application.platform == RuntimePlatform.Android)
        {
            if(Input.GetKeyUp(KeyCode.Escape))
            {
                if(parent is GLUIColorLayer)
                {
                    GLUIColorLayer layer = parent as GLUIColorLayer;
                    
                    for(int i=0; i< layer.childrenCount; i++)
                    {
                        if( layer.ChildAt(i).visible == false )
                            continue;
                        
                        if( this.transform.position.z > layer.ChildAt(i).transform.position.z )
                            return;
                    }
                    
                    OnBackButton_Clicked(null, null);
                    AudioManager.instance.PlaySfx("btn_common_2");
                }
            }
        }
        else if(Application.platform != RuntimePlatform.IPhonePlayer)
        {
            if(Input.GetKeyUp(KeyCode.Backspace))
            {
                if(parent is GLUIColorLayer)
                {
                    GLUIColorLayer layer = parent as GLUIColorLayer;
                    
                    for(int i=0; i< layer.childrenCount; i++)
                    {
                        if( layer.ChildAt(i).visible == false )
                            continue;
                        
                        if( this.transform.position.z > layer.ChildAt(i).transform.position.z )
                            return;
                    }
                    
                    OnBackButton_Clicked(null, null);
                    AudioManager.instance.PlaySfx("btn_common_2");
                }
            }
        }
    }
    
    void OnBackButton_Clicked(object sender, System.EventArgs e)
	{
        // Closes directly with Close(2); every fallback path and the back key end here.
        Close(2);
	}

    public bool GetIsBuy()
    {
        return m_bBuy;
    }

    void OnCloseAniFinished(object sender, System.EventArgs e)
    {
        Close(10);
    }

    void OnCloseButton_Clicked(object sender, System.EventArgs e)
    {
        // Slides the popup one screen width left over 0.2 seconds and closes it with Close(10)
        // once the move finishes.
        GLMoveBy action = GLMoveBy.Create(this, 0.2f, new Vector2(-GLScreen.virtualSize.x, 0));
        action.Finished += OnCloseAniFinished;
        RunAction(action);
    }

    void OnSubPopup_Closed(object sender, System.EventArgs e)
    {
        if (sender is GLUIPopup)
        {
            visible = true;
        }
    }

	public static UIQuickStorePopup Create()
	{
		return GLUtil.CreateComponent<UIQuickStorePopup>();
	}	
}
