/// <summary>
/// Holds a mix point value with rare, legend and myth rates, all starting at zero.
/// </summary>
public class SPEC_MIX
{
	public int nMixPoint;
	public int nRateRare;
	public int nRateLegend;
	public int nRateMyth;

	public SPEC_MIX()
	{
		ClearData();
	}

	public void ClearData()
	{
		nMixPoint = 0;
		nRateRare = 0;
		nRateLegend = 0;
		nRateMyth = 0;
	}
}
