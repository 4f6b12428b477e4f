/*
 * Shows a full-screen pause popup with a title, a line of text and two buttons, one to leave for
 * the main screen and one to resume. Each button records its choice in the public nCloseState
 * before calling Close, so the choice can be read after the popup closes. InitPause, called after
 * OnAwake, hides the main-screen option during tutorial stages.
 */
using System;
using UnityEngine;

public class UIPause : GLUIPopup
{
    private GLUISprite m_sprBG              = null;
    private GLUIButton m_btnClose           = null;
    private GLUILabel m_labelClose          = null;
    private GLUIButton m_btnMain            = null;
    private GLUIButton m_btnResume          = null;
    private GLUILabel m_labelTitle1         = null;
    private GLUILabel m_labelDes            = null;
    private GLUILabel m_labelMain           = null;
    private GLUILabel m_labelResume         = null;

    /// <summary>
    /// Reset to 0 in OnAwake, so 0 is reported unless the resume button sets 1.
    /// </summary>
    public int nCloseState                  = 0; // 0 = main // 1 = resume

    public UIPause()
    {
    }

    protected override void OnAwake()
    {
        base.OnAwake();

        // Full-screen size, matching the 1920 by 1080 layout that all the coordinates below use.
        SetContentSize(1920, 1080);

        nCloseState = 0;

        if (m_sprBG == null)
        {
            m_sprBG = GLUISprite.Create();
            m_sprBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "BG_pause");
            // Stretches the background over the whole popup.
            m_sprBG.SetScale(1920 / m_sprBG.contentSize.x, 1080 / m_sprBG.contentSize.y);
            AddChild(m_sprBG);
        }

        //타이틀1
        if (m_labelTitle1 == null)
        {
            m_labelTitle1 = GLUILabel.Create();
            m_labelTitle1.fontSize = 80;
            m_labelTitle1.SetAnchor(0.5f, 0.5f);
            m_labelTitle1.SetPosition(960, 780);
            m_labelTitle1.text = Singleton<SpecManager>.Instance.GetText_Value("ui_pause_title");
            m_labelTitle1.color = DGUTIL.ToColor("fff36e");
            m_labelTitle1.isOutline = true;
            m_labelTitle1.outlineColor = DGUTIL.ToColor("8f4f27");
            m_labelTitle1.outlineOffset = 2.0f;
            AddChild(m_labelTitle1);
        }


        //대사
        if (m_labelDes == null)
        {
            m_labelDes = GLUILabel.Create();
            m_labelDes.fontSize = 28;
            m_labelDes.SetAnchor(0.5f, 0.5f);
            m_labelDes.SetPosition(960, 700);
            m_labelDes.text = Singleton<SpecManager>.Instance.GetText_Value("ui_pause_des");
            m_labelDes.color = DGUTIL.ToColor("ffffff");
            AddChild(m_labelDes);
        }

        //메인으로 나가기
        if (m_btnMain == null)
        {
            m_btnMain = GLUIButton.Create();
            m_btnMain.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_orange_normal");
            m_btnMain.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_orange_press");
            // Scaled to 320 by 100 and placed at 800, 512 without an anchor change; the caption
            // below adds half of 320 by 100 to this position to reach the button's centre.
            m_btnMain.SetScale(320 / m_btnMain.contentSize.x, 100 / m_btnMain.contentSize.y);
            m_btnMain.SetPosition(800, 512);  
            m_btnMain.Clicked += OnMainClicked;
            AddChild(m_btnMain);
        }

        //계속
        if (m_btnResume == null)
        {
            m_btnResume = GLUIButton.Create();
            m_btnResume.SetRegularSpriteFrame(0, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_green_normal");
            m_btnResume.SetRegularSpriteFrame(1, Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), "button_green_press");
            m_btnResume.SetScale(320 / m_btnResume.contentSize.x, 100 / m_btnResume.contentSize.y);
            // Same size and 152 lower, so the two 100-high buttons stack with a 52 gap between
            // them.
            m_btnResume.SetPosition(800, 360);
            m_btnResume.Clicked += OnResumeClicked;
            AddChild(m_btnResume);
        }



        //메인으로 나가기
        if (m_labelMain == null)
        {
            m_labelMain = GLUILabel.Create();
            m_labelMain.fontSize = 40;
            m_labelMain.SetAnchor(0.5f, 0.5f);
            // Example: the caption centre is 800 + 160, 512 + 50 = 960, 562. This reads m_btnMain,
            // so the buttons must be created before their captions.
            m_labelMain.SetPosition(m_btnMain.position.x + 160, m_btnMain.position.y +50);
            m_labelMain.text = Singleton<SpecManager>.Instance.GetText_Value("ui_pause_main");
            m_labelMain.color = DGUTIL.ToColor("ffffff");
            m_labelMain.isOutline = true;
            m_labelMain.outlineOffset = 2.0f;
            m_labelMain.outlineColor = DGUTIL.ToColor("30ba1e");
            AddChild(m_labelMain);
        }

        //계속
        if (m_labelResume == null)
        {
            m_labelResume = GLUILabel.Create();
            m_labelResume.fontSize = 40;
            m_labelResume.SetAnchor(0.5f, 0.5f);
            // By the same offset, the resume caption lands at 960, 410.
            m_labelResume.SetPosition(m_btnResume.position.x + 160, m_btnResume.position.y + 50);
            m_labelResume.text = Singleton<SpecManager>.Instance.GetText_Value("ui_pause_resume");
            m_labelResume.color = DGUTIL.ToColor("ffffff");
            m_labelResume.isOutline = true;
            m_labelResume.outlineOffset = 2.0f;
            m_labelResume.outlineColor = DGUTIL.ToColor("4d98cc");
            AddChild(m_labelResume);
        }

    }

    public void InitPause(int nTutorialStageID)
    {
        // Any non-zero stage ID hides both the button and its caption, leaving only resume; zero
        // leaves both visible. Must run after OnAwake, since it uses the fields OnAwake creates.
        if(nTutorialStageID != 0)
        {
            m_btnMain.visible = false;
            m_labelMain.visible = false;
        }
    }

    private void OnMainClicked(object sender, EventArgs e)
    {
        // Non-button senders are ignored, leaving nCloseState and the popup unchanged.
        if (sender is GLUIButton)
        {
            nCloseState = 0;
            // nCloseState is set before Close, so the value is already in place when closing
            // begins.
            Close(10);
        }
    }

    private void OnResumeClicked(object sender, EventArgs e)
    {
        if (sender is GLUIButton)
        {
            nCloseState = 1;
            Close(10);
        }
    }

    //팝업 닫기
    private void OnCloseButtonClick(object sender, EventArgs e)
    {
        Close(10);
    }

    public static UIPause Create()
    {
        return GLUtil.CreateComponent<UIPause>();
    }

}
