/*
 * Shows a full-screen loading popup: a dimmed backdrop with a three-frame animation centered on
 * the 1920x1080 canvas. Unlike the level-up popup, it starts its animation inside OnAwake, so it
 * animates as soon as it is built, with no further call needed.
 */
using UnityEngine;

public class UIPopupLoading : GLUIPopup
{
    #region Components
    private GLUISprite m_sprBG;

    private GLSpriteAnimation m_animationIdle;
    private GLSpriteAnimate m_aniIdle;
    private GLUISprite m_sprIdleAnimateTarget;

    #endregion


    private UILayerHeroInfo[] xHeroInfo = new UILayerHeroInfo[2];

    public UIPopupLoading()
    {
    }

    protected override void OnAwake()
    {
        base.OnAwake();

        this.SetContentSize(1920.0f, 1080.0f);

        #region Init UI


        if (m_sprBG == null)
        {
            m_sprBG = GLUISprite.Create();
            m_sprBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon"), "BG_pause");
            m_sprBG.SetScale(1920.0f / m_sprBG.contentSize.x, 1080.0f / m_sprBG.contentSize.y);
            this.AddChild(m_sprBG);
        }
        if (m_sprIdleAnimateTarget == null)
        {
            m_sprIdleAnimateTarget = GLUISprite.Create();
            // (960, 540) is the center of the 1920x1080 content size, and the centered anchor
            // places the frame's middle there.
            m_sprIdleAnimateTarget.SetPosition(960.0f, 540.0f);
            m_sprIdleAnimateTarget.SetAnchor(0.5f, 0.5f);
            
            this.AddChild(m_sprIdleAnimateTarget);
        }

        if(m_animationIdle == null )
        {
            m_animationIdle = new GLSpriteAnimation();
            m_animationIdle.fps = 10.0f;
            // Set to 0, where the level-up stars use 1.
            m_animationIdle.loopCount = 0;
            m_animationIdle.AddFrame(new GLSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), string.Format("sprite_loading_image_{0}",1)));
            m_animationIdle.AddFrame(new GLSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), string.Format("sprite_loading_image_{0}",2)));
            m_animationIdle.AddFrame(new GLSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon"), string.Format("sprite_loading_image_{0}",3)));
        }
        if(m_aniIdle == null )
        {
            m_aniIdle = GLSpriteAnimate.Create(m_sprIdleAnimateTarget, m_animationIdle);
            // Started here, once, when the action is first created.
            this.RunAction(m_aniIdle);
        }


        #endregion

    }




    public static UIPopupLoading Create()
    {
        return GLUtil.CreateComponent<UIPopupLoading>();
    }
}
