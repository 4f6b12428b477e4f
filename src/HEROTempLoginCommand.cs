/*
 * Builds a temporary-login path from an account ID and this device's unique identifier; the
 * nickname and image URL fields are not sent.
 */
using UnityEngine;
using System.Text;

public class HEROTempLoginCommand : CertificationRequiredCommand
{
	public string strGoogleID = string.Empty;
	public string strGoogleNickname = string.Empty;
	public string strGoogleImageURL = string.Empty;

	public HEROTempLoginCommand() : base( "hero_authentication/temp_login/" )
	{
	}

	public override Response CreateResponse()
	{
		return new HEROTempLoginResponse();
	}
	
	protected override string MakeRequestXml()
	{	
		string strSend = base.MakeRequestXml();
		
		// Each value goes through DGUTIL.MakeCommandSendString. The whole path is then escaped as
		// one string after logging, so the log shows the unescaped form.
		strSend = "hero_authentication/temp_login/" +
				DGUTIL.MakeCommandSendString( strGoogleID ) +
				"/" + DGUTIL.MakeCommandSendString(SystemInfo.deviceUniqueIdentifier);

		DGDEFINE.LOG( strSend );
		
		strSend = WWW.EscapeURL(strSend, System.Text.Encoding.UTF8);
		
		return strSend;
	}
}
