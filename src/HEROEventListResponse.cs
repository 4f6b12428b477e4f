/*
 * Reads an event list reply after Response.Handle has parsed m_json. When issuccess is "true", it
 * converts event_count entries by index with DGDEFINE.JsonToHeroEventData and appends them to
 * listEvent. Otherwise it only logs.
 */
using UnityEngine;

using System.Collections.Generic;
using LitJson;

public class HEROEventListResponse : Response
{
    private int m_nErrorCode                        = 0;                            //서버에서 오는 에러메세지
    private string m_strSuccess                     = string.Empty;                 //성공 불리언 
    
    /// <summary>
    /// Created with the instance and only appended to, so Handle should run once per response
    /// object or events repeat.
    /// </summary>
    private List<STRUCT_EVENT> m_listEvent = new List<STRUCT_EVENT>(); 

    public HEROEventListResponse() {
    }
    
    public string strSuccess
    {
        get{
            return m_strSuccess;
        }
    }
    
    public int nErrorCode
    {
        get{
            return m_nErrorCode;  
        }
    }
    
    public List<STRUCT_EVENT> listEvent
    {
        get{
            return m_listEvent;  
        }
    }

    protected override void HandleXml()
    {
        base.HandleXml();
        
        m_strSuccess        = m_json["issuccess"].ToString();
        m_nErrorCode        = int.Parse(m_json["error"].ToString());  

        if(m_strSuccess == "true")
        {

            int nCount = int.Parse(m_json["event_count"].ToString());

            // A count of zero or less leaves the list empty. Converted entries are added without a
            // null check.
            if(nCount > 0)
            {
                for(int i= 0; i < nCount; i ++)
                {
                    STRUCT_EVENT tEvent = DGDEFINE.JsonToHeroEventData(m_json, i); 
                    m_listEvent.Add(tEvent);
                }
            }
        }
        else
        {
            Debug.Log("HEROEventListResponse, HandleXml Value Error");
        }
    }
}
