/*
 * Presents tutorial text on a 1920 by 1080 layer in one of two styles chosen by InitTutorialText.
 * Type 1 is a talk box with a background, guide character, helper name and a typing label at fixed
 * spots. Type 2 is a lone typing label whose position comes packed in one integer. Each part is
 * created only while its field is null, so a second call keeps the existing label and its text;
 * OnEndTyping forwards to that label to finish its text.
 */
using UnityEngine;

public class UILayerTutorialText : GLUILayer
{
    private GLUISprite m_sprBG = null;
    private GLUISprite m_sprBG_2 = null;
    private GLUISprite m_sprCharacter = null;
    private GLUILabel m_labelCharacterName = null;
    private UITypingText m_labelText = null;

    public UILayerTutorialText()
    {
    }

    protected override void OnAwake()
    {
        base.OnAwake();

        SetContentSize(1920, 1080);
    }

    /// <summary>
    /// strText is a text key looked up through SpecManager, and nAnchor is a horizontal anchor in
    /// hundredths. Any nTextType other than 1 or 2 does nothing.
    /// </summary>
    public void InitTutorialText(int nTextType, string strText, int nTextSize, int nPosition, string strColor, int nAnchor, int nAlign, int nTextSpeed)
    {
        if(nTextType == 1)
        {
            float fBGHeight = 334;

            if (m_sprBG == null)
            {
                m_sprBG = GLUISprite.Create();
                m_sprBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCtutorial"), "board_tutorial_talkbox");
                // The box is stretched to the full width and to 364 high, 30 more than fBGHeight.
                m_sprBG.SetScale(1920 / m_sprBG.contentSize.x, (fBGHeight +30) / m_sprBG.contentSize.y);

                m_sprBG.SetPosition(0, 0);

                AddChild(m_sprBG);
            }

            if (m_sprCharacter == null)
            {
                m_sprCharacter = GLUISprite.Create();
                m_sprCharacter.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCtutorial"), "guide_1_idle_1_1");
                m_sprCharacter.SetPosition(10, 0);
                m_sprCharacter.SetScale(640 / m_sprCharacter.contentSize.x, 768 / m_sprCharacter.contentSize.y);

                AddChild(m_sprCharacter);
            }

            if (m_labelCharacterName == null)
            {
                m_labelCharacterName = GLUILabel.Create();
                m_labelCharacterName.fontSize = 60;
                m_labelCharacterName.text = Singleton<SpecManager>.Instance.GetText_Value("ui_helper_name");
                m_labelCharacterName.SetPosition(700, 315);
                m_labelCharacterName.SetAnchor(0, 0.5f);
                m_labelCharacterName.color = DGUTIL.ToColor("fffabf");

                AddChild(m_labelCharacterName);
            }
            if (m_labelText == null)
            {
                m_labelText = UITypingText.Create();
                m_labelText.fontSize = nTextSize;

                m_labelText.InitTypingText(Singleton<SpecManager>.Instance.GetText_Value(strText), nTextSpeed);
                m_labelText.SetPosition(700, 230);
                m_labelText.SetAnchor(0, 1);
                // White is the default; a color string of null or "0" keeps it.
                m_labelText.color = DGUTIL.ToColor("ffffff");

                if (strColor != null && strColor != "0")
                {
                    m_labelText.color = DGUTIL.ToColor(strColor);
                }

                if(nAnchor > 0)
                {
                    // Example: nAnchor 50 gives a horizontal anchor of 0.5; zero or a negative
                    // value falls back to the left edge.
                    m_labelText.SetAnchor(nAnchor / 100.0f, 1);
                }
                else
                {
                    m_labelText.SetAnchor(0, 1);
                }

                // Values other than 1, 2 or 3 leave the label's own alignment.
                if(nAlign == 1)
                {
                    m_labelText.alignment = TextAlignment.Left;
                }
                else if (nAlign == 2)
                {
                    m_labelText.alignment = TextAlignment.Center;
                }
                else if (nAlign == 3)
                {
                    m_labelText.alignment = TextAlignment.Right;
                }

                AddChild(m_labelText);
            }


        }
        else if(nTextType == 2)
        {   
            // Unlike type 1, no default white color or fixed position is applied here.
            if (m_labelText == null)
            {
                m_labelText = UITypingText.Create();
                m_labelText.fontSize = nTextSize;
                m_labelText.InitTypingText(Singleton<SpecManager>.Instance.GetText_Value(strText), nTextSpeed);
                
                if(nPosition > 0)
                {
                    // Integer division and remainder unpack x and y, so 7000230 places the label
                    // at 700, 230. A value of zero or less leaves the label's default position.
                    m_labelText.SetPosition(nPosition / 10000, nPosition % 10000);
                }

                if (strColor != null && strColor != "0")
                {
                    m_labelText.color = DGUTIL.ToColor(strColor);
                }

                if (nAnchor > 0)
                {
                    m_labelText.SetAnchor(nAnchor / 100.0f, 1);
                }
                else
                {
                    m_labelText.SetAnchor(0, 1);
                }

                if (nAlign == 1)
                {
                    m_labelText.alignment = TextAlignment.Left;
                }
                else if (nAlign == 2)
                {
                    m_labelText.alignment = TextAlignment.Center;
                }
                else if (nAlign == 3)
                {
                    m_labelText.alignment = TextAlignment.Right;
                }

                AddChild(m_labelText);
            }




        }
    }

    public void OnEndTyping()
    {
        // Does nothing before InitTutorialText has created the label.
        if(m_labelText != null)
        {
            m_labelText.OnCompleteText();
        }
    }


    public static UILayerTutorialText Create()
    {
        return GLUtil.CreateComponent<UILayerTutorialText>();
    }

}
