/*
 * Builds the request that resets one league formation of the current player. InitData must run
 * first to choose the formation index. The path then joins the session ID, user UID and that index
 * with a trailing slash. Replies go to HeroLeagueFormationResetResponse.
 */
using UnityEngine;
public class HeroLeagueFormationResetCommand : CertificationRequiredCommand
{
    /// <summary>
    /// Defaults to 0 when InitData is never called, and that 0 is then sent in the path.
    /// </summary>
    private int m_nForMationIndex;
    public string strUserPushID = string.Empty;
    public HeroLeagueFormationResetCommand() : base("hero_formation/user_league_formation_reset")
    {
    }

    public override Response CreateResponse()
    {
        return new HeroLeagueFormationResetResponse();
    }

    /// <summary>
    /// Only stores the index; nothing is checked here, so the value is sent as given.
    /// </summary>
    public void InitData(int nFormationIndex)
    {
        this.m_nForMationIndex = nFormationIndex;
    }

    protected override string MakeRequestXml()
    {
        string strSessionID = MainApp.instance.GamePlayer.tUserData.strSessionID;
        int nUserUID = MainApp.instance.GamePlayer.tUserData.nUserUID;
        string text = base.MakeRequestXml();
        // Example: session abc, UID 42 and index 3 produce
        // hero_formation/user_league_formation_reset/abc/42/3/.
        text = string.Concat(new object[]
        {
            "hero_formation/user_league_formation_reset/",
            strSessionID,
            "/",
            nUserUID,
            "/",
            this.m_nForMationIndex,
            "/"
        });
        DGDEFINE.LOG(text);
        return text;
    }
}
