// Stand-in for the Facebook SDK for Unity: no network; init completes at once, login always
// succeeds, logout clears it, and a status post succeeds while logged in. Each act prints one line.
using System;

namespace Facebook.Unity
{
	public interface IResult
	{
		/// <summary>
		/// Null when the call succeeded.
		/// </summary>
		string Error { get; }
	}

	public interface ILoginResult : IResult
	{
	}

	public static class FB
	{
		private class Result : ILoginResult
		{
			public string Error { get; set; }
		}

		public static bool IsInitialized { get; private set; }
		public static bool IsLoggedIn { get; private set; }

		public static void Init()
		{
			IsInitialized = true;
			Console.WriteLine("facebook: initialised");
		}

		public static void LogIn(Action<ILoginResult> callback)
		{
			IsLoggedIn = true;
			Console.WriteLine("facebook: logged in");
			if (callback != null) {
				callback(new Result());
			}
		}

		public static void LogOut()
		{
			IsLoggedIn = false;
			Console.WriteLine("facebook: logged out");
		}

		/// <summary>
		/// Posts a status message on the user's feed; refused with an error when not logged in.
		/// </summary>
		public static void PostStatus(string message, Action<IResult> callback)
		{
			Result result = new Result();
			if (IsLoggedIn) {
				Console.WriteLine("facebook: posted \"" + message + "\"");
			} else {
				result.Error = "not logged in";
				Console.WriteLine("facebook: post refused, not logged in");
			}
			if (callback != null) {
				callback(result);
			}
		}
	}
}
