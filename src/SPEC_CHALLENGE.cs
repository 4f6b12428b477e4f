/// <summary>
/// Holds one challenge spec row with text and image keys, a position, rewards, a drop ID and spawn
/// data. The constructor allocates the nine-entry nSpawnIDList before calling ClearData, which
/// needs that array to exist. ClearData zeroes each field, empties the strings and reuses the same
/// spawn array.
/// </summary>
public class SPEC_CHALLENGE
{
	public int nChallengeID;
	public int nChannelgeNumber;
	public string strTitleTextID;
	public string strDescTextID;
	public string strImageName;
	public int nPositionX;
	public int nPositionY;
	public int nRewardEXP;
	public int nRewardSilver;
	public int nRewardStatType;
	public int nRewardStatValue;
	public int nDropID;
    public int nSpawnLevel;
	public int[] nSpawnIDList;

	public SPEC_CHALLENGE()
	{
		nSpawnIDList = new int[9];
		ClearData();
	}

    public void ClearData()
    {
        nChallengeID = 0;
        nChannelgeNumber = 0;
        strTitleTextID = string.Empty;
        strDescTextID = string.Empty;
        strImageName = string.Empty;
        nPositionX = 0;
        nPositionY = 0;
        nRewardEXP = 0;
        nRewardSilver = 0;
        nDropID = 0;
        nRewardStatType = 0;
        nRewardStatValue = 0;
        nSpawnLevel = 0;
        for (int i = 0; i < nSpawnIDList.Length; i++)
            nSpawnIDList[i] = 0;
    }
}
