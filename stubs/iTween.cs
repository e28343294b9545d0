// Stand-in for the iTween tweening library: a small working replacement, with only the calls this
// game makes, whose tweens run on the stand-in engine's frame loop. The camera fade draws nothing.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// One running tween: a component on the object that it changes.
/// </summary>
public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInQuad }

	private static GameObject _CameraFade;

	private float _From, _To, _Time, _Delay, _Elapsed;
	private Vector3 _FromScale, _ToScale;
	private bool _IsScale, _IsPingPong;
	private EaseType _EaseType;
	private string _OnUpdate, _OnComplete;
	private GameObject _OnCompleteTarget;

	/// <summary>
	/// Goes from "from" to "to", sending each value to the target's "onupdate" method.
	/// </summary>
	public static void ValueTo(GameObject target, Hashtable args)
	{
		iTween tween = Add(target, args);
		tween._From = (float)args["from"];
		tween._To = (float)args["to"];
	}

	/// <summary>
	/// Scales the target toward "scale"; with "loopType" "pingPong" back and forth for ever.
	/// </summary>
	public static void ScaleTo(GameObject target, Hashtable args)
	{
		iTween tween = Add(target, args);
		tween._IsScale = true;
		tween._FromScale = target.transform.localScale;
		tween._ToScale = (Vector3)args["scale"];
		tween._IsPingPong = "pingPong".Equals(args["loopType"]);
	}

	/// <summary>
	/// Adds the scene's fade object, once.
	/// </summary>
	public static GameObject CameraFadeAdd()
	{
		if (_CameraFade == null || !Engine._Objects.Contains(_CameraFade))
		{
			_CameraFade = new GameObject("iTween Camera Fade");
		}
		return _CameraFade;
	}

	/// <summary>
	/// Fades from "amount" to clear.
	/// </summary>
	public static void CameraFadeFrom(Hashtable args) => Fade(args, (float)args["amount"], 0f);

	/// <summary>
	/// Fades from clear to "amount".
	/// </summary>
	public static void CameraFadeTo(Hashtable args) => Fade(args, 0f, (float)args["amount"]);

	private static void Fade(Hashtable args, float from, float to)
	{
		ValueTo(CameraFadeAdd(), new Hashtable(args) { ["from"] = from, ["to"] = to });
	}

	private static iTween Add(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween._Time = (float)args["time"];
		tween._Delay = args["delay"] is float delay ? delay : 0f;
		tween._EaseType = (EaseType)args["easeType"];
		tween._OnUpdate = args["onupdate"] as string;
		tween._OnComplete = args["oncomplete"] as string;
		tween._OnCompleteTarget = args["oncompletetarget"] as GameObject ?? target;
		return tween;
	}

	void Update()
	{
		_Elapsed += Time.deltaTime;
		if (_Elapsed < _Delay)
		{
			return;
		}
		float done = _Time > 0f ? Math.Min(1f, (_Elapsed - _Delay) / _Time) : 1f;
		float eased = _EaseType == EaseType.easeInQuad ? done * done : done;
		if (_IsScale)
		{
			transform.localScale = Vector3.Lerp(_FromScale, _ToScale, eased);
		}
		else if (_OnUpdate != null)
		{
			gameObject.SendMessage(_OnUpdate, _From + (_To - _From) * eased);
		}
		if (done < 1f)
		{
			return;
		}
		if (_IsPingPong)
		{
			(_FromScale, _ToScale) = (_ToScale, _FromScale);
			_Elapsed = _Delay;
			return;
		}
		enabled = false;
		if (_OnComplete != null)
		{
			_OnCompleteTarget.SendMessage(_OnComplete);
		}
	}
}
