// Stand-in for the ADFlyHi ad SDK: no ad service is reached and no ad is shown. Once init has run a
// video is ready and a show reports success; before it, a show reports a failure.
using System;
using UnityEngine;

/// <summary>
/// The ad SDK's calls and callbacks.
/// </summary>
public static class ADFlyHiSDK
{
	public enum Oritation { portrait }

	public static Action OnAdShowSuccess;
	public static Action<string> OnAdShowFail;
	private static bool _IsInit;

	public static void init(string iosSpotID, string androidSpotID, Oritation oritation, bool debugMode)
	{
		_IsInit = true;
	}

	public static bool isVideoReady() => _IsInit;

	public static void ShowVideo() => Show("Video ad");

	public static void ShowFullScreen() => Show("Full screen ad");

	private static void Show(string ad)
	{
		Debug.Log(ad + " shown");
		if (_IsInit)
		{
			OnAdShowSuccess?.Invoke();
		}
		else
		{
			OnAdShowFail?.Invoke("not initialized");
		}
	}
}
