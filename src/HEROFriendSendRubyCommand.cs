/*
 * Builds the request for sending ruby to one friend and pairs it with a HEROFriendSendRubyResponse
 * that parses the reply.
 */
using UnityEngine;

public class HEROFriendSendRubyCommand : CertificationRequiredCommand 
{
	/// <summary>
	/// Set this before the request is built. Left unset, it goes into the path as 0.
	/// </summary>
	public int nReceiveFriendUserUID;

    public HEROFriendSendRubyCommand() : base("hero_friend/sendruby") { }

	public override Response CreateResponse()
	{
		return new HEROFriendSendRubyResponse();
	}

	protected override string MakeRequestXml()
	{
		string strSessionID = MainApp.instance.GamePlayer.tUserData.strSessionID;
		int nTempUserUID = MainApp.instance.GamePlayer.tUserData.nUserUID;

		string ret = base.MakeRequestXml();
        // Session ID and UID are read from the game player when the path is built, not when the
        // command is created. For example, "abc", 42 and 7 give "hero_friend/sendruby/abc/42/7".
        ret = "hero_friend/sendruby/" + strSessionID + "/" + nTempUserUID + "/" + nReceiveFriendUserUID;
        DGDEFINE.LOG(ret);
		return ret;
		
	}
}
