/*
 * Builds the path requesting another user's info. nOtherUserUID must be set or 0 is sent, e.g.
 * "hero_user/other_info/s1/7/42" for user 42.
 */
using UnityEngine;

public class HEROUserOtherInfoCommand : CertificationRequiredCommand
{
	public int 	nOtherUserUID = 0;
	
	public HEROUserOtherInfoCommand() :
		base("hero_user/other_info")
	{
	}

	public override Response CreateResponse()
	{
		return new HEROUserOtherInfoResponse();
	}
	
	
	protected override string MakeRequestXml()
	{	
		string strSessionID = MainApp.instance.GamePlayer.tUserData.strSessionID;
		int nUserUID = MainApp.instance.GamePlayer.tUserData.nUserUID;
		string strSend = base.MakeRequestXml();
		
		strSend = "hero_user/other_info/" + strSessionID + "/" + nUserUID + "/" + nOtherUserUID;
		
		DGDEFINE.LOG( strSend );
		
		return strSend;
	}
}
