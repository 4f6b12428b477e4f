/*
 * Builds the path that puts a card into a hero slot for the current user. Set nSlotIndex and
 * nCardUID first; both default to 0.
 */
using UnityEngine;

public class HEROUserHeroSetCommand : CertificationRequiredCommand
{
	public int	nSlotIndex = 0;
	public int	nCardUID = 0;
	
	public HEROUserHeroSetCommand() : base( "hero_user/hero_set" )
	{
	}

	public override Response CreateResponse()
	{
		return new HEROUserHeroSetResponse();
	}
	
	protected override string MakeRequestXml()
	{	
		string strSessionID = MainApp.instance.GamePlayer.tUserData.strSessionID;
		int nUserUID = MainApp.instance.GamePlayer.tUserData.nUserUID;
		
		string strSend = base.MakeRequestXml();
		
		// Example: slot 2 and card 501 give "hero_user/hero_set/s1/7/2/501".
		strSend = "hero_user/hero_set/" + strSessionID + "/" + nUserUID + "/" +  nSlotIndex + "/" + nCardUID;

		DGDEFINE.LOG( strSend );
		
		return strSend;
	}
}
