/*
 * Fades a node's opacity from 1 down to 0 over the duration, regardless of its prior opacity; the
 * reverse is a matching fade-in.
 */
using UnityEngine;


public class GLFadeOut : GLTargetedIntervalAction {

	#region Protected methods
	
	protected override void Tween (float factor)
	{
		// A factor of 0.25 gives opacity 0.75.
		m_target.nodeOpacity = 1.0f - factor;
	}

	#endregion

	#region Public properties
	
	public override GLAction reverse
	{
		get
		{
			return GLFadeIn.Create (m_target, m_fDuration, m_afm);
		}
	}
	
	#endregion
	
	#region Public methods
	
	public static GLFadeOut Create (GLUINode target, float fDuration)
	{
		return Create (target, fDuration, null);
	}
	
	public static GLFadeOut Create (GLUINode target, float fDuration, IGLActionFactorModulator afm)
	{
        GLFadeOut fo = new GLFadeOut();

		fo.target = target;
		fo.duration = fDuration;
		fo.actionFactorModulator = afm;
		
		return fo;
	}

	#endregion
}
