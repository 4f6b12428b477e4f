/*
 * Shows an error message box with a single close button on a full-screen layer. OnAwake builds a
 * dark frame, an inner panel, the button and a top-anchored message label, and InitErrorPopup
 * fills in the text. Closing, either from the button or after the slide-out move, removes the
 * layer from its parent.
 */
using UnityEngine; 
using System; 


public class UIPopupError : GLUILayer { 
    public const int kContentWidth = 1920;
    public const int kContentHeight = 1080;
    private GLUIButton m_btnBack;
    private GLUILabel m_labelMessage;

    public float m_fOffsetX;
    public float m_fOffsetY;

    public UIPopupError() {}

    protected override void OnAwake() {
        base.OnAwake();

        SetContentSize(kContentWidth, kContentHeight);
        SetAnchor(0.5f, 0.5f);
        position = GLScreen.virtualSize * 0.5f;

        // The frame is 1920/3 = 640 wide from x 640, leaving 640 on each side, and 1080 - 280 =
        // 800 high from y 140. The inner panel is inset by 40, giving 560x600 from (680, 316).
        m_fOffsetX = 640;
        m_fOffsetY = 140;

        GLUISprite sprBG_2 = GLUISprite.Create();
        sprBG_2.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "BG_darkgray");
        sprBG_2.SetPosition(m_fOffsetX , m_fOffsetY);
        sprBG_2.SetScale(kContentWidth / 3 / sprBG_2.contentSize.x, (kContentHeight - 280) / sprBG_2.contentSize.y);
        AddChild(sprBG_2);

        GLUISprite sprBG = GLUISprite.Create();
        sprBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "BG_pause");
        sprBG.SetPosition(m_fOffsetX + 40, m_fOffsetY  + 176);
        sprBG.SetScale((kContentWidth / 3 - 80) / sprBG.contentSize.x, (kContentHeight - 480) / sprBG.contentSize.y);
        AddChild(sprBG);

        // Only the button and the label are kept in fields and guarded against re-creation; the
        // two background sprites are added on every OnAwake.
        if (m_btnBack == null)
        {
            m_btnBack = GLUIButton.Create();
            m_btnBack.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_blue_normal");
            m_btnBack.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_blue_press");
            m_btnBack.SetPosition(m_fOffsetX + 18.0f, m_fOffsetY + 22.0f);
            m_btnBack.SetScale(300 / m_btnBack.contentSize.x, 130 / m_btnBack.contentSize.y);
            m_btnBack.Clicked += OnBackButton_Clicked;
            m_btnBack.SetSound("btn_common_2");
            m_btnBack.text = Singleton<SpecManager>.Instance.GetText_Value("ui_close");
            m_btnBack.fontSize = 40;
            AddChild(m_btnBack);
        }

        if (m_labelMessage == null)
        {
            m_labelMessage = GLUILabel.Create();
            m_labelMessage.fontSize = 50;
            // x 960 is the horizontal center, and y = 140 + 1080 - 280 - 100 = 840. The (0.5, 1.0)
            // anchor hangs the text downward from that point.
            m_labelMessage.SetPosition(kContentWidth / 2, m_fOffsetY + kContentHeight - 280 - 100);
            m_labelMessage.SetAnchor(0.5f, 1.0f);
            AddChild(m_labelMessage);
        }
    }

    /// <summary>
    /// Call after OnAwake. It only replaces the label text; no wrapping or size check is done here.
    /// </summary>
    public void InitErrorPopup(string strText)
    {
        m_labelMessage.text = strText;
    }

    public void Update()
    {
    }

    private void OnBackButton_Clicked(object sender, System.EventArgs e)
    {
        // Removes this layer from its parent at once, without the slide-out that
        // OnCloseButton_Clicked runs first.
        parent.RemoveChild(this, true);
    }

    private void OnCloseAniFinished(object sender, System.EventArgs e)
    {
        parent.RemoveChild(this, true);
    }

    private void OnCloseButton_Clicked(object sender, System.EventArgs e)
    {
        GLMoveBy action = GLMoveBy.Create(this, 0.2f, new Vector2(-GLScreen.virtualSize.x, 0.0f));
        action.Finished += OnCloseAniFinished;
        RunAction(action);
    }

    private void OnSubPopup_Closed(object sender, System.EventArgs e)
    {
        if (sender is GLUIPopup)
        {
            visible = true;
        }
    }

    public static UIPopupError Create()
    {
        return GLUtil.CreateComponent<UIPopupError>();
    }
}
