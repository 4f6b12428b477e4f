/*
 * Parses a server JSON reply and maps failures to UI. Handle rejects a null or non-object body,
 * parses the JSON and checks issuccess. On failure it records the error code and opens a popup
 * chosen by that code. It then calls HandleXml, which subclasses override to read their fields
 * from m_json.
 */
using UnityEngine;

using System;

using LitJson;

public abstract class Response
{
    public const int kResult_OK				= 0;								//결과값 ok
	public const int kResult_Error			= 1;								//결과값 에러
	
    /// <summary>
    /// Stays null until Handle parses a body, and remains null when the body is rejected as not
    /// starting with "{".
    /// </summary>
    protected LitJson.JsonData m_json 		= null;								//서버로부터 전송된 Json 데이터
    /// <summary>
    /// Starts as OK; only Handle changes it to kResult_Error.
    /// </summary>
    protected int m_nResult					= kResult_OK;						//결과 값
    protected string m_sErrorMessage		= string.Empty;						//에러 메시지

    protected Response() {
    }
    
    public virtual string errorMessage {
        get {
            return m_sErrorMessage;
        }
    }
    
    public virtual bool ok {
        get {
			return m_nResult == kResult_OK;
        }
    }
    
    public virtual int result {
        get {
            return m_nResult;
        }
    }
    
    public virtual LitJson.JsonData json 
    { 
  		get{
			return m_json; 		
		}
    }
    
