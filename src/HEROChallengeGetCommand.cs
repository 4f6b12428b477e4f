/*
 * Builds the challenge fetch path from the current player's session ID and user UID.
 * CreateResponse pairs it with HEROChallengeGetResponse.
 */
using UnityEngine;
using System.Security.Cryptography;


public class HEROChallengeGetCommand : CertificationRequiredCommand 
{
    public HEROChallengeGetCommand()
        : base("hero_challenge/challenge_get")
	{
	}
	public override Response CreateResponse() 
	{
		return new HEROChallengeGetResponse();
	}

    protected override string MakeRequestXml()
    {
        string strSessionID = MainApp.instance.GamePlayer.tUserData.strSessionID;
        int nUserUID = MainApp.instance.GamePlayer.tUserData.nUserUID;

        string xml = base.MakeRequestXml();
        xml = "hero_challenge/challenge_get/" + strSessionID + "/" + nUserUID;
        DGDEFINE.LOG(xml);
        return xml;
    }
}
