/*
 * Asks the server to redeem a coupon for the current user. The path is command, session id, user
 * uid and the URL-escaped coupon id, separated by slashes.
 */
using UnityEngine;

public class HEROEventCouponRewardCommand : CertificationRequiredCommand
{
    /// <summary>
    /// Set this before Send. It is escaped with UTF-8 so that characters in the id cannot break the
    /// path.
    /// </summary>
    public string strCouponID = string.Empty;
    
    public HEROEventCouponRewardCommand() : base( "hero_event/coupon_reward/" ) {}

    public override Response CreateResponse() {
        return new HEROEventCouponRewardResponse();
    }

	protected override string MakeRequestXml() 
	{
        string strSessionID       = MainApp.instance.GamePlayer.tUserData.strSessionID;
        int nUserUID              = MainApp.instance.GamePlayer.tUserData.nUserUID;
        
        string url              = base.MakeRequestXml();
        url                     = command + strSessionID + "/" + nUserUID + "/" + WWW.EscapeURL(strCouponID, System.Text.Encoding.UTF8);
        DGDEFINE.LOG(url);
        return url; 
	}
}
