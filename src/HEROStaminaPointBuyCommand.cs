/*
 * Builds the path for buying stamina for the signed-in user from the session ID and user UID held
 * by MainApp; HEROStaminaPointBuyResponse parses the reply.
 */
using UnityEngine;

public class HEROStaminaPointBuyCommand : CertificationRequiredCommand
{
	public HEROStaminaPointBuyCommand() : base( "hero_user/user_stamina_buy" )
	{
	}

	public override Response CreateResponse()
	{
		return new HEROStaminaPointBuyResponse();
	}
	
	protected override string MakeRequestXml()
	{	
		string strSessionID = MainApp.instance.GamePlayer.tUserData.strSessionID;
		int nUserUID = MainApp.instance.GamePlayer.tUserData.nUserUID;
		
		string strSend = base.MakeRequestXml();
		
		// The path ends with a trailing slash and carries no further arguments, e.g.
		// "hero_user/user_stamina_buy/s1/7/".
		strSend = "hero_user/user_stamina_buy/" + strSessionID + "/" + nUserUID + "/";

		DGDEFINE.LOG( strSend );
		
		return strSend;
	}
}
