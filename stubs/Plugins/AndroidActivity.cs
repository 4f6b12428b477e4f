// Stand-in for the Java side of the game's Android activity (in-app billing, Kakao login, badge, album, quit).
using System;
using UnityEngine;

public static class AndroidActivityStandIn
{
	const string RECEIVER = "InAppBillingManager";

	// Billing answers unpaid unless a test's own call sets this.
	public static bool s_bTestAnswerPaid = false;
	static bool s_bKakaoMsgBlocked = false;

	public static object Call(string className, string method, object[] args)
	{
		string strArg = args != null && args.Length > 0 && args[0] != null ? args[0].ToString() : string.Empty;
		switch (method)
		{
			case "InAppInit_U":
				Answer("InAppInitResult_J", "false");
				break;
			case "InAppBuyItem_U":
				if (s_bTestAnswerPaid)
				{
					Debug.Log("[billing] " + strArg + ": paid (test)");
					Answer("InAppConsumeResult_J", "{\"orderId\":\"standin-order-0001\",\"productId\":\"" + strArg + "\",\"purchaseToken\":\"standin-purchase-token-0001\"}");
				}
				else
				{
					Debug.Log("[billing] " + strArg + ": not paid");
					Answer("InAppBuyItemResult_J", "cancel");
				}
				break;
			case "UTOJ_KakaoLogin":
			case "UTOJ_KakaoSignup":
				Answer("JTOU_KAKAOLOGIN", "{\"nickname\":\"StandInKakao\",\"kakaoId\":\"900000000001\",\"code\":\"standin-kakao-code-0001\",\"remainingInviteCount\":\"30\",\"remainingGroupMsgCount\":\"30\",\"serviceUserId\":\"1\",\"profileImagePath\":\"\",\"accesstoken\":\"standin-kakao-access\",\"refreshtoken\":\"standin-kakao-refresh\",\"thumbnailImagePath\":\"\",\"header\":\"\",\"msg_blocked\":\"" + (s_bKakaoMsgBlocked ? "true" : "false") + "\"}");
				break;
			case "UTOJ_KakaoLogout":
				Answer("JTOU_KakaoLogout", "logout");
				break;
			case "UTOJ_KakaoUnLink":
				Answer("JTOU_KakaoUnlink", "unlink");
				break;
			case "UTOJ_KakaoMsgBlocked":
				s_bKakaoMsgBlocked = !s_bKakaoMsgBlocked;
				Answer("JTOU_KakaoMsgBlocked", s_bKakaoMsgBlocked ? "true" : "false");
				break;
			default:
				Debug.Log("[activity] " + method + " " + strArg);
				break;
		}
		return null;
	}

	static void Answer(string strMethod, string strArg)
	{
		EngineHost.Post(() =>
		{
			GameObject go = GameObject.Find(RECEIVER);
			if (go != null)
			{
				go.SendMessage(strMethod, strArg);
			}
		});
	}
}
