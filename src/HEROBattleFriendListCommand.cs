/*
 * Builds the battle friend list request from the current player's session ID and user UID.
 * CreateResponse pairs it with HEROBattleFriendListResponse.
 */
using UnityEngine;
using System.Security.Cryptography;


public class HEROBattleFriendListCommand : CertificationRequiredCommand 
{
    public HEROBattleFriendListCommand() : base("hero_battle/friend_list")
	{
	}
	public override Response CreateResponse() 
	{
		return new HEROBattleFriendListResponse();
	}
    protected override string MakeRequestXml()
    {
        string strSessionID = MainApp.instance.GamePlayer.tUserData.strSessionID;
        int nUserUID = MainApp.instance.GamePlayer.tUserData.nUserUID;

        string xml = base.MakeRequestXml();
        xml = "hero_battle/friend_list/" + strSessionID + "/" + nUserUID;
        DGDEFINE.LOG(xml);
        return xml;
    }

}
