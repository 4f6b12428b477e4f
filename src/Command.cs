/*
 * Sends one server call and turns the reply into a Response. Send appends the path from
 * MakeRequestXml to a fixed base address, POSTs it through a PHRequest, and turns on GamePlayer's
 * loading state. OnRequestCompleted runs when the request finishes and clears that state. A
 * transport failure or a non-200 status records an error and opens a blocking dialog. Otherwise
 * the subclass's CreateResponse object parses the body. Complete then stores the result, clears
 * the pending request and raises Completed. A subclass must supply CreateResponse and normally
 * overrides MakeRequestXml.
 */
using System;
using System.IO;
using System.Net;

using UnityEngine;

public abstract class Command : MonoBehaviour
{    
    /// <summary>
    /// Called only after a 200 reply, inside a try, so an exception thrown here or during parsing
    /// becomes kResult_Error rather than escaping.
    /// </summary>
    public abstract Response CreateResponse();
    
    /// <summary>
    /// ok is true only for this value, so any other result in m_nResult counts as failure.
    /// </summary>
    public const int kResult_OK 			= 0;								// 결과값 ok
	public const int kResult_Error 			= 1;								// 결과값 에러
		
	public const string kCommand_ConfigInfo = "ConfigInfo";						// 게임 컨피그 정보를 받아온다
    public const string kCommand_SelectUser = "SelectUser";						// 계정정보를 받아온다.
	
	public const string kCommand_AbandonDungeon = "AbandonDungeon";				// 던전 진행포기
	
	public const string kCommand_CardPurchaseByGold = "CardPurchaseByGold";		// 케릭터 뽑기 골드
	public const string kCommand_CardPurchaseByMarbleBegin = "CardPurchaseByMarbleBegin";		// 케릭터 뽑기 구슬 시도
	public const string kCommand_CardPurchaseByMarbleComplete = "CardPurchaseByMarbleComplete";	// 케릭터 뽑기 구슬 완료
    public const string kCommand_CheckUserHeroName = "CheckUserHeroName";		// 닉네임 사용 가능여부

    public const string kCommand_ContinueDungeonByMarbleBegin = "ContinueDungeonByMarbleBegin";					// '이어하기'용 마블지불 시도
	public const string kCommand_ContinueDungeonByMarbleComplete = "ContinueDungeonByMarbleComplete";			// '이어하기'용 마블지불 완료

    public const string kCommand_CompleteDungeon = "CompleteDungeon";			// 던전 성공
	public const string kCommand_CreateUserHero = "CreateUserHero";				// 유저 히어로명 정하기
	public const string kCommand_EnhanceCard = "EnhanceCard";					// 케릭터 강화
	public const string kCommand_EvolutionCard = "EvolutionCard";				// 케릭터 승급(진화)
	public const string kCommand_FailDungeon = "FailDungeon";					// 던전 실패
	public const string kCommand_FriendMaxClearedDungeons = "FriendMaxClearedDungeons";	//친구추가때 던전 진행정보 리스트 정보
	
	public const string kCommand_GoldPurchaseBegin = "GoldPurchaseBegin";		// 골드상점 마블지불 시도
	public const string kCommand_GoldPurchaseComplete = "GoldPurchaseComplete";	// 골드상점 마블지불 완료
	
	public const string kCommand_HeroSlotPurchaseBegin = "HeroSlotPurchaseBegin";		// 아이템/캐릭터 슬롯 갯수증가 마블지불 시도
	public const string kCommand_HeroSlotPurchaseComplete = "HeroSlotPurchaseComplete";	// 아이템/캐릭터 슬롯 갯수증가 마블지불 완료
	
	public const string kCommand_JobChangeByGold = "JobChangeByGold";			// 캐릭터 전직_골드
	public const string kCommand_OrganizeCard = "OrganizeCard";					// 조합 정리정돈
	public const string kCommand_PlayDungeon = "PlayDungeon";					// 던전 플레이 시작
	
	public const string kCommand_SelectUserCard = "SelectUserCard";				// 유저의 카드 정렬 정보가지고 옴
	public const string kCommand_SelectUserHero = "SelectUserHero";		// 히어로 데이타
	
	public const string kCommand_PurchaseCard = "PurchaseCard";					// 카드뽑기 마블_안씀
	public const string kCommand_PurchaseGold = "PurchaseGold";					// 골드 마블/페이오니아_안씀
	public const string kCommand_PurchaseMarble = "PurchaseMarble";				// 마블결제 마블_안씀
	
	
	/// <summary>
	/// Set once by the constructor and exposed through command. The subclasses shown use it as the
	/// leading path of the request address.
	/// </summary>
	protected string m_sCommand;
    /// <summary>
    /// Holds the in-flight request: it is set at the end of Send and nulled by Complete, and
    /// running reads it.
    /// </summary>
    protected PHRequest m_phRequest;
    protected int m_nResult;
    protected Response m_response;
    protected Exception m_exception;
	/// <summary>
	/// m_nStateTag and m_stateData are never read by this class. Callers can set them to tell
	/// commands apart inside a shared Completed handler.
	/// </summary>
	protected int m_nStateTag;
	protected object m_stateData;

    public Command(string sCommand) {
        m_sCommand = sCommand;
    }
    
    /// <summary>
    /// Raised from Complete with this command as sender, after the result, response and exception
    /// are stored, so handlers can read them directly.
    /// </summary>
    public event EventHandler Completed;
	
