/*
 * Moves a node by a fixed offset along a straight line while adding parabolic hops to its vertical
 * position. The movement is measured from wherever the node is when the action starts.
 */
using UnityEngine;


public class GLJumpBy : GLTargetedIntervalAction {

	#region Protected methods
	
	protected override void OnStart()
	{
		base.OnStart();
		
		m_tPositionStart = m_target.position;
	}
	
	protected override void Tween(float fFactor)
	{
		float fX = m_tPositionStart.x + m_tPositionOffset.x * fFactor;
		float fY = m_tPositionStart.y + m_tPositionOffset.y * fFactor;
		// The fraction of jumpCount times the factor is the progress v within the current hop, and
		// 4 * height * v * (1 - v) rises from 0 to height at v = 0.5 and falls back to 0. With 2
		// jumps, factor 0.25 gives v = 0.5 and the full height; factor 0.5 gives v = 0, so the
		// node touches the line between hops.
		float fValue = m_nJumpCount * fFactor;
		
		fValue -= (int)fValue;
		fY += m_fHeight * 4.0f * fValue * (1.0f - fValue);

		m_target.SetPosition(fX, fY);
	}

	#endregion
	
	#region Variables
	
	protected float m_fHeight;
	
	protected Vector2 m_tPositionStart = Vector2.zero;
	protected Vector2 m_tPositionOffset = Vector2.zero;
	
	protected int m_nJumpCount = 1;

    #endregion

	#region Public properties
	
	public virtual float height
	{
		get
		{
			return m_fHeight;
		}
		set
		{
			if (running || paused)
			{
				throw new System.InvalidOperationException();
			}
			
			m_fHeight = value;
		}
	}
	
	public virtual int jumpCount
	{
		get
		{
			return m_nJumpCount;
		}
		set
		{
			if (running || paused)
			{
				throw new System.InvalidOperationException();
			}
			
			if (value < 0)
			{
				throw new System.ArgumentOutOfRangeException();
			}
			
			m_nJumpCount = value;
		}
	}
	
	public virtual Vector2 positionOffset
	{
		get
		{
			return m_tPositionOffset;
		}
		set
		{
			if (running || paused)
			{
				throw new System.InvalidOperationException();
			}
			
			m_tPositionOffset = value;
		}
	}
	
	public override GLAction reverse
	{
		get
		{
			// Negating the offset while keeping height and count retraces the same hops backwards.
			return Create (m_target, m_fDuration, -m_tPositionOffset, m_fHeight, m_nJumpCount, m_afm);
		}
	}
	
	#endregion
	
	#region Public methods

	public static GLJumpBy Create (GLUINode target, float fDuration, Vector2 tPositionOffset, float fHeight, int nJumpCount)
	{
		return Create (target, fDuration, tPositionOffset, fHeight, nJumpCount, null);
	}
	
	public static GLJumpBy Create (GLUINode target, float fDuration, Vector2 tPositionOffset, float fHeight, int nJumpCount, IGLActionFactorModulator afm)
	{
		GLJumpBy jb = new GLJumpBy();

		jb.target = target;
		jb.duration = fDuration;
		jb.positionOffset = tPositionOffset;
		jb.height = fHeight;
		jb.jumpCount = nJumpCount;
		jb.actionFactorModulator = afm;
		
		return jb;
	}

	#endregion
}
