/*
 * Wraps Google Play Games sign-in, profile queries, leaderboards and achievements. InitializeGPGS
 * has to run first, because the other methods cast Social.Active to PlayGamesPlatform. GPGSLogin
 * keeps the calling popup, and GPGSLoginCallBack stores the result in bLogin and passes it to the
 * popup when that popup is a UILogin. Every query and report checks Social.localUser.authenticated
 * first and returns null, an empty string or nothing when the user is not signed in.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class GooglePlayManager : Singleton<GooglePlayManager>
{
    /// <summary>
    /// Set by GPGSLogin and read in the callback; only a UILogin receives the result.
    /// </summary>
    GLUIPopup m_popupReturnUI;

    public bool bLogin { get; set; }

	public void InitializeGPGS()
	{
        bLogin = false;
		
		PlayGamesPlatform.Activate();
	}
	
	/// <summary>
	/// When the user is already authenticated no callback is requested, so neither bLogin nor the
	/// popup is updated by this call.
	/// </summary>
	public void GPGSLogin(GLUIPopup popupReturnUI)
	{
        m_popupReturnUI = popupReturnUI;

		if (Social.localUser.authenticated == false)
		{
			Social.localUser.Authenticate(GPGSLoginCallBack);
		}
	}

    public void GPGSLoginCallBack(bool result)
    {
        // Records the authentication result even when the popup is not a UILogin.
        bLogin = result;

        if (m_popupReturnUI is UILogin)
        {
            UILogin xLogin = m_popupReturnUI as UILogin;
            xLogin.LoginResultCallback(bLogin);
        }
        
    }

	public void GPGSLogout()
	{
		// bLogin is reset only when a signed-in session is actually signed out.
		if (Social.localUser.authenticated)
		{
			((PlayGamesPlatform) Social.Active).SignOut();
            bLogin =  false;
		}
	}

	public Texture2D GetUserImage()
	{
		if (Social.localUser.authenticated)
		{
			return Social.localUser.image;
		}
		
		return null;
	}
	
	public string GetUserName()
	{
		if (Social.localUser.authenticated)
		{
			return Social.localUser.userName;
		}
		
		return string.Empty;;
	}

	/// <summary>
	/// The URL comes from PlayGamesPlatform, while the name and image above come from the generic
	/// Social API.
	/// </summary>
	public string GetUserImageURL()
	{
		if (Social.localUser.authenticated)
		{
			return PlayGamesPlatform.Instance.GetUserImageUrl();
		}
		
		return string.Empty;;
	}
	
	public string GetUserEmail()
	{
		if (Social.localUser.authenticated)
		{
            return PlayGamesPlatform.Instance.GetUserEmail();
		}
		
		return string.Empty;
	}
	
	public string GetUserID()
	{
		if (Social.localUser.authenticated)
		{
            return PlayGamesPlatform.Instance.GetUserId();
		}
		
		return string.Empty;
	}

    /// <summary>
    /// A score of 0 is skipped. Each known strID maps to one leaderboard, so ("USED_BOOST", 5)
    /// reports 5 to the boost board. An unknown strID is ignored silently, and report results are
    /// discarded.
    /// </summary>
    public void RegisterLeaderBoard(string strID, int nScore)
    {
        if (nScore == 0)
            return;

        if (Social.localUser.authenticated)
        {
            if (strID == "USER_LEVEL")
            {
                ((PlayGamesPlatform)Social.Active).ReportScore(nScore, "YOUR_LEADERBOARD_ID_USER_LEVEL", (bool success) =>
                {
                });
            }
            else if (strID == "SUCCESS_BINGO")
            {
                ((PlayGamesPlatform)Social.Active).ReportScore(nScore, "YOUR_LEADERBOARD_ID_SUCCESS_BINGO", (bool success) =>
                {
                });
            }
            else if (strID == "PLAY_BINGO_CARD")
            {
                ((PlayGamesPlatform)Social.Active).ReportScore(nScore, "YOUR_LEADERBOARD_ID_PLAY_BINGO_CARD", (bool success) =>
                {
                });
            }
            else if (strID == "USED_BOOST")
            {
                ((PlayGamesPlatform)Social.Active).ReportScore(nScore, "YOUR_LEADERBOARD_ID_USED_BOOST", (bool success) =>
                {
                });
            }
            else if (strID == "GET_TREASURE_BOX")
            {
                ((PlayGamesPlatform)Social.Active).ReportScore(nScore, "YOUR_LEADERBOARD_ID_GET_TREASURE_BOX", (bool success) =>
                {
                });
            }
            else if (strID == "FIRST_RANK_COUNT")
            {
                ((PlayGamesPlatform)Social.Active).ReportScore(nScore, "YOUR_LEADERBOARD_ID_FIRST_RANK_COUNT", (bool success) =>
                {
                });
            }
        }
    }
	
	public void OpenLeaderBoard()
	{
		if (Social.localUser.authenticated)
		{
			((PlayGamesPlatform)Social.Active).ShowLeaderboardUI();
		}
	}

    /// <summary>
    /// Progress 100.0 reports the achievement as complete; the success flag is ignored.
    /// </summary>
    public void RegisterAchievements(string strAchievementsID)
    {
        if (Social.localUser.authenticated)
        {
            ((PlayGamesPlatform)Social.Active).ReportProgress(strAchievementsID, 100.0f, (bool success) =>
            {
            });
        }
    }
    public void OpenAchievements()
    {
        if (Social.localUser.authenticated)
        {
            ((PlayGamesPlatform)Social.Active).ShowAchievementsUI();
        }
    }
}
