/*
 * Shows a popup that describes one VIP level at a time, with arrow buttons to step to the previous
 * or next level. OnAwake builds every sprite, label and button once but leaves the level badges
 * and the description empty. InitVIPPopup must then be called to fill them for a level and to show
 * or hide the arrows. The arrow handlers call InitVIPPopup again with the stored level plus or
 * minus one, so m_nVipSetValue is the state that links them. The description text sits in a layer
 * that a scroll view uses as its container.
 */
using UnityEngine;
using System;

public class UIPopupVipIntroduce : GLUIPopup
{
	private GLUISprite m_sprBG;
	private GLUISprite m_sprBG_2;
    private GLUIButton m_btnLeft;
    private GLUIButton m_btnRight;
    private GLUIButton m_btnClose;

    private GLUISprite m_sprPrevVIP;
	private GLUISprite m_sprNextVIP;
	private GLUISprite m_sprCurrentVIP;

    private GLUILabel m_labelTitle1;
    private GLUILabel m_labelTitle2;

    private GLUILabel m_labelLeftButton;
    private GLUILabel m_labelRightButton;
    
    /// <summary>
    /// The level currently shown. Arrow clicks step from this value.
    /// </summary>
    private int m_nVipSetValue;

	private GLUIScrollView m_scrollIText;
    private GLUILabel m_labelDes;
	private GLUILayer m_layerDes;


    protected override void OnAwake()
    {
        base.OnAwake();

        SetContentSize(1920, 1080);

        m_nVipSetValue = 0;

        if (m_sprBG == null)
        {
            m_sprBG = GLUISprite.Create();
            m_sprBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "BG_pause");
            m_sprBG.SetScale((float)1920 / m_sprBG.contentSize.x, (float)1080 / m_sprBG.contentSize.y);
            AddChild(m_sprBG);
        }

        if( m_sprBG_2 == null ){
            m_sprBG_2 = GLUISprite.Create();
            m_sprBG_2.SetSpriteFrame( Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "board_vip");
            m_sprBG_2.SetScale( 960f / m_sprBG_2.contentSize.x, 936f / m_sprBG_2.contentSize.y );
            m_sprBG_2.SetPosition( 480,72 );
            AddChild(m_sprBG_2);
        }

		// Two copies of the same title are stacked 2 units apart in y. One is darker and outlined
		// and the other is light, which gives the title an edged look.
		if( m_labelTitle1 == null )
		{
			m_labelTitle1 = GLUILabel.Create();
			m_labelTitle1.fontSize = 40;
			m_labelTitle1.SetAnchor(0f, 0.5f);
			m_labelTitle1.SetPosition( 670, 940 );
			m_labelTitle1.text = Singleton<SpecManager>.Instance.GetText_Value("ui_vip_title");
			m_labelTitle1.color = DGUTIL.ToColor("8e673c");
			m_labelTitle1.outlineColor = DGUTIL.ToColor("5d4224");
			m_labelTitle1.isOutline = true;
			m_labelTitle1.outlineOffset = 2;
			AddChild( m_labelTitle1 );
		}

		if( m_labelTitle2 == null )
		{
			m_labelTitle2 = GLUILabel.Create();
			m_labelTitle2.fontSize = 40;
			m_labelTitle2.SetAnchor(0f, 0.5f);
			m_labelTitle2.SetPosition( 670, 942 );
			m_labelTitle2.text = Singleton<SpecManager>.Instance.GetText_Value("ui_vip_title");
			m_labelTitle2.color = DGUTIL.ToColor("ffe9cb");
			AddChild( m_labelTitle2 );
		}


