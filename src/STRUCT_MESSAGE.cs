/// <summary>
/// Plain record of one group message: IDs, sender UID, text and date; it has no ClearData.
/// </summary>
public class STRUCT_MESSAGE
{
	public int nGroupId;

	public int nMessageId;

	public int nSendUserUid;

	public string strMessage = string.Empty;

	public int nRegisterDate;
}
