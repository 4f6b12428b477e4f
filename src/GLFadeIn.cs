/*
 * Fades a node's opacity linearly from 0 to 1 over the duration, whatever its opacity was before
 * starting; the reverse is a fade-out with the same duration and modulator.
 */
using UnityEngine;


public class GLFadeIn : GLTargetedIntervalAction {

	#region Protected methods
	
	protected override void Tween (float fFactor)
	{
		m_target.nodeOpacity = fFactor;
	}

	#endregion

	#region Public properties
	
	public override GLAction reverse
	{
		get
		{
			return GLFadeOut.Create (m_target, m_fDuration, m_afm);
		}
	}
	
	#endregion
	
	#region Public methods
	
	public static GLFadeIn Create(GLUINode target, float fDuration)
	{
		return Create(target, fDuration, null);
	}
	
	public static GLFadeIn Create(GLUINode target, float fDuration, IGLActionFactorModulator afm)
	{
		GLFadeIn fi = new GLFadeIn();

		fi.target = target;
		fi.duration = fDuration;
		fi.actionFactorModulator = afm;
			
		return fi;
	}
	
	#endregion
}
