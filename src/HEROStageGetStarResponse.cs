/*
 * Fills slistStageStar with one clear grade per stage scenario from the reply. Entries are keyed
 * by stage_scenario, so they stay ordered by scenario number.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HEROStageGetStarResponse : Response
{
	private string		m_strSuccess	= string.Empty;
	private int 		m_nErrorCode;
	/// <summary>
	/// The list is created with the object, so it is empty rather than null when the reply fails or
	/// has no entries.
	/// </summary>
	public SortedList<int, int> 	slistStageStar = new SortedList<int, int>();
	
	public HEROStageGetStarResponse() {}
	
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
			int nStageStarCount   = int.Parse(m_json["stage_star_count"].ToString());
			if(nStageStarCount>0)
			{
				for(int i = 0; i < nStageStarCount ; i++) {
					if(m_json["stage_star_data"] != null) {
						int nClearGrade			= int.Parse(m_json["stage_star_data"][i]["clear_grade"].ToString());
						int nStageScenario		= int.Parse(m_json["stage_star_data"][i]["stage_scenario"].ToString());
						
						// SortedList.Add throws on a duplicate key, so two entries with the same
						// stage_scenario stop the parse at the second one.
						slistStageStar.Add(nStageScenario, nClearGrade);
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
