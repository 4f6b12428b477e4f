/*
 * Turns the friend list reply into battle friends and hands them, with attend and ruby-send times,
 * to the game player. Users are built first. Each card is then attached to the friend whose UID
 * matches the card's owner. The list then goes to CheckFriendList, and every attend entry records
 * two timestamps. RegisterReadyFriendUID runs last, after all of these are stored. Nothing is
 * parsed or handed over unless "issuccess" is exactly "true".
 */
using UnityEngine;


public class HEROFriendUserListResponse : Response 
{
    /// <summary>
    /// This stays null unless a successful reply has a positive "hero_user_count" and a
    /// "hero_user_data_list" entry. In that case CheckFriendList is passed null.
    /// </summary>
    private STRUCT_BATTLEFRIEND[] m_tBattleFriend;

    private string m_strSuccess = string.Empty;
	private int m_nErrorCode;


    public HEROFriendUserListResponse()
	{
	}

    public string strSuccess                { get { return m_strSuccess;  } }
	public int nErrorCode                   { get { return m_nErrorCode;  } }
    public STRUCT_BATTLEFRIEND[] tBattleFriend { get { return m_tBattleFriend; } }

	protected override void HandleXml()
	{
		base.HandleXml ();
		m_strSuccess    = m_json["issuccess"].ToString();
		m_nErrorCode	= int.Parse( m_json["error"].ToString() );

		if(m_strSuccess == "true")
		{



            int nUserCount = int.Parse(m_json["hero_user_count"].ToString());
		    if(nUserCount > 0)
		    {
		        if(m_json["hero_user_data_list"]!= null)
		        {
                    // The array length follows "hero_user_count", and user i is read from the
                    // reply with the same index i.
                    m_tBattleFriend = new STRUCT_BATTLEFRIEND[nUserCount];
		            for(int i=0; i<nUserCount; i++)
		            {
                        m_tBattleFriend[i] = new STRUCT_BATTLEFRIEND();
                        m_tBattleFriend[i].tUserData = DGDEFINE.JsonToStructHeroUser(m_json, i);
		            }
		        }
		    }

            int nCardCount = int.Parse(m_json["card_count"].ToString());
		    if(nCardCount > 0)
		    {
		        if(m_json["hero_card_data"]!= null)
		        {
		            for(int i=0; i<nCardCount; i++)
		            {
                        STRUCT_CARDDATA infoCardData = new STRUCT_CARDDATA();
                        infoCardData = DGDEFINE.JsonToStructCardDAta(m_json, i);

                        // A card goes to the first friend whose UID equals the card's owner UID.
                        // For example, friends 11 and 12 with cards owned by 11, 11 and 99 leave
                        // friend 11 with two cards, friend 12 with none, and the card owned by 99
                        // unattached.
                        for (int j = 0; j < m_tBattleFriend.Length; j++)
                        {
                            if (m_tBattleFriend[j].tUserData.nUserUID == infoCardData.nUserUID)
                            {
                                m_tBattleFriend[j].AddCardData(infoCardData);
                                break;
                            }
                        }
		            }
		        }
		    }

            MainApp.instance.GamePlayer.CheckFriendList(m_tBattleFriend);
            
		    int nAttendDataCount = int.Parse (m_json ["battle_attend_count"].ToString ());
            // Each attend entry supplies a friend UID and two timestamps. Both timestamps are
            // recorded for that friend before the next entry is read.
            for (int i = 0; i < nAttendDataCount; i++)
            {
                int nTempFriendUserUID = int.Parse(m_json["battle_attend_data"][i]["friend_user_uid"].ToString());
                int nTempCallDateTime = int.Parse(m_json["battle_attend_data"][i]["attend_datetime"].ToString());
                int nTempSendRubyDateTime = int.Parse(m_json["battle_attend_data"][i]["sendruby_datetime"].ToString());
                MainApp.instance.GamePlayer.AddBattleAttendData(nTempFriendUserUID, nTempCallDateTime);
                MainApp.instance.GamePlayer.AddSendRubyData(nTempFriendUserUID, nTempSendRubyDateTime);
            }

            // This runs only after the friend list, attend times and ruby-send times have all been
            // handed to the game player.
            MainApp.instance.GamePlayer.RegisterReadyFriendUID();
		}
		else
		{
            UnityEngine.Debug.Log("HEROBattleFriendListResponse, HandleXml Value Error");
		}
	}
}
