using System.Collections.Generic;
using UnityEngine;
using LitJson;
using com.selredor.salvation.common.vo;

namespace com.selredor.salvation.common
{
	/// <summary>
	/// Holds the chapters and their levels, read once from the "chapters" JSON in Resources.
	/// </summary>
	public class LevelManager
	{
		/// <summary>
		/// 单例
		/// </summary>
		private static LevelManager _instance;
		/// <summary>
		/// loc 锁
		/// </summary>
		private static readonly object lockHelper = new object();
		/// <summary>
		/// 章节
		/// </summary>
		private List<ChapterVO> _Chapters;

		//构造方法
		public LevelManager() {
			_Chapters = JsonMapper.ToObject<List<ChapterVO>>(((TextAsset)Resources.Load("chapters")).text);
		}

		//返回单例实例
		public static LevelManager Instance() {
			if (_instance == null)
			{
				lock (lockHelper)
				{
					if (_instance == null)
					{
						_instance = new LevelManager();
					}
				}
			}
			return _instance;
		}

		/// <summary>
		/// 获取章节
		/// </summary>
		/// <param name="chapterID">章节ID</param>
		/// <returns>章节, or null for an unknown ID</returns>
		public ChapterVO GetChapterByChapterID(int chapterID)
		{
			return _Chapters.Find(chapter => chapter.ID == chapterID);
		}
	}
}
