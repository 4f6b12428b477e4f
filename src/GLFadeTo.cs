/*
 * Fades a node from whatever opacity it has when the action starts to a target opacity kept within
 * 0 to 1.
 */
using UnityEngine;



public class GLFadeTo : GLTargetedIntervalAction {

	#region Variables
	
	protected float m_fOpacityFrom = 1.0f;
	
	protected float m_fOpacityTo = 1.0f;
	
	#endregion

	#region Protected methods
	
	protected override void OnStart()
	{
		base.OnStart();
		
		// The start value is read here, not at creation, so opacity changes made between Create
		// and Start are respected.
		m_fOpacityFrom = m_target.nodeOpacity;
	}
	
	protected override void Tween(float fFactor)
	{
		// Going from 0.2 toward 1.0, factor 0.5 sets 0.2 + 0.8 * 0.5 = 0.6.
		m_target.nodeOpacity = m_fOpacityFrom + (m_fOpacityTo - m_fOpacityFrom) * fFactor;
	}

	#endregion

	#region Public properties

	public virtual float opacityTo
	{
		get
		{
			return m_fOpacityTo;
		}
		set
		{
			if (running || paused)
            {
				throw new System.InvalidOperationException();
			}
			
			// Values outside 0 to 1 are clamped, so 1.5 is stored as 1.
			m_fOpacityTo = Mathf.Clamp01(value);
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
	
	public static GLFadeTo Create(GLUINode target, float fDuration, float fOpacityTo)
	{
		return Create(target, fDuration, fOpacityTo, null);
	}
	
	public static GLFadeTo Create(GLUINode target, float fDuration, float fOpacityTo, IGLActionFactorModulator afm)
	{
		GLFadeTo to = new GLFadeTo();
		
		to.target = target;
		to.duration = fDuration;
		to.opacityTo = fOpacityTo;
		to.actionFactorModulator = afm;
		
		return to;
	}

	#endregion
}
