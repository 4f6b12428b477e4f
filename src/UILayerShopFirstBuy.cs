/*
 * Shows one idle animation in a 100 by 100 layer. A bare sprite is added as the target, a frame
 * sequence is built from the shop atlas, and an animate action that drives that sprite through the
 * frames is run on the layer.
 */
using UnityEngine;
using LitJson;

public class UILayerShopFirstBuy : GLUILayer
{
	public const int kContentWidth = 100;
	public const int kContentHeight = 100;
	
	GLSpriteAnimation m_animationIdle;				// 애니메이션
	GLSpriteAnimate	m_aniIdle;						// 실행 객체
	GLUISprite m_sprIdleAnimateTarget;				// 애니메이션 타겟
	
	public static UILayerShopFirstBuy Create()
	{
		return GLUtil.CreateComponent<UILayerShopFirstBuy>();
	}
	
	protected override void OnAwake ()
	{
		base.OnAwake ();

		SetContentSize(kContentWidth, kContentHeight);

		if (m_sprIdleAnimateTarget == null)
		{
			m_sprIdleAnimateTarget = GLUISprite.Create();
			AddChild( m_sprIdleAnimateTarget );
		}
		
		// The null checks make OnAwake build the sprite, the sequence and the action only once, so
		// a repeat call does not start a second action on the same sprite.
		if (m_animationIdle == null)
		{
			m_animationIdle = new GLSpriteAnimation();
			m_animationIdle.fps = 10f;
			m_animationIdle.loopCount = 0;
			m_animationIdle.AddFrame(new GLSpriteFrame(TK2DSCManager.Instance.GetData("SCshop"), string.Format("sprite_shop_event_1_{0}", 1)));
			m_animationIdle.AddFrame(new GLSpriteFrame(TK2DSCManager.Instance.GetData("SCshop"), string.Format("sprite_shop_event_1_{0}", 2)));
			m_animationIdle.AddFrame(new GLSpriteFrame(TK2DSCManager.Instance.GetData("SCshop"), string.Format("sprite_shop_event_1_{0}", 3)));
			m_animationIdle.AddFrame(new GLSpriteFrame(TK2DSCManager.Instance.GetData("SCshop"), string.Format("sprite_shop_event_1_{0}", 4)));
			m_animationIdle.AddFrame(new GLSpriteFrame(TK2DSCManager.Instance.GetData("SCshop"), string.Format("sprite_shop_event_1_{0}", 5)));
			m_animationIdle.AddFrame(new GLSpriteFrame(TK2DSCManager.Instance.GetData("SCshop"), string.Format("sprite_shop_event_1_{0}", 6)));
			// Frames 1 to 6 play once, then frame 1 is added eight more times as a hold: 14 frames
			// at 10 fps give a 1.4 second cycle with 0.6 seconds of motion and the last 0.8
			// seconds on frame 1.
			m_animationIdle.AddFrame(new GLSpriteFrame(TK2DSCManager.Instance.GetData("SCshop"), string.Format("sprite_shop_event_1_{0}", 1)));
			m_animationIdle.AddFrame(new GLSpriteFrame(TK2DSCManager.Instance.GetData("SCshop"), string.Format("sprite_shop_event_1_{0}", 1)));
			m_animationIdle.AddFrame(new GLSpriteFrame(TK2DSCManager.Instance.GetData("SCshop"), string.Format("sprite_shop_event_1_{0}", 1)));
			m_animationIdle.AddFrame(new GLSpriteFrame(TK2DSCManager.Instance.GetData("SCshop"), string.Format("sprite_shop_event_1_{0}", 1)));
			m_animationIdle.AddFrame(new GLSpriteFrame(TK2DSCManager.Instance.GetData("SCshop"), string.Format("sprite_shop_event_1_{0}", 1)));
			m_animationIdle.AddFrame(new GLSpriteFrame(TK2DSCManager.Instance.GetData("SCshop"), string.Format("sprite_shop_event_1_{0}", 1)));
			m_animationIdle.AddFrame(new GLSpriteFrame(TK2DSCManager.Instance.GetData("SCshop"), string.Format("sprite_shop_event_1_{0}", 1)));
			m_animationIdle.AddFrame(new GLSpriteFrame(TK2DSCManager.Instance.GetData("SCshop"), string.Format("sprite_shop_event_1_{0}", 1)));
		}
		if (m_aniIdle == null)
		{
			// The action is created only after the target sprite and the sequence exist, because
			// it takes both.
			m_aniIdle = GLSpriteAnimate.Create( m_sprIdleAnimateTarget, m_animationIdle );
			this.RunAction( m_aniIdle );
		}	
	}
}
