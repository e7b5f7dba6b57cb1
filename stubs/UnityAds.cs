// Stand-in for Unity Ads (video ads): no ad is played; a video is ready once initialised, and
// showing it finishes at once and calls back. Each act prints one line.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Finished,
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool isInitialized { get; private set; }

		public static void Initialize()
		{
			isInitialized = true;
			Console.WriteLine("unityads: initialised");
		}

		public static bool IsReady()
		{
			return isInitialized;
		}

		public static void Show(ShowOptions options)
		{
			ShowResult result;
			if (IsReady()) {
				result = ShowResult.Finished;
				Console.WriteLine("unityads: video shown, finished");
			} else {
				result = ShowResult.Failed;
				Console.WriteLine("unityads: no video ready");
			}
			if (options != null && options.resultCallback != null) {
				options.resultCallback(result);
			}
		}
	}
}
