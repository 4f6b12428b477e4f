/*
 * Builds the friend list request as "hero_friend/user_list/{session}/{uid}". For example, session
 * "abc" and UID 42 give "hero_friend/user_list/abc/42". Both values are read from the game player
 * at build time.
 */
using UnityEngine;

public class HEROFriendUserListCommand : CertificationRequiredCommand 
{
    public HEROFriendUserListCommand() : base("hero_friend/user_list") { }

	public override Response CreateResponse()
	{
		return new HEROFriendUserListResponse();
	}

	protected override string MakeRequestXml()
	{
		string strSessionID = MainApp.instance.GamePlayer.tUserData.strSessionID;
		int nTempUserUID = MainApp.instance.GamePlayer.tUserData.nUserUID;

		string ret = base.MakeRequestXml();
		ret = "hero_friend/user_list/" + strSessionID + "/" + nTempUserUID;
        DGDEFINE.LOG(ret);
		return ret;
		
	}
}
