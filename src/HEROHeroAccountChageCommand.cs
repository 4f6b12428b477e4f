/*
 * Builds the account change request and pairs it with HEROHeroAccountChageResponse. The path holds
 * the session ID, a target UID, three Google account strings and the device's unique identifier.
 * Each string is passed through DGUTIL.MakeCommandSendString.
 */
using UnityEngine;

public class HEROHeroAccountChageCommand : CertificationRequiredCommand 
{
	public int nTargetUID;

	public string strGoogleID       = string.Empty;
	public string strGoogleNickname = string.Empty;
	public string strGoogleImageURL = string.Empty;

	public HEROHeroAccountChageCommand() : base("hero_user/change_account/") { }

	public override Response CreateResponse()
	{
		return new HEROHeroAccountChageResponse();
	}
	
	protected override string MakeRequestXml()
	{
		string ret = base.MakeRequestXml();

		string strSessionID = MainApp.instance.GamePlayer.tUserData.strSessionID;
		
		ret = "hero_user/change_account/" 
    		+ strSessionID							+ "/" 
    		+ nTargetUID							+ "/" 
			+ DGUTIL.MakeCommandSendString(strGoogleID)			+ "/" 
			+ DGUTIL.MakeCommandSendString(strGoogleNickname)	+ "/" 
			+ DGUTIL.MakeCommandSendString(strGoogleImageURL)	+ "/" 
			+ DGUTIL.MakeCommandSendString(SystemInfo.deviceUniqueIdentifier);
		
		// The path is logged before escaping, so the log shows plain separators.
		DGDEFINE.LOG(ret);
		// The whole path is escaped as UTF-8, so the "/" separators are percent-encoded along with
		// the field values.
		ret = WWW.EscapeURL(ret,System.Text.Encoding.UTF8);

		return ret;
	}
}
