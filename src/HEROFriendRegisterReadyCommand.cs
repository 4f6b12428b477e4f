/*
 * Builds the request path that readies a friend registration: the session ID, user UID and
 * nReadyFriendUserUID joined by slashes and logged. HEROFriendRegisterReadyResponse parses the
 * reply.
 */
using UnityEngine;

public class HEROFriendRegisterReadyCommand : CertificationRequiredCommand
{	
	/// <summary>
	/// The target user's UID, which goes out as 0 if it is never set.
	/// </summary>
	public int nReadyFriendUserUID;
	
	public HEROFriendRegisterReadyCommand() : base("hero_friend/register_ready") {}

	public override Response CreateResponse()
	{
		return new HEROFriendRegisterReadyResponse();
	}
	
	protected override string MakeRequestXml ()
	{
		string strSessionID = MainApp.instance.GamePlayer.tUserData.strSessionID;
		int nUserUID = MainApp.instance.GamePlayer.tUserData.nUserUID;
		
		string xmlString = base.MakeRequestXml();
		
		xmlString = "hero_friend/register_ready/" + strSessionID + "/" + nUserUID + "/" + this.nReadyFriendUserUID;
		
		DGDEFINE.LOG( xmlString );
		
		return xmlString;
	}
}
