/*
 * Builds the request path for the pending friend confirmation list from the session ID and user
 * UID, with no trailing slash, logs it, and pairs it with HEROFriendConfirmListResponse.
 */
using UnityEngine;

public class HEROFriendConfirmListCommand : CertificationRequiredCommand
{
	public HEROFriendConfirmListCommand() : base("hero_friend/confirm_list") {}
	
	public override Response CreateResponse()
	{
		return new HEROFriendConfirmListResponse();
	}
	
	protected override string MakeRequestXml ()
	{
		string strSessionID = MainApp.instance.GamePlayer.tUserData.strSessionID;
		int nUserUID = MainApp.instance.GamePlayer.tUserData.nUserUID;
		
		string xmlString = base.MakeRequestXml();
		
		xmlString = "hero_friend/confirm_list/" + strSessionID + "/" + nUserUID;
		
		DGDEFINE.LOG( xmlString );
		
		return xmlString;
	}
}
