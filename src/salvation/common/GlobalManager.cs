using UnityEngine;
using LitJson;
using com.selredor.utils;

namespace com.selredor.salvation.common
{
	/// <summary>
	/// Game-wide state: the save and the current chapter. GameInit starts every utility the
	/// scenes use.
	/// </summary>
	public class GlobalManager
	{
		/// <summary>
		/// 单例
		/// </summary>
		private static GlobalManager _instance;
		/// <summary>
		/// loc 锁
		/// </summary>
		private static readonly object lockHelper = new object();
		/// <summary>
		/// 初始化是否完成
		/// </summary>
		private bool _IsInitFinished;

		/// <summary>
		/// 存档
		/// </summary>
		public JsonData SaveData;
		/// <summary>
		/// 当前章节ID. The chapter select scene sets it; chapter 1 until then.
		/// </summary>
		public int CurrentChapterID = 1;

		//返回单例实例
		public static GlobalManager Instance() {
			if (_instance == null)
			{
				lock (lockHelper)
				{
					if (_instance == null)
					{
						_instance = new GlobalManager();
					}
				}
			}
			return _instance;
		}

		/// <summary>
		/// 游戏初始化: the save, localization, chapters, ads and the social sign-in.
		/// </summary>
		public void GameInit()
		{
			SaveData = SaveFileUtil.Instance().Load();
			LocalizationUtil.Instance().Init(Application.systemLanguage);
			LocalizationUtil.Instance().LoadLocalization();
			// The first Instance() call of each loads the chapters and starts the sign-in.
			LevelManager.Instance();
			ADUtil.Instance().Init(false);
			IOSUtil.Instance();
			_IsInitFinished = true;
		}

		/// <summary>
		/// 初始化是否完成
		/// </summary>
		/// <returns>true:初始化已完成</returns>
		public bool IsInitFinished()
		{
			return _IsInitFinished;
		}
	}
}
