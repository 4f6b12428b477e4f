/*
 * Parses the top league list into STRUCT_LEAGUE records taken by index from "league_data_list".
 * Nothing is parsed unless "issuccess" is exactly "true"; otherwise the count stays 0 and the
 * array null.
 */
using UnityEngine;

public class HEROLeagueBattleListTopResponse : Response 
{
	private string m_strSuccess = string.Empty;
	private int m_nErrorCode;
	private int m_nLeagueDataCount;
	private STRUCT_LEAGUE[] m_tLeagueData;
	
	public HEROLeagueBattleListTopResponse()
	{
		
	}

	public string strSuccess                { get { return m_strSuccess;  } }
	public int nErrorCode                   { get { return m_nErrorCode;  } }
	public int nLeagueDataCount				{ get { return m_nLeagueDataCount;  } }
	public STRUCT_LEAGUE[] tLeagueData			{ get { return m_tLeagueData;  } }

	protected override void HandleXml()
	{
		base.HandleXml ();
		m_strSuccess    = m_json["issuccess"].ToString();
		m_nErrorCode	= int.Parse( m_json["error"].ToString() );
		
		if(m_strSuccess == "true")
		{
			m_nLeagueDataCount = int.Parse( m_json["league_data_count"].ToString() );
			// The array is sized by "league_data_count". A count of 0 yields an empty array, and a
			// negative count throws OverflowException at allocation.
			m_tLeagueData = new STRUCT_LEAGUE[m_nLeagueDataCount];
			
			// Entry i must exist in "league_data_list" for every i below the count, because the
			// list's actual size is never checked.
			for(int i = 0; i < m_tLeagueData.Length; i++)
			{
				m_tLeagueData[i] = new STRUCT_LEAGUE();
				// Nine integers are read per record. For example, a count of 3 fills entries 0 to
				// 2, and int.Parse throws on any non-numeric field, stopping the loop.
				m_tLeagueData[i].nUserUID				= int.Parse( m_json["league_data_list"][i]["user_uid"].ToString() );
				m_tLeagueData[i].nChallengClearNumber	= int.Parse( m_json["league_data_list"][i]["challenge_clear_number"].ToString() );
				m_tLeagueData[i].nLeagueRanking			= int.Parse( m_json["league_data_list"][i]["league_ranking"].ToString() );
				m_tLeagueData[i].nLeagueRankingTop		= int.Parse( m_json["league_data_list"][i]["league_ranking_top"].ToString() );
				m_tLeagueData[i].nRegisterDate			= int.Parse( m_json["league_data_list"][i]["register_date"].ToString() );
				m_tLeagueData[i].nLastLeagueRanking		= int.Parse( m_json["league_data_list"][i]["last_league_ranking"].ToString() );
				m_tLeagueData[i].nLastLeagueRankingMax	= int.Parse( m_json["league_data_list"][i]["last_league_ranking_max"].ToString() );
				m_tLeagueData[i].nLastRewardFlag		= int.Parse( m_json["league_data_list"][i]["last_reward_flag"].ToString() );
				m_tLeagueData[i].nLastRewardDate		= int.Parse( m_json["league_data_list"][i]["last_reward_date"].ToString() );
			}
		}
		else
		{
			UnityEngine.Debug.Log("HEROLeagueBattleListTopResponse, HandleXml Value Error");
		}
	}
}
