/*
 * Makes the "continue" text pulse, and a click on it starts the title scene's fade-out.
 */
using UnityEngine;
using System.Collections;

namespace com.selredor.salvation.scene.titlescene.ui
{
	public class PressGoOn : MonoBehaviour
	{
		// Use this for initialization
		void Start()
		{
			TextScal();
		}

		// Update is called once per frame
		void Update()
		{

		}

		public void OnClick()
		{
			Manager.Instance().FadeOut();
		}

		private void TextScal()
		{
			Hashtable ht = new Hashtable();
			ht.Add("scale", new Vector3(0.9f, 0.9f, 1.0f));
			ht.Add("easeType", iTween.EaseType.linear);
			ht.Add("time", 0.8f);
			// Scales back and forth between the current size and 0.9 every 0.8 s, without end.
			ht.Add("loopType", "pingPong");
			iTween.ScaleTo(gameObject, ht);
		}
	}
}
