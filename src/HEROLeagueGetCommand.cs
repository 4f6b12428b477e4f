/// <summary>
/// Builds the league status request path from the current session ID and user UID, for example
/// hero_league/league_get/abc/42, and pairs it with HEROLeagueGetResponse.
/// </summary>
public class HEROLeagueGetCommand : CertificationRequiredCommand
{
    public HEROLeagueGetCommand() : base("hero_league/league_get")
    {
    }

    public override Response CreateResponse()
    {
        return new HEROLeagueGetResponse();
    }

    protected override string MakeRequestXml()
    {
        string strSessionID = MainApp.instance.GamePlayer.tUserData.strSessionID;
        int nUserUID = MainApp.instance.GamePlayer.tUserData.nUserUID;
        string text = base.MakeRequestXml();
        text = "hero_league/league_get/" + strSessionID + "/" + nUserUID;
        DGDEFINE.LOG(text);
        return text;
    }
}
