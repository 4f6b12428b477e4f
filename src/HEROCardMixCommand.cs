/*
 * Builds the mix path from the current player's session ID and user UID plus the caller-set
 * strCardUIDList. The list is URL-escaped as UTF-8 before being appended. The path is logged
 * through Debug.Log, and CreateResponse pairs it with HEROCardMixResponse.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Text;


public class HEROCardMixCommand : CertificationRequiredCommand 
{
    public string strCardUIDList = string.Empty;
    public HEROCardMixCommand()
        : base("hero_card/mix")
	{
	}
	public override Response CreateResponse() 
	{
		return new HEROCardMixResponse();
	}
    protected override string MakeRequestXml()
    {
        string strSessionID = MainApp.instance.GamePlayer.tUserData.strSessionID;
        int nUserUID = MainApp.instance.GamePlayer.tUserData.nUserUID;

        string xml = base.MakeRequestXml();
        xml = "hero_card/mix/" + strSessionID + "/" + nUserUID + "/" + WWW.EscapeURL(strCardUIDList, Encoding.UTF8);
        Debug.Log(xml);
        return xml;
    }

}
