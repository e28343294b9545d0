using System.IO;
using UnityEngine;
using LitJson;

namespace com.selredor.utils
{
	/// <summary>
	/// Keeps the save as JSON in Application.persistentDataPath. A new player starts from the
	/// "defaultSave" JSON in Resources.
	/// </summary>
	public class SaveFileUtil
	{
		/// <summary>
		/// 存档文件名
		/// </summary>
		private const string SAVE_FILE_NAME = "save.json";
		/// <summary>
		/// 默认存档
		/// </summary>
		private const string DEFAULT_SAVE = "defaultSave";

		/// <summary>
		/// 单例
		/// </summary>
		private static SaveFileUtil _instance;
		/// <summary>
		/// loc 锁
		/// </summary>
		private static readonly object lockHelper = new object();

		//返回单例实例
		public static SaveFileUtil Instance() {
			if (_instance == null)
			{
				lock (lockHelper)
				{
					if (_instance == null)
					{
						_instance = new SaveFileUtil();
					}
				}
			}
			return _instance;
		}

		/// <summary>
		/// 保存存档
		/// </summary>
		/// <param name="data">存档</param>
		public void Save(JsonData data)
		{
			// JsonData.ToJson() caches its text and a change inside a nested entry does not clear
			// the outer cache, so the save is written afresh through a JsonWriter.
			JsonWriter writer = new JsonWriter();
			data.ToJson(writer);
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(GetSavePath(), writer.ToString());
		}

		/// <summary>
		/// 读取存档
		/// </summary>
		/// <returns>存档, or the default save for a new player</returns>
		public JsonData Load()
		{
			string path = GetSavePath();
			string json = File.Exists(path) ? File.ReadAllText(path) : ((TextAsset)Resources.Load(DEFAULT_SAVE)).text;
			return JsonMapper.ToObject(json);
		}

		/// <summary>
		/// 存档路径
		/// </summary>
		private string GetSavePath()
		{
			return Path.Combine(Application.persistentDataPath, SAVE_FILE_NAME);
		}
	}
}
