/*
 * Builds the request path for a friend request to nAckUserUID: the session ID, user UID and target
 * UID joined by slashes and logged. HEROFriendRequestUserResponse handles the reply.
 */
using UnityEngine;

public class HEROFriendRequestUserCommand : CertificationRequiredCommand
{	
	/// <summary>
	/// UID of the user who receives the request; it stays 0 unless set before sending.
	/// </summary>
	public int nAckUserUID;
	
	public HEROFriendRequestUserCommand() : base("hero_friend/request_user") {}

	public override Response CreateResponse()
	{
		return new HEROFriendRequestUserResponse();
	}
	
	protected override string MakeRequestXml ()
	{
		string strSessionID = MainApp.instance.GamePlayer.tUserData.strSessionID;
		int nUserUID = MainApp.instance.GamePlayer.tUserData.nUserUID;
		
		string xmlString = base.MakeRequestXml();
		
		xmlString = "hero_friend/request_user/" + strSessionID + "/" + nUserUID + "/" + this.nAckUserUID;
		
		DGDEFINE.LOG( xmlString );
		
		return xmlString;
	}
}
