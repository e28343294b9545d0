using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

namespace com.selredor.salvation.scene.titlemoviescene {
	/// <summary>
	/// Runs one Show or Hide on every actor. After the last one finishes, it waits ChangeActionTime
	/// seconds before calling back.
	/// </summary>
	public class ActorAction : MonoBehaviour {
		/// <summary>
		/// 动作类型
		/// </summary>
		public enum ACTION {
			Show = 1, //出现
			Hide = 2 //消失
		}

		/// <summary>
		/// 动作完成时回调函数声明
		/// </summary>
		public delegate void ActionCompleteDelegate();
		/// <summary>
		/// 动作完成时回调函数
		/// </summary>
		private ActionCompleteDelegate _Callback;

		/// <summary>
		/// 动作类型
		/// </summary>
		[Header("演员动作")]
		public ACTION Action;
		/// <summary>
		/// 演员
		/// </summary>
		[Header("演员")]
		public List<Transform> Actors;
		/// <summary>
		/// 转入下一动作时间
		/// </summary>
		[Header("转入下一动作的时间：")]
		public float ChangeActionTime;

		/// <summary>
		/// 当前动作是否已完成
		/// </summary>
		private bool _IsCurrentActionComplete;
		/// <summary>
		/// Actor完成动作次数
		/// </summary>
		private int _CompleteCount;

		// Use this for initialization
		void Start() {
		}

		// Update is called once per frame
		void Update() {
			if (_IsCurrentActionComplete)
			{
				// The wait is counted down on the field itself, so the configured time is spent in
				// place.
				ChangeActionTime -= Time.deltaTime;
			}
			if (_IsCurrentActionComplete && ChangeActionTime <= 0.0f)
			{
				// The flag is cleared before the callback so it fires once per completion.
				_IsCurrentActionComplete = false;
				_Callback();
			}
		}

		/// <summary>
		/// 执行动作
		/// </summary>
		/// <param name="callback">执行完成回调函数</param>
		public void Excute(ActionCompleteDelegate callback) {
			_IsCurrentActionComplete = false;
			_Callback = callback;
			foreach (Transform actor in Actors)
			{
				if (Action == ACTION.Show)
				{
					actor.GetComponent<Action>().Show(ActionComplete);
				}
				else
				{
					actor.GetComponent<Action>().Hide(ActionComplete);
				}
			}
		}

		/// <summary>
		/// 动作完成处理
		/// </summary>
		public void ActionComplete() {
			_CompleteCount++;
			// The step is armed only after every actor has reported. An empty Actors list never
			// arms it.
			if (_CompleteCount == Actors.Count)
			{
				_IsCurrentActionComplete = true;
			}
		}
	}
}
