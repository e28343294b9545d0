/*
 * Loads localized strings from a CSV text resource named "localization" and looks them up by key.
 * Init maps the device language to one of three codes and creates an empty table. LoadLocalization
 * then fills that table and must run before GetText can return anything. The first CSV row names
 * the language columns, and column 0 of every later row is the key.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace com.selredor.utils
{
	public class LocalizationUtil
	{
		/// <summary>
		/// 美国英语
		/// </summary>
		public const string LANGUAGE_ENGLISH = "en_US";
		/// <summary>
		/// 简体中文
		/// </summary>
		public const string LANGUAGE_CHINESE_SIMPLIFIED = "zh_CN";
		/// <summary>
		/// 繁体中文
		/// </summary>
		public const string LANGUAGE_CHINESE_TRADITIONAL = "zh_TW";

		/// <summary>
		/// 单例
		/// </summary>
		private static LocalizationUtil _instance;
		/// <summary>
		/// loc 锁
		/// </summary>
		private static readonly object lockHelper = new object();
		/// <summary>
		/// 当前系统语言
		/// </summary>
		private string _SystemLanguage;
		/// <summary>
		/// 本地化文本内容
		/// </summary>
		private Dictionary<string, string> _Contents;

		//构造方法 
		public LocalizationUtil() {
		}

		//返回单例实例
		public static LocalizationUtil Instance() {
			if (_instance == null)
			{
				lock (lockHelper)
				{
					if (_instance == null)
					{
						_instance = new LocalizationUtil();
					}
				}
			}
			return _instance;
		}

		/// <summary>
		/// 本地化初始化
		/// </summary>
		/// <param name="language">系统语言</param>
		public void Init(SystemLanguage language)
		{
			// Chinese and ChineseSimplified both map to zh_CN, and every language other than the
			// three listed falls back to en_US.
			_SystemLanguage = GetLanguageAB(language);
			Debug.Log("Current language is " + _SystemLanguage);
			_Contents = new Dictionary<string, string>();
		}

		/// <summary>
		/// 返回两位简写来表示语言
		/// </summary>
		/// <param name="language">语言</param>
		private string GetLanguageAB(SystemLanguage language)
		{
			switch (language)
			{
				case SystemLanguage.Chinese:
					return LANGUAGE_CHINESE_SIMPLIFIED;
				case SystemLanguage.ChineseSimplified:
					return LANGUAGE_CHINESE_SIMPLIFIED;
				case SystemLanguage.ChineseTraditional:
					return LANGUAGE_CHINESE_TRADITIONAL;
				default:
					return LANGUAGE_ENGLISH;
			}
		}

		/// <summary>
		/// 载入本地化文件
		/// </summary>
		public void LoadLocalization()
		{
			List<string[]> fullContents = LoadCSVData();
			string[] head = fullContents[0];
			// If no header cell matches, the index stays 0 and each value equals its key. For
			// example, the header "key,en_US,zh_CN" with zh_CN picks column 2.
			int language = 0;
			for (int i = 0; i < head.Length; i++)
			{
				if (head[i].Equals(_SystemLanguage))
				{
					language = i;
					break;
				}
			}

			for (int i = 1; i < fullContents.Count; i++)
			{
				// Rows too short to have the chosen column are skipped, such as a blank line,
				// which splits into one empty cell.
				if (fullContents[i].Length <= language)
				{
					continue;
				}
				// Dictionary.Add throws on a repeated key, so each key may appear only once in the
				// file.
				_Contents.Add(fullContents[i][0], fullContents[i][language]);
			}
		}

		/// <summary>
		/// 载入CSV格式数据
		/// </summary>
		/// <returns>本地化文本内容</returns>
		private List<string[]> LoadCSVData()
		{
			List<string[]> result = new List<string[]>();
			TextAsset localization = (TextAsset)Resources.Load("localization");
			string[] lines = localization.text.Split('\n');
			foreach (string line in lines)
			{
				// Stripping '\r' handles CRLF files. Cells are split on every comma with no
				// quoting, so text cannot hold a literal comma.
				result.Add(line.Replace("\r", string.Empty).Split(','));
			}
			return result;
		}

		/// <summary>
		/// 获取文本
		/// </summary>
		/// <param name="key">索引</param>
		/// <returns>文本</returns>
		public string GetText(string key)
		{
			if (_Contents.ContainsKey(key))
			{
				return _Contents[key];
			}
			// A missing key yields an empty string rather than an error.
			return string.Empty;
		}

		/// <summary>
		/// 返回系统语言
		/// </summary>
		/// <returns>系统语言</returns>
		public string GetSystemLanuage()
		{
			return _SystemLanguage;
		}
	}
}
