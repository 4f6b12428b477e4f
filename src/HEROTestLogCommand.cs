/*
 * Sends a free-text log line to the server for the current user; set the text with
 * InitTestLogCommand before the request is built.
 */
using UnityEngine;
using System.Text;

public class HEROTestLogCommand : CertificationRequiredCommand
{
	public string m_strMessage = string.Empty;

	public HEROTestLogCommand() : base( "hero_user/insert_log/" )
	{
	}

	public override Response CreateResponse()
	{
		return new HEROTestLogResponse();
	}
	
	public void InitTestLogCommand( string strMeessage )
	{
		m_strMessage = strMeessage;
	}
	
	
	protected override string MakeRequestXml()
	{	
		string strSessionID = MainApp.instance.GamePlayer.tUserData.strSessionID;
		int nUserUID = MainApp.instance.GamePlayer.tUserData.nUserUID;
		

		string strSend = base.MakeRequestXml();
		
		// The message passes through DGUTIL.MakeCommandSendString and then the whole path is
		// URL-escaped; unlike most commands here, nothing is logged locally.
		strSend = "hero_user/insert_log/" + strSessionID + "/" + nUserUID + "/" + DGUTIL.MakeCommandSendString(m_strMessage)  ;
		
		strSend = WWW.EscapeURL(strSend, System.Text.Encoding.UTF8);
		
		return strSend;
	}
}
