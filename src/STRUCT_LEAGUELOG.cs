/// <summary>
/// Records one league match: attacker and defender UIDs and nicknames, win flag, date, and win and
/// loss counts. ClearData resets all eight fields.
/// </summary>
public class STRUCT_LEAGUELOG
{
	public int nAttackUserUID;

	public int nDefenseUserUID;

	public int nWinFlag;

	public int nRegisterDate;

	public int nWinCount;

	public int nLoseCount;

	public string strAttackGoogleNickname = string.Empty;

	public string strDefenseGoogleNickname = string.Empty;

	public STRUCT_LEAGUELOG()
	{
		this.ClearData();
	}

	public void ClearData()
	{
		this.nAttackUserUID = 0;
		this.nDefenseUserUID = 0;
		this.nWinFlag = 0;
		this.nRegisterDate = 0;
		this.nWinCount = 0;
		this.nLoseCount = 0;
		this.strAttackGoogleNickname = string.Empty;
		this.strDefenseGoogleNickname = string.Empty;
	}
}
