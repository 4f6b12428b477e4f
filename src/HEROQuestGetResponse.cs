/*
 * Turns the quest list reply into arrayQuest. When issuccess is "true", quest_count sizes the
 * array, and each entry i of quest_data is copied field by field into a new STRUCT_QUEST stored at
 * the same index.
 */
using UnityEngine;
public class HEROQuestGetResponse : Response
{
	private string	m_strSuccess	= string.Empty;
	private int 	m_nErrorCode;
	public STRUCT_QUEST[]	arrayQuest;
	
	public HEROQuestGetResponse() {}
	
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
			int nQuestCount 	= int.Parse(m_json["quest_count"].ToString());
			// The array is created even for a count of 0, so a successful reply never leaves
			// arrayQuest null, while a failed reply does.
			arrayQuest 			= new STRUCT_QUEST[nQuestCount];
			if(nQuestCount > 0) {
				for(int i = 0; i < nQuestCount; i++) {
					STRUCT_QUEST tQuestData = new STRUCT_QUEST();
					
					tQuestData.nQuestID 		= int.Parse(m_json["quest_data"][i]["quest_id"].ToString());
					// The key is read as daily_falg, so changing it here without the reply
					// changing too would break parsing. quest_get_reward feeds nRewardGrade and
					// next_reset_time feeds nResetTime.
					tQuestData.nDailyFlag 		= int.Parse(m_json["quest_data"][i]["daily_falg"].ToString());
					tQuestData.nClearGrade 		= int.Parse(m_json["quest_data"][i]["quest_clear_grade"].ToString());
					tQuestData.nRewardGrade 	= int.Parse(m_json["quest_data"][i]["quest_get_reward"].ToString());
					tQuestData.nQuestValue 		= int.Parse(m_json["quest_data"][i]["quest_value"].ToString());
					tQuestData.nResetTime 		= int.Parse(m_json["quest_data"][i]["next_reset_time"].ToString());

					arrayQuest[i] = tQuestData;
				}
			}
		} else {
			Debug.Log("HEROItemGetResponse, HandleXml Value Error");
		}
	}
}
