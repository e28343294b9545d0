// Stand-in for Unity's social platform (UnityEngine.Social, UnityEngine.SocialPlatforms): no
// sign-in or leaderboard service is reached. One local player signs in, and each leaderboard is
// kept in memory.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	/// <summary>
	/// The player of this device.
	/// </summary>
	public interface ILocalUser
	{
		bool authenticated { get; }
		string userName { get; }
		string id { get; }
		bool underage { get; }

		void Authenticate(Action<bool> callback);
	}

	/// <summary>
	/// One player's score on a leaderboard.
	/// </summary>
	public interface IScore
	{
		string userID { get; }
		string formattedValue { get; }
	}

	/// <summary>
	/// An achievement of the player.
	/// </summary>
	public interface IAchievement { }

	/// <summary>
	/// An achievement's description.
	/// </summary>
	public interface IAchievementDescription { }
}

namespace UnityEngine
{
	/// <summary>
	/// Sign-in, leaderboards and achievements.
	/// </summary>
	public static class Social
	{
		private static readonly Dictionary<string, List<IScore>> _Leaderboards = new Dictionary<string, List<IScore>>();

		public static ILocalUser localUser { get; } = new LocalUser();

		public static void LoadScores(string leaderboardID, Action<IScore[]> callback) => callback(Leaderboard(leaderboardID).ToArray());

		/// <summary>
		/// Stores the player's score on the leaderboard, in place of the one before.
		/// </summary>
		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Leaderboard(board).RemoveAll(s => s.userID == localUser.id);
			Leaderboard(board).Add(new Score(localUser.id, score.ToString()));
			callback(true);
		}

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Debug.Log("Achievement " + achievementID + " at " + progress);
			callback(true);
		}

		public static void ShowAchievementsUI() => Debug.Log("Achievements shown");

		public static void ShowLeaderboardUI() => Debug.Log("Leaderboard shown");

		private static List<IScore> Leaderboard(string id)
		{
			if (!_Leaderboards.ContainsKey(id))
			{
				_Leaderboards[id] = new List<IScore>();
			}
			return _Leaderboards[id];
		}

		private record Score(string userID, string formattedValue) : IScore;

		private class LocalUser : ILocalUser
		{
			public bool authenticated { get; private set; }
			public string userName => "Player";
			public string id => "local";
			public bool underage => false;

			public void Authenticate(Action<bool> callback)
			{
				authenticated = true;
				callback(true);
			}
		}
	}
}
