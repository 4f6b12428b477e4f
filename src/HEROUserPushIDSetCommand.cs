/*
 * Registers the device's push ID for the current user; strUserPushID is appended to the path
 * without escaping, after the session ID and user UID.
 */
using UnityEngine;

public class HEROUserPushIDSetCommand : CertificationRequiredCommand
{
	public string		strUserPushID = string.Empty;

	public HEROUserPushIDSetCommand() : base( "hero_user/pushid_set" )
	{
	}

	public override Response CreateResponse()
	{
		return new HEROUserPushIDSetResponse();
	}
	
	protected override string MakeRequestXml()
	{	
		string strSessionID = MainApp.instance.GamePlayer.tUserData.strSessionID;
		int nUserUID = MainApp.instance.GamePlayer.tUserData.nUserUID;
		
		string strSend = base.MakeRequestXml();
		
		strSend = "hero_user/pushid_set/" + strSessionID + "/" + nUserUID + "/" + strUserPushID;

		DGDEFINE.LOG( strSend );
		
		return strSend;
	}
}
