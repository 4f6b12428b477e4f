/*
 * Builds the batch decompose path: the current player's session ID and user UID, then the
 * caller-set strCardUIDList. The list is URL-escaped as UTF-8 on its own before being appended as
 * the last segment.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Text;


public class HEROCardBatchDecomposeCommand : CertificationRequiredCommand 
{
    /// <summary>
    /// The caller sets this before sending. An empty value still produces a trailing slash after
    /// the user UID.
    /// </summary>
    public string strCardUIDList = string.Empty;
    public HEROCardBatchDecomposeCommand()
        : base("hero_card/batch_decompose")
	{
	}
	public override Response CreateResponse() 
	{
		return new HEROCardBatchDecomposeResponse();
	}
    protected override string MakeRequestXml()
    {
        string strSessionID = MainApp.instance.GamePlayer.tUserData.strSessionID;
        int nUserUID = MainApp.instance.GamePlayer.tUserData.nUserUID;

        string xml = base.MakeRequestXml();
        xml = "hero_card/batch_decompose/" + strSessionID + "/" + nUserUID+"/"+WWW.EscapeURL(strCardUIDList, Encoding.UTF8);
        DGDEFINE.LOG(xml);
        return xml;
    }

}
