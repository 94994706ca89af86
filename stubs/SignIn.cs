// Stand-in for sign-in: UnityEngine's Social API and Google Play Games (GooglePlayGames), all in memory.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ShowAchievementsUI();
	}

	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}
}

namespace UnityEngine
{
	public static class Social
	{
		static readonly ISocialPlatform none = new NoPlatform();
		static ISocialPlatform active;

		// Setting null goes back to the default platform, where no one signs in.
		public static ISocialPlatform Active
		{
			get { return active ?? none; }
			set { active = value; }
		}

		public static ILocalUser localUser => Active.localUser;

		public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }

		class NoPlatform : ISocialPlatform, ILocalUser
		{
			public ILocalUser localUser => this;
			public bool authenticated => false;
			public void Authenticate(Action<bool> callback) { callback?.Invoke(false); }
			public void ShowAchievementsUI() { Debug.Log("Social: no platform is active"); }
		}
	}
}

namespace GooglePlayGames
{
	// Google Play Games: the user always signs in; each board's best score and achievement progress are kept in memory.
	public class PlayGamesPlatform : ISocialPlatform
	{
		public static PlayGamesPlatform Instance { get; private set; } = new PlayGamesPlatform();

		public readonly Dictionary<string, long> Scores = new Dictionary<string, long>();
		public readonly Dictionary<string, double> Progress = new Dictionary<string, double>();
		readonly User user = new User();

		public ILocalUser localUser => user;

		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			return Instance;
		}

		public static void Reset()
		{
			Instance = new PlayGamesPlatform();
			Social.Active = null;
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			long best;
			// Keeps only the higher score in memory, whatever the board's order; Google Play Games
			// sends each score to its server.
			if (!Scores.TryGetValue(board, out best) || score > best)
				Scores[board] = score;
			callback?.Invoke(true);
		}

		public void ReportProgress(string achievementId, double progress, Action<bool> callback)
		{
			Progress[achievementId] = progress;
			callback?.Invoke(true);
		}

		public void ShowLeaderboardUI(string board)
		{
			long score;
			Debug.Log("Leaderboard " + board + ": " + (Scores.TryGetValue(board, out score) ? score.ToString() : "no score"));
		}

		public void ShowAchievementsUI()
		{
			if (Progress.Count == 0)
				Debug.Log("Achievements: none");
			foreach (KeyValuePair<string, double> p in Progress)
				Debug.Log("Achievement " + p.Key + ": " + p.Value + "%");
		}

		public void SignOut() { user.authenticated = false; }

		class User : ILocalUser
		{
			public bool authenticated { get; set; }

			/// <summary>
			/// Always succeeds here; in Google Play Games sign-in can fail or be cancelled, and the
			/// callback then gets false.
			/// </summary>
			public void Authenticate(Action<bool> callback)
			{
				authenticated = true;
				callback?.Invoke(true);
			}
		}
	}
}
