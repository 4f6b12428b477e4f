/// <summary>
/// Holds per-level values for needed experience, maximum stamina and maximum hero count, all
/// starting at zero.
/// </summary>
public class SPEC_LEVEL
{
	public int nLevelIndex;
	public int nNeedExp;
	public int nMaxStamina;
	public int nMaxHeroNumber;

	public SPEC_LEVEL()
	{
		ClearData();
	}

	public void ClearData()
	{
		nLevelIndex = 0;
		nNeedExp = 0;
		nMaxStamina = 0;
		nMaxHeroNumber = 0;
	}
}
