/// <summary>
/// Holds a friend goal row: ID, type, type number, goal value and three parallel three-entry reward
/// arrays. ClearData takes its loop bound from nFriendKakaoRewardType, so the other two arrays must
/// be at least as long.
/// </summary>
public class SPEC_KAKAO
{
	public int nFriendKakaoId;
	public int nFriendKakaoType;
	public int nFriendKakaoTypeNumber;
	public int nFriendGoalValue;
	public int[] nFriendKakaoRewardType;
	public int[] nFriendKakaoRewardValue1;
	public int[] nFriendKakaoRewardValue2;

	public SPEC_KAKAO()
	{
		nFriendKakaoId = 0;
		nFriendKakaoType = 0;
		nFriendGoalValue = 0;
		nFriendKakaoTypeNumber = 0;
		nFriendKakaoRewardType = new int[3];
		nFriendKakaoRewardValue1 = new int[3];
		nFriendKakaoRewardValue2 = new int[3];

		ClearData();
	}

	public void ClearData()
	{
		nFriendKakaoId = 0;
		nFriendKakaoType = 0;
		nFriendGoalValue = 0;
		nFriendKakaoTypeNumber = 0;
		for (int i = 0; i < nFriendKakaoRewardType.Length; ++i)
		{
			nFriendKakaoRewardType[i] = 0;
			nFriendKakaoRewardValue1[i] = 0;
			nFriendKakaoRewardValue2[i] = 0;
		}
	}
}
