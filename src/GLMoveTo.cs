/*
 * Moves a node in a straight line to an absolute position. The distance to cover is derived from
 * where the node is at the moment the action starts.
 */
using UnityEngine;


public class GLMoveTo : GLTargetedIntervalAction {
	
	#region Protected methods
	
	protected override void OnStart()
	{
		base.OnStart();
		
		// Starting at (50, 50) with positionTo (150, 0), the offset is (100, -50), and factor 0.5
		// places the node at (100, 25).
		m_tPositionFrom = m_target.position;
		
		// set offset
		m_tOffset = m_tPositionTo - m_tPositionFrom;
	}
	
	protected override void Tween(float fFactor)
	{
		m_target.position = m_tPositionFrom + m_tOffset * fFactor;
	}
	
	#endregion

	#region Variables
	
	protected Vector2 m_tPositionFrom = Vector2.zero;
	protected Vector2 m_tPositionTo = Vector2.zero;
	
	protected Vector2 m_tOffset = Vector2.zero;

	#endregion
	
	#region Public properties
	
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
			
			// positionTo is read only in OnStart, so changing it is blocked while the action is
			// running or paused.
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
	
	public static GLMoveTo Create (GLUINode target, float fDuration, Vector2 tPositionTo)
	{
		return Create (target, fDuration, tPositionTo, null);
	}
	
	public static GLMoveTo Create (GLUINode target, float fDuration, Vector2 tPositionTo, IGLActionFactorModulator afm)
	{
		GLMoveTo mt = new GLMoveTo();

		mt.target = target;
		mt.duration = fDuration;
		mt.positionTo = tPositionTo;
		mt.actionFactorModulator = afm;
		
		return mt;
	}

	#endregion
}
