/*
 * Registers the current player for the league with a deck description. The request path joins the
 * session ID, the user UID and the URL-escaped strLeagueDeckList. Replies are parsed by
 * HEROLeagueRegisterResponse.
 */
using UnityEngine;
public class HEROLeagueRegisterCommand : CertificationRequiredCommand
{
    /// <summary>
    /// Sent as the last path segment; left empty, the path ends in a trailing slash with nothing
    /// after it.
    /// </summary>
    public string strLeagueDeckList = string.Empty;

    public HEROLeagueRegisterCommand() : base("hero_league/league_register")
    {
    }

    public override Response CreateResponse()
    {
        return new HEROLeagueRegisterResponse();
    }

    protected override string MakeRequestXml()
    {
        string strSessionID = MainApp.instance.GamePlayer.tUserData.strSessionID;
        int nUserUID = MainApp.instance.GamePlayer.tUserData.nUserUID;
        string text = base.MakeRequestXml();
        // Escaping with UTF-8 keeps the deck text inside one path segment, so a / in it becomes
        // %2F instead of splitting the path.
        text = string.Concat(new object[]
        {
            "hero_league/league_register/",
            strSessionID,
            "/",
            nUserUID,
            "/",
            WWW.EscapeURL(this.strLeagueDeckList, System.Text.Encoding.UTF8)
        });
        DGDEFINE.LOG(text);
        return text;
    }
}
