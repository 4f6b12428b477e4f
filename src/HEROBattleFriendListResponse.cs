/*
 * Parses the battle friend list in two passes. First it builds one STRUCT_BATTLEFRIEND per user
 * from the user data list. Then it reads hero_card_data and gives each card to the friend whose
 * user UID matches the card's nUserUID. Users must be parsed first because card matching searches
 * the array that the first pass builds.
 */
using UnityEngine;
using LitJson;
using System.Security.Cryptography;

public class HEROBattleFriendListResponse : Response 
{
    private string m_strSuccess = string.Empty;
    private int m_nErrorCode = 0;
    /// <summary>
    /// Stays null unless a successful reply has a positive hero_user_count and a user data list, so
    /// callers must check for null.
    /// </summary>
    STRUCT_BATTLEFRIEND[] m_tBattleFriend = null;
    #region ENCAPSULATION
    public string strSuccess
    {
        get 
		{
            return m_strSuccess;
        }
    }
    public int nErrorCode
    {
		get 
		{
			return m_nErrorCode;
		}
    }
	public STRUCT_BATTLEFRIEND[] tBattleFriend
	{
		get
		{
			return m_tBattleFriend;
		}
	}
    #endregion
        public HEROBattleFriendListResponse()
        : base()
    {
    }
    protected override void HandleXml() 
	{
		base.HandleXml();
        m_strSuccess = m_json["issuccess"].ToString();
        m_nErrorCode = int.Parse(m_json["error"].ToString());

        if (m_strSuccess == "true")
        {
            int nCnt = int.Parse(m_json["hero_user_count"].ToString());

            if (nCnt > 0 && m_json["hero_user_data_list"] != null)
            {
                m_tBattleFriend = new STRUCT_BATTLEFRIEND[nCnt];
                for (int i = 0; i < nCnt; i++)
                {
                    m_tBattleFriend[i] = new STRUCT_BATTLEFRIEND();
                    // The index i selects the i-th user record inside the reply for
                    // JsonToStructHeroUser.
                    m_tBattleFriend[i].tUserData = DGDEFINE.JsonToStructHeroUser(m_json, i);
                }
            }

            int nCardCnt = int.Parse(m_json["card_count"].ToString());

            if (nCardCnt > 0 && m_json["hero_card_data"] != null)
            {
                for (int j = 0; j < nCardCnt; j++)
                {
                    STRUCT_CARDDATA tCardDatd = new STRUCT_CARDDATA();
                    tCardDatd = DGDEFINE.JsonToStructCardDAta(m_json, j);

                    // A linear search by user UID. The first match receives the card and the
                    // search stops. A card whose UID matches no friend is dropped. With 5 friends
                    // and 20 cards, this makes at most 100 comparisons.
                    for (int i = 0; i < m_tBattleFriend.Length; i++)
                    {
                        if (m_tBattleFriend[i].tUserData.nUserUID == tCardDatd.nUserUID)
                        {
                            m_tBattleFriend[i].AddCardData(tCardDatd);
                            break;
                        }
                    }
                }
            }
        }
        else
        {
            Debug.Log("HEROBattleFriendListResponse, HandleXml Value Error");
        }
    }
}
