/// <summary>
/// What a stage clear gave: exp, silver, friendship, grades and the reward hero and item share ids.
/// </summary>
public class STURCT_STAGECLEARDATA
{
	public int nStageID;

	public int nAddExp;

	public int nAddSilver;

	public int nAddFriendShip;

	public int nCurrentClearGrade;

	public int nBestClearGrade;

	public int[] nRewardHeroID = new int[0];

	public int[] nRewardItemID = new int[0];
}
