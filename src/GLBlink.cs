/*
 * Makes a node blink a set number of times over the action's duration, either by toggling its
 * visibility or by switching its opacity between the original value and zero. The original opacity
 * and visibility are captured when the action starts. They are put back when it finishes, or when
 * it is stopped while the target is not destroyed.
 */
using UnityEngine;


public class GLBlink : GLTargetedIntervalAction {

	#region Constants
	public const int kMode_Visible = 1;
	public const int kMode_Opacity = 2;
	#endregion
	
	#region Variables
	
	protected int m_nBlinkCount;
	
	protected float m_fOriginalOpacity;
	protected bool m_bOriginalVisible;
	
	protected int m_nMode = kMode_Visible;
	
	#endregion

	#region Protected methods
	
	protected override void OnFinish()
	{
		base.OnFinish();
		
		if (kMode_Opacity == m_nMode) 
		{
			m_target.nodeOpacity = m_fOriginalOpacity;
		}
		else 
		{
			m_target.visible = m_bOriginalVisible;
		}
	}
	
	protected override void OnStart()
	{
		base.OnStart();
		
		m_fOriginalOpacity = m_target.nodeOpacity;
		m_bOriginalVisible = m_target.visible;
	}
	
	protected override void OnStop()
	{
		base.OnStop();

        if (m_target.destroyed)
        {
            return;
        }
		
		if (kMode_Opacity == m_nMode) 
		{
			m_target.nodeOpacity = m_fOriginalOpacity;
		}
		else 
		{
			m_target.visible = m_bOriginalVisible;
		}
	}

	protected override void Tween(float fFactor)
	{
		// The fractional part is the position inside the current blink, and each blink is hidden
		// for its first half and shown for its second. With blinkCount 2, factor 0.3 gives 0.6,
		// which is shown; factor 0.6 gives 1.2, fraction 0.2, which is hidden.
		float fRatio = m_nBlinkCount * fFactor;
		fRatio -= Mathf.Floor(fRatio);
		
		// At factor 1 the fraction is 0, so the node is hidden, but OnFinish then restores the
		// original state; blinkCount 0 keeps it hidden for the whole run.
		bool visable = (fRatio >= 0.5f);
		
		if (kMode_Opacity == m_nMode) 
		{
			m_target.nodeOpacity = (visable) ? m_fOriginalOpacity : 0.0f;
		}
		else 
		{
			m_target.visible = visable;
		}
	}
	
	#endregion

	#region Public properties
	
	public virtual int blinkCount
	{
		get
		{
			return m_nBlinkCount;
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
			
			m_nBlinkCount = value;
		}
	}
	
	public virtual int mode
	{
		get
		{
			return m_nMode;
		}
		set
		{
			if (running || paused)
			{
				throw new System.InvalidOperationException();
			}
			
			if (!IsValidMode(value))
			{
				throw new System.ArgumentException();
			}
			
			m_nMode = value;
		}
	}
	
	public override GLAction reverse
	{
		get
		{
			// Blinking looks the same backwards, so the reverse is a copy with identical settings.
			return Create(m_target, m_fDuration, m_nBlinkCount, m_nMode, m_afm);
		}
	}
	
	#endregion
	
	#region Public methods
	
	public static GLBlink Create(GLUINode target, float fDuration, int nBlinkCount)
	{
		return Create(target, fDuration, nBlinkCount, kMode_Visible);
	}
	
	public static GLBlink Create(GLUINode target, float fDuration, int nBlinkCount, int nMode)
	{
		return Create(target, fDuration, nBlinkCount, nMode, null);
	}
	
	public static GLBlink Create(GLUINode target, float fDuration, int nBlinkCount, int nMode, IGLActionFactorModulator afm)
	{
		GLBlink blink = new GLBlink();
		
		blink.target = target;
		blink.duration = fDuration;
		blink.blinkCount = nBlinkCount;
		blink.mode = nMode;
		blink.actionFactorModulator = afm;
		
		return blink;
	}
	
	public static bool IsValidMode(int nValue)
	{
		return ((nValue == kMode_Opacity) || (nValue == kMode_Visible));
	}
	
	#endregion
	
}
