/// <summary>
/// Builds the request that fetches all league formations of the current player. The path ends with
/// a slash after the user UID, for example hero_formation/user_league_formation_list_get/abc/42/,
/// and replies go to HEROLeagueFormationListGetResponse.
/// </summary>
public class HEROLeagueFormationListGetCommand : CertificationRequiredCommand
{
    public string strUserPushID = string.Empty;
    public HEROLeagueFormationListGetCommand() : base("hero_formation/user_league_formation_list_get")
    {
    }

    public override Response CreateResponse()
    {
        return new HEROLeagueFormationListGetResponse();
    }

    protected override string MakeRequestXml()
    {
        string strSessionID = MainApp.instance.GamePlayer.tUserData.strSessionID;
        int nUserUID = MainApp.instance.GamePlayer.tUserData.nUserUID;
        string text = base.MakeRequestXml();
        text = "hero_formation/user_league_formation_list_get/" + strSessionID + "/" + nUserUID + "/";
        DGDEFINE.LOG(text);
        return text;
    }
}
