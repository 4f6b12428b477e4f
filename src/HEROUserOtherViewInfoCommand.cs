/*
 * Builds the path requesting another user's view info, sent as the session ID, the caller's own
 * UID, then nOtherUserUID, e.g. "hero_user/other_view_info/s1/7/42"; HEROUserOtherViewInfoResponse
 * parses the reply.
 */
using UnityEngine;

public class HEROUserOtherViewInfoCommand : CertificationRequiredCommand
{
	public int 	nOtherUserUID = 0;
	
	public HEROUserOtherViewInfoCommand() :
		base("hero_user/other_view_info")
	{
	}

	public override Response CreateResponse()
	{
		return new HEROUserOtherViewInfoResponse();
	}
	
	
	protected override string MakeRequestXml()
	{	
		string strSessionID = MainApp.instance.GamePlayer.tUserData.strSessionID;
		int nUserUID = MainApp.instance.GamePlayer.tUserData.nUserUID;
		string strSend = base.MakeRequestXml();
		
		strSend = "hero_user/other_view_info/" + strSessionID + "/" + nUserUID + "/" + nOtherUserUID;
		
		DGDEFINE.LOG( strSend );
		
		return strSend;
	}
}
