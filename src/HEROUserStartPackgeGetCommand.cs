/*
 * Builds the path that fetches start packages for the current user from the session ID and user
 * UID, e.g. "hero_user/start_package_get/s1/7"; HEROUserStartPackgeGetResponse parses the reply.
 */
using UnityEngine;

public class HEROUserStartPackgeGetCommand : CertificationRequiredCommand
{
	public HEROUserStartPackgeGetCommand() : base( "hero_user/start_package_get" )
	{
	}

	public override Response CreateResponse()
	{
		return new HEROUserStartPackgeGetResponse();
	}
	
	protected override string MakeRequestXml()
	{	
		string strSessionID = MainApp.instance.GamePlayer.tUserData.strSessionID;
		int nUserUID = MainApp.instance.GamePlayer.tUserData.nUserUID;
		
		string strSend = base.MakeRequestXml();
		
		strSend = "hero_user/start_package_get/" + strSessionID + "/" + nUserUID;

		DGDEFINE.LOG( strSend );
		
		return strSend;
	}
}
