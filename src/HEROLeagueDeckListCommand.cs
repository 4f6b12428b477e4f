/// <summary>
/// Builds the deck list request for another player. The path joins the current session ID, the
/// current user UID and nBattleUserUID, for example hero_league/deck_list/abc/42/7, and replies go
/// to HEROLeagueDeckListResponse.
/// </summary>
public class HEROLeagueDeckListCommand : CertificationRequiredCommand
{
    /// <summary>
    /// Must be set before the request is built; left at its default it goes into the path as 0.
    /// </summary>
    public int nBattleUserUID;

    public HEROLeagueDeckListCommand() : base("hero_league/deck_list")
    {
    }

    public override Response CreateResponse()
    {
        return new HEROLeagueDeckListResponse();
    }

    protected override string MakeRequestXml()
    {
        string strSessionID = MainApp.instance.GamePlayer.tUserData.strSessionID;
        int nUserUID = MainApp.instance.GamePlayer.tUserData.nUserUID;
        string text = base.MakeRequestXml();
        text = string.Concat(new object[]
        {
            "hero_league/deck_list/",
            strSessionID,
            "/",
            nUserUID,
            "/",
            this.nBattleUserUID
        });
        DGDEFINE.LOG(text);
        return text;
    }
}
