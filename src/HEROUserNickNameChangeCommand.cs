/*
 * Builds the nickname-change path. nFreeFlag defaults to 1 and is sent before the nickname, which
 * is URL-escaped with UTF-8 so spaces and non-ASCII characters are sent escaped.
 */
using UnityEngine;
using System.Text;

public class HEROUserNickNameChangeCommand : CertificationRequiredCommand
{
	public string strNickName = string.Empty;
	public int    nFreeFlag = 1;
	public HEROUserNickNameChangeCommand() : base( "hero_user/nickname_change/" )
	{
	}

	public override Response CreateResponse()
	{
		return new HEROUserNickNameChangeResponse();
	}
	
	protected override string MakeRequestXml()
	{	
		string strSessionID = MainApp.instance.GamePlayer.tUserData.strSessionID;
		int nUserUID = MainApp.instance.GamePlayer.tUserData.nUserUID;
		
		string strSend = base.MakeRequestXml();
		
		// Example: flag 1 and nickname "Ace" give "hero_user/nickname_change/s1/7/1/Ace".
		strSend = "hero_user/nickname_change/" + strSessionID + "/" + nUserUID + "/" + nFreeFlag + "/" + WWW.EscapeURL( strNickName, System.Text.Encoding.UTF8 );

		
		DGDEFINE.LOG( strSend );
		
		return strSend;
	}
}
