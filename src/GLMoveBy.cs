/*
 * Moves a node in a straight line by a fixed offset relative to its position when the action
 * starts; the reverse moves back by the negated offset.
 */
using UnityEngine;


public class GLMoveBy : GLTargetedIntervalAction {

	#region Protected methods
	
	protected override void OnStart()
	{
		base.OnStart();

		// The position is captured at start, so the move is relative to wherever the node is then,
		// not where it was at creation.
		m_tPositionFrom = m_target.position;
	}

	protected override void Tween(float fFactor)
	{
		// From (0, 0) with offset (100, 50), factor 0.4 gives (40, 20) and factor 1 gives (100,
		// 50).
		m_target.position = m_tPositionFrom + m_tOffset * fFactor;
	}
	
	#endregion

	#region Variables
	
	protected Vector2 m_tPositionFrom = Vector2.zero;
	
	protected Vector2 m_tOffset = Vector2.zero;

	#endregion
	
	#region Public properties
	
	public virtual Vector2 offset
	{
		get
		{
			return m_tOffset;
		}
		set
		{
			if (running || paused)
			{
				throw new System.InvalidOperationException();
			}
			
			m_tOffset = value;
		}
	} 

	public override GLAction reverse
	{
		get
		{
			return Create (m_target, m_fDuration, -m_tOffset, m_afm);
		}
	}
	
	#endregion
	
	#region Public methods
	
	public static GLMoveBy Create (GLUINode target, float fDuration, Vector2 tOffset)
	{
		return Create(target, fDuration, tOffset, null);
	}
	
	public static GLMoveBy Create (GLUINode target, float fDuration, Vector2 tOffset, IGLActionFactorModulator afm)
	{
		GLMoveBy mb = new GLMoveBy();

		mb.target = target;
		mb.duration = fDuration;
		mb.offset = tOffset;
		mb.actionFactorModulator = afm;
		
		return mb;
	}

	#endregion

}
