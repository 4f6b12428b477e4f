/*
 * Parses the advent list reply. The base HandleXml fills m_json, and then this class reads the
 * success flag and the error code. Only when the flag is the text "true" does it build one
 * STRUCT_ADVENT_LIST per entry of advent_data. Callers read the results through the read-only
 * properties once handling has run.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using System.Security.Cryptography;

public class HEROAdventListResponse : Response 
{
    private string m_strSuccess = string.Empty;
    private int m_nErrorCode = 0;
    /// <summary>
    /// Only HandleXml fills this list. It starts empty and stays empty when the reply fails or
    /// advent_count is 0.
    /// </summary>
    private List<STRUCT_ADVENT_LIST> m_listAdvent = new List<STRUCT_ADVENT_LIST>();
    #region ENCAPSULATION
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
	public List<STRUCT_ADVENT_LIST> listAdvent
	{
		get
		{
			return m_listAdvent;
		}
	}
    #endregion
    public HEROAdventListResponse()
        : base()
    {
    }
    protected override void HandleXml() 
	{
		base.HandleXml();
        m_strSuccess = m_json["issuccess"].ToString();
        m_nErrorCode = int.Parse(m_json["error"].ToString());

        // The flag is compared as text, so only the exact string "true" counts as success.
        if (m_strSuccess == "true")
        {
            // advent_count sets how many entries are read, so advent_data must hold at least that
            // many items. For a count of 3, indexes 0, 1 and 2 are read.
            int nCnt = int.Parse(m_json["advent_count"].ToString());
            if (nCnt> 0)
            {
                int index = 0;

                for (index = 0; index < nCnt; index++)
                {
                    STRUCT_ADVENT_LIST tAdvent = new STRUCT_ADVENT_LIST();
                    tAdvent.nAdventID = int.Parse(m_json["advent_data"][index]["advent_id"].ToString());
                    tAdvent.nOpenDay  = int.Parse(m_json["advent_data"][index]["advent_open_day"].ToString());
                    // Remaining hours and minutes are copied as the server sends them and are not
                    // recomputed from the open and close values.
                    tAdvent.nOpenHour = int.Parse(m_json["advent_data"][index]["advent_open_time"].ToString());
                    tAdvent.nCloseDay = int.Parse(m_json["advent_data"][index]["advent_close_day"].ToString());
                    tAdvent.nCloseHour = int.Parse(m_json["advent_data"][index]["advent_close_time"].ToString());
                    tAdvent.nRemainHour = int.Parse(m_json["advent_data"][index]["remain_hour"].ToString());
                    tAdvent.nRemainMinute = int.Parse(m_json["advent_data"][index]["remain_minute"].ToString());

                    m_listAdvent.Add(tAdvent);
                }
            }
        }
        else
        {
            Debug.Log("HEROItemGetResponse, HandleXml Value Error");
        }
    }
}
