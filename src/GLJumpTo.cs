/*
 * Moves a node to an absolute position along a straight line, with parabolic hops added to its
 * vertical coordinate. The offset to the destination is worked out only when the action starts.
 */
using UnityEngine;


public class GLJumpTo : GLTargetedIntervalAction {

	#region Protected methods
	
	protected override void OnStart()
	{
		base.OnStart();

		// set offset
		m_tPositionStart = m_target.position;
		// This uses the node's position at Start, so positionTo is reached even if the node moved
		// after Create; starting at (10, 0) with positionTo (30, 0) gives offset (20, 0).
		m_tPositionOffset = m_tPositionTo - m_tPositionStart;
	}
	
	protected override void Tween(float fFactor)
	{
		float fX = m_tPositionStart.x + m_tPositionOffset.x * fFactor;
		float fY = m_tPositionStart.y + m_tPositionOffset.y * fFactor;
		float fValue = m_nJumpCount * fFactor;
		
		fValue -= (int)fValue;
		// In that case, with one jump and factor 0.5, the node sits at x = 20, raised by the full
		// height; jumpCount 0 keeps the fraction at 0, giving a plain straight move.
		fY += m_fHeight * 4.0f * fValue * (1.0f - fValue);

		m_target.SetPosition(fX, fY);
	}
	
	#endregion

	#region Variables
	
	protected float m_fHeight;

	protected Vector2 m_tPositionStart = Vector2.zero;
	protected Vector2 m_tPositionTo = Vector2.zero;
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
	
	public virtual Vector2 positionTo
	{
		get
		{
			return m_tPositionTo;
		}
		set
		{
			if (running || paused)
			{
				throw new System.InvalidOperationException();
			}
			
			m_tPositionTo = value;
		}
	}

	/// <summary>
	/// Never supported.
	/// </summary>
	public override GLAction reverse
	{
		get
		{
			throw new System.NotSupportedException();
		}
	}

    #endregion
	
	#region Public methods

	public static GLJumpTo Create(GLUINode target, float fDuration, Vector2 tPositionTo, float fHeight, int nJumpCount)
	{
		return Create(target, fDuration, tPositionTo, fHeight, nJumpCount, null);
	}
	
	public static GLJumpTo Create(GLUINode target, float fDuration, Vector2 tPositionTo, float fHeight, int nJumpCount, IGLActionFactorModulator afm)
	{
		GLJumpTo jt = new GLJumpTo();

		jt.target = target;
		jt.duration = fDuration;
		jt.positionTo = tPositionTo;
		jt.height = fHeight;
		jt.jumpCount = nJumpCount;
		jt.actionFactorModulator = afm;
		
		return jt;
	}

	#endregion
}
