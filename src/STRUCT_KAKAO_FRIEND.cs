/// <summary>
/// Describes one Kakao friend: UUID, nickname, thumbnail, talk OS, and flags for message permission
/// and app registration. ClearData resets all six fields.
/// </summary>
public class STRUCT_KAKAO_FRIEND
{
	public string strUUID = string.Empty;

	public string strProfileNickname = string.Empty;

	public string strProfileThumbnailImage = string.Empty;

	public bool bAllowedMsg;

	public bool bAppRegistered;

	public string strTalkOs = string.Empty;

	public STRUCT_KAKAO_FRIEND()
	{
		this.ClearData();
	}

	public void ClearData()
	{
		this.strUUID = string.Empty;
		this.strProfileNickname = string.Empty;
		this.strProfileThumbnailImage = string.Empty;
		this.strTalkOs = string.Empty;
		this.bAllowedMsg = false;
		this.bAppRegistered = false;
	}
}
