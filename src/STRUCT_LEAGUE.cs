/// <summary>
/// Holds a user's league state: remaining and daily purchasable counts, challenge clear number,
/// current, top and last rankings, and the last reward flag and date. ClearData zeroes all eleven
/// fields.
/// </summary>
public class STRUCT_LEAGUE
{
	public int nUserUID;

	public int nRemainCount;

	public int nDailyBuyRemainCount;

	public int nChallengClearNumber;

	public int nLeagueRanking;

	public int nLeagueRankingTop;

	public int nRegisterDate;

	public int nLastLeagueRanking;

	public int nLastLeagueRankingMax;

	public int nLastRewardFlag;

	public int nLastRewardDate;

	public STRUCT_LEAGUE()
	{
		this.ClearData();
	}

	public void ClearData()
	{
		this.nUserUID = 0;
		this.nRemainCount = 0;
		this.nDailyBuyRemainCount = 0;
		this.nChallengClearNumber = 0;
		this.nLeagueRanking = 0;
		this.nLeagueRankingTop = 0;
		this.nRegisterDate = 0;
		this.nLastLeagueRanking = 0;
		this.nLastLeagueRankingMax = 0;
		this.nLastRewardFlag = 0;
		this.nLastRewardDate = 0;
	}
}
