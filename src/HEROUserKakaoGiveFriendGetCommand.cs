/*
 * Builds the path that fetches give-friend entries for the current user from the session ID and
 * user UID, e.g. "hero_friend/kakao_friend_give_message_get/s1/7";
 * HEROUserKakaoGiveFriendGetResponse parses the reply.
 */
using UnityEngine;

public class HEROUserKakaoGiveFriendGetCommand : CertificationRequiredCommand
{
	public HEROUserKakaoGiveFriendGetCommand() : base( "hero_friend/kakao_friend_give_message_get" )
	{
	}

	public override Response CreateResponse()
	{
		return new HEROUserKakaoGiveFriendGetResponse();
	}
	
	protected override string MakeRequestXml()
	{	
		string strSessionID = MainApp.instance.GamePlayer.tUserData.strSessionID;
		int nUserUID = MainApp.instance.GamePlayer.tUserData.nUserUID;
		
		string strSend = base.MakeRequestXml();
		
		strSend = "hero_friend/kakao_friend_give_message_get/" + strSessionID + "/" + nUserUID;

		DGDEFINE.LOG( strSend );
		
		return strSend;
	}
}
