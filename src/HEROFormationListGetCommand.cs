/*
 * Builds the request path that fetches the user's hero formations from the session ID and user
 * UID, then logs it. The paired response writes the result straight into the player's formation
 * slots.
 */
using UnityEngine;

public class HEROFormationListGetCommand : CertificationRequiredCommand
{
	public string strUserPushID = string.Empty;
	
	public HEROFormationListGetCommand() : base("hero_formation/user_formation_list_get") {}

	public override Response CreateResponse()
	{
		return new HEROFormationListGetResponse();
	}

	protected override string MakeRequestXml ()
	{
		string strSessionID = MainApp.instance.GamePlayer.tUserData.strSessionID;
		int nUserUID = MainApp.instance.GamePlayer.tUserData.nUserUID;
		
		string xmlString = base.MakeRequestXml();
		
		xmlString = "hero_formation/user_formation_list_get/" + strSessionID + "/" + nUserUID + "/";
		
		DGDEFINE.LOG( xmlString );
		
		return xmlString;
	}
}
