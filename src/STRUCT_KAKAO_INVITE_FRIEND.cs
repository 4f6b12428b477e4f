/// <summary>
/// Tracks invites per friend: UUID, next reset time and invite count, all cleared by ClearData.
/// </summary>
public class STRUCT_KAKAO_INVITE_FRIEND
{
	public string strUUID = string.Empty;

	public int nNextResetTime;

	public int nInviteCount;

	public STRUCT_KAKAO_INVITE_FRIEND()
	{
		this.ClearData();
	}

	public void ClearData()
	{
		this.strUUID = string.Empty;
		this.nNextResetTime = 0;
		this.nInviteCount = 0;
	}
}
