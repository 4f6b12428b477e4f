/*
 * Builds one selectable row in an event list: a 430×130 background, a logo, a title label, two
 * date labels, and a transparent button covering the whole row. InitLayer_EventBar stores an event
 * record and fills the title and logo from it. EventSelected swaps the background between its
 * pressed and normal frames. A click hands the stored event to a UIEventMain ancestor exactly four
 * parent levels up.
 */
using UnityEngine;
using System;

public class UILayerEventBar : GLUILayer
{
    GLUISprite m_sprMainBG;
    
    public GLUIButton m_btnClick;
    
    GLUILabel m_labelCreateDate;
    GLUILabel m_labelDeleteDate;
    GLUILabel m_labelMessageTitle;
	
	/// <summary>
	/// The event this row shows; a blank record is created in OnAwake, and InitLayer_EventBar
	/// replaces it only with a non-null event whose ID is not 0.
	/// </summary>
	STRUCT_EVENT m_tEvent;

    GLUISprite m_sprLogo;

    protected override void OnAwake()
    {
        base.OnAwake();

        SetContentSize(430, 130);
        
        m_tEvent = new STRUCT_EVENT();
        
        //Main BG
        if (m_sprMainBG == null)
        {
            m_sprMainBG = GLUISprite.Create();
            m_sprMainBG.SetSpriteFrame( Singleton<TK2DSCManager>.Instance.GetData( "SCEvent" ), "button_event_category_normal" );
            m_sprMainBG.SetAnchor(0.5f, 0.5f);
            m_sprMainBG.SetPosition(contentSize.x / 2f, contentSize.y / 2f);
            // Scales the background frame to fill the 430×130 row.
            m_sprMainBG.SetScale(contentSize.x / m_sprMainBG.contentSize.x, contentSize.y / m_sprMainBG.contentSize.y);
            AddChild(m_sprMainBG);
        }
                
        //Title
        if (m_labelMessageTitle == null)
        {
            m_labelMessageTitle = GLUILabel.Create();
            m_labelMessageTitle.SetAnchor(0.0f, 0.5f);
            m_labelMessageTitle.SetPosition(150, 65);
            m_labelMessageTitle.fontSize = 30;
            m_labelMessageTitle.text = "ADD VALUE";
            m_labelMessageTitle.color = DGUTIL.ToColor("82c4f4");

            AddChild(m_labelMessageTitle);
        }

        if (m_labelCreateDate == null)
        {
            m_labelCreateDate = GLUILabel.Create();
            m_labelCreateDate.SetAnchor(0.0f, 0.5f);
            m_labelCreateDate.SetPosition(300, 80);
            m_labelCreateDate.fontSize = 24;
            // Both date labels get a 1-unit black outline; their text is not set here.
            m_labelCreateDate.isOutline = true;
            m_labelCreateDate.outlineColor =  DGUTIL.ToColor("000000");
            m_labelCreateDate.outlineOffset = 1;
            AddChild(m_labelCreateDate);
        }

        if (m_labelDeleteDate == null)
        {
			m_labelDeleteDate = GLUILabel.Create();
            m_labelDeleteDate.SetAnchor(0.0f, 0.5f);
			m_labelDeleteDate.SetPosition(300, 30);
			m_labelDeleteDate.fontSize = 24;
            m_labelDeleteDate.isOutline = true;
            m_labelDeleteDate.outlineColor =  DGUTIL.ToColor("000000");
            m_labelDeleteDate.outlineOffset = 1;
			AddChild(m_labelDeleteDate);
        }

        if (m_btnClick == null)
        {
            m_btnClick = GLUIButton.Create();
            m_btnClick.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData( "SCDGCommon" ), "Transparency");
            m_btnClick.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData( "SCDGCommon" ), "Transparency");
            m_btnClick.SetAnchor(0.5f, 0.5f);
            m_btnClick.SetPosition(contentSize.x / 2f, contentSize.y / 2f);
            // The transparent button is as large as the row, so a tap anywhere on the bar
            // registers as a click.
            m_btnClick.SetContentSize(contentSize.x, contentSize.y);
            m_btnClick.Clicked += OnClickButton_Clicked;
            AddChild(m_btnClick);
		}
        
        
        if (m_sprLogo == null)
        {
            m_sprLogo = GLUISprite.Create();
            // Centred at (65, 65); InitLayer_EventBar scales the logo to 130×130, so it fills the
            // row's left square.
            m_sprLogo.SetPosition(65, 65);
            m_sprLogo.SetAnchor(0.5f, 0.5f);
            AddChild(m_sprLogo);
        }
    }

    public int GetEventID()
	{
		int _result = 0;
		
		// Returns 0 when no event record exists.
		if(m_tEvent != null)
		{
			_result = m_tEvent.nEventID;
		}
		
		return _result;
    }

    /// <summary>
    /// Pressed frame when selected, normal frame otherwise; the scale set in OnAwake stays.
    /// </summary>
    public void EventSelected(bool bSelected)
	{
		if(bSelected == true)
		{
            m_sprMainBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData( "SCEvent" ), "button_event_category_press");
		}
		else
		{
            m_sprMainBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData( "SCEvent" ), "button_event_category_normal");
		}
	}
    
    public void InitLayer_EventBar(STRUCT_EVENT tEvent)
    {
        // A null event or ID 0 leaves the row unchanged and only logs.
        if (tEvent != null && tEvent.nEventID != 0)
        {
            m_tEvent = tEvent;

            m_labelMessageTitle.text = Singleton<SpecManager>.Instance.GetText_Value(tEvent.strTexitID);
            m_sprLogo.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData( "SCEvent" ), tEvent.strIcon);
            m_sprLogo.SetScale(130 / m_sprLogo.contentSize.x, 130 / m_sprLogo.contentSize.y);
        }
        else
        {
            Debug.Log("InitLayer_AdventBar tStage error.");
        }
	}

    void OnClickButton_Clicked( object sender, EventArgs e )
    {
        if (sender is GLUIButton)
        {
            // The row must sit exactly four parent levels below a UIEventMain for clicks to reach
            // it; with any other nesting, the click is only logged.
            if (parent.parent.parent.parent is UIEventMain)
            {
                (parent.parent.parent.parent as UIEventMain).OnEventBarClicked(m_tEvent);
            }
            else
            {
                Debug.Log("OnClickButton_Clicked Parent Error");
            }
        }
    }

    public static UILayerEventBar Create()
    {
        return GLUtil.CreateComponent<UILayerEventBar>();
    }
}
