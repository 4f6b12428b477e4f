/*
 * Builds the enhance path from the current player's session ID and user UID plus the caller-set
 * nCardUID.
 */
using UnityEngine;
using System.Security.Cryptography;


public class HEROCardEnhanceCommand : CertificationRequiredCommand 
{
    public int nCardUID;
    public HEROCardEnhanceCommand()
        : base("hero_card/enhance")
	{
	}
	public override Response CreateResponse() 
	{
		return new HEROCardEnhanceResponse();
	}
    protected override string MakeRequestXml()
    {
        string strSessionID = MainApp.instance.GamePlayer.tUserData.strSessionID;
        int nUserUID = MainApp.instance.GamePlayer.tUserData.nUserUID;

        string xml = base.MakeRequestXml();
        xml = "hero_card/enhance/" + strSessionID + "/" + nUserUID + "/" + nCardUID;
        DGDEFINE.LOG(xml);
        return xml;
    }

}
