// Stand-in for the Google Play Games plug-in parts not in src/GooglePlayGames, and Google Play services' Status.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	// Sign-in always succeeds for one local made-up account.
	public class PlayGamesLocalUser : ILocalUser
	{
		internal bool m_bAuthenticated;

		public bool authenticated
		{
			get
			{
				return m_bAuthenticated;
			}
		}

		public string userName
		{
			get
			{
				return "StandInPlayer";
			}
		}

		public Texture2D image
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Sign-in here always succeeds on a later posted frame, with no sign-in screen. In the
		/// plugin the player can cancel or sign-in can fail, and the callback then gets false.
		/// </summary>
		public void Authenticate(Action<bool> callback)
		{
			EngineHost.Post(() =>
			{
				m_bAuthenticated = true;
				Debug.Log("[play games] signed in " + userName);
				if (callback != null)
				{
					callback(true);
				}
			});
		}
	}

	public class PlayGamesPlatform : ISocialPlatform
	{
		static PlayGamesPlatform s_xInstance;
		PlayGamesLocalUser m_xLocalUser = new PlayGamesLocalUser();
		Dictionary<string, long> m_dicScore = new Dictionary<string, long>();
		Dictionary<string, double> m_dicAchievement = new Dictionary<string, double>();

		public static PlayGamesPlatform Instance
		{
			get
			{
				if (s_xInstance == null)
				{
					s_xInstance = new PlayGamesPlatform();
				}
				return s_xInstance;
			}
		}

		// A fresh platform each start, signed out, so runs in one process repeat.
		public static PlayGamesPlatform Activate()
		{
			s_xInstance = new PlayGamesPlatform();
			Social.Active = s_xInstance;
			return s_xInstance;
		}

		public ILocalUser localUser
		{
			get
			{
				return m_xLocalUser;
			}
		}

		public void SignOut()
		{
			m_xLocalUser.m_bAuthenticated = false;
			Debug.Log("[play games] signed out");
		}

		public string GetUserId()
		{
			return "standin-player-1";
		}

		public string GetUserEmail()
		{
			return "standin.player@example.com";
		}

		public string GetUserImageUrl()
		{
			return "http://game-server.example/user_image/standin.png";
		}

		/// <summary>
		/// Scores stay in this object and the callback always gets true. The plugin submits them to
		/// the leaderboard service and can report false.
		/// </summary>
		public void ReportScore(long score, string board, Action<bool> callback)
		{
			m_dicScore[board] = score;
			Debug.Log("[play games] score " + board + " = " + score);
			Answer(callback);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			m_dicAchievement[achievementID] = progress;
			Debug.Log("[play games] achievement " + achievementID + " = " + progress);
			Answer(callback);
		}

		public void ShowAchievementsUI()
		{
			Debug.Log("[play games] achievements: " + m_dicAchievement.Count);
			foreach (KeyValuePair<string, double> kv in m_dicAchievement)
			{
				Debug.Log("[play games]   " + kv.Key + " " + kv.Value);
			}
		}

		public void ShowLeaderboardUI()
		{
			Debug.Log("[play games] leaderboards: " + m_dicScore.Count);
			foreach (KeyValuePair<string, long> kv in m_dicScore)
			{
				Debug.Log("[play games]   " + kv.Key + " " + kv.Value);
			}
		}

		static void Answer(Action<bool> callback)
		{
			if (callback != null)
			{
				EngineHost.Post(() => callback(true));
			}
		}
	}
}

namespace GooglePlayGames.Native.PInvoke
{
	public class PlatformConfiguration
	{
	}
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class Invitation
	{
	}
}

namespace GooglePlayGames.BasicApi.Events
{
	public interface IEvent
	{
	}

	public enum ResponseStatus
	{
	}
}

namespace Com.Google.Android.Gms.Common.Api
{
	public class Status
	{
	}
}
