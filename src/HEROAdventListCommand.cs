/*
 * Builds the advent list request as the route followed by the current player's session ID and user
 * UID, both read from MainApp. CreateResponse pairs the request with HEROAdventListResponse, which
 * parses the reply.
 */
using UnityEngine;
using System.Security.Cryptography;


public class HEROAdventListCommand : CertificationRequiredCommand 
{
    private int m_nScenarioID;
    public HEROAdventListCommand() : base("hero_advent/advent_list")
	{
	}
	public override Response CreateResponse() 
	{
		return new HEROAdventListResponse();
	}

    protected override string MakeRequestXml()
    {
        string strSessionID = MainApp.instance.GamePlayer.tUserData.strSessionID;
        int nUserUID = MainApp.instance.GamePlayer.tUserData.nUserUID;

        string xml = base.MakeRequestXml();
        xml = "hero_advent/advent_list/" + strSessionID + "/" + nUserUID;
        DGDEFINE.LOG(xml);
        return xml;
    }

}
