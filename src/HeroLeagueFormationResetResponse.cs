/*
 * Applies a formation reset reply. It reads a single hero_formation_data object and writes its
 * user UID, index and card slots into the matching GamePlayer.arrayLeagueFormation entry. The slot
 * is chosen by the reply's formation_index, not by the index sent in the request. Success and
 * error code are kept for callers.
 */
using UnityEngine;
public class HeroLeagueFormationResetResponse : Response
{
    private string m_strSuccess = string.Empty;

    private int m_nErrorCode;

    public string strSuccess
    {
        get
        {
            return this.m_strSuccess;
        }
    }

    public int nErrorCode
    {
        get
        {
            return this.m_nErrorCode;
        }
    }

    protected override void HandleXml()
    {
        base.HandleXml();
        this.m_strSuccess = this.m_json["issuccess"].ToString();
        this.m_nErrorCode = int.Parse(this.m_json["error"].ToString());
        if (this.m_strSuccess == "true")
        {
            // A missing formation object only logs, and GamePlayer is left unchanged.
            if (this.m_json["hero_formation_data"] != null)
            {
                int formationIndex = int.Parse(this.m_json["hero_formation_data"]["formation_index"].ToString());
                // Only 1 to 12 is accepted, so the target array slot is always 0 to 11;
                // out-of-range values return without writing.
                if (formationIndex < 1 || formationIndex > 12)
                {
                    UnityEngine.Debug.Log("HEROFormationListGetResponse/Error formation slot number");
                    return;
                }
                MainApp.instance.GamePlayer.arrayLeagueFormation[formationIndex - 1].nUserUID = int.Parse(this.m_json["hero_formation_data"]["user_uid"].ToString());
                MainApp.instance.GamePlayer.arrayLeagueFormation[formationIndex - 1].nFormationIndex = int.Parse(this.m_json["hero_formation_data"]["formation_index"].ToString());
                // Reads twelve card slots, formation_slot1 to formation_slot12, so the formation's
                // nFormationCardUID must hold at least twelve entries; for example i = 0 reads
                // formation_slot1.
                for (int i = 0; i < 12; i++)
                {
                    MainApp.instance.GamePlayer.arrayLeagueFormation[formationIndex - 1].nFormationCardUID[i] = int.Parse(this.m_json["hero_formation_data"][string.Format("formation_slot{0}", i + 1)].ToString());
                }
            }
            else
            {
                UnityEngine.Debug.Log("HeroCardListGetResponse/ ERROR CARD DATA NULL ");
            }
        }
        else
        {
            UnityEngine.Debug.Log("HeroCardListGetResponse, HandleXml Value Error");
        }
    }
}
