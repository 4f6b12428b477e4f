/*
 * Applies a formation set reply in two steps. First it writes the returned formation into
 * GamePlayer.arrayLeagueFormation at the slot named by formation_index. Then it refreshes
 * GamePlayer.listCardData with any cards listed in the reply. Cards are only replaced in that
 * list, never added.
 */
using UnityEngine;
/// <summary>
/// Exposes only the success text and error code; all parsed data goes straight into GamePlayer.
/// </summary>
public class HeroLeagueFormationSetResponse : Response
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
            if (this.m_json["hero_formation_data"] != null)
            {
                int formationIndex = int.Parse(this.m_json["hero_formation_data"]["formation_index"].ToString());
                // Rejecting indexes outside 1 to 12 returns before the card refresh as well, so
                // neither the formation nor the cards change.
                if (formationIndex < 1 || formationIndex > 12)
                {
                    UnityEngine.Debug.Log("HEROFormationListGetResponse/Error formation slot number");
                    return;
                }
                MainApp.instance.GamePlayer.arrayLeagueFormation[formationIndex - 1].nUserUID = int.Parse(this.m_json["hero_formation_data"]["user_uid"].ToString());
                MainApp.instance.GamePlayer.arrayLeagueFormation[formationIndex - 1].nFormationIndex = int.Parse(this.m_json["hero_formation_data"]["formation_index"].ToString());
                // Copies twelve slots, formation_slot1 to formation_slot12, into
                // nFormationCardUID[0] to [11].
                for (int i = 0; i < 12; i++)
                {
                    MainApp.instance.GamePlayer.arrayLeagueFormation[formationIndex - 1].nFormationCardUID[i] = int.Parse(this.m_json["hero_formation_data"][string.Format("formation_slot{0}", i + 1)].ToString());
                }
                // Read only after the formation has been written, so a failure here keeps the
                // formation update but skips the card refresh.
                int cardCount = int.Parse(this.m_json["card_count"].ToString());
                if (cardCount > 0)
                {
                    for (int j = 0; j < cardCount; j++)
                    {
                        // This placeholder struct is replaced by the parsed card whenever
                        // hero_card_data exists, and is otherwise discarded.
                        STRUCT_CARDDATA cardData = new STRUCT_CARDDATA();
                        if (this.m_json["hero_card_data"] != null)
                        {
                            cardData = DGDEFINE.JsonToStructCardDAta(this.m_json, j);
                            // Scans the whole list without stopping, so every entry whose nCardUID
                            // matches is replaced, not just the first.
                            for (int k = 0; k < MainApp.instance.GamePlayer.listCardData.Count; k++)
                            {
                                if (cardData.nCardUID == MainApp.instance.GamePlayer.listCardData[k].nCardUID)
                                {
                                    // A card whose UID is not already in listCardData is dropped,
                                    // because a missing match leaves the list unchanged.
                                    MainApp.instance.GamePlayer.listCardData[k] = cardData;
                                }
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
                UnityEngine.Debug.Log("HeroCardListGetResponse/ ERROR CARD DATA NULL ");
            }
        }
        else
        {
            UnityEngine.Debug.Log("HeroCardListGetResponse, HandleXml Value Error");
        }
    }
}
