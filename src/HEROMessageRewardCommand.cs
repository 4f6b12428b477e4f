/*
 * Claims the reward attached to one message. InitMessageRewardCommand has to set the UID before
 * the request is built, because MakeRequestXml appends m_nMessageUID as the last path segment; if
 * it is never called, the UID stays 0.
 */
using UnityEngine;

public class HEROMessageRewardCommand : CertificationRequiredCommand {
	public int m_nMessageUID;
	public HEROMessageRewardCommand() : base("hero_message/message_reward/")
	{
	}

	public override Response CreateResponse()
	{
		return new HEROMessageRewardResponse();
	}

	public void InitMessageRewardCommand( int nMessageUID ) {
		m_nMessageUID 	= nMessageUID;
	}
	
	protected override string MakeRequestXml()
	{
		string strSessionID 		= MainApp.instance.GamePlayer.tUserData.strSessionID;
		int nUserUID 				= MainApp.instance.GamePlayer.tUserData.nUserUID;
		string strXML 				= base.MakeRequestXml();
		
		// For example, message 55 gives hero_message/message_reward/abc/7/55, with no trailing
		// slash.
		strXML 						= "hero_message/message_reward/" + strSessionID + "/" + nUserUID + "/" + m_nMessageUID;
		
		DGDEFINE.LOG(strXML);
		
		return strXML;
	}
}
