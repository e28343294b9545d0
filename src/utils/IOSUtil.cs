using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace com.selredor.utils
{
	/// <summary>
	/// Social platform wrapper. It authenticates on the first Instance() call and then loads the
	/// player's score on the journey leaderboard.
	/// </summary>
	public class IOSUtil
	{
		/// <summary>
		/// 闯关榜ID
		/// </summary>
		private const string JOURNEY_RANKING_LIST_ID = "com.selredor.waterdropman.journeyrankinglist";

		/// <summary>
		/// 单例
		/// </summary>
		private static IOSUtil _instance;
		/// <summary>
		/// loc 锁
		/// </summary>
		private static readonly object lockHelper = new object();
		/// <summary>
		/// GameCenterState
		/// </summary>
		public bool GameCenterState;
		/// <summary>
		/// userInfo
		/// </summary>
		public string userInfo;
		/// <summary>
		/// 当前成绩
		/// </summary>
		private string _Score;

		//构造方法 
		public IOSUtil() {
			// Because authentication starts in the constructor, the first Instance() call begins
			// the login.
			Social.localUser.Authenticate(HandleAuthenticated);
		}

		//返回单例实例
		public static IOSUtil Instance() {
			if (_instance == null)
			{
				lock (lockHelper)
				{
					if (_instance == null)
					{
						_instance = new IOSUtil();
					}
				}
			}
			return _instance;
		}

		/// <summary>
		/// 线上授权
		/// </summary>
		/// <param name="success">授权结果</param>
		void HandleAuthenticated(bool success) {
			GameCenterState = success;
			Debug.Log("*** HandleAuthenticated: success = " + success);

			if (success)
			{
				userInfo = "Username: " + Social.localUser.userName +
		"\nUser ID: " + Social.localUser.id +
        "\nIsUnderage: " + Social.localUser.underage;

				// 在闯关榜中获取当前用户的成绩
				Social.LoadScores(JOURNEY_RANKING_LIST_ID, scores =>
				{
					if (scores.Length > 0)
					{
						foreach (var item in scores)
						{
							if (item.userID == Social.localUser.id)
							{
								_Score = item.formattedValue;
							}
						}
					}
				});
			}
			else
			{
			}
		}

		/// <summary>
		/// 显示各种成就
		/// </summary>
		public void ShowAchievementsUI()
		{
			// Does nothing unless the local user is authenticated.
			if (Social.localUser.authenticated)
			{
				Social.ShowAchievementsUI();
			}
		}

		/// <summary>
		/// 显示排行榜
		/// </summary>
		public void ShowLeaderboardUI()
		{
			if (Social.localUser.authenticated)
			{
				Social.ShowLeaderboardUI();
			}
		}

		/// <summary>
		/// 上报分数
		/// </summary>
		/// <param name="score">分数</param>
		public void ReportScore(int score) {
			if (Social.localUser.authenticated)
			{
				try
				{
					// Reports a running total: the loaded score plus the new score, e.g. "120"
					// plus 30 reports 150; with no score loaded the total starts at 0. If _Score is
					// not a plain integer, Parse throws, the catch absorbs it, and nothing is reported.
					long end = long.Parse(_Score ?? "0") + score;
					_Score = end.ToString();
					Social.ReportScore(end, JOURNEY_RANKING_LIST_ID, HandleScoreReported);
				}
				catch
				{

				}
			}
		}

		//上报成就
		public void ReportProgress(int progress, string achievementId) {
			if (Social.localUser.authenticated)
			{
				try
				{
					// Exceptions thrown by the platform call are absorbed and nothing is reported.
					Social.ReportProgress(achievementId, progress, HandleProgressReported);
				}
				catch
				{

				}
			}
		}

		//when Report score complete
		public void HandleScoreReported(bool success) {
			Debug.Log("*** HandleScoreReported: success = " + success);
		}

		//When report progress complete
		void HandleProgressReported(bool success) {
			Debug.Log("*** HandleProgressReported: success = " + success);
		}

		//When achievements loaded complete
		void HandleAchievementsLoaded(IAchievement[] achievements) {
			Debug.Log("* HandleAchievementsLoaded");
			foreach (IAchievement achievement in achievements)
				Debug.Log("* achievement = " + achievement.ToString());
		}

		//When achievement descriptions loaded
		void HandleAchievementDescriptionsLoaded(IAchievementDescription[] achievementDescriptions) {
			Debug.Log("*** HandleAchievementDescriptionsLoaded");
			foreach (IAchievementDescription achievementDescription in achievementDescriptions)
				Debug.Log("* achievementDescription = " + achievementDescription.ToString());
		}
	}
}
