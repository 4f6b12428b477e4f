/// <summary>
/// Holds a Kakao account session: ID, nickname, auth code and tokens, profile image paths, service
/// user ID, remaining invite and group-message counts, and header and blocked-message strings.
/// ClearData returns every field to 0 or an empty string, matching the field initializers.
/// </summary>
public class STRUCT_KAKAO
{
	public long n64KAkaoID;

	public string strNickname = string.Empty;

	public string strCode = string.Empty;

	public string strAccessToken = string.Empty;

	public string strRefreshToken = string.Empty;

	public string strThumbnailImagePath = string.Empty;

	public string strProfileImagePath = string.Empty;

	public int nServiceUserID;

	public int nRemainInviteCount;

	public int nRemainGroupMsgCount;

	public string strHeader = string.Empty;

	public string strMsgBlocked = string.Empty;

	public STRUCT_KAKAO()
	{
		this.ClearData();
	}

	public void ClearData()
	{
		this.n64KAkaoID = 0L;
		this.strNickname = string.Empty;
		this.strCode = string.Empty;
		this.strAccessToken = string.Empty;
		this.strRefreshToken = string.Empty;
		this.strThumbnailImagePath = string.Empty;
		this.strProfileImagePath = string.Empty;
		this.nServiceUserID = 0;
		this.nRemainInviteCount = 0;
		this.nRemainGroupMsgCount = 0;
		this.strHeader = string.Empty;
		this.strMsgBlocked = string.Empty;
	}
}
