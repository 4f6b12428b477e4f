/*
 * Builds the request path that removes a friend: the session ID, user UID and nDeleteUserUID
 * joined by slashes and logged. The paired response then drops that friend from the local player.
 */
using UnityEngine;

public class HEROFriendDeleteUserCommand : CertificationRequiredCommand
{	
	public int nDeleteUserUID;

	public HEROFriendDeleteUserCommand() : base("hero_friend/delete_user") {}

	public override Response CreateResponse()
	{
		return new HEROFriendDeleteUserResponse();
	}
	
	protected override string MakeRequestXml ()
	{
		string strSessionID = MainApp.instance.GamePlayer.tUserData.strSessionID;
		int nUserUID = MainApp.instance.GamePlayer.tUserData.nUserUID;

		string xmlString = base.MakeRequestXml();
		
		xmlString = "hero_friend/delete_user/" + strSessionID + "/" + nUserUID + "/" + nDeleteUserUID;
		
		DGDEFINE.LOG( xmlString );
		
		return xmlString;
	}
}
