/*
 * Builds the request path for buying event stamina from the session ID and user UID only, logs it,
 * and hands the reply to HEROEventStaminaPointBuyResponse.
 */
using UnityEngine;

public class HEROEventStaminaPointBuyCommand : CertificationRequiredCommand
{
	public string strGoogleID = string.Empty;
	public string strGoogleNickname = string.Empty;
	public string strGoogleImageURL = string.Empty;
	
	public HEROEventStaminaPointBuyCommand() : base("hero_event/event_stamina_buy") {}
	
	public override Response CreateResponse()
	{
		return new HEROEventStaminaPointBuyResponse();
	}
	
	protected override string MakeRequestXml ()
	{
		string strSessionID = MainApp.instance.GamePlayer.tUserData.strSessionID;
		int nUserUID = MainApp.instance.GamePlayer.tUserData.nUserUID;
		
		string xmlString = base.MakeRequestXml();
	
		// The path ends with a slash after the user UID and carries no further arguments.
		xmlString = "hero_event/event_stamina_buy/" + strSessionID + "/" + nUserUID + "/";			
		
		DGDEFINE.LOG( xmlString );
		
		return xmlString;
	}
}
