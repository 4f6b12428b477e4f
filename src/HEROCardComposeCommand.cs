/*
 * Builds the compose path: session ID and user UID from the current player, then the target card
 * UID and the material card UID, in that order.
 */
using UnityEngine;
using System.Security.Cryptography;


public class HEROCardComposeCommand : CertificationRequiredCommand 
{
    /// <summary>
    /// The caller must set both UIDs before sending. Unset ints are sent as 0.
    /// </summary>
    public int nCardUID;
    public int nMaterialCardUID;

    public HEROCardComposeCommand()
        : base("hero_card/compose")
	{
	}
	public override Response CreateResponse() 
	{
		return new HEROCardComposeResponse();
	}
    protected override string MakeRequestXml()
    {
        string strSessionID = MainApp.instance.GamePlayer.tUserData.strSessionID;
        int nUserUID = MainApp.instance.GamePlayer.tUserData.nUserUID;

        string xml = base.MakeRequestXml();
        xml = "hero_card/compose/" + strSessionID + "/" + nUserUID + "/" + nCardUID + "/" + nMaterialCardUID;
        DGDEFINE.LOG(xml);
        return xml;
    }

}
