/*
 * Parses the challenge ranking reply. HandleXml first stores the success flag and error code. Only
 * when the flag is the exact string "true" does it fill the page index, the total ranking count
 * and an array of ranking rows. Callers read these through get-only properties; after a failed
 * reply the array stays null and the numbers stay 0.
 */
using UnityEngine;
using LitJson;

public class HEROChallengeRankingListResponse : Response
{
	#region Instance Variable Parameter
	
	private string					m_strSuccess = string.Empty;
	private int						m_nErrorCode = 0;
	private int 					m_nPageIndex = 0;
	private int						m_nTotalCount = 0;
	/// <summary>
	/// Null until a successful reply is parsed; after that its length equals challenge_data_count.
	/// </summary>
	private STRUCT_CHALLENGE[] 		m_tChallengeData = null;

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
	
	public int nPageIndex
	{
		get
		{
			return m_nPageIndex;
		}
	}
	
	public int nTotalCount
	{
		get 
		{
			return m_nTotalCount;
		}
	}
	
	
	public STRUCT_CHALLENGE[] tChallengeData
	{
		get 
		{
			return m_tChallengeData;
		}
	}
	
	#endregion
	
	public HEROChallengeRankingListResponse()
	{

	}
	
	protected override void HandleXml ()
	{
		base.HandleXml ();
		
		m_strSuccess = m_json["issuccess"].ToString();
		// int.Parse throws if the error field is not integer text, so a malformed reply stops
		// parsing here.
		m_nErrorCode = int.Parse( m_json["error"].ToString() );

		if( m_strSuccess == "true" )
		{
			m_nPageIndex = int.Parse( m_json["page_index"    ].ToString() );
			m_nTotalCount = int.Parse( m_json["total_ranking_count"    ].ToString() );
		
			int nChallengeCount = int.Parse( m_json["challenge_data_count"    ].ToString() );
			// The array is sized from challenge_data_count, not from the list itself. A count of 3
			// reads list entries 0, 1 and 2, and a count of 0 gives an empty, non-null array.
			m_tChallengeData = new STRUCT_CHALLENGE[nChallengeCount];
			
			for(int i =0; i<m_tChallengeData.Length ;++i)
			{
				
				m_tChallengeData[i] = new STRUCT_CHALLENGE();
											
				// Each row is filled field by field from the same list index, so row i matches the
				// i-th list entry.
				m_tChallengeData[i].nUserUID = int.Parse( m_json["challenge_data_list"][i]["user_uid"   ].ToString() );
				m_tChallengeData[i].nClearNumber = int.Parse( m_json["challenge_data_list"][i]["clear_number"   ].ToString() );
				m_tChallengeData[i].nChallengeRanking = int.Parse( m_json["challenge_data_list"][i]["challenge_ranking"   ].ToString() );
				m_tChallengeData[i].nUserLevel = int.Parse( m_json["challenge_data_list"][i]["user_level"   ].ToString() );
				m_tChallengeData[i].nRegDate = int.Parse( m_json["challenge_data_list"][i]["reg_date"   ].ToString() );
			}
		}
		else
		{
			Debug.Log("HEROChallengeRankingListResponse, HandleXml Value Error");
		}
	}
}
