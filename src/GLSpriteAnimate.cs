using UnityEngine;


/// <summary>
/// Plays a sprite animation on a sprite node at the animation's fps; a loop count of 0 plays until
/// stopped, otherwise it finishes on the last frame of the last loop.
/// </summary>
public class GLSpriteAnimate : GLAction
{
	#region Variables

	protected GLUISprite m_target;
	protected GLSpriteAnimation m_animation;

	#endregion

	#region Protected methods

	protected override void OnUpdate(float fDeltaTime)
	{
		base.OnUpdate(fDeltaTime);
		int nCount = m_animation.frameCount;
		if (nCount == 0)
		{
			return;
		}
		int nFrame = Mathf.FloorToInt(m_fPlaytime * m_animation.fps);
		bool bEnd = m_animation.loopCount > 0 && nFrame >= nCount * m_animation.loopCount;
		GLSpriteFrame xFrame = m_animation.FrameAt(bEnd ? nCount - 1 : nFrame % nCount).spriteFrame;
		if (m_target.spriteFrame != xFrame)
		{
			m_target.spriteFrame = xFrame;
		}
		if (bEnd)
		{
			Finish();
		}
	}

	#endregion

	#region Public properties

	public override float overflowedPlaytime
	{
		get
		{
			if (!finished || m_animation.fps <= 0.0f)
			{
				return 0.0f;
			}
			return m_fPlaytime - m_animation.frameCount * m_animation.loopCount / m_animation.fps;
		}
	}

	public override GLAction reverse
	{
		get { return Create(m_target, m_animation.reverse); }
	}

	#endregion

	#region Public methods

	public static GLSpriteAnimate Create(GLUISprite target, GLSpriteAnimation animation)
	{
		GLSpriteAnimate animate = new GLSpriteAnimate();
		animate.m_target = target;
		animate.m_animation = animation;
		return animate;
	}

	#endregion
}
