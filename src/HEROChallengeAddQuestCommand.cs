/*
 * Builds the add-quest-value challenge path from the current player's session ID and user UID.
 * CreateResponse pairs it with HEROChallengeAddQuestResponse.
 */
using UnityEngine;
using System.Security.Cryptography;


public class HEROChallengeAddQuestCommand : CertificationRequiredCommand 
{
    public HEROChallengeAddQuestCommand()
        : base("hero_challenge/challenge_add_quest_value")
	{
	}
	public override Response CreateResponse() 
	{
		return new HEROChallengeAddQuestResponse();
	}

    protected override string MakeRequestXml()
    {
        string strSessionID = MainApp.instance.GamePlayer.tUserData.strSessionID;
        int nUserUID = MainApp.instance.GamePlayer.tUserData.nUserUID;

        string xml = base.MakeRequestXml();
        xml = "hero_challenge/challenge_add_quest_value/" + strSessionID + "/" + nUserUID;
        DGDEFINE.LOG(xml);
        return xml;
    }
}