	//succeeded without any problems
	public virtual bool allOK
	{
		get {
			// Needs both transport success and the server's own success. Example: a 200 reply
			// whose issuccess is not "true" leaves ok true but allOK false.
			return this.ok && m_response != null && m_response.ok;
		}
	}
	
    public virtual string command {
        get {
            return m_sCommand;
        }
    }
	
    public virtual Exception exception {
        get {
            return m_exception;
        }
    }
	
	public virtual bool ok
	{
		get {
			return m_nResult == kResult_OK;
		}
	}
	
    public virtual Response response {
        get {
            return m_response;
        }
    }
	
    public virtual int result {
        get {
            return m_nResult;
        }
    }
	
    /// <summary>
    /// True only between Send and Complete, and only while the PHRequest reports itself running.
    /// </summary>
    public virtual bool running {
        get {
            return m_phRequest != null && m_phRequest.running;
        }
    }

	public virtual object stateData
	{
		get {
			return m_stateData;
		}
		set {
			m_stateData = value;
		}
	}
	
    public virtual int stateTag
    {
		get {
			return m_nStateTag;
		}
		set {
			m_nStateTag = value;
		}
	}
	
    /// <summary>
    /// Clears m_phRequest first so running is already false when Completed handlers run.
    /// </summary>
    protected virtual void Complete(int nResult, Response response, Exception exception) {
        m_phRequest = null;
        m_nResult = nResult;
        m_response = response;
        m_exception = exception;
		
        if (Completed != null) {
            Completed(this, EventArgs.Empty);
        }
    }
    
    /// <summary>
    /// The base returns an empty path, so Send would target the bare base address. Subclasses
    /// return their command path plus parameters.
    /// </summary>
    protected virtual string MakeRequestXml() {
		
        string xeRequest = string.Empty;
        return xeRequest;
    }
    
    /// <summary>
    /// Callback for the blocking error dialogs: opens the community page and then quits the
    /// application.
    /// </summary>
    private void OnGameDisconnected(object sender, EventArgs e)
    {
        Application.OpenURL("http://community.example/game");
        Application.Quit();
    }
    
    protected virtual void OnRequestCompleted(object sender, EventArgs e) 
	{
        PHRequest request = (PHRequest)sender;
        // Transport-level failure. The request's own exception is kept, the loading state is
        // cleared and a blocking dialog opens; returning skips parsing entirely.
        if (request.result != PHRequest.kResult_OK) 
		{
			Complete(kResult_Error, null, request.exception);
			
            MainApp.instance.GamePlayer.SetDataLoading(false);
            MainApp.instance.GamePlayer.OpenError(Singleton<SpecManager>.Instance.GetText_Value("ui_gameblock_title"),
                                                  Singleton<SpecManager>.Instance.GetText_Value("ui_gameblock_des_1"),
                                                  OnGameDisconnected);

            return;
        }
        
        PHResponse response = (PHResponse)request.response;
        // The HTTP status description is wrapped in a new Exception because no exception was
        // thrown.
        if (response.statusCode != HttpStatusCode.OK) 
		{
			Complete(kResult_Error, null, new Exception(response.statusDescription));

            MainApp.instance.GamePlayer.SetDataLoading(false);
            MainApp.instance.GamePlayer.OpenError(Singleton<SpecManager>.Instance.GetText_Value("ui_gameblock_title"),
                                                  Singleton<SpecManager>.Instance.GetText_Value("ui_gameblock_des_1"),
                                                  OnGameDisconnected);
            return;
        }
        
        int nResult = kResult_OK;
        Response resp = null;
        Exception exception = null;
		
        // Cleared before parsing so the loading state is off even when parsing throws.
        MainApp.instance.GamePlayer.SetDataLoading(false);

		try
		{
			// If CreateResponse throws, resp stays null. If Handle throws, the partly filled resp
			// is still passed to Complete along with the exception.
			resp = CreateResponse();
			resp.Handle(response.content);
		}
		catch (Exception e2)
		{
			nResult = kResult_Error;
			exception = e2;
		}
       
        Complete(nResult, resp, exception);
    }
    
    public virtual void Send() 
	{
        PHRequest request 				= new PHRequest();
        // Subscribed before Begin so the completion callback is attached before the request
        // starts.
        request.Completed 				+= OnRequestCompleted;
        // The address is the fixed base plus the subclass path. Example: command
        // "hero_event/event_list_get/", session "abc", uid 7 gives base +
        // "hero_event/event_list_get/abc/7".
        HttpWebRequest httpWebRequest 	= (HttpWebRequest)HttpWebRequest.Create("http://game-server.example/index.php/" + MakeRequestXml());
        httpWebRequest.Method 			= "POST";
		
        request.httpWebRequest = httpWebRequest;
        request.Begin();
		
        MainApp.instance.GamePlayer.SetDataLoading(true);
        
        m_phRequest = request;
    }
    
    /// <summary>
    /// Logs the concrete type and transport result. The response's result and error message are
    /// added only when the transport result is OK.
    /// </summary>
    public virtual void TraceStatus() 
	{
        string sText = "[" + GetType().Name + "]";
        sText += "\nresult = " + m_nResult;
		
        if (m_nResult == kResult_OK) {
            sText += "\nresponse.result = " + m_response.result
				+ ", response.errorMessage = " + m_response.errorMessage;
        }
		
        Debug.Log(sText);
    }
}
