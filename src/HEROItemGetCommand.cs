/*
 * Builds "hero_item/hero_item_list_get/{session}/{uid}/" with a trailing slash and pairs it with
 * HEROItemGetResponse. Session and UID come from the game player at build time.
 */
using UnityEngine;


public class HEROItemGetCommand : CertificationRequiredCommand 
{
	public HEROItemGetCommand() : base("hero_item/hero_item_list_get/") { }
	
	public override Response CreateResponse()
	{
		return new HEROItemGetResponse();
	}
	
	protected override string MakeRequestXml()
	{
		string strSessionID = MainApp.instance.GamePlayer.tUserData.strSessionID;
		int nTempUserUID = MainApp.instance.GamePlayer.tUserData.nUserUID;
		
		string ret = base.MakeRequestXml();
		ret = "hero_item/hero_item_list_get/" + strSessionID + "/" + nTempUserUID + "/";
		DGDEFINE.LOG(ret);
		return ret;
	}
}
