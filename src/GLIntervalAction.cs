/*
 * Turns elapsed playtime into a progress factor for the subclass's Tween, optionally reshaped by a
 * modulator, and finishes the action once playtime reaches the duration.
 */
using UnityEngine;


public abstract class GLIntervalAction : GLAction {

	#region Variables
	
	protected float m_fDuration;
	protected IGLActionFactorModulator m_afm;

    #endregion

    #region Protected methods

    protected virtual float Modulate(float fFactor)
	{
		return (null == m_afm) ? fFactor : m_afm.Modulate(this, fFactor);
	}
	
	protected override void OnUpdate(float fDeltaTime)
	{
		base.OnUpdate(fDeltaTime);
		
		// A zero duration yields 1, so the action tweens to its end and finishes on its first
		// update.
		float fValue = (m_fDuration > 0.0f) ? m_fPlaytime / m_fDuration : 1.0f;
        // The modulator sees a factor clamped to 0 to 1, while the finish test below uses the
        // unclamped ratio.
        Tween(Modulate(Mathf.Clamp01(fValue)));

		if (fValue >= 1.0f)
		{
			Finish();
		}
	}
	
	protected abstract void Tween(float fFactor);
	
	protected GLIntervalAction()
	{
		
	}
	
	#endregion

    #region Public properties

	public virtual IGLActionFactorModulator actionFactorModulator
	{
		get
		{
			return m_afm;
		}
		set
		{
			if (running || paused)
            {
				throw new System.InvalidOperationException();
			}
			
			m_afm = value;
		}
	}

    public virtual float duration
    {
        get
        {
            return m_fDuration;
        }
        set
        {
            if (running || paused)
            {
                throw new System.InvalidOperationException();
            }

            if (value < 0.0f)
            {
                throw new System.ArgumentOutOfRangeException();
            }

            m_fDuration = value;
        }
    }
	
	public override float overflowedPlaytime
	{
		get
		{
			// This is the playtime past the duration: a duration of 2 with playtime 2.5 reports
			// 0.5, which a sequence hands to its next action.
			return (finished) ? m_fPlaytime - m_fDuration : 0.0f;
		}
	}
	
	#endregion
}
