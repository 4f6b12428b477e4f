/*
 * Shows the result of claiming a quest reward: OnAwake builds a dimmed backdrop, a 640x800 panel
 * and a back button, and InitQuestPopup adds either the reward's icon and amount or the error
 * code. The back button closes the popup. A slide-out close path and a handler that re-shows the
 * popup after a sub-popup closes are also defined.
 */
using UnityEngine;

public class UIQuestRewardPopup : GLUIPopup
{
	public const int kContentWidth = 1920;
	public const int kContentHeight = 1080;
    
    GLUIButton m_btnBack;

    /// <summary>
    /// Bottom-left of the panel; OnAwake sets it to (640, 140), so the 640-pixel panel is centred
    /// on x 960.
    /// </summary>
    public float   m_fOffsetX;
    public float   m_fOffsetY;
    STRUCT_CARDDATA m_tCardData;

	public UIQuestRewardPopup ()
	{
	}
	
	protected override void OnAwake ()
	{
		base.OnAwake();

		SetContentSize(kContentWidth, kContentHeight);
		SetAnchor ( 0.5f, 0.5f );
		position = GLScreen.virtualSize * 0.5f;
        m_tCardData = new STRUCT_CARDDATA();

        m_fOffsetX = 640.0f;
        m_fOffsetY = 140.0f;

        GLUISprite spr_bg_transparent = GLUISprite.Create();
       
        spr_bg_transparent.SetSpriteFrame ( Singleton<TK2DSCManager>.Instance.GetData ( "SCDGCommon" ), "BG_pause" );
        spr_bg_transparent.SetAnchor(0.5f, 0.5f);
        // Anchored at its centre and placed at the frame centre, then scaled to exactly 1920x1080
        // to cover the whole frame.
        spr_bg_transparent.SetPosition(contentSize.x / 2, contentSize.y / 2);
        spr_bg_transparent.SetScale(1920.0f / spr_bg_transparent.contentSize.x,
                                   1080.0f / spr_bg_transparent.contentSize.y);
        AddChild(spr_bg_transparent);
        
        GLUISprite spr_bg = GLUISprite.Create();
		
		spr_bg.SetSpriteFrame ( Singleton<TK2DSCManager>.Instance.GetData ( "SCDGCommon" ), "BG_darkgray" );
        spr_bg.SetPosition(m_fOffsetX,
                           m_fOffsetY);
        spr_bg.SetScale(640.0f / spr_bg.contentSize.x,
                       800.0f / spr_bg.contentSize.y);
		AddChild( spr_bg );


        GLUISprite spr_bgbg = GLUISprite.Create();

        spr_bgbg.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "BG_pause");
        // Inner backdrop inset 40 pixels each side: 560 wide inside the 640-pixel panel, from y
        // 316 to 916.
        spr_bgbg.SetPosition(m_fOffsetX + 40,
                           m_fOffsetY + 176);
        spr_bgbg.SetScale(560.0f / spr_bgbg.contentSize.x,
                       600.0f / spr_bgbg.contentSize.y);
        AddChild(spr_bgbg);
        if (m_btnBack == null)
		{
			m_btnBack = GLUIButton.Create();
            m_btnBack.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_blue_normal");
            m_btnBack.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_blue_press");
			m_btnBack.SetPosition(m_fOffsetX + 18, 
                                  m_fOffsetY + 22);
			m_btnBack.SetScale(300.0f / m_btnBack.contentSize.x, 
                                130.0f / m_btnBack.contentSize.y);
			m_btnBack.Clicked += OnBackButton_Clicked;
			m_btnBack.SetSound("btn_common_2");
            m_btnBack.text = Singleton<SpecManager>.Instance.GetText_Value("ui_botton_1");
            m_btnBack.fontSize = 40;
			AddChild(m_btnBack);
		}
	}

    /// <summary>
    /// Call after Create; an error code of 0 means success and shows the reward icon above its
    /// amount at the panel's centre line, x 960; any other code is shown as a number in the
    /// amount's place.
    /// </summary>
    public void InitQuestPopup(int nErrorCode, int nRewardType, int nRewardValue)
    {
        if(nErrorCode == 0)
        {
            GLUISprite spr1 = GLUISprite.Create();
            // The icon frame comes from the reward type, and the sprite is scaled to 50x50 pixels.
            spr1.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), DGDEFINE.GetGoodsTypeIconString(nRewardType));
            spr1.SetScale(50.0f / spr1.contentSize.x,
                        50.0f / spr1.contentSize.y);
            spr1.SetPosition(960, m_fOffsetY + 500);
            spr1.SetAnchor(0.5f, 0.0f);
            AddChild(spr1);

            GLUILabel label1 = GLUILabel.Create();
            label1.text = nRewardValue.ToString();
            label1.fontSize = 50;
            label1.SetPosition(960, m_fOffsetY + 400);
            label1.SetAnchor(0.5f, 0.0f);
            AddChild(label1);
        }
        else
        {
            GLUILabel label1 = GLUILabel.Create();
            label1.text = nErrorCode.ToString();
            label1.fontSize = 50;
            label1.SetPosition(960, m_fOffsetY + 400);
            label1.SetAnchor(0.5f, 0.0f);
            AddChild(label1);
        }
    }
    
    public void Update()
    {
    }
    
    void OnBackButton_Clicked(object sender, System.EventArgs e)
	{
        // Closes directly with Close(2), without the slide animation.
        Close(2);
	}

    void OnCloseAniFinished(object sender, System.EventArgs e)
    {
        Close(10);
    }

    void OnCloseButton_Clicked(object sender, System.EventArgs e)
    {
        // Slides the popup one full screen width to the left over 0.2 seconds, and only closes it
        // with Close(10) once that move finishes.
        GLMoveBy action = GLMoveBy.Create(this, 0.2f, new Vector2(-GLScreen.virtualSize.x, 0));
        action.Finished += OnCloseAniFinished;
        RunAction(action);
    }

    void OnSubPopup_Closed(object sender, System.EventArgs e)
    {
        // Makes this popup visible again when the sender of the closed event is a popup.
        if (sender is GLUIPopup)
        {
            visible = true;
        }
    }

	public static UIQuestRewardPopup Create()
	{
		return GLUtil.CreateComponent<UIQuestRewardPopup>();
	}	
}
