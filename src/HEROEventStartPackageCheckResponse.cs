/*
 * Reads a start-package check reply after Response.Handle has parsed m_json. The integer
 * check_value is exposed through nCheckValue. It is parsed only when issuccess is "true", so after
 * a failed reply nCheckValue keeps its initial 0.
 */
using UnityEngine;

using LitJson;

public class HEROEventStartPackageCheckResponse : Response
{
    private int m_nErrorCode                        = 0;                            //서버에서 오는 에러메세지
    private int m_nCheckValue                       = 0;                            //체크 결과

    private string m_strSuccess                     = string.Empty;                 //성공 불리언 

    public HEROEventStartPackageCheckResponse() {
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
    
    public int nCheckValue
    {
        get{
            return m_nCheckValue;   
        }
    }
    
    

    protected override void HandleXml()
    {
        base.HandleXml();
        
        m_strSuccess        = m_json["issuccess"].ToString();
        m_nErrorCode        = int.Parse(m_json["error"].ToString());  

        if(m_strSuccess == "true")
        {
            // check_value must be an integer string, or int.Parse throws and Command records an
            // error.
            m_nCheckValue      = int.Parse(m_json["check_value"].ToString());  
        }
        else
        {
            Debug.Log("HEROEventStartPackageCheckResponse, HandleXml Value Error");
        }
    }
}
