/*
 * Shows a full-screen title backdrop with a three-frame loading animation centred at (960,540).
 * OnAwake builds the sprites and assembles the animation from sprite_loading_image_1 to _3 at 10
 * fps. It then runs the animation on the centred target sprite through RunAction.
 */
using UnityEngine;

/// <summary>
/// 메뉴.
/// </summary>
public class UIPopupClientLoading : GLUIPopup
{	
	private GLUISprite			m_sprBG;
	
	// 애니 로딩 이미지
	private GLSpriteAnimation		m_animationIdle;
	private GLSpriteAnimate			m_aniIdle;
	private GLUISprite				m_sprIdleAnimateTarget;
	
	private UILayerHeroInfo[] xHeroInfo = new UILayerHeroInfo[2];

	public UIPopupClientLoading()
	{
		
	}
		
	protected override void OnAwake ()
	{
		base.OnAwake ();
		SetContentSize(1920, 1080);
		
		if(m_sprBG == null)
		{
			m_sprBG = GLUISprite.Create();
			m_sprBG.SetSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCDGCommon")	, "BG_title");
			m_sprBG.SetScale(1920 / m_sprBG.contentSize.x, 1080 / m_sprBG.contentSize.y);
			AddChild(m_sprBG);
		}
		
		if(m_sprIdleAnimateTarget == null)
		{
			// An empty sprite whose frames are swapped by m_aniIdle; the centre anchor keeps each
			// frame centred on the screen middle.
			m_sprIdleAnimateTarget = GLUISprite.Create();
			m_sprIdleAnimateTarget.SetPosition(960, 540);
			m_sprIdleAnimateTarget.SetAnchor(0.5f, 0.5f);
			AddChild(m_sprIdleAnimateTarget);
		}
		
		if(m_animationIdle == null)
		{
			m_animationIdle = new GLSpriteAnimation();
			m_animationIdle.fps = 10;
			m_animationIdle.loopCount = 0;
	
			m_animationIdle.AddFrame(new GLSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon")	, string.Format("sprite_loading_image_{0}", 1)));
			m_animationIdle.AddFrame(new GLSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon")	, string.Format("sprite_loading_image_{0}", 2)));
			m_animationIdle.AddFrame(new GLSpriteFrame(Singleton<TK2DSCManager>.Instance.GetData("SCCommon")	, string.Format("sprite_loading_image_{0}", 3)));
		}
		
		if(m_aniIdle == null)
		{
			m_aniIdle = GLSpriteAnimate.Create(m_sprIdleAnimateTarget, m_animationIdle);
			RunAction(m_aniIdle);
		}
	}
	
	static public UIPopupClientLoading Create()
	{
		return GLUtil.CreateComponent<UIPopupClientLoading>();
	}
}
