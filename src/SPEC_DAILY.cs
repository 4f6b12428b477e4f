/// <summary>
/// Holds one daily reward spec row: two IDs, a reward goods type and two reward values. The
/// constructor and ClearData each set every field to zero.
/// </summary>
public class SPEC_DAILY
{
	public int nDailyID;
	public int nDailyNumber;
	public int nRewardGoodsType;
	public int nRewardGoodsValue1;
	public int nRewardGoodsValue2;

	public SPEC_DAILY()
	{
		nDailyID = 0;
		nDailyNumber = 0;
		nRewardGoodsType = 0;
		nRewardGoodsValue1 = 0;
		nRewardGoodsValue2 = 0;
		ClearData();
	}

	public void ClearData()
	{
		nDailyID = 0;
		nDailyNumber = 0;
		nRewardGoodsType = 0;
		nRewardGoodsValue1 = 0;
		nRewardGoodsValue2 = 0;
	}
}
