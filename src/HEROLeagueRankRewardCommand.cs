/// <summary>
/// Builds the league rank reward request path from the current session ID and user UID, for example
/// hero_league/rank_reward/abc/42, and pairs it with HEROLeagueRankRewardResponse.
/// </summary>
public class HEROLeagueRankRewardCommand : CertificationRequiredCommand
{
    public HEROLeagueRankRewardCommand() : base("hero_league/rank_reward/")
    {
    }

    public override Response CreateResponse()
    {
        return new HEROLeagueRankRewardResponse();
    }

    protected override string MakeRequestXml()
    {
        string strSessionID = MainApp.instance.GamePlayer.tUserData.strSessionID;
        int nUserUID = MainApp.instance.GamePlayer.tUserData.nUserUID;
        string text = base.MakeRequestXml();
        text = "hero_league/rank_reward/" + strSessionID + "/" + nUserUID;
        DGDEFINE.LOG(text);
        return text;
    }
}
