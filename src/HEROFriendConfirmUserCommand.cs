/*
 * Builds the request path that answers a friend request: the session ID, user UID, the requester's
 * UID and a confirm flag, joined by slashes and logged. HEROFriendConfirmUserResponse parses the
 * reply.
 */
using UnityEngine;

public class HEROFriendConfirmUserCommand : CertificationRequiredCommand
{
	public HEROFriendConfirmUserCommand() : base("hero_friend/confirm_user") {}

	/// <summary>
	/// Set both before sending; an unset field goes out as 0.
	/// </summary>
	public int nReqUserUID;
	public int nConfirmFlag;
	
	public override Response CreateResponse()
	{
		return new HEROFriendConfirmUserResponse();
	}
	
	protected override string MakeRequestXml ()
	{
		string strSessionID = MainApp.instance.GamePlayer.tUserData.strSessionID;
		int nUserUID = MainApp.instance.GamePlayer.tUserData.nUserUID;
		
		string xmlString = base.MakeRequestXml();
		
		xmlString = "hero_friend/confirm_user/" + strSessionID + "/" + nUserUID + "/" + nReqUserUID + "/" + nConfirmFlag;
		
		DGDEFINE.LOG( xmlString );
		
		return xmlString;
	}
}
