/*
 * Requests sweep data for the current user. The path is command, session id and user uid, and it
 * ends with a slash.
 */
using UnityEngine;

public class HeroEventSweepGetCommand : CertificationRequiredCommand
{
	public HeroEventSweepGetCommand() : base( "hero_event/event_sweep_get/" ) {}

    public override Response CreateResponse() {
        return new HeroEventSweepGetResponse();
    }

	protected override string MakeRequestXml() 
	{
        string strSessionID       = MainApp.instance.GamePlayer.tUserData.strSessionID;
        int nUserUID              = MainApp.instance.GamePlayer.tUserData.nUserUID;
        
        string url              = base.MakeRequestXml();
        url                     = command + strSessionID + "/" + nUserUID + "/";
        DGDEFINE.LOG(url);
        return url; 
	}
}
