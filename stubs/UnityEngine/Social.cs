// Stand-in for the Unity engine: the social platform API (UnityEngine.Social and UnityEngine.SocialPlatforms).
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface IUserProfile
	{
		string userName { get; }
		string id { get; }
		Texture2D image { get; }
	}

	public interface ILocalUser : IUserProfile
	{
		void Authenticate(Action<bool> callback);
		bool authenticated { get; }
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void Authenticate(ILocalUser user, Action<bool> callback);
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void ReportScore(long score, string board, Action<bool> callback);
		void ShowAchievementsUI();
		void ShowLeaderboardUI();
	}
}

namespace UnityEngine
{
	public static class Social
	{
		public static ISocialPlatform Active { get; set; }
		public static ILocalUser localUser { get { return Active.localUser; } }
	}
}
