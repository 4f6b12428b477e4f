/*
 * Reads the success flag and error code from the tutorial reply and fills tMainQuest only when
 * issuccess is "true". Unlike the other main quest replies, it does not change GamePlayer.
 */
using UnityEngine;

public class HEROMainQuestTutorialResponse : Response
{
	private string	m_strSuccess	= string.Empty;
	private int 			m_nErrorCode;
	public STRUCT_MAINQUEST	tMainQuest;

	public HEROMainQuestTutorialResponse() {}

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
			tMainQuest = DGDEFINE.JsonToHeroMainQuestData(m_json);
		} else {
			Debug.Log("HEROMainQuestGetResponse, HandleXml Value Error");
		}
	}
}
