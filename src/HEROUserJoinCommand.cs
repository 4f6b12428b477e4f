/*
 * Builds the account-join path from an account ID, nickname, image URL, the device's unique
 * identifier, e-mail and password, each passed through DGUTIL.MakeCommandSendString.
 */
using UnityEngine;
using System.Text;

public class HEROUserJoinCommand : CertificationRequiredCommand
{
	public string strGoogleID = string.Empty;
	public string strGoogleNickname = string.Empty;
	public string strGoogleImageURL = string.Empty;
	public string strPassword = string.Empty;
	public string strEmail = string.Empty;


	public HEROUserJoinCommand() : base( "hero_authentication/join/" )
	{
	}

	public override Response CreateResponse()
	{
		return new HEROUserJoinResponse();
	}
	
	protected override string MakeRequestXml()
	{	
		string strSend = base.MakeRequestXml();
		
		strSend = "hero_authentication/join/" +
				DGUTIL.MakeCommandSendString( strGoogleID ) +
				"/" + DGUTIL.MakeCommandSendString( strGoogleNickname ) +
				"/" + DGUTIL.MakeCommandSendString( strGoogleImageURL ) +
				"/" + DGUTIL.MakeCommandSendString( SystemInfo.deviceUniqueIdentifier ) +
				"/" + DGUTIL.MakeCommandSendString( strEmail );

		DGDEFINE.LOG( strSend );
		
		// The password is appended after the log call, so the logged path leaves it out. The full
		// path is then URL-escaped as one string.
		strSend += "/" + DGUTIL.MakeCommandSendString( strPassword );
		
		strSend = WWW.EscapeURL(strSend, System.Text.Encoding.UTF8);
		
		return strSend;
	}
}
