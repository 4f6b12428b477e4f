/*
 * Claims a start package reward for the current user. The path is command, session id, user uid
 * and the URL-escaped package id, separated by slashes.
 */
using UnityEngine;

public class HEROEventStartPackageRewardCommand : CertificationRequiredCommand
{
    /// <summary>
    /// Set before Send. It is escaped with UTF-8 and becomes the last path segment.
    /// </summary>
    public string strStartPackageID = string.Empty;
    
    
    public HEROEventStartPackageRewardCommand() : base( "hero_event/startpackage_reward/" ) {}

    public override Response CreateResponse() {
        return new HEROEventStartPackageRewardResponse();
    }

	protected override string MakeRequestXml() 
	{
        string strSessionID       = MainApp.instance.GamePlayer.tUserData.strSessionID;
        int nUserUID              = MainApp.instance.GamePlayer.tUserData.nUserUID;
        
        string url              = base.MakeRequestXml();
        url                     = command + strSessionID + "/" + nUserUID + "/" + WWW.EscapeURL(strStartPackageID, System.Text.Encoding.UTF8);
        DGDEFINE.LOG(url);
        return url; 
	}
}
