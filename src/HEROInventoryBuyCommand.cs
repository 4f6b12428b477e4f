/*
 * Builds "hero_user/user_Inventory_buy/{session}/{uid}/" with a trailing slash and pairs it with
 * HEROInventoryBuyResponse. For example, session "abc" and UID 42 give
 * "hero_user/user_Inventory_buy/abc/42/".
 */
using UnityEngine;


public class HEROInventoryBuyCommand : CertificationRequiredCommand 
{
	public HEROInventoryBuyCommand() : base("hero_user/user_Inventory_buy") { }
	
	public override Response CreateResponse()
	{
		return new HEROInventoryBuyResponse();
	}
	
	protected override string MakeRequestXml()
	{
		string strSessionID = MainApp.instance.GamePlayer.tUserData.strSessionID;
		int nTempUserUID = MainApp.instance.GamePlayer.tUserData.nUserUID;
		
		string ret = base.MakeRequestXml();
		ret = "hero_user/user_Inventory_buy/" + strSessionID + "/" + nTempUserUID +"/";
		DGDEFINE.LOG(ret);
		return ret;
	}
}