    private void OnGameDisconnected(object sender, EventArgs e)
    {
        Application.OpenURL("http://community.example/game");
        Application.Quit();
    }
    public virtual void Handle(string xeResponse) 
    {
        
        if (xeResponse == null)
        {
            
            MainApp.instance.GamePlayer.OpenError("서버에러", "서버 에러입니다 오류상황 -99999", OnGameDisconnected);
            // Thrown after the dialog opens. Command catches it and records kResult_Error with
            // this exception.
            throw new ArgumentNullException();
        }
        else
        {
            // Only the first character is checked, so a body with leading whitespace is rejected
            // just like an empty one.
            if(xeResponse.Length == 0 || xeResponse[0].ToString() != "{")
            {
                MainApp.instance.GamePlayer.OpenError(Singleton<SpecManager>.Instance.GetText_Value("ui_severerror_title"), 
                String.Format( "{0}{1}", Singleton<SpecManager>.Instance.GetText_Value("ui_severerror_des"), - 99998), OnGameDisconnected);
                // This path returns before parsing, so HandleXml does not run and m_json stays
                // null.
                m_nResult = kResult_Error;
                m_sErrorMessage = "-99998";
                return;
            }
        }

        // Malformed JSON throws here and is caught by Command as an error.
        m_json = LitJson.JsonMapper.ToObject(xeResponse);
        
        string strIssuccessMessage = m_json["issuccess"].ToString();
        
        if(strIssuccessMessage != "true")
        {

            // The error field must be an integer string. Its text form becomes errorMessage.
            int nErrorMessage = int.Parse(m_json["error"].ToString());  
            m_nResult = kResult_Error;
            m_sErrorMessage = nErrorMessage.ToString();


            // Each listed code gets its own reaction. Some open a notice popup with a text id
            // picked by code, and some share an id. Others open a dialog with fixed text and no
            // quit callback. 503 also quits through OnGameDisconnected. -501 and -502 show
            // nothing, and any other code shows a server error with the code appended and then
            // quits.
            if(nErrorMessage == -13801)
            {
                MainApp.instance.GamePlayer.OpenSimpleNoticePopup(Singleton<SpecManager>.Instance.GetText_Value("ui_setting_cupon_des_3"));
            }
            else if(nErrorMessage == -13802)
            {
                MainApp.instance.GamePlayer.OpenSimpleNoticePopup(Singleton<SpecManager>.Instance.GetText_Value("ui_setting_cupon_des_2"));
            }
            else if(nErrorMessage == -13804)
            {
                MainApp.instance.GamePlayer.OpenSimpleNoticePopup(Singleton<SpecManager>.Instance.GetText_Value("ui_setting_cupon_des_4"));
            }
            else if(nErrorMessage == -13805)
            {
                MainApp.instance.GamePlayer.OpenSimpleNoticePopup(Singleton<SpecManager>.Instance.GetText_Value("ui_setting_cupon_des_6"));
            }
            else if(nErrorMessage == -13806)
            {
                MainApp.instance.GamePlayer.OpenSimpleNoticePopup(Singleton<SpecManager>.Instance.GetText_Value("ui_setting_cupon_des_6"));
            }
            else if(nErrorMessage == -13901)
            {
                MainApp.instance.GamePlayer.OpenSimpleNoticePopup(Singleton<SpecManager>.Instance.GetText_Value("ui_setting_cupon_des_5"));
            }
            else if(nErrorMessage == -13902)
            {
                MainApp.instance.GamePlayer.OpenSimpleNoticePopup(Singleton<SpecManager>.Instance.GetText_Value("ui_setting_cupon_des_5"));
            }
            else if(nErrorMessage == -14001)
            {
                MainApp.instance.GamePlayer.OpenSimpleNoticePopup(Singleton<SpecManager>.Instance.GetText_Value("ui_login_error_1"));
            }
            else if(nErrorMessage == -14002)
            {
                MainApp.instance.GamePlayer.OpenSimpleNoticePopup(Singleton<SpecManager>.Instance.GetText_Value("ui_login_error_2"));
            }
            else if(nErrorMessage == -13401)
            {
                MainApp.instance.GamePlayer.OpenSimpleNoticePopup(Singleton<SpecManager>.Instance.GetText_Value("ui_join_error_2"));
            }
            else if(nErrorMessage == -2055)
            {
                MainApp.instance.GamePlayer.OpenSimpleNoticePopup(Singleton<SpecManager>.Instance.GetText_Value("ui_friend_full"));
            }
            else if(nErrorMessage == -14801)
            {
                MainApp.instance.GamePlayer.OpenSimpleNoticePopup(Singleton<SpecManager>.Instance.GetText_Value("ui_nickname_notice_1"));
            }
            else if(nErrorMessage == -401)
            {
                MainApp.instance.GamePlayer.OpenError("서버에러", "카카오톡 인증 에러");
            }
            else if(nErrorMessage == -530)
            {
                MainApp.instance.GamePlayer.OpenError("서버에러", "초대메시지를 차단한 유저입니다.");
            }
            else if(nErrorMessage == -53000)
            {
                MainApp.instance.GamePlayer.OpenError("서버에러", "상대방이 메시지 수신 차단 상태 입니다.");
            }
            else if(nErrorMessage == -504)
            {
                MainApp.instance.GamePlayer.OpenError("서버에러", "상대방이 메시지 수신을 받을 수 없는 OS 입니다.");
            }
            else if(nErrorMessage == -531)
            {
                MainApp.instance.GamePlayer.OpenError("서버에러", "초대 메시지를 이미 보낸 상대 입니다.");
            }
            else if(nErrorMessage == -532)
            {
                MainApp.instance.GamePlayer.OpenError("서버에러", "금일 보낼 수 있는 메시지 발송량을 초과 하였습니다.");
            }
            else if(nErrorMessage == 503)
            {
                MainApp.instance.GamePlayer.OpenError("서버에러", "카카오톡 서비스 점검 중 입니다.",
                OnGameDisconnected);
            }
            else if(nErrorMessage == -501)
            {

            }
            else if(nErrorMessage == -502)
            {

            }
            else
            {
                MainApp.instance.GamePlayer.OpenError(Singleton<SpecManager>.Instance.GetText_Value("ui_severerror_title"), 
                String.Format( "{0}{1}", Singleton<SpecManager>.Instance.GetText_Value("ui_severerror_des"), nErrorMessage),
                OnGameDisconnected);
            }
        }
        
        // Runs even when issuccess was not "true". The subclasses shown re-read issuccess and only
        // log in that case.
        HandleXml();
    }
    
	//웹으로 부터 받은 Json 파싱 처리
	protected virtual void HandleXml()
	{
		
	}
	
	//Json 확인
	public virtual void TraceXml() {
		
        // Logs whether a body has been parsed yet, and the JSON itself when it has.
        if (m_json == null) {
            Debug.Log("json is null");
        }
        else {
            Debug.Log(m_json);
        }
    }

}
