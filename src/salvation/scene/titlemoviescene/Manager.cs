/*
 * Runs the chapter title film. It plays the film music and starts the Director's action sequence.
 * When the Director finishes it calls Next, which sets "isShowFilm" on the save entry for the
 * current chapter, saves, and loads the level-select scene.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using UnityEngine.SceneManagement;
using com.selredor.utils;
using com.selredor.salvation.common;

namespace com.selredor.salvation.scene.titlemoviescene {
	public class Manager : MonoBehaviour {
		/// <summary>
		/// 场景管理器静态实例
		/// </summary>
		private static Manager _Instance;
		/// <summary>
		/// 导演
		/// </summary>
		public Transform Director;

		//返回场景管理器静态实例
		public static Manager Instance() {
			return _Instance;
		}

		//游戏对象实例化时
		void Awake() {
			_Instance = this;
		}

		// Use this for initialization
		void Start() {
			MusicPlayer.Instance.Play(MusicPlayer.MUSIC.Chapter_1_TitleFilmMusic);
			Director.GetComponent<Director>().Excute();
		}

		// Update is called once per frame
		void Update() {
		}

		/// <summary>
		/// 跳转到下一场景
		/// </summary>
		public void Next() {
			for (int i = 0; i < GlobalManager.Instance().SaveData["unlock"].Count; i++)
			{
				if (GlobalManager.Instance().SaveData["unlock"][i]["name"].Equals(GlobalManager.Instance().CurrentChapterID))
				{
					GlobalManager.Instance().SaveData["unlock"][i]["isShowFilm"] = true;
				}
			}
			// Saves once after every matching entry has been flagged.
			SaveFileUtil.Instance().Save(GlobalManager.Instance().SaveData);
			SceneManager.LoadSceneAsync("Level Select");
		}
	}
}
