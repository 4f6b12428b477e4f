/*
 * Builds the equipment upgrade path: session ID and user UID from the current player, then the
 * card UID, equip slot index and item ID, separated by slashes in that order.
 */
using UnityEngine;
using System.Security.Cryptography;


public class HEROCardUpgradeEquipitemCommand : CertificationRequiredCommand 
{
    /// <summary>
    /// All three are plain ints set by the caller. Any left unset is sent as 0.
    /// </summary>
    public int nCardUID;
    public int nEquipIndex;
    public int nItemID;

    public HEROCardUpgradeEquipitemCommand()
        : base("hero_card/upgrade_equipitem")
	{
	}
	public override Response CreateResponse() 
	{
		return new HEROCardUpgradeEquipitemResponse();
	}
    protected override string MakeRequestXml()
    {
        string strSessionID = MainApp.instance.GamePlayer.tUserData.strSessionID;
        int nUserUID = MainApp.instance.GamePlayer.tUserData.nUserUID;

        string xml = base.MakeRequestXml();
        xml = "hero_card/upgrade_equipitem/" + strSessionID + "/" + nUserUID + "/" + nCardUID + "/" + nEquipIndex + "/" + nItemID;
        DGDEFINE.LOG(xml);
        return xml;
    }

}
