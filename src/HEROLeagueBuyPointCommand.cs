/// <summary>
/// Builds the buy-point request path from the current session ID and user UID, ending with a slash,
/// for example hero_league/buy_point/abc/42/, and hands replies to HEROLeagueBuyPointResponse.
/// </summary>
public class HEROLeagueBuyPointCommand : CertificationRequiredCommand
{
    public HEROLeagueBuyPointCommand() : base("hero_league/buy_point")
    {
    }

    public override Response CreateResponse()
    {
        return new HEROLeagueBuyPointResponse();
    }

    protected override string MakeRequestXml()
    {
        string strSessionID = MainApp.instance.GamePlayer.tUserData.strSessionID;
        int nUserUID = MainApp.instance.GamePlayer.tUserData.nUserUID;
        string text = base.MakeRequestXml();
        text = "hero_league/buy_point/" + strSessionID + "/" + nUserUID + "/";
        DGDEFINE.LOG(text);
        return text;
    }
}
