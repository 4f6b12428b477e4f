/// <summary>
/// Holds a reward for the range nRangeMin to nRangeMax with three reward slots. ClearData loops a
/// fixed three times, so each reward array needs at least three entries.
/// </summary>
public class SPEC_LEAGUE_REWARD
{
	public int nRewardID;
	public int nRangeType;
	public int nRangeMin;
	public int nRangeMax;
	public int[] nRewardType;
	public int[] nRewardValue1;
	public int[] nRewardValue2;

	public SPEC_LEAGUE_REWARD()
	{
		nRewardType = new int[3];
		nRewardValue1 = new int[3];
		nRewardValue2 = new int[3];
		ClearData();
	}

	public void ClearData()
	{
		nRewardID = 0;
		nRangeType = 0;
		nRangeMin = 0;
		nRangeMax = 0;
		for (int i = 0; i < 3; ++i)
		{
			nRewardType[i] = 0;
			nRewardValue1[i] = 0;
			nRewardValue2[i] = 0;
		}
	}
}
