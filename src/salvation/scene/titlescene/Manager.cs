using UnityEngine;
using System.Collections;
using LitJson;
using UnityEngine.SceneManagement;
using com.selredor.utils;
using com.selredor.salvation.common;

namespace com.selredor.salvation.scene.titlescene
{
	public class Manager : MonoBehaviour
	{
		/// <summary>
		/// 场景管理器静态实例
		/// </summary>
		private static Manager _Instance;

		/// <summary>
		/// 继续开始文字
		/// </summary>
		public Transform GoOnText;

		/// <summary>
		/// 是否已开始淡出
		/// </summary>
		private bool _IsFadingOut;

		//返回场景管理器静态实例
		public static Manager Instance()
		{
			return _Instance;
		}

		//游戏对象实例化时
		void Awake()
		{
			_Instance = this;
		}

		// Use this for initialization
		void Start()
		{
			// Clears the colour buffer to black but leaves depth untouched, before the fade-in
			// starts.
			GL.Clear(false, true, Color.black);
			FadeIn();

			// GameInit starts loading. Update waits on IsInitFinished before it shows the prompt
			// or accepts a touch.
			GlobalManager.Instance().GameInit();
			MusicPlayer.Instance.Play(MusicPlayer.MUSIC.UIMusic);
		}

		// Update is called once per frame
		void Update()
		{
			if (GlobalManager.Instance().IsInitFinished())
			{
				GoOnText.gameObject.SetActive(true);

				// Any touch counts, but only after init has finished and once.
				if (Input.touchCount != 0 && !_IsFadingOut)
				{
					FadeOut();
				}
			}
		}

		/// <summary>
		/// 淡入
		/// </summary>
		void FadeIn()
		{
			iTween.CameraFadeAdd();
			Hashtable ht = new Hashtable();
			ht.Add("amount", 0.5f);
			ht.Add("time", 1.0f);
			ht.Add("easeType", iTween.EaseType.easeInQuad);
			iTween.CameraFadeFrom(ht);
		}

		/// <summary>
		/// 淡出
		/// </summary>
		public void FadeOut()
		{
			_IsFadingOut = true;
			iTween.CameraFadeAdd();
			Hashtable ht = new Hashtable();
			ht.Add("amount", 0.5f);
			// iTween calls GoToNextScene by name when the fade ends.
			ht.Add("oncomplete", "GoToNextScene");
			ht.Add("oncompletetarget", gameObject);
			ht.Add("time", 0.8f);
			ht.Add("easeType", iTween.EaseType.easeInQuad);
			iTween.CameraFadeTo(ht);
		}

		//跳转场景
		private void GoToNextScene()
		{
			SceneManager.LoadSceneAsync("Chapter Select");
		}
	}
}
