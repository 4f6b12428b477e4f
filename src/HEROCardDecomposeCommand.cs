/*
 * Builds the single-card decompose path from the current player's session ID and user UID plus the
 * caller-set nCardUID.
 */
using UnityEngine;
using System.Security.Cryptography;


public class HEROCardDecomposeCommand : CertificationRequiredCommand 
{
    public int nCardUID;
    public HEROCardDecomposeCommand()
        : base("hero_card/decompose")
	{
	}
	public override Response CreateResponse() 
	{
		return new HEROCardDecomposeResponse();
	}
    protected override string MakeRequestXml()
    {
        string strSessionID = MainApp.instance.GamePlayer.tUserData.strSessionID;
        int nUserUID = MainApp.instance.GamePlayer.tUserData.nUserUID;

        string xml = base.MakeRequestXml();
        xml = "hero_card/decompose/" + strSessionID + "/" + nUserUID + "/" + nCardUID;
        DGDEFINE.LOG(xml);
        return xml;
    }

}
