/*
 * Fades one sprite or UI Text between transparent and opaque with iTween, then reports back. Show
 * turns the object on and tweens alpha from 0 to 1, and Hide tweens it from 1 to 0; both run for
 * ShowTime after Delay. iTween calls SetAlpha by name on each update and OnActionComplete at the
 * end. That method runs the callback stored by the latest Show or Hide call.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

namespace com.selredor.salvation.scene.titlemoviescene {
	public class Action : MonoBehaviour {
		/// <summary>
		/// 动作完成时回调函数声明
		/// </summary>
		public delegate void ActionCompleteDelegate();
		/// <summary>
		/// 动作完成时回调函数
		/// </summary>
		private ActionCompleteDelegate _Callback;

		/// <summary>
		/// 显示时间
		/// </summary>
		[Header("显示时间：")]
		public float ShowTime;
		/// <summary>
		/// 延迟时间
		/// </summary>
		[Header("延迟时间：")]
		public float Delay;

		// Use this for initialization
		void Start() {

		}

		// Update is called once per frame
		void Update() {

		}

		/// <summary>
		/// 设置透明度
		/// </summary>
		/// <param name="alpha">Alpha.</param>
		public void SetAlpha(float alpha) {
			// Uses the SpriteRenderer when there is one; otherwise the object must carry a Text.
			if (GetComponent<SpriteRenderer>() == null)
			{
				Color originalColor = GetComponent<Text>().color;
				GetComponent<Text>().color = new Color(originalColor.r, originalColor.g, originalColor.b, alpha);
			}
			else
			{
				Color originalColor = GetComponent<SpriteRenderer>().color;
				GetComponent<SpriteRenderer>().color = new Color(originalColor.r, originalColor.g, originalColor.b, alpha);
			}
		}

		/// <summary>
		/// 淡入
		/// </summary>
		/// <param name="callback">Callback.</param>
		public void Show(ActionCompleteDelegate callback) {
			_Callback = callback;
			// An inactive object is turned on first so its fade-in can be seen.
			if (!gameObject.activeSelf)
			{
				gameObject.SetActive(true);
			}

			Hashtable ht = new Hashtable();
			ht.Add("from", 0.0f);
			ht.Add("to", 1.0f);
			ht.Add("time", ShowTime);
			ht.Add("delay", Delay);
			// iTween passes the current tween value to SetAlpha by name, so that method must keep
			// its name and float parameter.
			ht.Add("onupdate", "SetAlpha");
			ht.Add("oncomplete", "OnActionComplete");
			ht.Add("oncompletetarget", gameObject);
			ht.Add("easeType", iTween.EaseType.easeInQuad);
			iTween.ValueTo(gameObject, ht);
		}

		/// <summary>
		/// 淡出
		/// </summary>
		/// <param name="callback">Callback.</param>
		public void Hide(ActionCompleteDelegate callback) {
			// Hide leaves the object active at alpha 0.
			_Callback = callback;

			Hashtable ht = new Hashtable();
			ht.Add("from", 1.0f);
			ht.Add("to", 0.0f);
			ht.Add("time", ShowTime);
			ht.Add("delay", Delay);
			ht.Add("onupdate", "SetAlpha");
			ht.Add("oncomplete", "OnActionComplete");
			ht.Add("oncompletetarget", gameObject);
			ht.Add("easeType", iTween.EaseType.easeInQuad);
			iTween.ValueTo(gameObject, ht);
		}

		//动作完成时回调
		private void OnActionComplete()
		{
			// Only one callback is kept, so a second Show or Hide before the first ends replaces
			// it.
			_Callback();
		}
	}
}
