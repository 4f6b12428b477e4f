/// <summary>
/// Pairs a compose count with a speed rate, and both start at zero.
/// </summary>
public class SPEC_COMPOSE
{
	public int nComposeCount;
	public int nSpeedRate;

	public SPEC_COMPOSE()
	{
		ClearData();
	}

	public void ClearData()
	{
		nComposeCount = 0;
		nSpeedRate = 0;
	}
}
