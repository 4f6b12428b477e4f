/*
 * Changes a node's scale by adding a fixed offset, linearly over the duration, starting from the
 * scale it has when the action starts; the reverse adds the negated offset.
 */
using UnityEngine;


public class GLScaleBy : GLTargetedIntervalAction {

	#region Protected methods
	
	protected override void OnStart()
	{
		base.OnStart();

		m_tScaleFrom = m_target.scale;
	}
	
	protected override void Tween(float fFactor)
	{
		// The offset is added, not multiplied: scale (1, 1) with offset (0.5, 0.5) ends at (1.5,
		// 1.5), and the reverse brings it back to (1, 1).
		m_target.scale = m_tScaleFrom + m_tOffset * fFactor;
	}
	
	#endregion

	#region Variables
	
	protected Vector2 m_tScaleFrom = Vector2.zero;
	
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
			return Create(m_target, m_fDuration, -m_tOffset, m_afm);
		}
	}
	
	#endregion
	
	#region Public methods
	
	public static GLScaleBy Create(GLUINode target, float fDuration, Vector2 tOffset)
	{
		return Create(target, fDuration, tOffset, null);
	}
	
	public static GLScaleBy Create(GLUINode target, float fDuration, Vector2 tOffset, IGLActionFactorModulator afm)
	{
        GLScaleBy sb = new GLScaleBy();

		sb.target = target;
		sb.duration = fDuration;
		sb.offset = tOffset;
		sb.actionFactorModulator = afm;
		
		return sb;
	}

	#endregion
}
