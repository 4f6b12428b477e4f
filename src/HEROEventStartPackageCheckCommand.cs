/*
 * Asks whether a start package can be used by the current user. The path is command, session id,
 * user uid and the URL-escaped package id, separated by slashes.
 */
using UnityEngine;

public class HEROEventStartPackageCheckCommand : CertificationRequiredCommand
{
    /// <summary>
    /// Set before Send. It is escaped with UTF-8 and becomes the last path segment.
    /// </summary>
    public string strStartPackageID = string.Empty;
    
    
    public HEROEventStartPackageCheckCommand() : base( "hero_event/startpackage_check/" ) {}

    public override Response CreateResponse() {
        return new HEROEventStartPackageCheckResponse();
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
