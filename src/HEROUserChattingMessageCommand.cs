/*
 * Builds the path for sending a chat message as the current user; strChattingMessage must be set
 * before the request is built.
 */
using UnityEngine;
using System.Text;

public class HEROUserChattingMessageCommand : CertificationRequiredCommand
{
	public string strChattingMessage = string.Empty;

	public HEROUserChattingMessageCommand() : base( "hero_user/chatting_message" )
	{
	}

	public override Response CreateResponse()
	{
		return new HEROUserChattingMessageResponse();
	}
	
	protected override string MakeRequestXml()
	{	
		string strSessionID = MainApp.instance.GamePlayer.tUserData.strSessionID;
		int nUserUID = MainApp.instance.GamePlayer.tUserData.nUserUID;
		
		string strSend = base.MakeRequestXml();
		
		// Only the message is URL-escaped with UTF-8, so spaces and non-ASCII text are sent
		// escaped; the session and UID are inserted as they are.
		strSend = "hero_user/chatting_message/" + strSessionID + "/" + nUserUID + "/" + WWW.EscapeURL( strChattingMessage, Encoding.UTF8 );
		
		DGDEFINE.LOG( strSend );
		
		return strSend;
	}
}
