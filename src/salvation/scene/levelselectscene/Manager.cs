/*
 * Builds the level-select screen for the current chapter and handles the ways out of it. Start
 * looks up the chapter through LevelManager, localizes its title, shows one button per level, and
 * marks each one unlocked or locked by searching the save data's "unlock" list. If the player has
 * failed 10 or more times, the first locked level met while a video ad is ready gets an unlock
 * button. A successful ad then resets the fail count, records that level in the save and reloads
 * this scene. Update closes the chapter target dialog on the next touch and handles the back key,
 * and FadeOut ends in GoToNextScene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using com.selredor.utils;
using com.selredor.salvation.common.vo;
using com.selredor.salvation.common;

namespace com.selredor.salvation.scene.levelselectscene
{
	public class Manager : MonoBehaviour
	{
		/// <summary>
		/// 场景管理器静态实例
		/// </summary>
		private static Manager _Instance;

		[Header("标题栏:")]
		public Text Title;
		/// <summary>
		/// Kept in chapter order: button i shows chapter.Level[i], and each needs children named
		/// Btn, Logo_Lock and UnlockBtn plus a LevelBtn component.
		/// </summary>
		[Header("关卡按钮:")]
		public List<Transform> LevelButtons;
		/// <summary>
		/// Has one child per chapter, named "Chapter_" plus the chapter ID; ShowTarget turns on its
		/// Target/Care_ children.
		/// </summary>
		[Header("任务目标：")]
		public Transform ChapterTarget;
		[Header("UI画布:")]
		public Transform UICanvas;

		/// <summary>
		/// Read by GoToNextScene when the fade-out completes, so it must be set before FadeOut is
		/// called.
		/// </summary>
		[System.NonSerialized]
		public string TargetScene; //跳转目标

		/// <summary>
		/// Set only once the dialog is visible and no finger is down, so the touch that opened the
		/// dialog does not close it at once.
		/// </summary>
		private bool _TargetDialogIsShow; //提示框是否已显示
		private string _CanViewADUnlockLevel; //可查看广告解锁的关卡
		/// <summary>
		/// Because buttons are scanned in order, this ends up holding the last unlocked level;
		/// UnlockLevel derives a target number from it.
		/// </summary>
		private string _LastestUnlockLevel; //最新解锁的关卡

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
			MusicPlayer.Instance.Play(MusicPlayer.MUSIC.UIMusic);

			bool hasUnlockLevel = false;
			// The saved count is stored as JSON, so it is parsed from its string form.
			if (int.Parse(GlobalManager.Instance().SaveData["failCount"].ToString()) >= 10)
			{
				hasUnlockLevel = true;
			}

			FadeIn();

			ChapterVO chapter = LevelManager.Instance().GetChapterByChapterID(GlobalManager.Instance().CurrentChapterID);
			string title = LocalizationUtil.Instance().GetText(chapter.Name);
			// The text uses '^' for a comma and '#' for a line break, since the localization CSV
			// splits cells on commas. For example, "A^B#C" becomes "A,B", a line break, then "C".
			Title.text = title.Replace('^', ',').Replace("#", "\r\n");
			if (LocalizationUtil.Instance().GetSystemLanuage() != LocalizationUtil.LANGUAGE_ENGLISH)
			{
				Title.font = Resources.Load<Font>("Fonts/zh");
			}

			// Only the first chapter.Level.Count buttons are switched on, and the loop below skips
			// any inactive button.
			for (int i = 0; i < chapter.Level.Count; i++)
			{
				LevelButtons[i].gameObject.SetActive(true);
			}

			bool isDefaultUnlockedLast = false;
			for (int i = 0; i < LevelButtons.Count; i++)
			{
				if (!LevelButtons[i].gameObject.activeSelf)
				{
					continue;
				}

				string id = chapter.Level[i].ID;
				JsonData unlock = GlobalManager.Instance().SaveData["unlock"];
				bool isUnlock = false;
				// A level counts as unlocked if its ID is in the "sub" list of any "unlock" entry
				// whose name equals the current chapter ID; the break leaves only the inner loop.
				foreach (JsonData unlocked in unlock)
				{
					if (unlocked["name"].Equals(GlobalManager.Instance().CurrentChapterID))
					{
						JsonData subs = unlocked["sub"];
						foreach (JsonData sub in subs)
						{
							if (sub.ToString().Equals(id))
							{
								isUnlock = true;
								break;
							}
						}
					}
				}

				if (isUnlock)
				{
					_LastestUnlockLevel = id;
					LevelButtons[i].Find("Btn").gameObject.SetActive(true);
					LevelButtons[i].Find("Logo_Lock").gameObject.SetActive(false);
					LevelButtons[i].GetComponent<LevelBtn>().LevelID = id;
					LevelButtons[i].GetComponent<LevelBtn>().SceneName = chapter.Level[i].Scene;
				}
				else
				{
					LevelButtons[i].Find("Btn").gameObject.SetActive(false);
					LevelButtons[i].Find("Logo_Lock").gameObject.SetActive(true);

					// The flag limits the ad offer to one locked level per screen build.
					if (ADUtil.Instance().IsAdReady() && !isDefaultUnlockedLast)
					{
						isDefaultUnlockedLast = true;
						if (hasUnlockLevel)
						{
							_CanViewADUnlockLevel = id;
							LevelButtons[i].Find("Btn").gameObject.SetActive(false);
							LevelButtons[i].Find("Logo_Lock").gameObject.SetActive(false);
							LevelButtons[i].Find("UnlockBtn").gameObject.SetActive(true);
						}
					}
				}
			}

			// These static callbacks replace whatever handlers another scene set on ADUtil; the
			// music is muted during the ad and set back to 0.5 afterwards.
			ADUtil.AdStartShowCallback = () =>
			{
				Debug.Log("广告开始播放");
				MusicPlayer.Instance.ChangeVolume(0);
			};

			ADUtil.AdShowSuccessCallback = (ADUtil.AD_STYLE style) =>
			{
				MusicPlayer.Instance.ChangeVolume(0.5f);
				if (style == ADUtil.AD_STYLE.UnlockLevel)
				{
					Debug.Log("解锁关卡广告关闭");
					// The count is reset and saved before unlocking, then the scene is reloaded so
					// Start rebuilds the buttons with the new level unlocked.
					GlobalManager.Instance().SaveData["failCount"] = 0;
					SaveFileUtil.Instance().Save(GlobalManager.Instance().SaveData);
					UnlockLevel(_CanViewADUnlockLevel);
					SceneManager.LoadSceneAsync("Level Select");
				}
			};

			ADUtil.AdShowFailCallback = (ADUtil.AD_STYLE style, string error) =>
			{
				MusicPlayer.Instance.ChangeVolume(0.5f);
			};
		}

		// Update is called once per frame
		void Update()
		{
			if (Input.touchCount == 0 && ChapterTarget.gameObject.activeSelf)
			{
				_TargetDialogIsShow = true;
			}
			if (Input.touchCount > 0 && _TargetDialogIsShow)
			{
				Debug.Log("隐藏提示框");
				ChapterTarget.gameObject.SetActive(false);
				_TargetDialogIsShow = false;
				// Turns back on the raycaster that ShowTarget turned off, so the level buttons
				// take taps again.
				UICanvas.GetComponent<GraphicRaycaster>().enabled = true;
			}

			if (Input.GetKeyUp(KeyCode.Escape))
			{
				TargetScene = "Chapter Select";
				FadeOut();
			}
		}

		/// <summary>
		/// 显示关卡目标
		/// </summary>
		public void ShowTarget()
		{
			// Turns off the raycaster so taps reach no button under the dialog while it is open.
			UICanvas.GetComponent<GraphicRaycaster>().enabled = false;
			Transform target = ChapterTarget.Find("Chapter_" + GlobalManager.Instance().CurrentChapterID.ToString());
			for (int i = 0; i < GlobalManager.Instance().SaveData["unlock"].Count; i++)
			{
				if (GlobalManager.Instance().SaveData["unlock"][i]["name"].Equals(GlobalManager.Instance().CurrentChapterID))
				{
					foreach (JsonData item in GlobalManager.Instance().SaveData["unlock"][i]["getTarget"])
					{
						// Each "getTarget" entry turns on the matching Care_ child.
						target.Find("Target/Care_" + item.ToString()).gameObject.SetActive(true);
					}
				}
			}
			ChapterTarget.gameObject.SetActive(true);
			target.gameObject.SetActive(true);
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
			iTween.CameraFadeAdd();
			Hashtable ht = new Hashtable();
			ht.Add("amount", 0.5f);
			// iTween calls GoToNextScene on this object by name, so renaming that method breaks
			// the scene change.
			ht.Add("oncomplete", "GoToNextScene");
			ht.Add("oncompletetarget", gameObject);
			ht.Add("time", 0.8f);
			ht.Add("easeType", iTween.EaseType.easeInQuad);
			iTween.CameraFadeTo(ht);
		}

		//跳转场景
		private void GoToNextScene()
		{
			SceneManager.LoadSceneAsync(TargetScene);
		}

		/// <summary>
		/// 解锁关卡
		/// </summary>
		/// <param name="level">关卡ID</param>
		private void UnlockLevel(string level)
		{
			for (int i = 0; i < GlobalManager.Instance().SaveData["unlock"].Count; i++)
			{
				if (GlobalManager.Instance().SaveData["unlock"][i]["name"].Equals(GlobalManager.Instance().CurrentChapterID))
				{
					Debug.Log("增加解锁记录" + level);
					GlobalManager.Instance().SaveData["unlock"][i]["sub"].Add(level);
					// Stores the part between the first and second underscore of the latest
					// unlocked ID. For example, "L_3" stores "3", and ShowTarget later turns on
					// Care_3.
					GlobalManager.Instance().SaveData["unlock"][i]["getTarget"].Add(_LastestUnlockLevel.Split('_')[1]);
					SaveFileUtil.Instance().Save(GlobalManager.Instance().SaveData);
				}
			}
		}
	}
}
