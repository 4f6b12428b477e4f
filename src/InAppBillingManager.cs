/*
 * Bridges Unity code and the Android activity. The UTOJ_ and _U methods call Java methods by name
 * on the current activity, while the JTOU_ and _J methods each take one string result. A Kakao
 * login arrives as JSON in JTOU_KAKAOLOGIN and becomes a server login command. Its completion in
 * OnLoginCommand_Completed stores the user and routes them to the tutorial, a returning-user popup
 * or data loading. Purchases end in InAppConsumeResult_J, which forwards the result to the shop
 * buy command. GCM push IDs and notifications also pass through here.
 */
using UnityEngine;
using System;
using LitJson;
using System.IO;

public class InAppBillingManager : Singleton<InAppBillingManager>
{
    public int m_nTestCount = 0;
    /// <summary>
    /// The two commands are created once and reused for every send, so handlers added through
    /// RegisterGCM or AddProductReceiveEvent pile up on the same instances.
    /// </summary>
    public HEROUserPushIDSetCommand m_cmdUserPushIDSet;
    public HEROShopBuyGoogleProductCommand m_cmdBuyGoogleProduct;

    /// <summary>
    /// The activity is fetched once here, and every activity.Call below depends on it.
    /// </summary>
    public InAppBillingManager()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        activity = jc.GetStatic<AndroidJavaObject>("currentActivity");

