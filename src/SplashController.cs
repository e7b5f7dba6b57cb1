/*
 * Runs the startup sequence: fades a splash image in and out, then shows loading and tips, starts
 * the platform services, and finally loads the menu scene. Each stage starts the next from a
 * coroutine or a tween completion, so the steps always run in this order.
 */
using UnityEngine;
using System.Collections;

public class SplashController : MonoBehaviour
{
	public GameObject _SpashScreen;
	public GameObject _Loading;


	// Use this for initialization
	void Start ()
	{
		_Loading.SetActive (false);
		
		// A 0.001-second fade to zero hides the splash at once before the timed fade-in.
		LeanTween.alpha (_SpashScreen, 0, 0.001f);
		TipsController.Instance.gameObject.SetActive (false);
		// Coroutines are started by name here and below, so renaming a method breaks the chain
		// without a compile error.
		StartCoroutine ("AnimateSpashScreen");


	}

	private IEnumerator AnimateSpashScreen ()
	{
		yield return new WaitForSeconds (1);

		LTDescr l_spash_a1 = LeanTween.alpha (_SpashScreen, 1, 2);
		l_spash_a1.setEase (LeanTweenType.linear);

		// The fade-in ends three seconds after this wait starts, leaving the splash fully shown
		// for about three seconds.
		yield return new WaitForSeconds (5.0f);

		LTDescr l_spash_a2 = LeanTween.alpha (_SpashScreen, 0, 2);
		l_spash_a2.setEase (LeanTweenType.linear);
		l_spash_a2.setOnComplete (OnSplashScreenAnimationCallback);
	}

	private void OnSplashScreenAnimationCallback ()
	{
		// About 8 seconds after Start, once the fade-out completes.
		StartCoroutine ("OnLoadLibs");
	}

	private IEnumerator OnLoadLibs ()
	{
		yield return new WaitForSeconds (0.5f);
		_Loading.SetActive (true);
		TipsController.Instance.gameObject.SetActive (true);
		TipsController.Instance.DisplayRandomTips ();

		yield return new WaitForSeconds (0.2f);

        // The service controllers are initialised one after another in this order, and each
        // singleton must already exist.
        FBController.Instance.InitFB ();

        IAPController.Instance.InitIAPController ();

        AdmobController.Instance.InitAdmobController ();
        UnityAdsController.Instance.InitializeUnityAds();

        StartCoroutine ("AutoMoveMenuScreen");

	}

	private IEnumerator AutoMoveMenuScreen ()
	{

		yield return new WaitForSeconds (1.5f);
		// Loads the menu roughly 10.2 seconds after Start: 1 + 5 + 2 + 0.5 + 0.2 + 1.5.
		AutoFade.LoadLevel("menu", 1f, 2f, Color.black);
	}
}
