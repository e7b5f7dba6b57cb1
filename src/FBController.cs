using System;
using Facebook.Unity;

/// <summary>
/// The game's bridge to Facebook: login state for the settings screen and the score post from the
/// game-over panel, which earns a gold bonus when it succeeds.
/// </summary>
public class FBController
{
	public static FBController Instance = new FBController();

	/// <summary>
	/// Gold added on the game-over panel for a successful score post.
	/// </summary>
	public const int SHARE_BONUS = 1000;

	public void InitFB()
	{
		if (!FB.IsInitialized) {
			FB.Init();
		}
	}

	public bool isFBLogin()
	{
		return FB.IsLoggedIn;
	}

	public void FBLogin(Action<ILoginResult> callback)
	{
		FB.LogIn(callback);
	}

	public void FBLogout()
	{
		FB.LogOut();
	}

	/// <summary>
	/// Posts the score, logging in first when needed; nothing is posted when the login fails.
	/// </summary>
	public void CallFBPostStatus(int score)
	{
		if (FB.IsLoggedIn) {
			PostScore(score);
		} else {
			FBLogin(result => {
				if (FB.IsLoggedIn) {
					PostScore(score);
				}
			});
		}
	}

	private void PostScore(int score)
	{
		FB.PostStatus("My score: " + score, OnPostScore);
	}

	private void OnPostScore(IResult result)
	{
		// The bonus goes to the game-over panel, so there is none when no round is on screen.
		if (result.Error == null && TODState.Instance != null) {
			TODState.Instance.GAMEOVER.OnFBShareSuccessful(SHARE_BONUS);
		}
	}
}
