using System;
using UnityEngine.Advertisements;

/// <summary>
/// The game's bridge to Unity Ads rewarded videos.
/// </summary>
public class UnityAdsController
{
	public static UnityAdsController Instance = new UnityAdsController();

	public void InitializeUnityAds()
	{
		if (!Advertisement.isInitialized) {
			Advertisement.Initialize();
		}
	}

	public bool HasVideo()
	{
		return Advertisement.IsReady();
	}

	/// <summary>
	/// Calls back with a boxed bool: true only when the video was watched to the end.
	/// </summary>
	public void ShowVideo(Action<object> callback)
	{
		ShowOptions options = new ShowOptions();
		options.resultCallback = result => {
			if (callback != null) {
				callback(result == ShowResult.Finished);
			}
		};
		Advertisement.Show(options);
	}
}
