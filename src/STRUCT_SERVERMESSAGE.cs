/// <summary>
/// One message in the player's mailbox, with the goods it gives.
/// </summary>
public class STRUCT_SERVERMESSAGE
{
	public int nMessageUID;

	public int nUserUID;

	public string strSendUser = string.Empty;

	public string strMessage = string.Empty;

	public string strMessageDes = string.Empty;

	public int nAddGoodsType;

	public int nAddGoodsValue;

	public int nAddGoodsCount;

	public int nReadFlag;

	public int nCreateTime;

	public int nDeleteTime;
}
