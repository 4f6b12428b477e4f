/*
 * Holds the signed-in player's client-side state and switches the screens of the main scene.
 * Server data such as user data, hero cards, items, stages, friends, formations, league decks and
 * message groups is kept in keyed SortedLists or fixed arrays made in the constructor, and most
 * Add methods insert or overwrite by key. Most screen openers treat m_nPlayerState as an index
 * into m_xCurrentPopup: they record the outgoing state with SetPrevPlayerState, hide that screen's
 * popup, switch state, and create the new popup once before reusing it. Time values are device
 * Unix seconds shifted by m_nServerTimeGap, which SetServerTime sets. Tutorial popups chain
 * through OnTutorialCloseEvent.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
public class DGGamePlayer
{
	//========================변경금지==========================//
	//========================기 본 정 보==========================//
	//============================================================//
	private int									m_nFPS;										// 게임 FPS
     
    public int                                  m_nUserPopupDepth;                          // 유저 팝업 뎁스.
	
	/// <summary>
	/// Seconds added to the device's UTC Unix time to get server time. SetServerTime writes it and
	/// GetTimeSecond adds it, so until a positive server time arrives it stays 0 and all timing
	/// follows the device clock.
	/// </summary>
	private int									m_nServerTimeGap;							// 2013.09.01 서버 시간 정보이다.
	//============================================================//
	//============================================================//
	//============================================================//
	
	//============================================================//
	//======================멀티플레이어 정보=========================//
	//============================================================//
	private int									m_nPlayerState;								
	/// <summary>
	/// State that was active before the latest screen switch. SetPrevPlayerState writes it, and
	/// OpenPrevStatePopup and OpenShortCut read it to go back to or hide that screen.
	/// </summary>
	private int									m_nPrevPlayerState;
	/// <summary>
	/// Starts false and is only read and written through bReloadData.
	/// </summary>
	private bool								m_bReloadData;
    public UILayerGoodsBar                      layerGoodsBar;
	//============================================================//
	//============================================================//
	//============================================================//

	//============================================================//
	//============================================================//
	//============================================================//
	private GLUIPopup[]							m_xCurrentPopup;
	//============================================================//
	
	//============================================================//
	//=========================전투 정보==========================//
	//============================================================//
    private GLUIPopup                           m_xBattleMain;
	//============================================================//
	//============================================================//
	//============================================================//
	
	//============================================================//
	//============================================================//
	//============================================================//
	public int									nPopUpCount;
	//============================================================//
	public string[]								m_strChattingMessage;							// 2013.08.25 채팅 메시지들 페이지가 이동되어도 유지 되어야 한다.

	public GLUIPopup                            m_xLastPopup;                                   // 2014.11.11 구글 로그인 및 페이스북 로그인 업데이트 완료 후 팝업을 보여달라고 한 패널 

	//============================================================//
    //========================유 저 정 보==========================//
	//============================================================//
	private string								m_strDeviceKey;								// 기기 ID

	/// <summary>
	/// Taken from SPEC_LEVEL.nMaxHeroNumber in SetGameUser, and only when the user's level rises
	/// and a valid level spec is found.
	/// </summary>
	private int									m_nMaxUserHeroCount;
    /// <summary>
    /// Stamina cap from the level spec. It is assigned only inside SetGameUser on a level increase,
    /// and GetUserLeftChargeTime clamps regenerated stamina to it, so it stays 0 until the first
    /// such update.
    /// </summary>
    private int                                 m_nMaxStamina;

	private SPEC_VIP							m_spec_Vip;										// Vip 스펙

	private STRUCT_USERDATA						m_tUserData;									// 글로벌 유저 정보
    /// <summary>
    /// Bought start packages keyed by product ID. AddStartPackagedData never overwrites an existing
    /// key, and IsBuyStartPackage tests only whether the key is present.
    /// </summary>
    private SortedList<string, STRUCT_STARTPACKGE> m_listStartPackageData;
	//============================================================//
	
	//============================================================//
	//============================================================//
	//============================================================//
	private SortedList<int, STRUCT_CARDDATA>	m_listCardData;														// 유저 영웅 카드 정보 리스트
	private SortedList<int, STRUCT_ITEM>		m_listItemData;														// 유저 장착 장비 정보 리스트
	private SortedList<int, STRUCT_STAGE>		m_listStage;														// 시나리오 및 몬스터 스테이지 클리어 정보
	//============================================================//
	//============================================================//
	//============================================================//
	
	//============================================================//
	//======================포메이션 정보=========================//
	//============================================================//
	private int									m_nSelectFormation = 1;
	/// <summary>
	/// 1-based index of the chosen league formation, the counterpart of m_nSelectFormation. It
	/// starts at 1 and its setter does not check the range.
	/// </summary>
	private int									m_nSelectLeagueFormation = 1;
	/// <summary>
	/// Twelve league formations. The formation checks read nine card UID slots from each, so every
	/// entry must hold at least nine slots.
	/// </summary>
	private STRUCT_LEAGUE_FORMATION[]			m_arrayLeagueFormation;
	/// <summary>
	/// Twelve regular formations. The formation checks and InitBattleFormationList read six card
	/// UID slots from each.
	/// </summary>
	private STRUCT_FORMATION[]					m_arrayFormation;
	//============================================================//
	//============================================================//
	//============================================================//

    //============================================================//
    //======================카카오톡 정보=========================//
    //============================================================//

    private SortedList<string, STRUCT_KAKAO_INVITE_FRIEND> m_listKakaoInviteFriend = new SortedList<string, STRUCT_KAKAO_INVITE_FRIEND>();
    /// <summary>
    /// Kakao friends who received something, keyed by UUID. GetDailyKakaoGiveCount counts those
    /// whose reset time has not yet passed.
    /// </summary>
    private SortedList<string, STRUCT_KAKAO_GIVE_FRIEND> m_listKakaoGiveFriend = new SortedList<string, STRUCT_KAKAO_GIVE_FRIEND>();

    /// <summary>
    /// Account data from the Kakao login. SetGameUser overwrites its nickname with the Google
    /// nickname on every user update, so the two stay equal after the first update.
    /// </summary>
    private STRUCT_KAKAO                        m_tKakao = new STRUCT_KAKAO();

    /// <summary>
    /// Starts true and is only read and written through bPhRequest.
    /// </summary>
    private bool                                m_bPhRequest = true;
    //============================================================//
    //============================================================//
    //============================================================//

    //============================================================//
    //======================쪽지 정보=========================//
    //============================================================//
    private STRUCT_MESSAGEGROUPDATA[]           m_tMessageGroupDataList;	
    //============================================================//
    //============================================================//
    //============================================================//

    //============================================================//
    //==================== 팝업 테스트 ========================//
    //============================================================//

    public List<GLUIPopup> m_listSubPopup = new List<GLUIPopup>();
    //============================================================//
    //============================================================//
    //============================================================//

    public DGGamePlayer()
    {
        m_bReloadData = false;
        // Fifty chat lines that survive screen changes. AddChatting shifts them so index 0 is the
        // newest line and the oldest one falls off the end.
        m_strChattingMessage = new string[50];
        m_nPlayerState = 0;
        // One slot per player state from 0 to 16. The Open methods index it with m_nPlayerState,
        // and CloseMainPopup checks the same bound of 17, so a new state number needs a bigger
        // array here.
        m_xCurrentPopup = new GLUIPopup[17];
        m_tUserData = new STRUCT_USERDATA();
        // Read once at construction from Unity's device identifier. No shown code changes it
        // afterwards.
        m_strDeviceKey = SystemInfo.deviceUniqueIdentifier;
        m_listCardData = new SortedList<int, STRUCT_CARDDATA>();
        m_listStage = new SortedList<int, STRUCT_STAGE>();
        m_listItemData = new SortedList<int, STRUCT_ITEM>();
        m_listStartPackageData = new SortedList<string, STRUCT_STARTPACKGE>();

        // Each formation is allocated and filled through the property setters, so the formation
        // checks can index any of the twelve entries without null checks.
        arrayFormation = new STRUCT_FORMATION[12];
        for (int i = 0; i < arrayFormation.Length; ++i)
        {
            arrayFormation[i] = new STRUCT_FORMATION();
        }

        arrayLeagueFormation = new STRUCT_LEAGUE_FORMATION[12];
        for (int i = 0; i < arrayLeagueFormation.Length; ++i)
        {
            arrayLeagueFormation[i] = new STRUCT_LEAGUE_FORMATION();
        }

        // Nine battle slots. InitBattleFormationList fills slots 0 to 5 from a regular formation
        // and slots 6 and up from the chosen friend's cards, while InitBattleLeagueFormationList
        // fills all nine from a league formation.
        nBattleFormationList = new int[9];
        for (int i = 0; i < nBattleFormationList.Length; ++i)
        {
            nBattleFormationList[i] = 0;
        }

        // Created here because its declaration further down has no initializer. Every friend
        // method relies on it being non-null.
        m_listFriendData = new SortedList<int, STRUCT_BATTLEFRIEND>();

        // Nine opponent deck entries. SetBattleDeckData places them by nPositionIndex - 1, and
        // GetLeageBattlUID reads entry 0.
        m_tBattleUserDeckData = new STRUCT_LEAGUEDECK[9];
        for (int i = 0; i < m_tBattleUserDeckData.Length; ++i)
        {
            m_tBattleUserDeckData[i] = new STRUCT_LEAGUEDECK();
        }

        // The player's own nine league deck entries, placed by SetLeagueDeckData the same 1-based
        // way.
        m_tLeagueDeckData = new STRUCT_LEAGUEDECK[9];
        for (int i = 0; i < m_tLeagueDeckData.Length; ++i)
        {
            m_tLeagueDeckData[i] = new STRUCT_LEAGUEDECK();
        }
    }

    #region KAKAO
    //======================================================================================>
    // 카카오톡 API.
    //======================================================================================>
    public void AddKakaoInviteFriend(STRUCT_KAKAO_INVITE_FRIEND tKakaoInviteFriend)
    {
        // Inserts the friend or replaces it by UUID. A repeated UUID therefore overwrites the
        // stored entry instead of making SortedList.Add throw.
        if (m_listKakaoInviteFriend.ContainsKey(tKakaoInviteFriend.strUUID) == false)
        {
            m_listKakaoInviteFriend.Add(tKakaoInviteFriend.strUUID, tKakaoInviteFriend);
        }
        else
        {
            m_listKakaoInviteFriend[tKakaoInviteFriend.strUUID] = tKakaoInviteFriend;
        }
    }

    /// <summary>
    /// Returns null for an unknown UUID rather than letting the indexer throw KeyNotFoundException.
    /// </summary>
    public STRUCT_KAKAO_INVITE_FRIEND GetKakaoInviteFriend(string strKey)
    {
        if (m_listKakaoInviteFriend.ContainsKey(strKey) == false)
        {
            return null;
        }

        return m_listKakaoInviteFriend[strKey];
    }

    public int GetKakaoInviteCount()
    {
        int iCounter = 0;

        // Adds up nInviteCount over every stored invite friend. For example, friends with counts
        // 1, 0 and 2 give 3, and an empty list gives 0.
        for (int i = 0; i < m_listKakaoInviteFriend.Count; ++i)
        {
            iCounter += m_listKakaoInviteFriend.Values[i].nInviteCount;
        }

        return iCounter;
    }

    public void AddKakaoGiveFriend(STRUCT_KAKAO_GIVE_FRIEND tKakaoGiveFriend)
    {
        if (m_listKakaoGiveFriend.ContainsKey(tKakaoGiveFriend.strUUID) == false)
        {
            m_listKakaoGiveFriend.Add(tKakaoGiveFriend.strUUID, tKakaoGiveFriend);
        }
        else
        {
            m_listKakaoGiveFriend[tKakaoGiveFriend.strUUID] = tKakaoGiveFriend;
        }
    }

    public STRUCT_KAKAO_GIVE_FRIEND GetKakaoGiveFriend(string strKey)
    {
        if (m_listKakaoGiveFriend.ContainsKey(strKey) == false)
        {
            return null;
        }

        return m_listKakaoGiveFriend[strKey];
    }

    public int GetDailyKakaoGiveCount()
    {
        int iCounter = 0;

        for (int i = 0; i < m_listKakaoGiveFriend.Count; ++i)
        {
            // Counts a friend only while its nNextResetTime is later than server time. For
            // example, a reset time of 1000 counts at server time 900 but not at 1000.
            // GetTimeSecond is called once per entry.
            if (m_listKakaoGiveFriend.Values[i].nNextResetTime > GetTimeSecond())
            {
                iCounter++;
            }
        }

        return iCounter;
    }

    public void SetKakao(STRUCT_KAKAO tkakao)
    {
        // Replaces the whole record, so values stored earlier by SetGameUser, such as the
        // nickname, are lost until the next user update.
        m_tKakao = tkakao;
    }

    public long GetKakaUserID()
    {
        return m_tKakao.n64KAkaoID;
    }
    public string GetKakaoNickName()
    {
        return m_tKakao.strNickname;
    }

    public string GetKakaoCode()
    {
        return m_tKakao.strCode;
    }

    public string GetKakaoAccesstoken()
    {
        return m_tKakao.strAccessToken;
    }

    public string GetKakaoRefreshToken()
    {
        return m_tKakao.strRefreshToken;
    }

    public string GetKakaoThumbnailImagePath()
    {
        return m_tKakao.strThumbnailImagePath;
    }

    public string GetKakaoProfileImagePath()
    {
        return m_tKakao.strProfileImagePath;
    }

    public int GetKakaoServiceUserID()
    {
        return m_tKakao.nServiceUserID;
    }

    public int GetKakaoRemainGroupMsgCount()
    {
        return m_tKakao.nRemainGroupMsgCount;
    }

    public int GetKakaoRemainInviteCount()
    {
        return m_tKakao.nRemainInviteCount;
    }

    public bool GetKakaoMsgBlocked()
    {
        // Only the exact lowercase string "true" returns true. "True", null or any other value
        // returns false.
        if (m_tKakao.strMsgBlocked == "true")
        {
            return true;
        }

        return false;
    }

    #endregion

    //======================================================================================
    // 2013.07 new게임 정보 가지고오기
    //=====================================================================================>
    #region INT
	public int GetFPS()
	{
		return m_nFPS;
	}

    public void SetFps( int nFps )
	{
        m_nFPS = nFps;
	}

    public int nServerTimeGap
    {
        get
        {
            return m_nServerTimeGap;
        }
    }

    public int GetPlayerState()
    {
        return m_nPlayerState;
    }

	public int GetPrevPlayerState()
    {
        return m_nPrevPlayerState;
    }

    public void SetPrevPlayerState(int nPlayerState)
    {
        // Logs and stores the state only when it changes, so repeating the current previous state
        // does nothing and prints nothing.
        if (m_nPrevPlayerState != nPlayerState)
        {
            Debug.Log(string.Format("SetPrevPlayState {0}", nPlayerState));
            m_nPrevPlayerState = nPlayerState;
        }
    }

    #endregion
    #region BOOL
    public bool bPhRequest
    {
        get
        {
            return m_bPhRequest;
        }

        set
        {
            m_bPhRequest = value;
        }
    }

    public bool bReloadData
    {
        get
        {
            return m_bReloadData;
        }

        set
        {
            m_bReloadData = value;
        }
    }
    #endregion
    #region GLUIPopup
    /// <summary>
    /// A replacement array needs at least 17 entries, because the Open methods index it by state
    /// numbers up to 16.
    /// </summary>
    public GLUIPopup[] xCurrentPopup
	{
		get
		{
			return m_xCurrentPopup;
		}
		
		set
		{
			m_xCurrentPopup = value;
		}
	}

    private GLUIPopup xBattleMain
    {
        get
        {
            return m_xBattleMain;
        }

        set
        {
            m_xBattleMain = value;
        }
    }
    #endregion
    #region STRING
    public string[] strChattingMessage
    {
        get
        {
            // Returns the stored array itself, so callers that write into it change the shared
            // chat history.
            return m_strChattingMessage;
        }
    }
    #endregion
    #region LIST

    public List<GLUIPopup> listSubPopup
    {
        get
        {
            return m_listSubPopup;
        }
    }

    public void AddSubPopup( GLUIPopup xPopup )
    {
        // Duplicates are not checked, and a popup added twice is closed twice by CloseSubPopup.
        m_listSubPopup.Add( xPopup );
    }

    public void CloseSubPopup()
    {
        // Closes the popups from the last one added back to the first. It does not remove them one
        // by one; the whole list is emptied afterwards.
        for( int i = m_listSubPopup.Count - 1 ; i >= 0 ; --i )
        {
            m_listSubPopup[i].Close( 10 );
        }

        m_listSubPopup.Clear();
        Debug.Log( "_+_+_+" + m_listSubPopup.Count );
    }

    #endregion
    #region STRUCT_SIMPLESHOP
    private STRUCT_SIMPLESHOP                   m_tSimpleShopData = new STRUCT_SIMPLESHOP();

    public STRUCT_SIMPLESHOP getUserSimpleShopData()
    {
        // Returns the stored instance, so callers edit the shared shop data directly.
        return m_tSimpleShopData;
    }
    #endregion
    #region SPEC
    public int GetUserMaxStamina()
    {
        // Stays 0 until SetGameUser sees a level rise with a valid level spec.
        return m_nMaxStamina;
    }

	public SPEC_VIP GetSpecVip()
	{
		// Null until SetGameUser finds a VIP spec. The formation index helpers and the stamina
		// shortcut use it without a null check.
		return m_spec_Vip;
	}
	#endregion
    #region STRUCT_USERDATA
    public STRUCT_USERDATA tUserData
	{
		get
		{
			return m_tUserData;
		}
	}

    // 2014.01.22 유저 정보 셋팅.
    /// <summary>
    /// 2014.01.22 유저 정보를 셋팅 합니다. 유저 레벨업시 효과음을 표시합니다.
    /// </summary>
    public void SetGameUser(STRUCT_USERDATA tUser)
    {
        // A null user is ignored and nothing changes, including the VIP spec and the Kakao
        // nickname.
        if (tUser != null)
        {
            // 2014.01.23 유저 레벨 정보 비교 하여 증가되었으면 팝업(캐릭터 카드에 넣을 수 있는 최대 수)를 수정 .
            if (m_tUserData.nLevel < tUser.nLevel)
            {
                // The stored m_tUserData still holds the old values here, so this level comparison
                // and the VIP comparison below see the state before the update. On the first call
                // they compare against a default STRUCT_USERDATA.
                SPEC_LEVEL specLevel = Singleton<SpecManager>.Instance.GetSpec_Level(tUser.nLevel);
                // Saved before the cap changes so the level-up display can show both the old and
                // the new stamina cap.
                int nPrevStaminaCount = m_nMaxStamina;

                // The caps change only when a spec is found with a positive nLevelIndex. Otherwise
                // the old caps stay in place.
                if (specLevel != null && specLevel.nLevelIndex > 0)
                {
                    m_nMaxUserHeroCount = specLevel.nMaxHeroNumber;
                    m_nMaxStamina = specLevel.nMaxStamina;
                }

                // The level-up display is skipped when the old level is 0, as on the first user
                // load. For example, 0 to 5 only sets the caps, while 5 to 6 calls SetLevelUp(5,
                // 6, oldCap, newCap).
                if (m_tUserData.nLevel > 0)
                {
                    ((MainApp.instance.scene as MainScene)).SetLevelUp(m_tUserData.nLevel, tUser.nLevel, nPrevStaminaCount,m_nMaxStamina);
                }
            }

            // Looks up a VIP spec when the VIP level rises or no spec is loaded yet, so the first
            // valid update always loads one. A lower VIP level keeps the spec already held.
            if (m_tUserData.nVipLevel < tUser.nVipLevel || m_spec_Vip == null)
            {
                SPEC_VIP specVip = Singleton<SpecManager>.Instance.GetSpec_Vip(tUser.nVipLevel);

                // 2014.02.20 tUser.nVipLevel 에 대한 스펙이 없는 에러 방지
                if (specVip != null && specVip.nVipGrade >= 0)
                {
                    // A missing spec or a negative grade falls through to the log below, leaving
                    // m_spec_Vip as it was, which may still be null.
                    m_spec_Vip = specVip;
                }
                else
                {
                    DGDEFINE.LOG("SetGameUser // error vip value");
                }
            }
           
            // Replaced only after the comparisons above, which need the previous values.
            m_tUserData = tUser;

            // 2015.06.26 카카오 닉네임 구글닉네임과 통일.
            m_tKakao.strNickname = tUser.strGoogleNickname;

            // 2015.11.05 유저 이미지 데이터 추가(구글, 카카오).
            Singleton<DGUserImageDataManager>.Instance.AddUserImageData(  m_tUserData.nUserUID.ToString(),m_tUserData.strGameNickName,  m_tUserData.strGoogleImageURL, m_tUserData.nShareKakaoImage);
        }
    }
    #endregion
    #region GET
    public void SetDataLoading(bool bLoading)
    {

        // Skips the loading display in state 0, which OpenLogin sets, in any lower value, and in
        // state 14, which OpenBaseLoader sets.
        if (m_nPlayerState < 1 || m_nPlayerState == 14)
        {
            return;
        }

        ((MainApp.instance.scene as MainScene)).SetLoading(bLoading);

    }

    public int GetDailyNextResetTime()
	{
		return m_tUserData.nDailyNextResetTime;
	}

	public int GetUserStamina()
	{
		return m_tUserData.nStamina;
	}

	public int GetUserLevel()
	{
		return m_tUserData.nLevel;
	}

	public int GetUserGold()
	{
		return m_tUserData.nGold;
	}

    public int GetFriendShip()
    {
        return m_tUserData.nFriendShip;
    }

	public int GetUserRuby()
	{
		return m_tUserData.nUserRuby;
	}

	public int GetUserShopFirstItem()
	{
		return m_tUserData.nShopFirstBuyItem;
	}

	public int GetUserDailyID()
	{
		return m_tUserData.nDailyID;
	}

	public int GetUserDailyCount()
	{
		return m_tUserData.nDailyCheckCount;
	}

	public int GetUserDailyResetTime()
	{
        return m_tUserData.nDailyNextResetTime;
	}

	public int GetUserStamaniaChargeTime()
	{
		return m_tUserData.nLastStaminaTime;
	}

    public int GetUserHeroInventoryCount()
    {
        return m_tUserData.nHeroInventoryCount;
    }

	public int GetUserVIPPoint()
	{
		return m_tUserData.nVipExp;

	}

    // 2014.09.01 스테미나 회복 시간 구하기.
    public int GetUserLeftChargeTime()
    {
        // Counts whole 180-second periods since the last charge, in server seconds. Integer
        // division drops the remainder, so 400 elapsed seconds give 2. This getter also writes
        // stamina and charge time.
        int time = (this.GetTimeSecond() - m_tUserData.nLastStaminaTime) / 180;

        if (time > 0)
        {
            // Moves the charge timestamp forward by the counted periods only, not to the present,
            // so leftover seconds carry into the next period. For example, a last charge of 1000
            // at time 1400 becomes 1360.
            m_tUserData.nLastStaminaTime = m_tUserData.nLastStaminaTime + 180 * time;

            // Adds one stamina per period but clamps at m_nMaxStamina. The clamp sets stamina to
            // the cap even if it was above the cap before.
            if (m_tUserData.nStamina + time > m_nMaxStamina)
            {
                m_tUserData.nStamina = (int)m_nMaxStamina;
            }
            else
            {
                m_tUserData.nStamina = m_tUserData.nStamina + time;
            }
        }
        // Returns the seconds already spent in the current period. After the catch-up this is 0 to
        // 179; the 1400/1360 case gives 40. If the clock is behind the last charge, nothing is
        // credited and the result is negative.
        return this.GetTimeSecond() - m_tUserData.nLastStaminaTime;

    }

    public int GetUserHeroInventory()
    {
        return m_tUserData.nHeroInventoryCount;
    }

    public int GetUserTutorial()
    {
        return m_tUserData.nTutorial;
    }
	public void SetUserLeagueRanking(int nLeagueRanking)
	{
		m_tUserData.nLeagueRanking = nLeagueRanking;
	}
    public int GetUserUID()
    {
        return m_tUserData.nUserUID;
    }

    public string GetGoogleNickname()
    {
        return m_tUserData.strGoogleNickname;
    }

    public int LanguageCode()
    {
        return m_tUserData.nLanguageCode;
    }

    // 2014.06.16 게임 스타트 상품을 구입한 상품인지 확인 하기 위한 리스트
    public SortedList<string, STRUCT_STARTPACKGE> listStartPackageData
    {
        get
        {
            return m_listStartPackageData;
        }

        set
        {
            m_listStartPackageData = value;
        }
    }

    // 2014.06.16 게임 스타트 상품을 구입한 상품 으로 데이터 추가.
    public void AddStartPackagedData(string strProductID, STRUCT_STARTPACKGE tStartPackageData)
    {
        // 2014.06.16 혹시나 중복으로 얻어왔을 경우를 위해.
        if (m_listStartPackageData.ContainsKey(strProductID) == false)
        {
            // A product already present keeps its first record, and later data for it is dropped
            // silently.
            m_listStartPackageData.Add(strProductID, tStartPackageData);
        }
    }

    // 2014.06.16 게임 스타트 상품을 구입 하였는지 체크 하기 위해.
    public bool IsBuyStartPackage(string strProductID)
    {
        // Tests only the key, so the stored package data plays no part in the answer.
        if(m_listStartPackageData.ContainsKey(strProductID) == false)
        {
            return false;
        }

        return true;
    }
	#endregion
	//------------------------------------------------------------>

	//<------------------------------------------------------------
	#region LIST_UserCardData
	public SortedList<int, STRUCT_CARDDATA> listCardData
	{
		get
		{
			return m_listCardData;
		}
		set
		{
			m_listCardData = value;
		}
	}

    public void AddUserCardData(int nCardUID, STRUCT_CARDDATA tHeroCardData)
    {
        // Inserts a new card or replaces the card stored under that UID.
        if (m_listCardData.ContainsKey(nCardUID) == false)
        {
            m_listCardData.Add(nCardUID, tHeroCardData);
        }
        else
        {
            m_listCardData[nCardUID] = tHeroCardData;

            // InitBaseInfo runs on the replacing card only; a first insert does not call it.
            m_listCardData[nCardUID].InitBaseInfo();
        }
    }

    public STRUCT_CARDDATA GetHeroCard(int nHeroUID)
    {
        if (m_listCardData.ContainsKey(nHeroUID))
        {
            return m_listCardData[nHeroUID];
        }

        return null;
    }

	public int GetItemID(int nCardUID, int nSlotIndex)
	{
		int nItemID = 0;
		
		// Slots are 1-based from 1 to 5 and map to nItemID[0] to nItemID[4]; for example, slot 1
		// reads nItemID[0]. An out-of-range slot or an unknown card returns 0.
		if(nSlotIndex > 0 && nSlotIndex < 6 && m_listCardData.ContainsKey(nCardUID))
		{
			nItemID = m_listCardData[nCardUID].nItemID[nSlotIndex - 1];
		}
		
		return nItemID;
	}

	public int IsAbleHeroInventory()
	{
        if (m_tUserData == null)
        {
            return 0;
        }
		// Free hero slots, computed as capacity minus owned cards. For example, 50 slots and 47
		// cards give 3, and the result goes negative when more cards are held than the capacity
		// allows. It returns 0 only when the user data is null.
		return m_tUserData.nHeroInventoryCount - m_listCardData.Count;
	}

    public int GetHeroCardCount()
    {
        return m_listCardData.Count;
    }
    #endregion
	#region LIST_UserItemData
	public SortedList<int, STRUCT_ITEM> listItemData
	{
		get
		{
			return m_listItemData;
		}
		set
		{
			m_listItemData = value;
		}
	}

	//<-------------------------------------------------------------------- 아이템 관련
	public int GetItemCount(int nItemID)
	{
		int nItemCount = 0;
		
		// Scans the entries by spec item ID, not by the UID key, and returns the count of the
		// first match. It returns 0 when nothing matches or the list is empty.
		for(int i=0;i<m_listItemData.Count;++i)
		{
			if( m_listItemData.Values[i].specItem.nItemID == nItemID )
			{
				nItemCount = m_listItemData.Values[i].nItemCount;
				break;
			}
		}
		
		return nItemCount;
	}

    public STRUCT_ITEM Get_Struct_Item(int nItemUID)
    {
        // Returns null for an unknown UID instead of throwing.
        if (listItemData.ContainsKey(nItemUID) == false)
        {
            return null;
        }

        return listItemData[nItemUID];
    }

	public void DeleteItem(int nItemID, int nItemCount)
	{
		for(int i=0;i<m_listItemData.Count;++i)
		{
			if( m_listItemData.Values[i].specItem.nItemID == nItemID )
			{
				// The count left after use decides the outcome. For example, holding 3 and using 3
				// removes the entry, while using 2 leaves 1. Only the first entry with that item
				// ID is touched, and an unknown ID does nothing.
				int nLeftNumber = m_listItemData.Values[i].nItemCount - nItemCount;
				if( nLeftNumber < 1 )
				{
					m_listItemData.RemoveAt(i);
				}
				else
				{
					// The stored object is changed in place. STRUCT_ITEM is a reference type,
					// since Get_Struct_Item can return null for it, so Values[i] is that same
					// object.
					m_listItemData.Values[i].nItemCount = nLeftNumber;
				}
				break;
			}
		}
	}


	public void AddUserItemData(int nItemUID, STRUCT_ITEM tHeroItemData)
	{
		// Inserts a new item or replaces the item stored under that UID, without any count
		// merging.
		if (m_listItemData.ContainsKey(nItemUID) == false)
		{
			m_listItemData.Add(nItemUID, tHeroItemData);
		}
		else
		{
			m_listItemData[nItemUID] = tHeroItemData;
		}
	}

	#endregion

    public STRUCT_CARDDATA GetUserCardData(int nCardUID)
    {
        if (m_listCardData.ContainsKey(nCardUID))
        {
            return m_listCardData[nCardUID];
        }

        // Same lookup as GetHeroCard, but a miss is also logged with the UID before returning
        // null.
        Debug.Log(string.Format("GetUserCardData ContainsKey is false. {0}", nCardUID));
        return null;
	}
	#region LIST_Stage
	public SortedList<int, STRUCT_STAGE> listStage
	{
		get
		{
			return m_listStage;
		}
		set
		{
			m_listStage = value;
		}
	}

	public void AddStageData(int nStageUID, STRUCT_STAGE tStage)
	{
		// Inserts the stage or replaces it by UID, so the newest clear data for a stage is the one
		// kept.
		if (m_listStage.ContainsKey(nStageUID) == false)
		{
			m_listStage.Add(nStageUID, tStage);
		}
		else
		{
			m_listStage[nStageUID] = tStage;
		}
	}

    public STRUCT_STAGE GetStageData(int nStageUID)
    {
        if (m_listStage.ContainsKey(nStageUID) == true)
        {
            return m_listStage[nStageUID];
        }

        // An unknown stage gets a fresh default STRUCT_STAGE instead of null. Callers can read its
        // fields without a null check, and the new object is not stored.
        STRUCT_STAGE tStage = new STRUCT_STAGE();
        return tStage;
    }

    public bool IsUserCard(int nCardUID)
    {
        return m_listCardData.ContainsKey(nCardUID);
    }

    public int GetScenarioTotaclClearGrade(int nScenarioID)
    {
        int nTotalGrade = 0;
        // Adds nClearGrade over every stored stage of the scenario. For example, stages with
        // grades 3, 2 and 3 total 8, and a scenario with no stored stages gives 0.
        for (int i = 0; i < listStage.Count; ++i)
        {
            if (listStage.Values[i].nScenarioID == nScenarioID)
            {
                nTotalGrade += listStage.Values[i].nClearGrade;
            }
        }

        return nTotalGrade;
    }
	#endregion
	//------------------------------------------------------------>

    //<------------------------------------------------------->

	#region Formation Info
	//<-------------------------------------------------------------------- Formation 관련



	//<-------------------------현재 사용 중인 포메이션

	
	
	public int GetSelectFormation()
	{
		return m_nSelectFormation;
	}
	
	public void SetSelectFormation(int nSelectFormation)
	{
		// Stored without range checks. The formation code elsewhere expects 1-based indexes from 1
		// to 12.
		m_nSelectFormation = nSelectFormation;
	}
	
	public int GetSelectLeagueFormation()
	{
		return m_nSelectLeagueFormation;
	}
	
	public void SetLeagueSelectFormation(int nSelectFormation)
	{
		m_nSelectLeagueFormation = nSelectFormation;
	}

	//<-------------------------리그포메이션
	public STRUCT_LEAGUE_FORMATION[] arrayLeagueFormation
	{
		get
		{
			return m_arrayLeagueFormation;
		}
		
		set
		{
			m_arrayLeagueFormation = value;
		}
	}
	
	public int GetLeagueFormationSetOrderIndex(int nCardUID, int nFormationIndex = -1)
	{
		// Returns 1 when IsLeagueFormationCard finds the card, checking all league formations for
		// -1 or a single formation for 1 to 12. Any other index, 99 included, returns 0 here.
		if(nFormationIndex == -1 || (nFormationIndex >= 1 && nFormationIndex <= 12) )
		{
			if (IsLeagueFormationCard(nCardUID, nFormationIndex) == true)
			{
				return 1;
			}
		}

		return 0;
	}
	
	/// <summary>
	/// Works in two passes on the same index: the first covers the nine-slot league formations and
	/// the second the six-slot regular ones. For -1 or 1 to 12, the card is found if it sits in
	/// either kind, and -1 also matches any UID in nUserHeroUID. Index 98 reaches only the second
	/// pass, and 99 reads the battle list.
	/// </summary>
	public bool IsAllFormationCard(int nCardUID, int nFormationIndex = -1)
	{
		// 2014.01.14 현재 포메이션에 적용될 수 있는 모든 포메이션에서 사용 여부를 확인
		if (nFormationIndex == -1)
		{
			for (int i = 0; i < m_tUserData.nUserHeroUID.Length; ++i)
			{
				if (m_tUserData.nUserHeroUID[i] == nCardUID)
				{
					return true;
				}
			}
			
			for (int i = 0; i < m_arrayLeagueFormation.Length; ++i)
			{
				for (int j = 0; j < 9; ++j)
				{
					if (m_arrayLeagueFormation[i].nFormationCardUID[j] == nCardUID)
					{
						return true;
					}
				}
			}
			
		}
		// 2014.01.14 전체 포메이션이지만 특정 포메이션에서 사용 여부를 확인 (99:우편함, 100:친구결투)
		else if (nFormationIndex >= 1 && nFormationIndex <= 12)
		{
			for (int i = 0; i < 9; ++i)
			{
				if (m_arrayLeagueFormation[nFormationIndex - 1].nFormationCardUID[i] == nCardUID)
				{
					return true;
				}
			}
		}
		else if(nFormationIndex == 99)
		{
            // Index 99 reads the battle slot list of the GamePlayer held by MainApp.instance.
            for (int i = 0; i < MainApp.instance.GamePlayer.nBattleFormationList.Length; ++i)
            {
                if (MainApp.instance.GamePlayer.nBattleFormationList[i] == nCardUID)
                {
                    return true;
                }
            }
		}

        if (nFormationIndex == -1 )
        {
            for (int i = 0; i < m_tUserData.nUserHeroUID.Length; ++i)
            {
                if (m_tUserData.nUserHeroUID[i] == nCardUID)
                {
                    return true;
                }
            }

            for (int i = 0; i < m_arrayFormation.Length; ++i)
            {
                for (int j = 0; j < 6; ++j)
                {
                    if (m_arrayFormation[i].nFormationCardUID[j] == nCardUID)
                    {
                        return true;
                    }
                }
            }

        }
        else if (nFormationIndex >= 1 && nFormationIndex <= 12)
        {
            for (int i = 0; i < 6; ++i)
            {
                if (m_arrayFormation[nFormationIndex - 1].nFormationCardUID[i] == nCardUID)
                {
                    return true;
                }
            }
        }
        else if (nFormationIndex == 98)
        {
            // Index 98 checks only the first three entries of nUserHeroUID, so that array must
            // hold at least three.
            for (int i = 0; i < 3; ++i)
            {
                if (m_tUserData.nUserHeroUID[i] == nCardUID)
                {
                    return true;
                }
            }
        }
        else if (nFormationIndex == 99)
        {
            for (int i = 0; i < MainApp.instance.GamePlayer.nBattleFormationList.Length; ++i)
            {
                if (MainApp.instance.GamePlayer.nBattleFormationList[i] == nCardUID)
                {
                    return true;
                }
            }
        }

        return false;
	}
	
	/// <summary>
	/// Same as the league half of IsAllFormationCard. -1 checks nUserHeroUID and all twelve
	/// nine-slot league formations, 1 to 12 checks one formation, 99 checks the battle list, and
	/// anything else returns false.
	/// </summary>
	public bool IsLeagueFormationCard(int nCardUID, int nFormationIndex = -1)
	{
		// 2014.01.14 현재 포메이션에 적용될 수 있는 모든 포메이션에서 사용 여부를 확인
		if (nFormationIndex == -1)
		{
			for (int i = 0; i < m_tUserData.nUserHeroUID.Length; ++i)
			{
				if (m_tUserData.nUserHeroUID[i] == nCardUID)
				{
					return true;
				}
			}
			
			for (int i = 0; i < m_arrayLeagueFormation.Length; ++i)
			{
				for (int j = 0; j < 9; ++j)
				{
					if (m_arrayLeagueFormation[i].nFormationCardUID[j] == nCardUID)
					{
						return true;
					}
				}
			}
			
		}
		// 2014.01.14 전체 포메이션이지만 특정 포메이션에서 사용 여부를 확인 (99:우편함, 100:친구결투)
		else if (nFormationIndex >= 1 && nFormationIndex <= 12)
		{
			for (int i = 0; i < 9; ++i)
			{
				if (m_arrayLeagueFormation[nFormationIndex - 1].nFormationCardUID[i] == nCardUID)
				{
					return true;
				}
			}
		}
		else if(nFormationIndex == 99)
		{
            for (int i = 0; i < MainApp.instance.GamePlayer.nBattleFormationList.Length; ++i)
            {
                if (MainApp.instance.GamePlayer.nBattleFormationList[i] == nCardUID)
                {
                    return true;
                }
            }
		}

		return false;
	}
	
	public int GetNextLeaugeFormationIndex(int nFormationIndex)
	{
		// Wraps past the VIP's league formation count back to 1. With a count of 3, index 2 gives
		// 3 and index 3 gives 1. It needs a loaded VIP spec.
		int nNextFormation = nFormationIndex + 1;
		
		if(nNextFormation > MainApp.instance.GamePlayer.GetSpecVip().nLeagueForamtionCount)
		{
			nNextFormation = 1;
		}
		
		
		return nNextFormation;
	}
	
	public int GetPrevLeaugeFormationIndex(int nFormationIndex)
	{
		// Wraps below 1 up to the VIP's league formation count. With a count of 3, index 1 gives
		// 3.
		int nPrevFormation = nFormationIndex - 1;
		
		if(nPrevFormation < 1)
		{
			nPrevFormation = MainApp.instance.GamePlayer.GetSpecVip().nLeagueForamtionCount;
		}
		
		return nPrevFormation;
	}
	


	//<-------------------------대흥단 포메이션
	public STRUCT_FORMATION[] arrayFormation
	{
		get
		{
			return m_arrayFormation;
		}
		
		set
		{
			m_arrayFormation = value;
		}
	}
	
	/// <summary>
	/// Regular-formation counterpart with six slots per formation. -1 checks nUserHeroUID and every
	/// formation, 1 to 12 one formation, 98 the first three hero UIDs, and 99 the battle list.
	/// </summary>
	public bool IsFormationCard(int nCardUID, int nFormationIndex = -1)
	{
		// 2013.09.14 현재 포메이션에 적용될 수 있는 모든 포메이션에서 사용 여부를 확인
		if (nFormationIndex == -1)
		{
			for (int i = 0; i < m_tUserData.nUserHeroUID.Length; ++i)
			{
				if (m_tUserData.nUserHeroUID[i] == nCardUID)
				{
					return true;
				}
			}

			for (int i = 0; i < m_arrayFormation.Length; ++i)
			{
				for (int j = 0; j < 6; ++j)
				{
					if (m_arrayFormation[i].nFormationCardUID[j] == nCardUID)
					{
						return true;
					}
				}
			}

		}
		// 2013.09.14 전체 포메이션이지만 특정 포메이션에서 사용 여부를 확인 (99:우편함, 100:친구결투)
		else if (nFormationIndex >= 1 && nFormationIndex <= 12)
		{
			for (int i = 0; i < 6; ++i)
			{
				if (m_arrayFormation[nFormationIndex - 1].nFormationCardUID[i] == nCardUID)
				{
					return true;
				}
			}
		}
		else if (nFormationIndex == 98)
		{
			for (int i = 0; i < 3; ++i)
			{
				if (m_tUserData.nUserHeroUID[i] == nCardUID)
				{
					return true;
				}
			}
		}
		else if(nFormationIndex == 99)
		{
            for (int i = 0; i < MainApp.instance.GamePlayer.nBattleFormationList.Length; ++i)
            {
                if (MainApp.instance.GamePlayer.nBattleFormationList[i] == nCardUID)
                {
                    return true;
                }
            }
		}
		
		return false;
	}
	
	
	public int GetNextFormationIndex(int nFormationIndex)
	{
		// Wraps past the VIP's regular formation count back to 1. With a count of 4, index 4 gives
		// 1.
		int nNextFormation = nFormationIndex + 1;
		
		if(nNextFormation > MainApp.instance.GamePlayer.GetSpecVip().nFormationCount)
		{
			nNextFormation = 1;
		}
		
		
		return nNextFormation;
	}
	
	public int GetPrevFormationIndex(int nFormationIndex)
	{
		// Wraps below 1 up to the VIP's regular formation count. With a count of 4, index 1 gives
		// 4.
		int nPrevFormation = nFormationIndex - 1;
		
		if(nPrevFormation < 1)
		{
			nPrevFormation = MainApp.instance.GamePlayer.GetSpecVip().nFormationCount;
		}
		
		return nPrevFormation;
	}

	public int GetFormationSetOrderIndex(int nCardUID, int nFormationIndex = -1)
	{
        // Result codes: 2 means the chosen battle friend owns the card (index 99 only), 1 means
        // IsFormationCard finds it, and 0 means neither. Indexes outside -1, 1 to 12, 98 and 99
        // give 0.
        if (nFormationIndex == -1 || (nFormationIndex >= 1 && nFormationIndex <= 12))
        {
            if (IsFormationCard(nCardUID, nFormationIndex) == true)
            {
                return 1;
            }
        }
        else if (nFormationIndex == 98)
        {
            if (IsFormationCard(nCardUID, nFormationIndex) == true)
            {
                return 1;
            }
        }
        else if (nFormationIndex == 99)
        {
            // A friend counts as chosen only with non-null user data and a nonzero UID. The friend
            // check comes first, so a friend's card reports 2 even if the same UID is also in the
            // battle list.
            if (m_tCurrentBattleFriend != null && m_tCurrentBattleFriend.tUserData != null && m_tCurrentBattleFriend.tUserData.nUserUID != 0)
            {
                for (int i = 0; i < m_tCurrentBattleFriend.tCardData.Length; ++i)
                {
                    if (m_tCurrentBattleFriend.tCardData[i].nCardUID == nCardUID)
                    {
                        return 2;
                    }
                }
            }

            // 2014.01.14 여기는 대흥단 포메이션 설정에 대한 체크 이고 친구목록의 포메이션 설정 체크는 별도로 되므로 위에  체크확인 후 리턴한다
            if (IsFormationCard(nCardUID, nFormationIndex) == true)
            {
                return 1;
            }

        }
        return 0;
	}

    /// <summary>
    /// Same result codes as GetFormationSetOrderIndex, but here a 1 also covers league formations
    /// through IsAllFormationCard.
    /// </summary>
    public int GetAllFormationSetOrderIndex(int nCardUID, int nFormationIndex = -1)
    {
        // 2014.01.14 전체 포메이션이 체크 되거나 
        // 특정 포메이이션이 체크 될 경우 대흥단 포메이션 설정이 체크된다. 우편함은 99, 생존대결은 100
        if (nFormationIndex == -1 || (nFormationIndex >= 1 && nFormationIndex <= 12))
        {
            // 대흥단 포메이션설정, 리그 포메이션 설정 확인
            if (IsAllFormationCard(nCardUID, nFormationIndex) == true)
            {
                return 1;
            }
        }
        else if (nFormationIndex == 98)
        {
            if (IsAllFormationCard(nCardUID, nFormationIndex) == true)
            {
                return 1;
            }
        }
        else if (nFormationIndex == 99)
        {
            if (m_tCurrentBattleFriend != null && m_tCurrentBattleFriend.tUserData != null && m_tCurrentBattleFriend.tUserData.nUserUID != 0)
            {
                for (int i = 0; i < m_tCurrentBattleFriend.tCardData.Length; ++i)
                {
                    if (m_tCurrentBattleFriend.tCardData[i].nCardUID == nCardUID)
                    {
                        return 2;
                    }
                }
            }

            if (IsAllFormationCard(nCardUID, nFormationIndex) == true)
            {
                return 1;
            }

        }

        return 0;
    }
	

	//------------------------------------------------------------>
	//-------------------------------------------------------------------->
	#endregion

    #region Message Info
    #region GET_SET_MessageInfo
    public STRUCT_MESSAGEGROUPDATA[] tMessageGroupDataList
    {
        get
        {
            return m_tMessageGroupDataList;
        }

        set
        {
            m_tMessageGroupDataList = value;
        }

    }
    #endregion
    #region Message_Group
    public void ClearMessageGroupList()
    {
        // Walks exactly 100 slots, so m_tMessageGroupDataList must hold at least 100 entries. Null
        // slots are skipped, and the rest are cleared in place rather than removed.
        for (int i = 0; i < 100; ++i)
        {
            // 2014.09.08 쪽지 그룹이 해당 자리에 없을 경우 에러 처리. 
            if (m_tMessageGroupDataList[i] != null)
            {
                m_tMessageGroupDataList[i].ClearData();
            }
        }
    }

    public void DeleteMessageGroupUser(int nGroupUID, int nUserUID)
    {
        // Removes the user from the first group with a matching UID only. If no group matches,
        // nothing changes.
        for (int i = 0; i < 100; ++i)
        {
            // 2014.09.08 쪽지 그룹이 해당 자리에 없을 경우 에러 처리. 
            if (m_tMessageGroupDataList[i] != null && m_tMessageGroupDataList[i].nGroupUID == nGroupUID)
            {
                m_tMessageGroupDataList[i].DeleteUserData(nUserUID);
                break;
            }
        }
    }

    public STRUCT_MESSAGEGROUPDATA GetMessageGroupData(int nGroupUID)
    {
        // When no group matches, the caller gets this new empty group, which is not stored, so the
        // method never returns null.
        STRUCT_MESSAGEGROUPDATA tHeroMessageGroupData = new STRUCT_MESSAGEGROUPDATA();
        for (int i = 0; i < 100; ++i)
        {
            // 2014.09.08 쪽지 그룹이 해딩 자리에 없을 경우 에러 처리. 
            if (m_tMessageGroupDataList[i] != null && m_tMessageGroupDataList[i].nGroupUID == nGroupUID)
            {
                tHeroMessageGroupData = m_tMessageGroupDataList[i];
                break;
            }
        }

        return tHeroMessageGroupData;
    }

    public void AddMessageGroupData(STRUCT_MESSAGEUSERDATA tMessageUserData)
    {
        int nMessageGroupSeat = 0;
        // Scans from slot 99 down. A slot whose nGroupUID matches wins and stops the scan.
        // Otherwise the last empty slot seen (UID 0), which is the lowest-numbered one, is kept;
        // for example, empty slots 4 and 9 with no match give 4. If there is neither, the seat
        // stays 0.
        for (int i = 99; i >= 0; --i)
        {
            // 2014.09.08 쪽지 그룹이 해당 자리에 없을 경우 에러 처리. 
            if (m_tMessageGroupDataList[i] != null)
            {
                if (m_tMessageGroupDataList[i].nGroupUID == 0)
                {
                    nMessageGroupSeat = i;
                }
                else if (m_tMessageGroupDataList[i].nGroupUID == tMessageUserData.nGroupUID)
                {
                    nMessageGroupSeat = i;
                    break;
                }
            }
        }

        // The chosen slot must be non-null here. Seat 0 is used whenever no slot qualified.
        m_tMessageGroupDataList[nMessageGroupSeat].SetUserData(tMessageUserData);
    }
    #endregion
    #region Message_Message
    public void AddMessageData()
    {

    }
    #endregion
    #endregion

    #region Battle & Stage & Scenario & Adventure & Quest
    #region STRUCT_SCENARIO
    // 2014.01.24 시나리오 선택 정보 가져오기.
    private SPEC_SCENARIO m_tCurrentScenario = new SPEC_SCENARIO();

    public SPEC_SCENARIO tCurrentScenario
    {
        get
        {
            return m_tCurrentScenario;
        }
    }

    public void SetCurrentScenario(SPEC_SCENARIO specScenario)
    {
        // A null scenario or scenario ID 0 is ignored, keeping the previous one, which starts as
        // an empty SPEC_SCENARIO.
        if (specScenario != null && specScenario.nScenarioID != 0)
        {
            m_tCurrentScenario = specScenario;
        }
    }

    #endregion
    #region STRUCT_STAGE
    // 2014.05.14 스테이지 선택 정보 가져오기.
    private SPEC_STAGE m_tCurrentStage = new SPEC_STAGE();

    public SPEC_STAGE tCurrentStage
    {
        get
        {
            return m_tCurrentStage;
        }
    }

    public void SetCurrentStage(SPEC_STAGE specStage)
    {
        // A null stage or stage ID 0 is ignored, keeping the previous one, which starts as an
        // empty SPEC_STAGE.
        if (specStage != null && specStage.nStageID != 0)
        {
            m_tCurrentStage = specStage;
        }
    }
    #endregion
    #region STRUCT_CHALLENGE
    /// <summary>
    /// Starts as a default STRUCT_CHALLENGE. SetChallengeData replaces it, and the attribute
    /// getters read their bonuses from it.
    /// </summary>
    private STRUCT_CHALLENGE                    m_tChallengeData = new STRUCT_CHALLENGE();
    public STRUCT_CHALLENGE tChallengeData
    {
        get
        {
            return m_tChallengeData;
        }
    }

    public int GetClearChallengeNumber()
    {
        return m_tChallengeData.nClearNumber;
    }

    public void SetChallengeData(STRUCT_CHALLENGE tChallengeData)
    {
        // Accepts new data only when the clear number differs. An update with the same number is
        // dropped even if its other fields changed.
        if (m_tChallengeData.nClearNumber != tChallengeData.nClearNumber)
        {
            m_tChallengeData = tChallengeData;

            // Order: the challenge stats are initialized first, then InitBaseInfo runs on every
            // owned card.
            m_tChallengeData.InitChallengeStat();

            // 2014.10.17 도전 스테이지가 올르면 전투에서 사용하는 유닛 스탯을 갱신시킴.
            for (int i = 0; i < m_listCardData.Count; ++i)
            {
                m_listCardData.Values[i].InitBaseInfo();
            }

        }	
    }

    // 2014.10.17 도전 스테이지 정보를 가지고 있는 설정데이타 반환
    public SPEC_STAGE GetChallengeStage()
    {
	    // Asks the spec manager for the stage that follows the current clear number, passing 1000
	    // along with it.
	    return Singleton<SpecManager>.Instance.GetSpec_StageNext(1000, m_tChallengeData.nClearNumber);
    }
    #endregion
    #region STRUCT_LEAGUE_REWARDS
    #endregion
    #region STRUCT_LEAGUE
    // 2014.10.15 생존대결 장보 받아오는 코드
    private STRUCT_LEAGUE m_tLeagueData = new STRUCT_LEAGUE();

    public STRUCT_LEAGUE tLeagueData
    {
        get
        {
            return m_tLeagueData;
        }
    }

    public void SetLeagueData(STRUCT_LEAGUE tLeagueData)
    {
        // A null argument is ignored and the previous league data stays.
        if (tLeagueData != null)
        {
            m_tLeagueData = tLeagueData;
        }
    }
    #endregion
    #region STRUCT_BattleUser
    // 2014.07.09 도전하기 유저와 현재 유저의 정보를 받아오는 코드
    private STRUCT_LEAGUE m_tBattleUserData = new STRUCT_LEAGUE();

    public STRUCT_LEAGUE tBattleUserData
    {
        get
        {
            return m_tBattleUserData;
        }
    }

    public void SetBattleUserData(STRUCT_LEAGUE tBattleUserData)
    {
        // A null argument is ignored and the previous opponent data stays.
        if (tBattleUserData != null)
        {
            m_tBattleUserData = tBattleUserData;
        }
    }

    public STRUCT_CHALLENGE GetBattleUserChallengeData()
    {
        // Builds a fresh record from the opponent's clear number, so the player's own
        // m_tChallengeData is left untouched. If no opponent data is present, the clear number
        // stays at its default before InitChallengeStat runs.
        STRUCT_CHALLENGE tBattleUserChallengeData = new STRUCT_CHALLENGE();

        if (m_tBattleUserData != null)
        {
            tBattleUserChallengeData.nClearNumber = m_tBattleUserData.nChallengClearNumber;
        }

        tBattleUserChallengeData.InitChallengeStat();

        return tBattleUserChallengeData;
    }

    #endregion
    #region STRUCT_LEAGUEDECKData
    // 2014.10.15 생존대결 도전하기 유저의 장보 받아오는 코드
    private STRUCT_LEAGUEDECK[]                 m_tBattleUserDeckData;

    public STRUCT_LEAGUEDECK[] tBattleUserDeckData
    {
        get
        {
            return m_tBattleUserDeckData;
        }
    }

    public void SetBattleDeckData(STRUCT_LEAGUEDECK tLeagueDeck)
    {
        // Places the entry by its 1-based nPositionIndex, so position 1 goes to slot 0. A position
        // of 0 or above 9 is dropped silently.
        int nIndex = tLeagueDeck.nPositionIndex - 1;

        if (nIndex >= 0 && nIndex < m_tBattleUserDeckData.Length)
        {
            m_tBattleUserDeckData[nIndex] = tLeagueDeck;
        }
    }

    public int GetLeageBattlUID()
    {
        // Takes the opponent's UID from deck slot 0, which SetBattleDeckData fills from position
        // 1.
        return m_tBattleUserDeckData[0].nUserUID;
    }

    private STRUCT_LEAGUEDECK[]                 m_tLeagueDeckData;

    public STRUCT_LEAGUEDECK[] tLeagueDeckData
    {
        get
        {
            return m_tLeagueDeckData;
        }
    }

    public void SetLeagueDeckData(STRUCT_LEAGUEDECK tLeagueDeck)
    {
        // Same 1-based placement as SetBattleDeckData, but into the player's own league deck.
        int nIndex = tLeagueDeck.nPositionIndex - 1;

        if (nIndex >= 0 && nIndex < m_tLeagueDeckData.Length)
        {
            m_tLeagueDeckData[nIndex] = tLeagueDeck;
        }

    }
    #endregion
    #region STRUCT_BATTLEFRIEND
    /// <summary>
    /// Starts blank, the same as after ResetCurrentStageFriend, so the friend checks find no chosen
    /// friend until SetCurrentStageFriend accepts one.
    /// </summary>
    private STRUCT_BATTLEFRIEND                 m_tCurrentBattleFriend = new STRUCT_BATTLEFRIEND();

    public STRUCT_BATTLEFRIEND tCurrentBattleFriend
    {
        get
        {
            return m_tCurrentBattleFriend;
        }
    }

    public void SetCurrentStageFriend(STRUCT_BATTLEFRIEND tBattleFriend)
    {
        // Only a friend with user data and a nonzero UID is accepted. An invalid friend keeps the
        // current choice, so ResetCurrentStageFriend is the way to clear it.
        if (tBattleFriend != null && tBattleFriend.tUserData != null && tBattleFriend.tUserData.nUserUID != 0)
        {
            m_tCurrentBattleFriend = tBattleFriend;
        }
    }

    // 친구 결투 취소.
    public void ResetCurrentStageFriend()
    {
        // A blank friend has user UID 0, which the formation checks read as "no friend
        // selected".
        STRUCT_BATTLEFRIEND tBattleFriend = new STRUCT_BATTLEFRIEND();

        m_tCurrentBattleFriend = tBattleFriend;
    }

    /// <summary>
    /// 2014.05.22 친구의 캐릭터의 UID를 넘기면 현재 선택한 친구 리스트에 있는 카드 인지 확인해 줍니다.
    /// </summary>
    /// <param name="nCardUID"></param>
    /// <returns></returns>
    public bool IsFriendCard(int nCardUID)
    {
        // UID 0 is rejected up front, in line with InitBattleFormationList treating 0 as an empty
        // slot.
        if (nCardUID == 0)
        {
            return false;
        }

        if (tCurrentBattleFriend != null && tCurrentBattleFriend.tCardData != null)
        {
            for (int i = 0; i < tCurrentBattleFriend.tCardData.Length; ++i)
            {
                if (tCurrentBattleFriend.tCardData[i].nCardUID == nCardUID)
                {
                    return true;
                }
            }
        }

        return false;
    }
    #endregion
    #region  LIST_FriendDATA
    /// <summary>
    /// Friends keyed by their user UID. CheckFriendList syncs it to a server list, and
    /// AddFriendData inserts or replaces single entries.
    /// </summary>
    private SortedList<int, STRUCT_BATTLEFRIEND> m_listFriendData;
    public SortedList<int, STRUCT_BATTLEFRIEND> listFriendData
    {
        get
        {
            return m_listFriendData;
        }
    }

    // 친구 리스트가 변하는 즉시 갱신용으로 사용됨.
    public void CheckFriendList(STRUCT_BATTLEFRIEND[] tFriendData)
    {
        if (tFriendData != null)
        {
            // The first pass walks backwards, so removing an entry by key does not shift entries
            // not yet visited. Any stored friend whose UID is missing from the new array is
            // removed. A null array leaves the list untouched, while an empty array removes every
            // friend.
            for (int i = m_listFriendData.Count - 1; i >= 0; --i)
            {
                bool bIsFriend = false;
                for (int j = 0; j < tFriendData.Length; ++j)
                {
                    // 2014.01.14 전달된 친구목록데이터에 있는지 비교 목록에 없으면 리스트에서 삭제한다
                    if (m_listFriendData.Values[i].tUserData.nUserUID == tFriendData[j].tUserData.nUserUID)
                    {
                        bIsFriend = true;
                        break;
                    }
                }

                if (bIsFriend == false)
                {
                    m_listFriendData.Remove(m_listFriendData.Values[i].tUserData.nUserUID);
                }

            }

            for (int i = 0; i < tFriendData.Length; ++i)
            {
                // The second pass inserts or replaces every incoming friend through AddFriendData
                // on the GamePlayer held by MainApp.instance, skipping invalid entries.
                MainApp.instance.GamePlayer.AddFriendData(tFriendData[i]);
            }	
        }

    }

    public void AddFriendData(STRUCT_BATTLEFRIEND tFriendData)
    {
        // Entries with no user data or UID 0 are skipped. A valid entry replaces any stored friend
        // with the same UID.
        if (tFriendData != null && tFriendData.tUserData != null && tFriendData.tUserData.nUserUID != 0)
        {
            if (m_listFriendData.ContainsKey(tFriendData.tUserData.nUserUID) == false)
            {
                m_listFriendData.Add(tFriendData.tUserData.nUserUID, tFriendData);
            }
            else
            {
                m_listFriendData[tFriendData.tUserData.nUserUID] = tFriendData;
            }
        }
    }

    public void AddBattleAttendData(int nFriendUserUID, int nAttendDatetime)
    {
        // An unknown friend UID is ignored, and only the attend time of a stored friend changes.
        if (m_listFriendData.ContainsKey(nFriendUserUID) == true)
        {
            m_listFriendData[nFriendUserUID].nAttendDatetime = nAttendDatetime;
        }
    }

    public void AddSendRubyData(int nFriendUserUID, int nSendRubyDatetime)
    {
        // An unknown friend UID is ignored, and only the ruby send time of a stored friend
        // changes.
        if (m_listFriendData.ContainsKey(nFriendUserUID) == true)
        {
            m_listFriendData[nFriendUserUID].nSendRubyDatetime = nSendRubyDatetime;
        }
    }

    public void RegisterReadyFriendUID()
    {
        // Clears nReadyFlag on all friends, then sets it to 1 on the friend named by
        // nReadyFriendUserUID, if that friend is stored. At most one friend ends up flagged, and
        // none when the UID is 0.
        int nFriendUID = m_tUserData.nReadyFriendUserUID;

        for (int i = 0; i < m_listFriendData.Count; ++i)
        {
            m_listFriendData.Values[i].nReadyFlag = 0;
        }

        if (nFriendUID != 0 && m_listFriendData.ContainsKey(nFriendUID) == true)
        {
            m_listFriendData[nFriendUID].nReadyFlag = 1;
        }
    }

    public STRUCT_BATTLEFRIEND GetFriendData(int nUserUID)
    {
        if (m_listFriendData.ContainsKey(nUserUID) == true)
        {
            return m_listFriendData[nUserUID];
        }

        return null;
    }

    public bool IsFriend(int nUserUID)
    {
        return m_listFriendData.ContainsKey(nUserUID);
    }

    public void DeleteFriend(int nUserUID)
    {
        if (m_listFriendData.ContainsKey(nUserUID))
        {
            m_listFriendData.Remove(nUserUID);
        }
    }
    #endregion
    #region Attribute
    public int GetUserAttack()
    {
        // These bonus getters read m_tChallengeData, so their values change only when
        // SetChallengeData accepts new data.
        return m_tChallengeData.nAttackUP;
    }

    public int GetUserHP()
    {
        return m_tChallengeData.nHPUP;
    }

    public int GetUserFightTypeAttack()
    {
        return m_tChallengeData.nFightTypeAttackUP;
    }

    public int GetUserFightTypeDefense()
    {
        return m_tChallengeData.nFightTypeDefenseUP;
    }

    public int GetUserElementAttack()
    {
        return m_tChallengeData.nElementAttackUP;
    }

    public int GetUserElementDefense()
    {
        return m_tChallengeData.nElementDefenseUP;
    }
    #endregion
    #region Battle
    public int[]                                nBattleFormationList;

    public void InitBattleFormationList(int nFormationIndex = 1)
    {
        // All nine slots are cleared first, so an out-of-range formation index leaves an empty
        // list instead of stale cards.
        for (int i = 0; i < nBattleFormationList.Length; ++i)
        {
            nBattleFormationList[i] = 0;
        }

        if (nFormationIndex < 1 || nFormationIndex > 12)
        {
            return;
        }

        for (int i = 0; i < 6; ++i)
        {
            // Copies only nonzero UIDs of cards the player still owns. A card no longer owned
            // leaves 0 in its slot, and the slot positions keep matching the formation.
            if (MainApp.instance.GamePlayer.arrayFormation[nFormationIndex - 1].nFormationCardUID[i] != 0 && MainApp.instance.GamePlayer.listCardData.ContainsKey(MainApp.instance.GamePlayer.arrayFormation[nFormationIndex - 1].nFormationCardUID[i]))
            {
                MainApp.instance.GamePlayer.nBattleFormationList[i] = MainApp.instance.GamePlayer.arrayFormation[nFormationIndex - 1].nFormationCardUID[i];
            }
        }


        STRUCT_BATTLEFRIEND tFriendFormation = MainApp.instance.GamePlayer.tCurrentBattleFriend;
        // The friend's cards fill slots 6 and up in order, so the friend's tCardData may hold at
        // most three entries. Friend slots with UID 0 stay empty.
        if (tFriendFormation != null && tFriendFormation.tUserData.nUserUID != 0)
        {
            for (int i = 0; i < tFriendFormation.tCardData.Length; ++i)
            {
                if (tFriendFormation.tCardData[i].nCardUID != 0)
                {
                    MainApp.instance.GamePlayer.nBattleFormationList[i + 6] = tFriendFormation.tCardData[i].nCardUID;
                }
            }
        }
    }

    // 2014.06.26 생존대결에서 설정한 포메이션을 기준으로 전투를 셋팅해 주는 함수
    public void InitBattleLeagueFormationList(int nFormationIndex = 1)
    {
        // Clears all nine slots first. Unlike the regular version, the friend's cards are never
        // added.
        for (int i = 0; i < nBattleFormationList.Length; ++i)
        {
            nBattleFormationList[i] = 0;
        }

        if (nFormationIndex < 1 || nFormationIndex > 12)
        {
            return;
        }

        for (int i = 0; i < 9; ++i)
        {
            // Copies all nine league slots, skipping UID 0 and cards the player no longer owns.
            if (MainApp.instance.GamePlayer.arrayLeagueFormation[nFormationIndex - 1].nFormationCardUID[i] != 0 && MainApp.instance.GamePlayer.listCardData.ContainsKey(MainApp.instance.GamePlayer.arrayLeagueFormation[nFormationIndex - 1].nFormationCardUID[i]))
            {
                MainApp.instance.GamePlayer.nBattleFormationList[i] = MainApp.instance.GamePlayer.arrayLeagueFormation[nFormationIndex - 1].nFormationCardUID[i];
            }
        }
    }
    #endregion
    #endregion
    #region ET_C
    //<-------------------기타 정보들
    #region INT
    public int m_nTipSecond;
    // 2014.01.24 게임 이 팁화면 표시할 시간이 되었는가?를 검사하여서 알려준다.
    public void Update()
    {
        // Posts a random tip to chat when server time is a multiple of 180 and later than the last
        // tip, but only in states above 0 other than 14. For example, 5400 posts a tip while 5401
        // to 5579 do not. A second that no frame lands on misses that tip.
        if (m_nPlayerState > 0 && m_nPlayerState != 14)
        {
            int nCurrentServerTime = GetTimeSecond();
            if (nCurrentServerTime > m_nTipSecond && nCurrentServerTime % 180 == 0)
            {
                // Storing the second stops several frames within the same second from posting the
                // tip again.
                m_nTipSecond = nCurrentServerTime;

                string strChattingMessage = string.Empty;

                strChattingMessage = string.Format("[TIP] : {0}", Singleton<SpecManager>.Instance.GetText_Value(Singleton<SpecManager>.Instance.GetSpec_RandomTIP()));

                (MainApp.instance.scene as MainScene).SetChatting(strChattingMessage);
            }
        }
    }
    #endregion
    #region INFO
    //<----------------------공용 메시지
    public void AddChatting(string strChattingMessage)
    {
        // Shifts each line one place toward the end, overwriting the last, then stores the new
        // message at index 0. For example, [a, b, ...] becomes [x, a, b, ...] after adding x.
        for (int i = m_strChattingMessage.Length - 1; i > 0; --i)
        {
            m_strChattingMessage[i] = m_strChattingMessage[i - 1];
        }

        m_strChattingMessage[0] = strChattingMessage;
    }
    #endregion
    #endregion
    #region GO_OPEN_UI

    #region FriendUI
    public UIFriendMain                         m_xFriendMain;
    public void OpenFriendMain()
    {
        // Created and opened once, then hidden until the visibility line below. Later calls reuse
        // the same screen and rerun InitFriendMain each time.
        if (m_xFriendMain == null)
        {
            m_xFriendMain = UIFriendMain.Create();
            m_xFriendMain.Open();
            m_xFriendMain.visible = false;
        }

        m_xFriendMain.visible = true;
        m_xFriendMain.InitFriendMain();
    }

    public void CloseFriendMain()
    {
        if (m_xFriendMain != null)
        {
            // Hides the screen without closing it, so OpenFriendMain can show it again.
            m_xFriendMain.visible = false;
        }
    }
    #endregion

    public UISimpleNotice xTempSimpleNotice;


    // 2014.09.01 상태 UI 오픈 함수.

    public int OpenPrevStatePopup()
    {
        // Maps the stored previous state to its screen method. States 11, 12, 14, 15 and 16, and
        // unknown values, do nothing. Each opener records the state it leaves, so going back also
        // updates m_nPrevPlayerState.
        if (m_nPrevPlayerState == 0)
        {
            OpenLogin();
        }
        else if (m_nPrevPlayerState == 1)
        {
            OpenLobby();
        }
        else if (m_nPrevPlayerState == 2)
        {
            OpenScenario();
        }
        else if (m_nPrevPlayerState == 3)
        {
            OpenAdvent();
        }
        else if (m_nPrevPlayerState == 7)
        {
            OpenLeague();
        }
        else if (m_nPrevPlayerState == 5)
        {
            OpenQuest();
        }
        else if (m_nPrevPlayerState == 6)
        {
            OpenChallenge();
        }
        else if (m_nPrevPlayerState == 4)
        {
            OpenHero();
        }
        else if (m_nPrevPlayerState == 10)
        {
            OpenFormation();
        }
        else if (m_nPrevPlayerState == 8)
        {
            OpenStore();
        }
        else if (m_nPrevPlayerState == 9)
        {
            OpenEtc();
        }
        else if (m_nPrevPlayerState == 13)
        {
            OpenBattleMain();
        }

        return 0;
    }

    public int OpenBaseLoader()
    {
        // Unlike most openers, this one does not record a previous state, so going back after
        // loading returns to whatever state was stored before.
        if (m_xCurrentPopup[m_nPlayerState] != null)
        {
            m_xCurrentPopup[m_nPlayerState].visible = false;
        }

        m_nPlayerState = 14;
        
        (MainApp.instance.scene as MainScene).CheckCattingState();
        // Creates the loader on first use and otherwise only shows the existing one.
        if (m_xCurrentPopup[14] == null)
        {
            UIDataLoader tLoader = UIDataLoader.Create();
            tLoader.Open();
            m_xCurrentPopup[14] = tLoader;
        }
        else
        {
            m_xCurrentPopup[m_nPlayerState].visible = true;
        }

        return 0;
    }
    

    // 2014.09.19 Main Scene 안에서 Login Popup 오픈
    public int OpenLogin()
    {
        // The current screen is closed and its slot emptied, not just hidden, so that screen is
        // created again the next time it opens. No previous state is recorded.
        if (m_xCurrentPopup[m_nPlayerState] != null)
        {
            m_xCurrentPopup[m_nPlayerState].Close(10);
            m_xCurrentPopup[m_nPlayerState] = null;
        }

        m_nPlayerState = 0;

        // Slot 0 is normally empty here, since a non-null login popup would have been closed above
        // when it was current.
        if (m_xCurrentPopup[0] == null)
        {
            UILogin tTempLogin = UILogin.Create();
            tTempLogin.Open();
            m_xCurrentPopup[0] = tTempLogin;
        }

        return 0;
    }

    public int CloseLogin()
    {
        if (m_xCurrentPopup[0] != null)
        {
            // Slot 0 keeps its reference after Close, so a later OpenLogin from another state does
            // not create a new login popup.
            m_xCurrentPopup[0].Close(10);
        }

        return 0;
    }

    public int CloseMainPopup(int nPlayerState)
    {
        // Checks the state against the 17 slots before indexing. The slot keeps its reference
        // after Close.
        if (nPlayerState >= 0 && nPlayerState < 17)
        {
            if (m_xCurrentPopup[nPlayerState] != null)
            {
                m_xCurrentPopup[nPlayerState].Close(10);
            }
        }

        return 0;
    }

    public void LobbyReInit()
    {
        // Needs slot 1 to be filled. It finds the children named "ui_lobby" under the lobby
        // popup's parent colour layer and reruns their init, and does nothing when the parent is
        // not a GLUIColorLayer.
        if (m_xCurrentPopup[1].parent is GLUIColorLayer)
        {
            GLUIColorLayer tempLayer = m_xCurrentPopup[1].parent as GLUIColorLayer;
            for (int i = 0; i < tempLayer.childrenCount; ++i)
            {
                if (tempLayer.ChildAt(i).name == "ui_lobby")
                {
                    (tempLayer.ChildAt(i) as UILobbyMain).InitLobbyMain();
                }
            }
        }
    }
    // 2014.09.19 Main Scene 안에서 Lobby Popup 오픈
    public int OpenLobby()
    {
        // Steps shared by the screen openers: record the outgoing state unless this screen is
        // already current, hide the outgoing popup, switch state, tell the scene, create the popup
        // on first use, then show and reinitialize it. Reopening the current screen keeps the
        // previous state and only reruns the init.
        if (m_nPlayerState != 1)
        {
            MainApp.instance.GamePlayer.SetPrevPlayerState(m_nPlayerState);
        }

        // The hide runs before m_nPlayerState changes, so it targets the screen being left.
        if (m_xCurrentPopup[m_nPlayerState] != null)
        {
            m_xCurrentPopup[m_nPlayerState].visible = false;
        }

        m_nPlayerState = 1;

        (MainApp.instance.scene as MainScene).CheckCattingState();

        // Each screen is created once per state slot and reused afterwards, which keeps its
        // contents between visits until it is reinitialized below.
        if (m_xCurrentPopup[1] == null)
        {
            UILobbyMain tTempLobby = UILobbyMain.Create();
            tTempLobby.Open();
            m_xCurrentPopup[1] = tTempLobby;
        }

        m_xCurrentPopup[1].visible = true;
        (m_xCurrentPopup[1] as UILobbyMain).InitLobbyMain();
        return 0;
    }

    public int OpenCombat()
    {
    
        // State 15 follows the same open pattern with the combat screen.
        if (m_nPlayerState != 15)
        {
            MainApp.instance.GamePlayer.SetPrevPlayerState(m_nPlayerState);
        }

        if (m_xCurrentPopup[m_nPlayerState] != null)
        {
            m_xCurrentPopup[m_nPlayerState].visible = false;
        }

        m_nPlayerState = 15;

        (MainApp.instance.scene as MainScene).CheckCattingState();

        if (m_xCurrentPopup[15] == null)
        {
            UICombatMain tTempLobby = UICombatMain.Create();
            tTempLobby.Open();
            m_xCurrentPopup[15] = tTempLobby;
        }

        m_xCurrentPopup[15].visible = true;
        (m_xCurrentPopup[15] as UICombatMain).InitCombatMain();
        return 0;
    }
    // 2014.09.19 Main Scene 안에서 Scenario Popup 오픈
    public int OpenScenario()
    {
        if (m_nPlayerState != 2)
        {
            MainApp.instance.GamePlayer.SetPrevPlayerState(m_nPlayerState);
        }

        if (m_xCurrentPopup[m_nPlayerState] != null)
        {
            m_xCurrentPopup[m_nPlayerState].visible = false;
        }

        // State 2 follows the same open pattern. Its init is given two fixed sizes.
        m_nPlayerState = 2;

        (MainApp.instance.scene as MainScene).CheckCattingState();

        if (m_xCurrentPopup[2] == null)
        {
            UIScenarioMain tTempScenario = UIScenarioMain.Create();
            tTempScenario.Open();
            m_xCurrentPopup[2] = tTempScenario;
        }

        m_xCurrentPopup[2].visible = true;

        (m_xCurrentPopup[2] as UIScenarioMain).InitScenarioMain(1920, 1080);
        return 0;
    }

    public int OpenStageMain(SPEC_SCENARIO specScenario, int nQuickOpenStageID = 0)
    {
        if (m_nPlayerState != 12)
        {
            MainApp.instance.GamePlayer.SetPrevPlayerState(m_nPlayerState);
        }

        // SetCurrentScenario ignores null or ID 0, so the stage screen still opens with the
        // previously chosen scenario.
        SetCurrentScenario(specScenario);

        if (m_xCurrentPopup[m_nPlayerState] != null)
        {
            m_xCurrentPopup[m_nPlayerState].visible = false;
        }

        m_nPlayerState = 12;

        (MainApp.instance.scene as MainScene).CheckCattingState();

        if (m_xCurrentPopup[12] == null)
        {
            UIStageMain tTempStage = UIStageMain.Create();
            tTempStage.Open();
            m_xCurrentPopup[12] = tTempStage;
        }

        m_xCurrentPopup[12].visible = true;

        (m_xCurrentPopup[12] as UIStageMain).InitStageMain(nQuickOpenStageID);
        return 0;
    }


    public void UpdateStageMain(STRUCT_STAGE tStage)
    {
        // Acts only while state 12 is current and its popup is visible. A null stage refreshes
        // just the goods bar.
        if (m_nPlayerState == 12 && m_xCurrentPopup[12].visible)
        {
            (m_xCurrentPopup[12] as UIStageMain).UpdateGoodsbar();

            if (tStage != null)
            {
                (m_xCurrentPopup[12] as UIStageMain).UpdateStageData(tStage);
            }
        }
    }

    // 2014.09.19 Main Scene 안에서 Advent Popup 오픈
    public int OpenAdvent()
    {
        // State 3 follows the same open pattern with the advent screen.
        if (m_nPlayerState != 3)
        {
            MainApp.instance.GamePlayer.SetPrevPlayerState(m_nPlayerState);
        }

        if (m_xCurrentPopup[m_nPlayerState] != null)
        {
            m_xCurrentPopup[m_nPlayerState].visible = false;
        }

        m_nPlayerState = 3;

        (MainApp.instance.scene as MainScene).CheckCattingState();

        if (m_xCurrentPopup[3] == null)
        {
            UIAdventMain tTempadvent = UIAdventMain.Create();
            tTempadvent.Open();
            m_xCurrentPopup[3] = tTempadvent;
        }

        m_xCurrentPopup[3].visible = true;
        (m_xCurrentPopup[3] as UIAdventMain).InitAdventMain();
        return 0;
    }

    public int OpenDungeon()
    {


        // State 16 follows the same open pattern with the dungeon screen.
        if (m_nPlayerState != 16)
        {
            MainApp.instance.GamePlayer.SetPrevPlayerState(m_nPlayerState);
        }

        if (m_xCurrentPopup[m_nPlayerState] != null)
        {
            m_xCurrentPopup[m_nPlayerState].visible = false;
        }

        m_nPlayerState = 16;

        (MainApp.instance.scene as MainScene).CheckCattingState();

        if (m_xCurrentPopup[16] == null)
        {
            UIDungeonMain tTempdungeon = UIDungeonMain.Create();
            tTempdungeon.Open();
            m_xCurrentPopup[16] = tTempdungeon;
        }

        m_xCurrentPopup[16].visible = true;
        (m_xCurrentPopup[16] as UIDungeonMain).InitDungeonMain();
        return 0;

    }

    public int OpenLeague()
    {
        // State 7 follows the same open pattern with the league screen.
        if (m_nPlayerState != 7)
        {
            MainApp.instance.GamePlayer.SetPrevPlayerState(m_nPlayerState);
        }

        if (m_xCurrentPopup[m_nPlayerState] != null)
        {
            m_xCurrentPopup[m_nPlayerState].visible = false;
        }

        m_nPlayerState = 7;

        (MainApp.instance.scene as MainScene).CheckCattingState();

        if (m_xCurrentPopup[7] == null)
        {
            UILeagueMain tTempAdventMain = UILeagueMain.Create();
            tTempAdventMain.Open();
            m_xCurrentPopup[7] = tTempAdventMain;
        }

        m_xCurrentPopup[7].visible = true;
        (m_xCurrentPopup[7] as UILeagueMain).InitLeagueMain();
        return 0;
    }

    // 2014.09.19 Main Scene 안에서 Quest Popup 오픈
    public int OpenQuest()
    {
        // State 5 follows the same open pattern. OnHeroStaminaBuyCommandCompleted calls it again
        // to reinitialize the quest screen.
        if (m_nPlayerState != 5)
        {
            MainApp.instance.GamePlayer.SetPrevPlayerState(m_nPlayerState);
        }

        if (m_xCurrentPopup[m_nPlayerState] != null)
        {
            m_xCurrentPopup[m_nPlayerState].visible = false;
        }

        m_nPlayerState = 5;

        (MainApp.instance.scene as MainScene).CheckCattingState();

        if (m_xCurrentPopup[5] == null)
        {
            UIQuestMain tTempQuest = UIQuestMain.Create();
            tTempQuest.Open();
            m_xCurrentPopup[5] = tTempQuest;
        }

        m_xCurrentPopup[5].visible = true;
        (m_xCurrentPopup[5] as UIQuestMain).InitQuestMain();
        return 0;
    }

    // 2014.09.19 Main Scene 안에서 Challenge Popup 오픈
    public int OpenChallenge()
    {
        // State 6 follows the same open pattern with the challenge screen.
        if (m_nPlayerState != 6)
        {
            MainApp.instance.GamePlayer.SetPrevPlayerState(m_nPlayerState);
        }

        if (m_xCurrentPopup[m_nPlayerState] != null)
        {
            m_xCurrentPopup[m_nPlayerState].visible = false;
        }

        m_nPlayerState = 6;

        (MainApp.instance.scene as MainScene).CheckCattingState();

        if (m_xCurrentPopup[6] == null)
        {
            UIChallengeMain tTempChallenge = UIChallengeMain.Create();
            tTempChallenge.Open();
            m_xCurrentPopup[6] = tTempChallenge;
        }

        m_xCurrentPopup[6].visible = true;
        (m_xCurrentPopup[6] as UIChallengeMain).InitChallengeMain();

        return 0;
    }

    // 2014.09.19 Main Scene 안에서 Hero Popup 오픈
    public int OpenHero()
    {
        // State 4 follows the same open pattern with the hero screen.
        if (m_nPlayerState != 4)
        {
            MainApp.instance.GamePlayer.SetPrevPlayerState(m_nPlayerState);
        }

        if (m_xCurrentPopup[m_nPlayerState] != null)
        {
            m_xCurrentPopup[m_nPlayerState].visible = false;
        }

        m_nPlayerState = 4;

        (MainApp.instance.scene as MainScene).CheckCattingState();

        if (m_xCurrentPopup[4] == null)
        {
            UIHeroMain tTempHero = UIHeroMain.Create();
            tTempHero.Open();
            m_xCurrentPopup[4] = tTempHero;
        }

        m_xCurrentPopup[4].visible = true;
        (m_xCurrentPopup[4] as UIHeroMain).InitHeroMain();
        return 0;
    }

    public int OpenFormationSetting(STRUCT_CARDDATA tCardData, int nForamtionIndex, int nSlotIndex)
    {
        // State 11. The card, formation and slot go straight to the settings screen on every open.
        if (m_nPlayerState != 11)
        {
            MainApp.instance.GamePlayer.SetPrevPlayerState(m_nPlayerState);
        }

        if (m_xCurrentPopup[m_nPlayerState] != null)
        {
            m_xCurrentPopup[m_nPlayerState].visible = false;
        }

        m_nPlayerState = 11;

        (MainApp.instance.scene as MainScene).CheckCattingState();

        if (m_xCurrentPopup[11] == null)
        {
            UIFormationSetting tTempFormationSetting = UIFormationSetting.Create();
            tTempFormationSetting.Open();
            m_xCurrentPopup[11] = tTempFormationSetting;
        }

        m_xCurrentPopup[11].visible = true;
        (m_xCurrentPopup[11] as UIFormationSetting).InitFormationSetting(tCardData, nForamtionIndex, nSlotIndex);
        return 0;
    }
    // 2014.09.19 Main Scene 안에서 hero formation Popup 오픈
    public int OpenFormation(int nFormationType = 1, int nFormationIndex = 1, int nSlotIndex = -1, STRUCT_CARDDATA tCardData = null)
    {
        // State 10, which OpenShortCut type 3 and OpenPrevStatePopup open with the default
        // arguments.
        if (m_nPlayerState != 10)
        {
            MainApp.instance.GamePlayer.SetPrevPlayerState(m_nPlayerState);
        }

        if (m_xCurrentPopup[m_nPlayerState] != null)
        {
            m_xCurrentPopup[m_nPlayerState].visible = false;
        }

        m_nPlayerState = 10;

        (MainApp.instance.scene as MainScene).CheckCattingState();

        if (m_xCurrentPopup[10] == null)
        {
            UIHeroFormation tTempHeroFormation = UIHeroFormation.Create();
            tTempHeroFormation.Open();
            m_xCurrentPopup[10] = tTempHeroFormation;
        }

        m_xCurrentPopup[10].visible = true;

        // Type 1 opens a regular formation with the optional card. Type 2 opens a league
        // formation, where the card is not passed. Any other type shows the screen without
        // reinitializing it.
        if (nFormationType == 1)
        {
            (m_xCurrentPopup[10] as UIHeroFormation).InitHeroFormation(nFormationIndex, nSlotIndex, tCardData);
        }
        else if (nFormationType == 2)
        {
            (m_xCurrentPopup[10] as UIHeroFormation).InitHeroLeagueFormation(nFormationIndex, nSlotIndex);
        }
        return 0;
    }



    // 2014.09.19 Main Scene 안에서 store Popup 오픈
    public int OpenStore(int nCategory = 0)
    {
        // State 8. nCategory goes to InitStoreMain on every open; the shortcuts pass 1 and 2, and
        // OnGoStore passes 2.
        if (m_nPlayerState != 8)
        {
            MainApp.instance.GamePlayer.SetPrevPlayerState(m_nPlayerState);
        }

        if (m_xCurrentPopup[m_nPlayerState] != null)
        {
            m_xCurrentPopup[m_nPlayerState].visible = false;
        }

        m_nPlayerState = 8;

        (MainApp.instance.scene as MainScene).CheckCattingState();

        if (m_xCurrentPopup[8] == null)
        {
            UIStoreMain tTempStore = UIStoreMain.Create();
            tTempStore.Open();
            m_xCurrentPopup[8] = tTempStore;
        }

        m_xCurrentPopup[8].visible = true;
        (m_xCurrentPopup[8] as UIStoreMain).InitStoreMain(nCategory);

        return 0;
    }

    // 2014.09.19 Main Scene 안에서 Etc Popup 오픈
    public int OpenEtc()
    {
        // State 9 follows the same open pattern with the etc screen.
        if (m_nPlayerState != 9)
        {
            MainApp.instance.GamePlayer.SetPrevPlayerState(m_nPlayerState);
        }

        if (m_xCurrentPopup[m_nPlayerState] != null)
        {
            m_xCurrentPopup[m_nPlayerState].visible = false;
        }

        m_nPlayerState = 9;

        (MainApp.instance.scene as MainScene).CheckCattingState();

        if (m_xCurrentPopup[9] == null)
        {
            UIEtcMain tTempEtc = UIEtcMain.Create();
            tTempEtc.Open();
            m_xCurrentPopup[9] = tTempEtc;
        }

        m_xCurrentPopup[9].visible = true;

        (m_xCurrentPopup[9] as UIEtcMain).InitEtcMain();
        return 0;
    }

    // 2014.09.19 Main Scene 안에서 BattleMain Popup 오픈
    public int OpenBattleMain()
    {
        // State 13 opens the slot battle screen with 0. The tutorial path creates separate battle
        // screens with 1001 and 1002 outside the slot array.
        if (m_nPlayerState != 13)
        {
            MainApp.instance.GamePlayer.SetPrevPlayerState(m_nPlayerState);
        }

        if (m_xCurrentPopup[m_nPlayerState] != null)
        {
            m_xCurrentPopup[m_nPlayerState].visible = false;
        }

        m_nPlayerState = 13;

        (MainApp.instance.scene as MainScene).CheckCattingState();

        if (m_xCurrentPopup[13] == null)
        {
            UIBattleMain tTempBattle = UIBattleMain.Create();
            tTempBattle.Open();
            m_xCurrentPopup[13] = tTempBattle;
        }

        m_xCurrentPopup[13].visible = true;
        (m_xCurrentPopup[13] as UIBattleMain).InitBattleMain(0);
        return 0;
    }

    // 2014.09.01 간단하게 알림창을 띄워주는 코드 
    public void OpenSimpleNoticePopup(string strNotice)
    {
        UISimpleNotice tSimpleNoticePopup;

        // Each call creates and opens a new notice that is never stored, so several notices can be
        // open at once.
        tSimpleNoticePopup = UISimpleNotice.Create();
        tSimpleNoticePopup.InitSimpleNotice(strNotice);
        tSimpleNoticePopup.Open();
    }

    public void DeleteNoticePopup()
    {
    }


    public void OpenSimpleNoticePopup(STRUCT_GOODS[] tGoodsArray)
    {
        // Same as the text version, but the notice is built from a goods array.
        UISimpleNotice tTempNotice = UISimpleNotice.Create();
        tTempNotice.InitSimpleNotice(tGoodsArray);
        tTempNotice.Open();
    }




    public void OpenError(string strErrorTitle, string strErrorDes, System.EventHandler xEvent = null)
    {
        (MainApp.instance.scene as MainScene).OpenErrorPopup(strErrorTitle, strErrorDes, xEvent);
    }

    public int GetStepTutorialClear(int nStep)
    {
        // nTutorial is read as a bit field. It is turned into a binary string, and bit nStep is
        // read counting from the least significant bit as step 0. For example, 6 is "110", so step
        // 0 gives 0, steps 1 and 2 give 1, and step 3 lies past the string and gives 0.
        string strTutorialBit = System.Convert.ToString(tUserData.nTutorial, 2);

        int nStepClear = 0;

        if (strTutorialBit.Length > nStep)
        {
            nStepClear = int.Parse(strTutorialBit.Substring(strTutorialBit.Length - nStep - 1, 1));

        }
        else
        {
            nStepClear = 0;
        }

        return nStepClear;
    }

    // 2014.09.09 튜토리얼 오픈 코드.
    public void OpenTutorial(int nTutorialID)
    {
        // Every tutorial starts at cut 1. An unknown ID is only logged.
        SPEC_TUTORIAL tTutorialSpec = Singleton<SpecManager>.Instance.GetSpec_Tutorial(nTutorialID, 1);

        if (tTutorialSpec != null)
        {
            // Tutorials 2, 6 and 13 start a looping effect, which OnTutorialCloseEvent deletes at
            // set cuts or when the tutorial ends.
            if (tTutorialSpec.nTutorialID == 2 || tTutorialSpec.nTutorialID == 6 || tTutorialSpec.nTutorialID == 13)
            {
                Singleton<DGFXManager>.Instance.PlayLoopFX("tutorial_9", new Vector2(960, 540), true);
            }

            UITutorial tTutorial = UITutorial.Create();
            tTutorial.InitTutorial(tTutorialSpec);
            // Closed is hooked before Open, so closing each cut drives the next step of the chain.
            tTutorial.Closed += OnTutorialCloseEvent;
            tTutorial.Open();

            // For tutorials 50 and 51, any simple notice named "ui_simple_noitce" under the
            // tutorial's parent layer is closed. The parent is cast without a null check.
            if (tTutorialSpec.nTutorialID == 50 || tTutorialSpec.nTutorialID == 51)
            {
                GLUIColorLayer tempLayer = tTutorial.parent as GLUIColorLayer;
                for (int i = 0; i < tempLayer.childrenCount; ++i)
                {
                    if (tempLayer.ChildAt(i).name == "ui_simple_noitce")
                    {
                        (tempLayer.ChildAt(i) as UISimpleNotice).Close(10);
                    }
                }
            }
        }
        else
        {
            DGDEFINE.LOG("nTutorialID IS NULL nTutorialID: " + nTutorialID);
        }
    }

    // 2014.09.09 튜토리얼 팝업에서의 이벤트 처리.
    private void OnTutorialCloseEvent(object sender, System.EventArgs e)
    {
        // Each closed cut either ends its tutorial, when nNextCutNumber is 0, and starts what
        // follows, or opens the next cut with this same handler. That forms a chain of popups.
        if (sender is UITutorial)
        {
            // Last cut of a tutorial. For example, 1 leads to 2, 5 to 6, 6 and 7 both to 8, 8 to a
            // battle with 1002, and 2 to a battle with 1001. IDs not listed simply end.
            if ((sender as UITutorial).GetSpecTutorial().nNextCutNumber == 0)
            {
                if ((sender as UITutorial).GetSpecTutorial().nTutorialID == 1)
                {
                    OpenTutorial(2);
                }
                else if ((sender as UITutorial).GetSpecTutorial().nTutorialID == 2)
                {
                    Singleton<DGFXManager>.Instance.DeleteLoopFX("tutorial_9");

                    UIBattleMain tTempBattle = UIBattleMain.Create();
                    tTempBattle.InitBattleMain(1001);
                    tTempBattle.Open();
                }
                else if ((sender as UITutorial).GetSpecTutorial().nTutorialID == 5)
                {
                    OpenTutorial(6);
                }
                else if ((sender as UITutorial).GetSpecTutorial().nTutorialID == 6)
                {
                    OpenTutorial(8);
                }
                else if ((sender as UITutorial).GetSpecTutorial().nTutorialID == 7)
                {
                    OpenTutorial(8);
                }
                else if ((sender as UITutorial).GetSpecTutorial().nTutorialID == 8)
                {

                    UIBattleMain tTempBattle = UIBattleMain.Create();
                    tTempBattle.InitBattleMain(1002);
                    tTempBattle.Open();
                }
                else if ((sender as UITutorial).GetSpecTutorial().nTutorialID == 13)
                {
                    Singleton<DGFXManager>.Instance.DeleteLoopFX("tutorial_9");

                    UISelectStartHero tTempSelectStartHero = UISelectStartHero.Create();
                    tTempSelectStartHero.Open();
                    OpenTutorial(14);
                }
                else if ((sender as UITutorial).GetSpecTutorial().nTutorialID == 15)
                {
                    UIDataLoading tTempDataLoader = UIDataLoading.Create();
                    tTempDataLoader.Open();
                }
                else if ((sender as UITutorial).GetSpecTutorial().nTutorialID == 50)
                {
                    UIPopupNickName tTempPopupNickName = UIPopupNickName.Create();
                    tTempPopupNickName.Open();
                }
                else if ((sender as UITutorial).GetSpecTutorial().nTutorialID >= 51 && (sender as UITutorial).GetSpecTutorial().nTutorialID <= 78)
                {
                    // IDs 51 to 78 report step ID - 50 to the server, so 51 sends 1. The
                    // completion handler opens the lobby only for step 1.
                    HEROTutorialUpdatecommand tTempTutorialCommand = new HEROTutorialUpdatecommand();
                    tTempTutorialCommand.InitTutorialCommand((sender as UITutorial).GetSpecTutorial().nTutorialID - 50);
                    tTempTutorialCommand.Send();
                    tTempTutorialCommand.Completed += OnTutorialUpdateCommand_Complete;
                }

                return;
            }
            else
            {
                // For a cut that is not the last one, specific cut numbers trigger side effects
                // such as music or removing the loop effect, and then the next cut opens below.
                if ((sender as UITutorial).GetSpecTutorial().nTutorialID == 1 && (sender as UITutorial).GetSpecTutorial().nCutNumber == 1)
                {
                    AudioManager.instance.PlayBgm("music_tutorial_1");
                }
                else if ((sender as UITutorial).GetSpecTutorial().nTutorialID == 6 && (sender as UITutorial).GetSpecTutorial().nCutNumber == 3)
                {
                    Singleton<DGFXManager>.Instance.DeleteLoopFX("tutorial_9");
                }
                else if ((sender as UITutorial).GetSpecTutorial().nTutorialID == 13 && (sender as UITutorial).GetSpecTutorial().nCutNumber == 6)
                {
                    Singleton<DGFXManager>.Instance.DeleteLoopFX("tutorial_9");
                }
            }   

            // 2014.09.09 아래 다음 컷 처리.
            SPEC_TUTORIAL tTutorialSpec = Singleton<SpecManager>.Instance.GetSpec_Tutorial((sender as UITutorial).GetSpecTutorial().nTutorialID, (sender as UITutorial).GetSpecTutorial().nNextCutNumber);

            // A new popup is made for every cut and hooked to this handler again, so the chain
            // goes on until a cut reports no next cut.
            UITutorial tTutorial = UITutorial.Create();
            tTutorial.InitTutorial(tTutorialSpec);
            tTutorial.Closed += OnTutorialCloseEvent;
            tTutorial.Open();


            return;
        }
    }

    // 2014.09.12 튜토리얼 가상 로그인 처리
    private void OnTempLoginCommand_Completed(object sender, System.EventArgs e)
    {
        HEROTempLoginCommand tHeroTempLogin = (HEROTempLoginCommand)sender;
        Response res = tHeroTempLogin.response;
        HEROTempLoginResponse res2 = res as HEROTempLoginResponse;

        // Only the exact string "true" counts as success; any other reply does nothing.
        if (res2.strSuccess == "true")
        {
            // 2014.01.21 튜토리얼을 클리어 하지 않고 종료한 유저는 캐릭터 카드에 등록이 되어 있지 않으므로 연출 후 캐릭터 선택 창으로 이동 하게 수정.
            Debug.Log("TEMP LOGIN OK");
            UISelectStartHero tTempSelectStartHero = UISelectStartHero.Create();
            tTempSelectStartHero.Open();
            OpenTutorial(14);
        }
    }

    private void OnTutorialUpdateCommand_Complete(object sender, System.EventArgs e)
    {
        HEROTutorialUpdatecommand tHeroTutorialUpdateCommand = (HEROTutorialUpdatecommand)sender;
        Response res = tHeroTutorialUpdateCommand.response;
        HEROTutorialUpdateResponse res2 = res as HEROTutorialUpdateResponse;

        if (res2.strSuccess == "true")
        {
            // Only step 1, which tutorial 51 sends, returns the player to the lobby. Other steps
            // finish silently.
            if (tHeroTutorialUpdateCommand.nTutorialStep == 1)
            {
                MainApp.instance.GamePlayer.OpenLobby();
            }
        }
    }
    #endregion

    #region SERVER_Time
    // 2013.09.01 서버 시간을 세팅한다
    public void SetServerTime(int nServerTime)
    {
        // A server time of zero or less is ignored, keeping the old gap.
        if (nServerTime <= 0)
        {
            return;
        }

        int nCurrentTimeSecond			= 0;
		nCurrentTimeSecond				= (int)(System.DateTime.UtcNow - new System.DateTime(1970, 1, 1)).TotalSeconds;
		// Stores server time minus device time. For example, a server time of 1,000,100 against a
		// device time of 1,000,000 gives a gap of 100, which GetTimeSecond adds back.
		m_nServerTimeGap					= nServerTime - nCurrentTimeSecond;

        MainApp.instance.GamePlayer.DeleteNoticePopup();
    }

    // 2013.09.01 갱신된 게임 시간을 반환한다
    public System.DateTime GetGameTime()
    {
        // Rebuilds a DateTime from server seconds as epoch ticks plus seconds times 10,000,000
        // ticks. The DateTime's Kind is Unspecified, although the count starts from UTC.
        long lDateTimeTicks = new System.DateTime(1970, 1, 1).Ticks + GetTimeSecond() * 10000000L;
        System.DateTime dtBattleFrameTickCount = new System.DateTime(lDateTimeTicks);
        return dtBattleFrameTickCount;
    }

    // 2013.09.01 서버와 클라이언트의 시간차를 반환한다
    public int GetServerGapSecond()
    {
        return m_nServerTimeGap;
    }

    //  2013.08 시간을 계산한다.
    public int GetTimeSecond()
    {
        int nCurrentTimeSecond = 0;

        // Device UTC seconds since 1970, cut to int, plus the server gap. Every timer in this
        // class depends on this sum.
        nCurrentTimeSecond = (int)(System.DateTime.UtcNow -
            new System.DateTime(1970, 1, 1)).TotalSeconds;

        return nCurrentTimeSecond + m_nServerTimeGap;
    }

    public long GetTickTime()
    {
        // Raw UTC ticks, not shifted by the server gap.
        long timestamp = System.DateTime.UtcNow.Ticks;

        return timestamp;
    }
    #endregion
    #region SHORTCUT
    // 2013.09.01 바로가기 버튼 동작 함수. 
    public void OpenShortCut(SPEC_SHORTCUT specShortCut)
    {
        if (specShortCut == null)
        {
            return;
        }

        // Hides the popup of the previous state. The Open call below then hides the current
        // state's popup on its own.
        if (m_xCurrentPopup[m_nPrevPlayerState] != null)
        {
            m_xCurrentPopup[m_nPrevPlayerState].visible = false;
        }

        // Shortcut type codes map to screens. Types 9 and 11 read a scenario ID from nValue[0],
        // and 11 also a stage ID from nValue[1]. Types 12 and 13 open store categories 2 and 1,
        // and 14 runs the stamina purchase flow.
        if (specShortCut.nShortCutType == 1)
        {
            OpenLobby();
        }
        else if (specShortCut.nShortCutType == 2)
        {
            OpenHero();
        }
        else if (specShortCut.nShortCutType == 3)
        {
            OpenFormation();
        }
        else if (specShortCut.nShortCutType == 4)
        {
            OpenStore();
        }
        else if (specShortCut.nShortCutType == 5)
        {
            // Type 5 opens a batch decompose popup that is not tracked in the state slots and does
            // not change m_nPlayerState.
            UIHeroBatchDecompose tTempDecompose = UIHeroBatchDecompose.Create();
            tTempDecompose.InitBatchDecompose();
            tTempDecompose.Open();
        }
        else if (specShortCut.nShortCutType == 6)
        {
            OpenChallenge();
        }
        else if (specShortCut.nShortCutType == 7)
        {
			MainApp.instance.GamePlayer.OpenLeague();
        }
        else if (specShortCut.nShortCutType == 8)
        {
            OpenScenario();
        }
        else if (specShortCut.nShortCutType == 9)
        {
            SPEC_SCENARIO specScenario = Singleton<SpecManager>.Instance.GetSpec_Scenario(specShortCut.nValue[0]);
            OpenStageMain(specScenario);
        }
        else if (specShortCut.nShortCutType == 10)
        {
            OpenAdvent();
        }
		else if ( specShortCut.nShortCutType ==  11 )
		{
			SPEC_SCENARIO specScenario = Singleton<SpecManager>.Instance.GetSpec_Scenario(specShortCut.nValue[0]);
            OpenStageMain(specScenario, specShortCut.nValue[1]);
		}
        else if (specShortCut.nShortCutType == 12)
        {
            OpenStore(2);
        }
        else if (specShortCut.nShortCutType == 13)
        {
            OpenStore(1);
        }
        else if (specShortCut.nShortCutType == 14)
        {
            // 2015.01.27 로비의 스태미너 구매와 같은 로직으로 최상단 슈정체력을 구매 팝업을 바로 띄어준다.
            int nBuyStaminaCount = 0;

            // Today's purchases count only before nNextBuyItemResetTime. After that time the count
            // is taken as 0, so the limit starts over.
            if (GetTimeSecond() < tUserData.nNextBuyItemResetTime)
            {
                nBuyStaminaCount = tUserData.nDailyBuyStaminaCount;
            }


            int nMaxBuyStaminaCount = GetSpecVip().nBuyStamina;

            // At or over the VIP purchase limit, the popup's button sends the player to the store
            // instead. The text depends on whether the VIP grade is 0.
            if (nMaxBuyStaminaCount <= nBuyStaminaCount)
            {
                if (this.GetSpecVip().nVipGrade == 0)
                {
                    UIQuickStorePopup tempStaminaBuyPopup = UIQuickStorePopup.Create();
                    tempStaminaBuyPopup.InitTwoButtonQuickStorePopup(
                        Singleton<SpecManager>.Instance.GetText_Value("ui_buy_stamina_title"),
                        Singleton<SpecManager>.Instance.GetText_Value("ui_close"),
                        Singleton<SpecManager>.Instance.GetText_Value("ui_cashbuy"), 0, 0,
                        string.Format(Singleton<SpecManager>.Instance.GetText_Value("ui_buy_limit_stamina_vip0")), null,
                        new System.EventHandler(OnGoStore));

                    tempStaminaBuyPopup.Open();
                }
                else
                {
                    UIQuickStorePopup tempStaminaBuyPopup = UIQuickStorePopup.Create();
                    tempStaminaBuyPopup.InitTwoButtonQuickStorePopup(
                        Singleton<SpecManager>.Instance.GetText_Value("ui_buy_stamina_title"),
                        Singleton<SpecManager>.Instance.GetText_Value("ui_close"),
                        Singleton<SpecManager>.Instance.GetText_Value("ui_cashbuy"), 0, 0,
                        string.Format(Singleton<SpecManager>.Instance.GetText_Value("ui_buy_limit_stamina")), null,
                        new System.EventHandler(OnGoStore));

                    tempStaminaBuyPopup.Open();
                }
            }
            else
            {
                // 2014.09.29 구입 스테미나 금액
                SPEC_SIMPLESHOP specSimpleshop = Singleton<SpecManager>.Instance.GetSpec_SimpleSHop(nBuyStaminaCount + 1);

                // A missing price spec is only logged, and no popup opens.
                if (specSimpleshop == null)
                {
                    Debug.Log("error");
                }
                else
                {
                    // Price of the next purchase, looked up by count + 1; after 2 buys, the third
                    // purchase's price is used.
                    int nUserRuby = specSimpleshop.nStaminaPrice;

                    // With too few rubies the button goes to OnNeedRubyPopup, and with enough it
                    // goes to OnBuyStaminaCommand. Both popups show the same price, amount and
                    // count text.
                    if (nUserRuby > MainApp.instance.GamePlayer.GetUserRuby())
                    {
                        UIQuickStorePopup tempStaminaBuyPopup = UIQuickStorePopup.Create();
                        tempStaminaBuyPopup.InitTwoButtonQuickStorePopup(
                            Singleton<SpecManager>.Instance.GetText_Value("ui_buy_stamina_title"),
                            Singleton<SpecManager>.Instance.GetText_Value("ui_close"),
                            Singleton<SpecManager>.Instance.GetText_Value("ui_buy"), 54, nUserRuby,
                            string.Format("{0}{1}\n{2}{3}\n{4}{5}/{6}\n",
                                Singleton<SpecManager>.Instance.GetText_Value("ui_buy_stamina_pay"), nUserRuby,
                                Singleton<SpecManager>.Instance.GetText_Value("ui_buy_stamina_value"),
                                150,
                                Singleton<SpecManager>.Instance.GetText_Value("ui_buy_stamina_number"), nBuyStaminaCount,
                                nMaxBuyStaminaCount), null, new System.EventHandler(OnNeedRubyPopup));

                        tempStaminaBuyPopup.Open();
                    }
                    else
                    {
                        UIQuickStorePopup tempStaminaBuyPopup = UIQuickStorePopup.Create();
                        tempStaminaBuyPopup.InitTwoButtonQuickStorePopup(
                            Singleton<SpecManager>.Instance.GetText_Value("ui_buy_stamina_title"),
                            Singleton<SpecManager>.Instance.GetText_Value("ui_close"),
                            Singleton<SpecManager>.Instance.GetText_Value("ui_buy"), 54, nUserRuby,
                            string.Format("{0}{1}\n{2}{3}\n{4}{5}/{6}\n",
                                Singleton<SpecManager>.Instance.GetText_Value("ui_buy_stamina_pay"), nUserRuby,
                                Singleton<SpecManager>.Instance.GetText_Value("ui_buy_stamina_value"),
                                150,
                                Singleton<SpecManager>.Instance.GetText_Value("ui_buy_stamina_number"), nBuyStaminaCount,
                                nMaxBuyStaminaCount), null, new System.EventHandler(OnBuyStaminaCommand));

                        tempStaminaBuyPopup.Open();
                    }
                }
            }
        }
        else if (specShortCut.nShortCutType == 15)
        {
            OpenStore();
        }
    }

    // 2015.01.07 스태미너 구입 기능 추가.
    private void OnNeedRubyPopup(System.Object sender, System.EventArgs e)
    {
        // Closes the popup that holds the pressed button, then opens a need-ruby popup whose
        // button leads to store category 2.
        if (sender is GLUIButton)
        {
            (((((sender as GLUIButton).parent as GLUIPopup)) as GLUIPopup)).Close(1);

            UIQuickStorePopup tempNeedRubyPopup = UIQuickStorePopup.Create();
            tempNeedRubyPopup.InitTwoButtonQuickStorePopup(
                Singleton<SpecManager>.Instance.GetText_Value("ui_notice_need_ruby_title"), Singleton<SpecManager>.Instance.GetText_Value("ui_close"),
                Singleton<SpecManager>.Instance.GetText_Value("ui_cashbuy"), 0, 0, string.Format(Singleton<SpecManager>.Instance.GetText_Value("ui_notice_need_ruby")), null, new System.EventHandler(OnGoStore));

            tempNeedRubyPopup.Open();
        }
    }


    private void OnBuyStaminaCommand(System.Object sender, System.EventArgs e)
    {
        if (sender is GLUIButton)
        {
			(((((sender as GLUIButton).parent as GLUIPopup)) as GLUIPopup)).Close(1);
			// The popup is closed before the request is sent. The result arrives in
			// OnHeroStaminaBuyCommandCompleted.
			HEROStaminaPointBuyCommand tHeroStaminaPointBuyCommand = new HEROStaminaPointBuyCommand();
            tHeroStaminaPointBuyCommand.Completed += OnHeroStaminaBuyCommandCompleted;
            tHeroStaminaPointBuyCommand.Send();
        }
    }

    public void OnHeroStaminaBuyCommandCompleted(System.Object sender, System.EventArgs e)
    {
        HEROStaminaPointBuyCommand tHeroStaminaPointBuyCommand = (HEROStaminaPointBuyCommand)sender;

        Response res = tHeroStaminaPointBuyCommand.response;
        HEROStaminaPointBuyResponse res2 = res as HEROStaminaPointBuyResponse;

        // On success a confirmation notice opens. If the quest screen is current, it is opened
        // again so its init reruns with the new stamina.
        if (res2.strSuccess == "true")
        {
            MainApp.instance.GamePlayer.OpenSimpleNoticePopup(Singleton<SpecManager>.Instance.GetText_Value("ui_simpleshop_confirm"));
            if (m_nPlayerState == 5)
            {
                MainApp.instance.GamePlayer.OpenQuest();
            }
        }
    }


	private void OnGoStore(object sender, System.EventArgs e)
	{
        // Used by the stamina and ruby popups, this opens the store at category 2.
        MainApp.instance.GamePlayer.OpenStore(2);
	}	
    #endregion

    public void BackKeyClicked(object sender)
    {
    }

}