        m_cmdUserPushIDSet = new HEROUserPushIDSetCommand();
        m_cmdBuyGoogleProduct = new HEROShopBuyGoogleProductCommand();
    }

    public void CommonPopup(string strText)
    {
        UICommonPopup xPopup = UICommonPopup.Create();
        // One-button popup with a fixed "TITLE" heading.
        xPopup.InitOneButtonPopup("TITLE", strText);
        xPopup.Open();
    }
    
    #region KakaoLink
    public void KakaoAppUnConnect()
    {
        activity.Call("UTOJ_KakaoUnLink");
    }

    public void KakaoAppLogout()
    {
        activity.Call("UTOJ_KakaoLogout");
    }
    #endregion

    #region KakaoLogin
    public void KakaoLogin()
    {
        activity.Call("UTOJ_KakaoLogin");
    }

    public void KakaoMsgBlocked()
    {
        activity.Call("UTOJ_KakaoMsgBlocked");
    }
    #endregion

    #region GoogleLogin
    public void GoogleAppLogout()
    {
    }
    #endregion
    #region JAVACALLCSHARP

    /// <summary>
    /// The login page opens only after the terms popup closes.
    /// </summary>
    public void JTOU_LOGIN_OPEN(string strLogin)
    {
        UITerms xTerms = UITerms.Create();
        xTerms.Closed += OpenLoginPage;
        xTerms.Open();
        
    }

    void OpenLoginPage(object sender, EventArgs e)
    {
        MainApp.instance.GamePlayer.OpenLogin();        
    }

    /// <summary>
    /// Parses the Kakao user JSON into STRUCT_KAKAO, stores it, logs the code, then sends a quick
    /// login. long.Parse and int.Parse throw on non-numeric text, which ends the method before any
    /// login is sent.
    /// </summary>
    public void JTOU_KAKAOLOGIN(string strUserInfo)
    {
        STRUCT_KAKAO tKakao = new STRUCT_KAKAO();

        JsonData jsonData = JsonMapper.ToObject(strUserInfo);

        tKakao.strNickname = jsonData["nickname"].ToString();
        tKakao.n64KAkaoID = long.Parse(jsonData["kakaoId"].ToString());
        tKakao.strCode = jsonData["code"].ToString();
        tKakao.nRemainInviteCount = int.Parse(jsonData["remainingInviteCount"].ToString());
        tKakao.nRemainGroupMsgCount = int.Parse(jsonData["remainingGroupMsgCount"].ToString());
        tKakao.nServiceUserID = int.Parse(jsonData["serviceUserId"].ToString());
        tKakao.strProfileImagePath = jsonData["profileImagePath"].ToString();
        tKakao.strAccessToken = jsonData["accesstoken"].ToString();
        tKakao.strRefreshToken = jsonData["refreshtoken"].ToString();
        tKakao.strThumbnailImagePath = jsonData["thumbnailImagePath"].ToString();
        tKakao.strHeader = jsonData["header"].ToString();
        tKakao.strMsgBlocked = jsonData["msg_blocked"].ToString();

        MainApp.instance.GamePlayer.SetKakao(tKakao);

        HEROTestLogCommand tlogCmd = new HEROTestLogCommand();
        tlogCmd.InitTestLogCommand("Code : " + tKakao.strCode);
        tlogCmd.Send();

        // The Kakao ID doubles as the Google ID, the nickname and the password. The email field is
        // the literal "kakao", and the thumbnail path goes through DGUTIL.CheckEmptyString with
        // the fallback image URL.
        HEROAuthLoginCommand xLoginCommand = new HEROAuthLoginCommand();

        xLoginCommand.Completed += OnLoginCommand_Completed;
        xLoginCommand.strGoogleID = tKakao.n64KAkaoID.ToString();
        xLoginCommand.strGoogleNickname = tKakao.n64KAkaoID.ToString();
        xLoginCommand.strKakaoUUID = tKakao.strCode;
        xLoginCommand.strEmail = "kakao";
        xLoginCommand.strGoogleImageURL = DGUTIL.CheckEmptyString(tKakao.strThumbnailImagePath, "http://images.example/user_image/sns_default_image.png");
        xLoginCommand.nQuickLogin = 1;
        xLoginCommand.strPassword = tKakao.n64KAkaoID.ToString(); ;
        xLoginCommand.Send();
    }

    /// <summary>
    /// Logout and unlink both end the application rather than returning to a login screen.
    /// </summary>
    public void JTOU_KakaoLogout(string strLogout)
    {
        Application.Quit();
    }

    public void JTOU_KakaoUnlink(string strUnlink)
    {
        Application.Quit();
    }

	public void JTOU_KakaoUpdateProfile(string strProfile)
	{
        LabelLog(strProfile);
	}

    public void JTOU_KakaoMsgBlocked(string strResult)
    {
        LabelLog2(strResult);
    }

    public void KakaoSignup()
    {
        activity.Call("UTOJ_KakaoSignup");
    }
    #endregion

    public AndroidJavaObject activity;

    /// <summary>
    /// Debug text buffers: LabelLog overwrites strLog2, and LabelLog2 appends a line to strLog, so
    /// "strLog" plus "x" becomes "strLog\nx".
    /// </summary>
    public string strLog = "strLog";
    public string strLog2 = "strLog2";

    #region InAppBilling

    public void InAppBillingInit(bool bDebug)
    {
        String strBase64 = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
        // Passes the license key string and the debug flag as the two arguments to the Java
        // method.
        activity.Call("InAppInit_U", new object[] { strBase64, bDebug });
    }

    void InAppInitResult_J(string strResult)
    {
        strLog = "InAppInitResult_J " + strResult;
    }

	public void SetBadgeCount(int nBadgeCount)
	{
		activity.Call("UTOJ_SetBadgeCount", new object[] { nBadgeCount });
	}
	
    public void InAppBuyItem(string strItemId)
    {
        activity.Call("InAppBuyItem_U", new object[] { strItemId});
    }

    /// <summary>
    /// The handler is subscribed before registering so it sees the completion of the push-ID send
    /// made later in JTOU_RegisterGCM. Calling this twice subscribes it twice.
    /// </summary>
    public void RegisterGCM(EventHandler xCallBackEvent)
    {
        m_cmdUserPushIDSet.Completed += xCallBackEvent;
        GCM.Register(Singleton<GCMMainScene>.Instance.GetSenderIDS());
    }

    public void AddProductReceiveEvent(EventHandler xCallBackEvent)
    {
        m_cmdBuyGoogleProduct.Completed += xCallBackEvent;
    }

    public void RemoveProductReceiveEvent(EventHandler xCallBackEvent)
    {
        m_cmdBuyGoogleProduct.Completed -= xCallBackEvent;
    }

    public void OpenAlbum()
    {
        // The file name is UID and time in seconds, for example UID 42 at 1000 gives
        // "42_1000.jpg".
        String strTime = string.Format("{0}_{1}.jpg", MainApp.instance.GamePlayer.GetUserUID(), MainApp.instance.GamePlayer.GetTimeSecond());
        activity.Call("UTOJ_OpenAlbum", strTime);
    }

    public void JTOU_RegisterGCM(String strPushID)
    {
        m_cmdUserPushIDSet.strUserPushID = strPushID;
        m_cmdUserPushIDSet.Send();
    }

    public void JTOU_UploadImage(String strImageFileName)
    {
    }

    /// <summary>
    /// Messages have the form "command;arg1;arg2" split on ';', and an empty message is skipped. A
    /// chat message needs at least three parts; parts 1 and 2 are URL-unescaped as UTF-8, so
    /// "hero_user/chatting_message;user1;hi%20there" shows "[user1] : hi there". Unknown commands
    /// open a popup titled with the command and holding the whole raw message.
    /// </summary>
    public void JTOU_RecvNotification(String strTestMsg)
    {
        if (strTestMsg != string.Empty)
        {
            char[] cData = new char[] { ';' };
            string[] strArgumentList = strTestMsg.Split(cData);
            string strCommand = strArgumentList[0];
            Debug.Log("strCommnad : " + strCommand);
            if (strCommand == "sns_subject/invite_ack")
            {
                Process_SubjectInviteAck(strArgumentList);
            }
            else if (strCommand == "hero_user/chatting_message")
            {
                if (strArgumentList.Length >= 3)
                {
                    string strChatStr = string.Empty;
                    strChatStr = string.Format("[{0}] : {1}", WWW.UnEscapeURL(strArgumentList[1], System.Text.Encoding.UTF8), WWW.UnEscapeURL(strArgumentList[2], System.Text.Encoding.UTF8));
                    (MainApp.instance.scene as MainScene).SetChatting(strChatStr);
                }
            }
            else
            {
                UICommonPopup xPopup = UICommonPopup.Create();
                xPopup.InitOneButtonPopup(strCommand, strTestMsg);
                xPopup.Open();
            }
        }
    }

    /// <summary>
    /// Returns early unless there are at least three parts and parts 1 and 2 both parse as
    /// integers.
    /// </summary>
    public void Process_SubjectInviteAck(string[] strArgumentList)
    {
        if (strArgumentList == null || strArgumentList.Length < 3)
            return;

        Int32 nSubjectID;
        Int32 nResult;
        if (Int32.TryParse(strArgumentList[1], out nSubjectID) == false || Int32.TryParse(strArgumentList[2], out nResult) == false)
            return;
    }

    void InAppBuyItemResult_J(string strResult)
    {
        strLog = strResult;
    }

    /// <summary>
    /// The consume result string becomes the buy command's Google data. LobbyReInit runs right
    /// after Send returns, without waiting for Completed.
    /// </summary>
    void InAppConsumeResult_J(string strResult)
    {
        strLog2 = strResult;
        m_cmdBuyGoogleProduct.SetGoogleData(strResult);
        m_cmdBuyGoogleProduct.Send();
        
        MainApp.instance.GamePlayer.LobbyReInit();
    }
    #endregion

    /// <summary>
    /// Asks the Java side to quit, unlike the Kakao logout handlers, which call Application.Quit
    /// directly.
    /// </summary>
    public void Exit()
    {
        activity.Call("quitApplication");
    }

    private void ApplicationQuit(String message)
    {
    }

    private void LabelLog(String message)
    {
        strLog2 = message;
    }

    private void LabelLog2(String message)
    {
        strLog = string.Format("{0}\n{1}", strLog, message);
    }

    /// <summary>
    /// Sends the current strLog2 contents, not the message, as a test log, then passes the message
    /// to SetConfig.
    /// </summary>
    private void LabelLog3(String message)
    {
        HEROTestLogCommand tlogCmd = new HEROTestLogCommand();

        tlogCmd.InitTestLogCommand(strLog2);
        tlogCmd.Send();

        Singleton<ConfigManager>.Instance.SetConfig(message);
    }

    public void TestLabelLog(String message)
    {
        LabelLog2(message);
    }

    void JTOU_MessageLog(String strMessage)
    {
        LabelLog(strMessage);
    }

    /// <summary>
    /// Handles completions of both the login command and the account change command. Both success
    /// paths store the user and server time, register the avatar data and force Korean. When
    /// nStartHeroSetID is 0 the user starts the tutorial, after a terms popup if strMail is
    /// "google".
    /// </summary>
    void OnLoginCommand_Completed(object sender, System.EventArgs e)
    {
        if (sender is HEROAuthLoginCommand)
        {
            HEROAuthLoginCommand xLoginCommand = (HEROAuthLoginCommand)sender;

            Response xBaseResponse = xLoginCommand.response;

            HEROAuthLoginResponse xResponse = xBaseResponse as HEROAuthLoginResponse;

            if (xResponse.strSuccess == "true")
            {
                MainApp.instance.GamePlayer.SetGameUser(xResponse.tUserData);
                MainApp.instance.GamePlayer.SetServerTime(xResponse.nServerTime);
                Singleton<DGUserImageDataManager>.Instance.AddUserImageData(xResponse.tUserData.nUserUID.ToString(), xResponse.tUserData.strGameNickName, xResponse.tUserData.strGoogleImageURL, xResponse.tUserData.nShareKakaoImage);
                
                Singleton<ConfigManager>.Instance.SetLanguage(DGDEFINE.LANGUAGE_KOREAN);
                if (xResponse.tUserData.nStartHeroSetID == 0)
                {
                    if (xResponse.tUserData.strMail == "google")
                    {
                        UITerms xTerms = UITerms.Create();
                        xTerms.Open();
                        // Closed is subscribed after Open, so the tutorial starts when the terms
                        // popup closes.
                        xTerms.Closed += OnStartTutorial;
                    }
                    else
                    {
                        OnStartTutorial(null, null);
                    }
                }
                else
                {
                    // A nonzero stored tutorial step skips the returning-user popup; int.Parse
                    // throws if the stored value is not numeric.
                    int nTutorialStep = int.Parse(Singleton<ConfigManager>.Instance.GetTutorialStep());
                    if (nTutorialStep == 0)
                    {
                        MainApp.instance.GamePlayer.tUserData.strSessionID = xResponse.tUserData.strSessionID;
                        UIQuickStorePopup xPopup = UIQuickStorePopup.Create();
                        // The body format gives "intro1\nintro2" + level + "intro3" + VIP +
                        // "intro4" with no added spaces, so level 12 and VIP 3 give
                        // "intro1\nintro212intro33intro4" after the first line break; a second
                        // line break comes before the last text.
                        xPopup.InitTwoButtonQuickStorePopup(Singleton<SpecManager>.Instance.GetText_Value("ui_login_first_user_title"), Singleton<SpecManager>.Instance.GetText_Value("ui_login_first_user_new"), Singleton<SpecManager>.Instance.GetText_Value("ui_login_first_user_no"), 54, 0,
                        string.Format("{0}\n{1}{2}{3}{4}\n{5}", Singleton<SpecManager>.Instance.GetText_Value("ui_login_first_user_title_introduce_1"),
                                                                Singleton<SpecManager>.Instance.GetText_Value("ui_login_first_user_title_introduce_2"),
                                                                xResponse.tUserData.nLevel,
                                                                Singleton<SpecManager>.Instance.GetText_Value("ui_login_first_user_title_introduce_3"),
                                                                xResponse.tUserData.nVipLevel,
                                                                Singleton<SpecManager>.Instance.GetText_Value("ui_login_first_user_title_introduce_4")),
                                                                new EventHandler(OnDeleteAccount), new EventHandler(OnNoAccount)); 
                        xPopup.Open();
                    }
                    else
                    {
                        UIDataLoading xDataLoading = UIDataLoading.Create();
                        xDataLoading.Open();
                    }
                }
            }
        }
        else if (sender is HEROHeroAccountChageCommand)
        {
            HEROHeroAccountChageCommand xLogoutCommand = (HEROHeroAccountChageCommand)sender;

            Response xBaseResponse = xLogoutCommand.response;

            HEROHeroAccountChageResponse xResponse = xBaseResponse as HEROHeroAccountChageResponse;

            if (xResponse.strSuccess == "true")
            {
                MainApp.instance.GamePlayer.SetGameUser(xResponse.tUserData);
                MainApp.instance.GamePlayer.SetServerTime(xResponse.nServerTime);
                Singleton<DGUserImageDataManager>.Instance.AddUserImageData(xResponse.tUserData.nUserUID.ToString(), xResponse.tUserData.strGameNickName, xResponse.tUserData.strGoogleImageURL, xResponse.tUserData.nShareKakaoImage);

                Singleton<ConfigManager>.Instance.SetLanguage(DGDEFINE.LANGUAGE_KOREAN);
                if (xResponse.tUserData.nStartHeroSetID == 0)
                {
                    if (xResponse.tUserData.strMail == "google")
                    {
                        UITerms xTerms = UITerms.Create();
                        xTerms.Open();
                        xTerms.Closed += OnStartTutorial;
                    }
                    else
                    {
                        OnStartTutorial(null, null);
                    }
                }
            }
        }
    }
    #region QUICKSTOREPOPUP
    /// <summary>
    /// Acts only when a GLUIButton raised the event. It closes that button's parent popup with 1,
    /// then opens a second confirmation that leads to OnNewAccount or OnReLogin.
    /// </summary>
    private void OnDeleteAccount(object sender, EventArgs e)
    {
        if (sender is GLUIButton)
        {
            ((sender as GLUIButton).parent as GLUIPopup).Close(1);
            UIQuickStorePopup xPopup = UIQuickStorePopup.Create();

            xPopup.InitTwoButtonQuickStorePopup(Singleton<SpecManager>.Instance.GetText_Value("ui_account_delete_title"), Singleton<SpecManager>.Instance.GetText_Value("ui_account_delete_button1"), Singleton<SpecManager>.Instance.GetText_Value("ui_account_delete_button2"), 54, 0, string.Format("{0}", Singleton<SpecManager>.Instance.GetText_Value("ui_account_delete_des")), new EventHandler(OnNewAccount), new EventHandler(OnReLogin)); 
            xPopup.Open();
        }
    }

    private void OnReLogin(object sender, EventArgs e)
    {

    }

    private void OnStartTutorial(object sender, EventArgs e)
    {
        MainApp.instance.GamePlayer.OpenTutorial(1);
        AudioManager.instance.PlayBgm("music_tutorial_1");
    }

    /// <summary>
    /// Saving tutorial step 1 makes later logins skip the returning-user popup and go straight to
    /// data loading.
    /// </summary>
    private void OnNoAccount(object sender, EventArgs e)
    {
        Singleton<ConfigManager>.Instance.SetTutorialStep(1);
        Singleton<DGUserImageDataManager>.Instance.AddUserImageData(MainApp.instance.GamePlayer.tUserData.nUserUID.ToString(), MainApp.instance.GamePlayer.tUserData.strGameNickName, MainApp.instance.GamePlayer.tUserData.strGoogleImageURL, MainApp.instance.GamePlayer.tUserData.nShareKakaoImage);

        Singleton<ConfigManager>.Instance.SetLanguage(DGDEFINE.LANGUAGE_KOREAN);

        UIDataLoading xDataLoading = UIDataLoading.Create();
        xDataLoading.Open();

    }

    private void OnNewAccount(object sender, EventArgs e)
    {
    }
    #endregion
}
