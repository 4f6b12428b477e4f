/// <summary>
/// Waits for its duration without touching anything: the inherited interval timing finishes it once
/// playtime reaches the duration, and its reverse is an identical delay.
/// </summary>
public class GLDelay : GLIntervalAction {
	
	#region Protected methods
	
	protected override void Tween(float factor)
	{
		
	}
	
	#endregion

	#region Public properties
	
	public override GLAction reverse
	{
		get
		{
			return Create (m_fDuration, m_afm);
		}
	}
	
	#endregion
	
	#region Public methods
	
	public static GLDelay Create (float fDuration)
	{
		return Create (fDuration, null);
	}
	
	public static GLDelay Create (float fDuration, IGLActionFactorModulator afm)
	{
		GLDelay delay = new GLDelay();

		delay.duration = fDuration;
		delay.actionFactorModulator = afm;
		
		return delay;
	}

	#endregion

}
