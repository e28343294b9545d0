using UnityEngine;
using System;
using System.Collections.Generic;

namespace com.selredor.salvation.scene.titlemoviescene {
	/// <summary>
	/// Plays the ActorAction steps in list order, one at a time, and hands over to the scene
	/// Manager after the last.
	/// </summary>
	public class Director : MonoBehaviour {
		/// <summary>
		/// 动作的当前索引
		/// </summary>
		private int _ActionIndex;

		public List<Transform> Actions;

		// Use this for initialization
		void Start() {
		}

		// Update is called once per frame
		void Update() {
		}

		/// <summary>
		/// 开始执行
		/// </summary>
		public void Excute() {
			// Each entry in Actions must carry an ActorAction, and the list must not be empty.
			Actions[_ActionIndex].GetComponent< ActorAction>().Excute(ActionComplete);
		}

		/// <summary>
		/// 动作完成时处理
		/// </summary>
		public void ActionComplete() {
			Debug.Log("动作完成");
			// The next step starts only when the previous step calls back.
			_ActionIndex++;
			if (_ActionIndex < Actions.Count)
			{
				Excute();
			}
			else
			{
				Finished();
			}
		}

		/// <summary>
		/// 播放完成
		/// </summary>
		public void Finished() {
			Manager.Instance().Next();
		}
	}
}
