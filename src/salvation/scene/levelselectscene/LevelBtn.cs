using UnityEngine;
using com.selredor.utils;

namespace com.selredor.salvation.scene.levelselectscene
{
	/// <summary>
	/// A level's button on the Level Select screen. Its Btn plays the level and its UnlockBtn
	/// shows the ad that unlocks it.
	/// </summary>
	public class LevelBtn : MonoBehaviour
	{
		/// <summary>
		/// 关卡ID
		/// </summary>
		public string LevelID;
		/// <summary>
		/// 关卡场景名称
		/// </summary>
		public string SceneName;

		/// <summary>
		/// 进入关卡
		/// </summary>
		public void OnClick()
		{
			Manager.Instance().TargetScene = SceneName;
			Manager.Instance().FadeOut();
		}

		/// <summary>
		/// 观看广告解锁关卡. The Manager handles the end of the ad.
		/// </summary>
		public void OnUnlockClick()
		{
			ADUtil.Instance().ShowVideoAD(ADUtil.AD_STYLE.UnlockLevel);
		}
	}
}
