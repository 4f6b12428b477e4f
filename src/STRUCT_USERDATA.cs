/// <summary>
/// One account's record as the server sends it (DGDEFINE.JsonToStructHeroUser). nUserHeroUID holds
/// MAX_USER_HERO_COUNT hero card uids.
/// </summary>
public class STRUCT_USERDATA
{
	public int nUserUID;

	public string strSessionID;

	/// <summary>
	/// Sized to DGDEFINE.MAX_USER_HERO_COUNT by the constructor; ClearData zeroes the entries but
	/// keeps the same array.
	/// </summary>
	public int[] nUserHeroUID;

	public string strGoogleID;

	public string strGoogleNickname;

	/// <summary>
	/// GetNickName prefers this over strGoogleNickname whenever it is non-empty.
	/// </summary>
	public string strGameNickName;

	public string strGoogleImageURL;

	public string strDeviceID;

	public string strUserPushID;

	public string strMail;

	public int nLoginDate;

	public int nLogoutDate;

	public int nRegisterDate;

	public int nFormationIndex;

	public int nStartHeroSetID;

	public int nExp;

	public int nLevel;

	public int nStamina;

	public int nLastStaminaTime;

	public int nGold;

	public int nFriendShip;

	public int nUserRuby;

	public int nVipLevel;

	public int nVipExp;

	public int nNextVipRewardGetTime;

	public int nDailyBuyAddboxCount;

	public int nDailyBuyStaminaCount;

	public int nNextBuyItemResetTime;

	public int nHeroInventoryCount;

	public int nChallengeClearNumber;

	public int nLeagueRanking;

	public int nDailyID;

	public int nDailyCheckCount;

	public int nDailyNextResetTime;

	public int nTutorial;

	public int nShopFirstBuyItem;

	public int nReadyFriendUserUID;

	public int nReviewFlag;

	public int nDailyStageClearCount;

	public int nNextStageClearCount;

	public int nShareKakaoImage;

	public int nKakaoGiveRewardFlag;

	public int nKakaoInviteRewardFlag;

	public int nKakaoRewardResetTime;

	public int nLanguageCode;

	/// <summary>
	/// The constructor leaves every field cleared, so a new record reads the same as one after
	/// ClearData.
	/// </summary>
	public STRUCT_USERDATA()
	{
		// The array must exist before ClearData runs, because ClearData loops over its length.
		this.nUserHeroUID = new int[DGDEFINE.MAX_USER_HERO_COUNT];
		this.ClearData();
	}

	/// <summary>
	/// The game nickname, or the Google nickname while no game nickname is set.
	/// </summary>
	public string GetNickName()
	{
		// Null and empty both fall back; after ClearData both names are empty, so the result is an
		// empty string.
		if (string.IsNullOrEmpty(this.strGameNickName))
		{
			return this.strGoogleNickname;
		}
		return this.strGameNickName;
	}

	/// <summary>
	/// Resets every number to 0 and every string to empty, never null; the hero array keeps its
	/// instance and length.
	/// </summary>
	public void ClearData()
	{
		this.nUserUID = 0;
		this.strSessionID = string.Empty;
		for (int i = 0; i < this.nUserHeroUID.Length; i++)
		{
			// Entries are zeroed in place, so code holding a reference to this array sees the
			// cleared values.
			this.nUserHeroUID[i] = 0;
		}
		this.strGoogleID = string.Empty;
		this.strGoogleNickname = string.Empty;
		this.strGameNickName = string.Empty;
		this.strGoogleImageURL = string.Empty;
		this.strDeviceID = string.Empty;
		this.strUserPushID = string.Empty;
		this.strMail = string.Empty;
		this.nLoginDate = 0;
		this.nLogoutDate = 0;
		this.nRegisterDate = 0;
		this.nFormationIndex = 0;
		this.nStartHeroSetID = 0;
		this.nExp = 0;
		this.nLevel = 0;
		this.nStamina = 0;
		this.nLastStaminaTime = 0;
		this.nGold = 0;
		this.nFriendShip = 0;
		this.nUserRuby = 0;
		this.nVipLevel = 0;
		this.nVipExp = 0;
		this.nNextVipRewardGetTime = 0;
		this.nDailyBuyAddboxCount = 0;
		this.nDailyBuyStaminaCount = 0;
		this.nNextBuyItemResetTime = 0;
		this.nHeroInventoryCount = 0;
		this.nChallengeClearNumber = 0;
		this.nLeagueRanking = 0;
		this.nDailyID = 0;
		this.nDailyCheckCount = 0;
		this.nDailyNextResetTime = 0;
		this.nTutorial = 0;
		this.nShopFirstBuyItem = 0;
		this.nReadyFriendUserUID = 0;
		this.nReviewFlag = 0;
		this.nDailyStageClearCount = 0;
		this.nNextStageClearCount = 0;
		this.nShareKakaoImage = 0;
		this.nKakaoGiveRewardFlag = 0;
		this.nKakaoInviteRewardFlag = 0;
		this.nKakaoRewardResetTime = 0;
		this.nLanguageCode = 0;
	}
}
