/// <summary>
/// Parses a formation list reply and writes it directly into
/// MainApp.instance.GamePlayer.arrayLeagueFormation instead of keeping it on the response. Element
/// i of hero_formation_data goes to the slot named by its own formation_index, not by i. Success
/// and error code are kept for callers.
/// </summary>
public class HEROLeagueFormationListGetResponse : Response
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
            int formationCount = int.Parse(this.m_json["formation_count"].ToString());
            // A count of 0 or less skips all formation work while still counting as a success.
            if (formationCount > 0)
            {
                for (int i = 0; i < formationCount; i++)
                {
                    // Checked again on every iteration, so a missing list logs once per expected
                    // formation.
                    if (this.m_json["hero_formation_data"] != null)
                    {
                        int formationIndex = int.Parse(this.m_json["hero_formation_data"][i]["formation_index"].ToString());
                        // Only indexes 1 to 12 are accepted, mapping to array slots 0 to 11.
                        if (formationIndex < 1 || formationIndex > 12)
                        {
                            UnityEngine.Debug.Log("HEROFormationListGetResponse/Error formation slot number");
                            // Returns from the whole method, so formations parsed before this one
                            // stay written and later ones are skipped.
                            return;
                        }
                        // Example: formation_index 3 writes arrayLeagueFormation[2].
                        MainApp.instance.GamePlayer.arrayLeagueFormation[formationIndex - 1].nUserUID = int.Parse(this.m_json["hero_formation_data"][i]["user_uid"].ToString());
                        MainApp.instance.GamePlayer.arrayLeagueFormation[formationIndex - 1].nFormationIndex = int.Parse(this.m_json["hero_formation_data"][i]["formation_index"].ToString());
                        // Reads nine card slots, formation_slot1 to formation_slot9, into
                        // nFormationCardUID[0] to [8]. Any further entries in that array are left
                        // unchanged by this loop.
                        for (int j = 0; j < 9; j++)
                        {
                            MainApp.instance.GamePlayer.arrayLeagueFormation[formationIndex - 1].nFormationCardUID[j] = int.Parse(this.m_json["hero_formation_data"][i][string.Format("formation_slot{0}", j + 1)].ToString());
                        }
                    }
                    else
                    {
                        UnityEngine.Debug.Log("HeroCardListGetResponse/ ERROR CARD DATA NULL ");
                    }
                }
            }
        }
        else
        {
            UnityEngine.Debug.Log("HeroCardListGetResponse, HandleXml Value Error");
        }
    }
}
