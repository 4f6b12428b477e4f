/*
 * Loads a scenario's stages. On success, stage_count sizes tStageData, and each index is converted
 * by JsonToStructStageData and registered in GamePlayer under its nStageID.
 */
using UnityEngine;

public class HEROStageGetResponse : Response
{
	private string		m_strSuccess	= string.Empty;
	private int 		m_nErrorCode;
	public STRUCT_STAGE[]	tStageData;

	public HEROStageGetResponse() {}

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
			int nStageCount		= int.Parse(m_json["stage_count"].ToString());
			// With a count of 0 the array is never created, so tStageData stays null. If
			// stage_data is missing, every slot stays null and only log lines are written.
			if(nStageCount>0)
			{
				tStageData = new STRUCT_STAGE[nStageCount];
				for(int i = 0; i < nStageCount ; i++) {
					if(m_json["stage_data"] != null) {
						tStageData[i] = DGDEFINE.JsonToStructStageData(m_json,i);
						MainApp.instance.GamePlayer.AddStageData(tStageData[i].nStageID,tStageData[i]);
					} else {
						Debug.Log("HEROStageGetResponse/ ERROR STAGE DATA NULL ");
					}
				}
			}
		} else {
			Debug.Log("HEROStageGetResponse, HandleXml Value Error");
		}
	}
}