        if (m_btnLeft == null)
        {
            m_btnLeft = GLUIButton.Create();
            m_btnLeft.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "button_vip_left_normal");
            m_btnLeft.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "button_vip_left_press");
            m_btnLeft.SetScale(130 / m_btnLeft.contentSize.x, 168 / m_btnLeft.contentSize.y);
            m_btnLeft.SetPosition(260, 456);
            m_btnLeft.Clicked += OnLeftButtonClicked;
            AddChild(m_btnLeft);
        }

        // The caption under each arrow uses the same text key. InitVIPPopup shows or hides it
        // together with its arrow.
        if( m_labelLeftButton == null)
        {
            m_labelLeftButton = GLUILabel.Create();
            m_labelLeftButton.text = Singleton<SpecManager>.Instance.GetText_Value("ui_vip_view");
            m_labelLeftButton.SetPosition(325, 730);
            m_labelLeftButton.color = DGUTIL.ToColor("ffffff");
            m_labelLeftButton.fontSize = 30;
            m_labelLeftButton.SetAnchor(0.5f, 0.5f);
            AddChild( m_labelLeftButton );
        }


        if (m_btnRight == null)
        {
            m_btnRight = GLUIButton.Create();
            m_btnRight.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "button_vip_right_normal");
            m_btnRight.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCSubpage"), "button_vip_right_press");
            m_btnRight.SetScale(130 / m_btnRight.contentSize.x, 168 / m_btnRight.contentSize.y);
            m_btnRight.SetPosition(1530, 456);
            m_btnRight.Clicked += OnRightButtonClicked;
            AddChild(m_btnRight);
        }

        if( m_labelRightButton == null )
        {
            m_labelRightButton = GLUILabel.Create();
            m_labelRightButton.text = Singleton<SpecManager>.Instance.GetText_Value("ui_vip_view");
            m_labelRightButton.SetPosition(1595, 730);
            m_labelRightButton.color = DGUTIL.ToColor("ffffff");
            m_labelRightButton.fontSize = 30;
            m_labelRightButton.SetAnchor(0.5f, 0.5f);
            AddChild(m_labelRightButton);
        }

        if (m_btnClose == null)
        {
            m_btnClose = GLUIButton.Create(); 
            m_btnClose.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_close_normal");
            m_btnClose.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_close_press");
            m_btnClose.SetScale(120f / m_btnClose.contentSize.x, 120f / m_btnClose.contentSize.y);
            m_btnClose.SetPosition(1420, 958);
            m_btnClose.Clicked += OnCloseButtonClick;
            m_btnClose.SetSound("btn_common_2");
            AddChild(m_btnClose);
        }

        // The badge sprites get no frame here. InitVIPPopup assigns frame and scale once the level
        // is known.
        if (m_sprCurrentVIP == null)
        {
            m_sprCurrentVIP = GLUISprite.Create();
            m_sprCurrentVIP.SetPosition(534, 926);
            AddChild(m_sprCurrentVIP);
        }

        if (m_sprPrevVIP == null)
        {
            m_sprPrevVIP = GLUISprite.Create();
            m_sprPrevVIP.SetPosition(275, 660);
            AddChild(m_sprPrevVIP);
        }

        if (m_sprNextVIP == null)
        {
            m_sprNextVIP = GLUISprite.Create();
            m_sprNextVIP.SetPosition(1530+15, 660);
            AddChild(m_sprNextVIP);
        }

		// The layer must exist before the scroll view takes it as its container and before the
		// description label is added to it below.
		if( m_layerDes == null)
		{
			m_layerDes = GLUILayer.Create();
		}

		// Anchored at its top-left corner (0,1) with a fixed 800x780 viewport. Spring is turned
		// off and inertia is turned on.
		if (m_scrollIText == null)
		{
			m_scrollIText = GLUIScrollView.Create();
			m_scrollIText.container = m_layerDes;
			m_scrollIText.contentSize = new Vector2(800, 780);
			m_scrollIText.SetPosition(560, 852);
			m_scrollIText.SetAnchor (0, 1);
			m_scrollIText.useGUILayout = true;

			m_scrollIText.springEnabled = false;

			m_scrollIText.inertiaEnabled = true;

			AddChild(m_scrollIText);
		}
		
		if( m_labelDes == null ){
			m_labelDes = GLUILabel.Create();
			// Top-left anchor. InitVIPPopup places the label at the top of its layer once the text
			// is set.
			m_labelDes.SetAnchor (0, 1);
			m_labelDes.fontSize = 34;
			m_labelDes.color = DGUTIL.ToColor("8e673c");
			m_layerDes.AddChild( m_labelDes );
		}
    }

    /// <summary>
    /// Fills the popup for one level. Valid levels run from 0 to 15. The current badge is set only
    /// inside that range. The next badge and right arrow show only when level+1 is at most 15, and
    /// the previous badge and left arrow only when level-1 is at least 0. For example, level 15
    /// shows 14 on the left and hides the right side, and level 0 hides the left side.
    /// </summary>
    public void InitVIPPopup(int nVIPValue)
    {
        int nCurrent = nVIPValue;
        int nNext = nCurrent + 1;
        int nPrev = nCurrent - 1;
        m_nVipSetValue = nVIPValue;

		// The spec gives a text key, not the text itself; the key is turned into display text
		// through GetText_Value.
		SPEC_VIP spec = Singleton<SpecManager>.Instance.GetSpec_Vip(nVIPValue);

		m_labelDes.text = Singleton<SpecManager>.Instance.GetText_Value(spec.strVIPDes);
		// The label is sized to 800 units, the width of the scroll view, and the layer then takes
		// the label's size as its own content size. Because of the top-left anchor, placing the
		// label at y equal to its height puts its top edge at the top of the layer.
		DGUTIL.StringSetSize(m_labelDes, 800);
		m_layerDes.contentSize = m_labelDes.contentSize;
		m_labelDes.SetPosition(0, m_labelDes.contentSize.y);

		if(0 <= nCurrent && 15 >= nCurrent)
		{
			m_sprCurrentVIP.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), SCCommon.GetVipImageName(nCurrent));
			m_sprCurrentVIP.SetScale(100 / m_sprCurrentVIP.contentSize.x, 36 / m_sprCurrentVIP.contentSize.y);
		}

        if (nNext <= 15)
        {
            m_sprNextVIP.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), SCCommon.GetVipImageName(nNext));
            m_sprNextVIP.SetScale(100 / m_sprNextVIP.contentSize.x, 36 / m_sprNextVIP.contentSize.y);
			m_sprNextVIP.visible = true;
			m_btnRight.visible = true;
			m_labelRightButton.visible = true;
        }
        else
        {
            m_btnRight.visible = false;
			m_sprNextVIP.visible = false;
			m_labelRightButton.visible = false;
        }

        if (nPrev >= 0)
        {
            m_sprPrevVIP.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), SCCommon.GetVipImageName(nPrev));
            m_sprPrevVIP.SetScale(100 / m_sprPrevVIP.contentSize.x, 36 / m_sprPrevVIP.contentSize.y);
			m_sprPrevVIP.visible = true;
			m_btnLeft.visible = true;
			m_labelLeftButton.visible = true;
        }
        else
        {
			m_sprPrevVIP.visible = false;
			m_btnLeft.visible = false;
			m_labelLeftButton.visible = false;
        }
    }

    /// <summary>
    /// The left arrow is hidden at level 0, so this handler does not step below 0 through the UI.
    /// </summary>
    private void OnLeftButtonClicked(object sender, EventArgs e)
    {
        InitVIPPopup(m_nVipSetValue - 1);        
    }

    /// <summary>
    /// The right arrow is hidden at level 15, so this handler does not step above 15 through the
    /// UI.
    /// </summary>
    private void OnRightButtonClicked(object sender, EventArgs e)
    {
        InitVIPPopup(m_nVipSetValue + 1);
    }

    private void OnCloseButtonClick(object sender, EventArgs e)
    {
        Close(10);
    }

    /// <summary>
    /// Factory that creates the popup as a component. InitVIPPopup still has to be called to show a
    /// level.
    /// </summary>
    public static UIPopupVipIntroduce Create()
    {
        return GLUtil.CreateComponent<UIPopupVipIntroduce>();
    }
}
