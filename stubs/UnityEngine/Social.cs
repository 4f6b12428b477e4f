// Stand-in for the Unity engine: the social platform API (UnityEngine.Social and UnityEngine.SocialPlatforms).
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface IUserProfile
	{
		string userName { get; }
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
	}
}

namespace UnityEngine
{
	public static class Social
	{
		public static ISocialPlatform Active { get; set; }
		/// <summary>
		/// Throws while Active is null; Unity's Active supplies a default platform.
		/// </summary>
		public static ILocalUser localUser { get { return Active.localUser; } }
	}
}
