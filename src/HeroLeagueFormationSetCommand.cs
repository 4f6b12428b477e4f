/*
 * Builds the request that places one card into one slot of a league formation. InitData must
 * supply the formation index, slot index and card UID before the request is built. These values
 * follow the session ID and user UID in the path, which ends with a slash. Replies go to
 * HeroLeagueFormationSetResponse.
 */
using UnityEngine;
public class HeroLeagueFormationSetCommand : CertificationRequiredCommand
{
    private int m_nForMationIndex;
    private int m_nSlotIndex;
    /// <summary>
    /// Like the two indexes above, it stays 0 when InitData is not called.
    /// </summary>
    private int m_nCardUid;
    public string strUserPushID = string.Empty;
    public HeroLeagueFormationSetCommand() : base("hero_formation/user_league_formation_set")
    {
    }

    public override Response CreateResponse()
    {
        return new HeroLeagueFormationSetResponse();
    }

    /// <summary>
    /// Stores the three values as given; no range checks happen on the client side.
    /// </summary>
    public void InitData(int nFormationIndex, int nSlotIndex, int nCardUid)
    {
        this.m_nForMationIndex = nFormationIndex;
        this.m_nSlotIndex = nSlotIndex;
        this.m_nCardUid = nCardUid;
    }

    protected override string MakeRequestXml()
    {
        string strSessionID = MainApp.instance.GamePlayer.tUserData.strSessionID;
        int nUserUID = MainApp.instance.GamePlayer.tUserData.nUserUID;
        string text = base.MakeRequestXml();
        // Example: formation 2, slot 5 and card 900 with session abc and UID 42 give
        // hero_formation/user_league_formation_set/abc/42/2/5/900/.
        text = string.Concat(new object[]
        {
            "hero_formation/user_league_formation_set/",
            strSessionID,
            "/",
            nUserUID,
            "/",
            this.m_nForMationIndex,
            "/",
            this.m_nSlotIndex,
            "/",
            this.m_nCardUid,
            "/"
        });
        DGDEFINE.LOG(text);
        return text;
    }
}
