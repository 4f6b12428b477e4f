/// <summary>
/// Builds the request path for the top battle log list from the logged-in player's session ID and
/// user UID, for example hero_league/battle_log_list_top/abc/42 for session abc and UID 42, and
/// pairs it with HEROLeagueBattleLogListTopResponse.
/// </summary>
public class HEROLeagueBattleLogListTopCommand : CertificationRequiredCommand
{
    public HEROLeagueBattleLogListTopCommand() : base("hero_league/battle_log_list_top")
    {
    }

    public override Response CreateResponse()
    {
        return new HEROLeagueBattleLogListTopResponse();
    }

    protected override string MakeRequestXml()
    {
        string strSessionID = MainApp.instance.GamePlayer.tUserData.strSessionID;
        int nUserUID = MainApp.instance.GamePlayer.tUserData.nUserUID;
        string text = base.MakeRequestXml();
        text = "hero_league/battle_log_list_top/" + strSessionID + "/" + nUserUID;
        DGDEFINE.LOG(text);
        return text;
    }
}
