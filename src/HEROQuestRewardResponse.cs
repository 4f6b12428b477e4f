/*
 * Parses a quest reward reply. On success it first replaces the user record in GamePlayer, then
 * rebuilds tQuest if quest_data is present, and finally reads the reward type and value.
 */
using UnityEngine;
public class HEROQuestRewardResponse : Response
{
	private string	m_strSuccess	= string.Empty;
	private int 	m_nErrorCode;
	public STRUCT_QUEST	tQuest;
	public int 			nRewardType;
	public int 			nRewardValue;
	
	public HEROQuestRewardResponse() {}
	
	public string strSuccess{
		get { return m_strSuccess;}
	}
	public int nErrorCode{
		get { return m_nErrorCode;}
	}
	
	protected override void HandleXml()
	{
		base.HandleXml();
		
		m_strSuccess 		= m_json["issuccess"].ToString();  
		m_nErrorCode 		= int.Parse(m_json["error"].ToString());
		
		if(m_strSuccess == "true") {
			MainApp.instance.GamePlayer.SetGameUser(DGDEFINE.JsonToStructHeroUser(m_json));

			// Here quest_data is a single object rather than an array, so its fields are read
			// without an index. When it is absent, tQuest stays null but the reward fields are
			// still read.
			if(m_json["quest_data"] != null) {
				tQuest = new STRUCT_QUEST();
				tQuest.nQuestID 		= int.Parse(m_json["quest_data"]["quest_id"].ToString());
				tQuest.nDailyFlag 		= int.Parse(m_json["quest_data"]["daily_falg"].ToString());
				tQuest.nClearGrade 		= int.Parse(m_json["quest_data"]["quest_clear_grade"].ToString());
				tQuest.nRewardGrade 	= int.Parse(m_json["quest_data"]["quest_get_reward"].ToString());
				tQuest.nQuestValue 		= int.Parse(m_json["quest_data"]["quest_value"].ToString());
				tQuest.nResetTime 		= int.Parse(m_json["quest_data"]["next_reset_time"].ToString());
			} 
			
			nRewardType			= int.Parse( m_json["reward_type"].ToString() );
			nRewardValue 		= int.Parse( m_json["reward_value"].ToString() );
		} else {
			Debug.Log("HEROItemGetResponse, HandleXml Value Error");
		}
	}
}
