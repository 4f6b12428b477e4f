/*
 * Parses the friend confirmation list. When the flag is "true", it builds one STRUCT_BATTLEFRIEND
 * for each of hero_user_count users. It then reads card_count cards and attaches each card to the
 * friend whose user UID matches. Users and cards are both read by index from the same JSON through
 * DGDEFINE helpers.
 */
using UnityEngine;
using LitJson;

public class HEROFriendConfirmListResponse : Response
{
	#region Instance Variable

	private int 					m_nErrorCode = 0;
	private string					m_strSuccess = string.Empty;
	
	/// <summary>
	/// Null when the reply fails or reports no users.
	/// </summary>
	private STRUCT_BATTLEFRIEND[] 	m_tBattleFriend = null;
	
	#endregion

	#region Public Property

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
	
	public HEROFriendConfirmListResponse()
	{

	}
	
	protected override void HandleXml ()
	{
		base.HandleXml ();
		
		m_strSuccess = m_json["issuccess"].ToString();
		m_nErrorCode = int.Parse( m_json["error"].ToString() );


		if( m_strSuccess == "true" )
		{
			int nUserCount = int.Parse( m_json["hero_user_count"].ToString() );
			if(nUserCount > 0 && m_json["hero_user_data_list"] != null)
			{
				// Sized from hero_user_count, so the list must hold at least that many entries.
				m_tBattleFriend = new STRUCT_BATTLEFRIEND[nUserCount];
				
				for(int i=0; i<nUserCount ;++i)
				{
					m_tBattleFriend[i] = new STRUCT_BATTLEFRIEND();
					m_tBattleFriend[i].tUserData = DGDEFINE.JsonToStructHeroUser(this.m_json, i);
				}					
			}
			
			int nCardCount = int.Parse( m_json["card_count"].ToString() );
			if(nCardCount > 0 && m_json["hero_card_data"] != null)
			{
				for(int i=0; i<nCardCount ;++i)
				{
					STRUCT_CARDDATA tCard = new STRUCT_CARDDATA();
					// Overwrites the blank card built above with the card parsed at index i.
					tCard = DGDEFINE.JsonToStructCardDAta( this.m_json, i );
					
					// This is a linear search over the users built above. The first UID match
					// takes the card and ends the search, and a card with no matching user is
					// dropped.
					for(int j=0;j<m_tBattleFriend.Length ;++j)
					{
						if( m_tBattleFriend[j].tUserData.nUserUID == tCard.nUserUID )
						{
							m_tBattleFriend[j].AddCardData(tCard);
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
