/*
 * Static wrapper over the UnityAdsController singleton that shows a video when one is available
 * and otherwise calls the callback with false.
 */
using System;
using UnityEngine;

public static class VideoAdsManager
{
	public static bool HasVideo()
	{
		return UnityAdsController.Instance.HasVideo ();
	}

	public static void ShowVideo(Action<object> callback)
	{
		if (UnityAdsController.Instance.HasVideo ()) {
			UnityAdsController.Instance.ShowVideo (callback);
		}
		else
			callback.Invoke (false);
	}
}
