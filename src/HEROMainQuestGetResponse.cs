/*
 * Parses the main quest fetch reply. After the base class fills m_json, it reads the success flag
 * and error code. Only when issuccess is the text "true" does it build tMainQuest, replace the
 * user record in the shared GamePlayer and copy four counters into public fields.
 */
using UnityEngine;

public class HEROMainQuestGetResponse : Response
{
	private string	m_strSuccess	= string.Empty;
	private int m_nErrorCode;
	public STRUCT_MAINQUEST	tMainQuest;
	public int 				nMessageCount;
	public int 				nFriendConfirmCount;
	public int				nEventFlag;
	public int				nDailyQuestCount;

	public HEROMainQuestGetResponse() {}

	public string strSuccess{
		get { return m_strSuccess;}
	}
	public int nErrorCode{
		get { return m_nErrorCode;}
	}

	protected override void HandleXml()
	{
		base.HandleXml();

		m_strSuccess 			= m_json["issuccess"].ToString();  
		m_nErrorCode 				= int.Parse(m_json["error"].ToString());

		// The comparison is on exact text. Any other value leaves tMainQuest null and the counters
		// at 0.
		if(m_strSuccess == "true") {

			tMainQuest  = DGDEFINE.JsonToHeroMainQuestData(m_json);
			MainApp.instance.GamePlayer.SetGameUser(DGDEFINE.JsonToStructHeroUser(m_json));
			
			nMessageCount		= int.Parse( m_json["message_count"].ToString() );
			nFriendConfirmCount	= int.Parse( m_json["friend_confirm_count"].ToString() );
			nEventFlag			= int.Parse( m_json["event_flag"].ToString() );
			nDailyQuestCount	= int.Parse( m_json["daily_quest_count"].ToString() );
		} else {
			Debug.Log("HEROMainQuestGetResponse, HandleXml Value Error");
		}
	}
}
