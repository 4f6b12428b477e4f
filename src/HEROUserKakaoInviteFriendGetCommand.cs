/*
 * Builds the path that fetches invite-friend entries for the current user from the session ID and
 * user UID, e.g. "hero_friend/kakao_friend_invite_message_get/s1/7".
 */
using UnityEngine;

public class HEROUserKakaoInviteFriendGetCommand : CertificationRequiredCommand
{
	public HEROUserKakaoInviteFriendGetCommand() : base( "hero_friend/kakao_friend_invite_message_get" )
	{
	}

	public override Response CreateResponse()
	{
		return new HEROUserKakaoInviteFriendGetResponse();
	}
	
	protected override string MakeRequestXml()
	{	
		string strSessionID = MainApp.instance.GamePlayer.tUserData.strSessionID;
		int nUserUID = MainApp.instance.GamePlayer.tUserData.nUserUID;
		
		string strSend = base.MakeRequestXml();
		
		strSend = "hero_friend/kakao_friend_invite_message_get/" + strSessionID + "/" + nUserUID;

		DGDEFINE.LOG( strSend );
		
		return strSend;
	}
}
