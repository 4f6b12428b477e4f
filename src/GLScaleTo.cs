/*
 * Changes a node's scale linearly to an absolute value. The change needed is derived from the
 * node's scale at the moment the action starts.
 */
using UnityEngine;


public class GLScaleTo : GLTargetedIntervalAction {
	
	#region Protected methods
	
	protected override void OnStart()
	{
		base.OnStart();
		
		// set offset
		m_tScaleFrom = m_target.scale;
		// From (2, 2) toward scaleTo (1, 0.5), the offset is (-1, -1.5), so factor 0.5 gives (1.5,
		// 1.25).
		m_tOffset = m_tScaleTo - m_tScaleFrom;
	}
	
	protected override void Tween(float fFactor)
	{
		m_target.scale = m_tScaleFrom + m_tOffset * fFactor;
	}
	
	#endregion

	#region Variables
	
	protected Vector2 m_tScaleFrom = Vector2.zero;
	protected Vector2 m_tScaleTo = Vector2.zero;
	
	protected Vector2 m_tOffset = Vector2.zero;

    #endregion
	
	#region Public properties
	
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
	
	public virtual Vector2 scaleTo
	{
		get
		{
			return m_tScaleTo;
		}
		set
		{
			if (running || paused)
			{
				throw new System.InvalidOperationException();
			}
			
			// scaleTo is consumed in OnStart, so it can change only while the action is neither
			// running nor paused.
			m_tScaleTo = value;
		}
	}

    #endregion
	
	#region Public methods
	
	public static GLScaleTo Create(GLUINode target, float fDuration, Vector2 tScaleTo)
	{
		return Create(target, fDuration, tScaleTo, null);
	}
	
	public static GLScaleTo Create(GLUINode target, float fDuration, Vector2 tScaleTo, IGLActionFactorModulator afm)
	{
        GLScaleTo st = new GLScaleTo();

		st.target = target;
		st.duration = fDuration;
		st.scaleTo = tScaleTo;
		st.actionFactorModulator = afm;
		
		return st;
	} 

	#endregion
}
