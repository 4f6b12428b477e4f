/*
 * Requests the event list for the current user. The path is command, session id and user uid, with
 * no trailing slash and no extra parameters.
 */
using UnityEngine;

public class HEROEventListCommand : CertificationRequiredCommand
{
    public HEROEventListCommand() : base( "hero_event/event_list_get/" ) {}

    public override Response CreateResponse() {
        return new HEROEventListResponse();
    }

	protected override string MakeRequestXml() 
	{
        string strSessionID       = MainApp.instance.GamePlayer.tUserData.strSessionID;
        int nUserUID              = MainApp.instance.GamePlayer.tUserData.nUserUID;
        
        string url              = base.MakeRequestXml();
        url                     = command + strSessionID + "/" + nUserUID;
        DGDEFINE.LOG(url);
        return url; 
	}
}
