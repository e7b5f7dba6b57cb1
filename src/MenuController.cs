/*
 * Runs the main menu scene. Start loads saved data, finds the scene objects by name, fills in the
 * best score and gold texts, registers touch handlers and then plays a staggered entrance
 * animation. _IsAnimating blocks every button while the entrance runs and once any button has
 * begun a scene change, so only one transition can start. When the last entrance tween completes,
 * it clears the flag and starts looping tweens on the play and shop buttons. Each button plays a
 * sound, fades to its scene and hides the banner unless ads are removed.
 */
using UnityEngine;
using System.Collections;

public class MenuController : MonoBehaviour {
	private GameObject _Title;
	private Vector3 _Pos_Title;

	private GameObject _BtnPlay;
	private GameObject _TxtBestScore;
	private GameObject _BtnAbout;
	private GameObject _BtnSetting;
	private GameObject _BtnShop;

	private GameObject _GoldBar;
	private Vector3 _Pos_GoldBar;
	private GameObject _BtnMoreGold;
	private GameObject _TxtGold;

	private bool _IsAnimating;

	private GameObject _Shine;

	void Start () {

        // The banner is shown only when remove-ads is not unlocked, and OnUnloadScene hides it
        // under the same condition.
        if (IAPController.Instance.isUnlockRemoveAds() == false)
        {
            AdmobController.Instance.ShowBottomBanner();
        }

        SaveManager.Load();
	
		Input.multiTouchEnabled = false;
		AmbientController.Instance.PlayAmbientMenu();

		// find game objects
		_Title = GameObject.Find("Title");
		// Stores the title's resting position; animateMenuAppear lifts the title 5 units above it
		// and animateTitle tweens it back down.
		_Pos_Title = _Title.transform.position;

		_BtnPlay = GameObject.Find("BtnPlay");
		_TxtBestScore = _BtnPlay.transform.FindChild("TxtBestScore").gameObject;
		_TxtBestScore.GetComponent<TextMesh>().text = SaveManager.bestScore.ToString();

		_BtnAbout = GameObject.Find ("BtnInfo");
		_BtnSetting = GameObject.Find ("BtnSetting");
		_BtnShop = GameObject.Find("BtnShop");
        // When ads are removed, the three small buttons are moved 0.8 world units down, under the
        // same condition used for the banner.
        if (IAPController.Instance.isUnlockRemoveAds() == true)
        {
            _BtnAbout.transform.position -= new Vector3(0.0f, 0.8f, 0.0f);
            _BtnSetting.transform.position -= new Vector3(0.0f, 0.8f, 0.0f);
            _BtnShop.transform.position -= new Vector3(0.0f, 0.8f, 0.0f);
        }
		_GoldBar = GameObject.Find("GoldBar");
		// Copies the bar's starting position before animateMenuAppear shifts the bar 5 units to
		// the right; animateGoldBar tweens it back to this point.
		_Pos_GoldBar = new Vector3(_GoldBar.transform.position.x, _GoldBar.transform.position.y, _GoldBar.transform.position.z);

		_BtnMoreGold = _GoldBar.transform.FindChild("BtnMoreGold").gameObject;
		_TxtGold = _GoldBar.transform.FindChild("TxtGold").gameObject;
		_TxtGold.GetComponent<TextMesh>().text = IAPController.Instance.GetGoldBalance().ToString();

		_Shine = _BtnPlay.transform.FindChild("Shine").gameObject;
		_Shine.GetComponent<ParticleSystem>().Play();

		// registry button events
		_BtnPlay.GetComponent<TODButton>().RegistryButtonEvents(null, OnBtnPlayTouchUp);
		_BtnAbout.GetComponent<TODButton>().RegistryButtonEvents(null, OnBtnAboutTouchUp);
		_BtnSetting.GetComponent<TODButton>().RegistryButtonEvents(null, OnBtnSettingTouchUp);
		_BtnShop.GetComponent<TODButton>().RegistryButtonEvents(null, OnBtnShopTouchUp);
		_BtnMoreGold.GetComponent<TODButton>().RegistryButtonEvents(null, OnBtnMoreGoldTouchUp);

		// This value is overwritten at once, because animateMenuAppear sets the flag to true until
		// the entrance finishes.
		_IsAnimating = false;

		animateMenuAppear();
	}
	
	void Update () {
		if(_IsAnimating == false){
			// Currently no dynamic implementation menu
		}
	}
	
	void OnUnloadScene()
	{
        // Called right after AutoFade.LoadLevel while the fade is still running; it drops the
        // banner and frees unused assets.
        if (IAPController.Instance.isUnlockRemoveAds() == false)
        {
            AdmobController.Instance.HideBanner();
        }
        Resources.UnloadUnusedAssets(); // release memory
		System.GC.Collect ();
	}
	
	void OnBtnPlayTouchUp(int fingerId, Vector3 touchPos, GameObject button)
	{
		// The guard ignores taps during the entrance animation and after a transition has started,
		// so one tap cannot queue two scene loads.
		if(_IsAnimating == false)
		{
			_IsAnimating = true;
			SoundManager.Instance.PlayButtonSound();
			AutoFade.LoadLevel("play-scene", 0.75f, 0.5f, Color.black);
			OnUnloadScene();
		}
	}
	
	void OnBtnSettingTouchUp(int fingerId, Vector3 touchPos, GameObject button)
	{
		if(_IsAnimating == false)
		{
			_IsAnimating = true;
			SoundManager.Instance.PlayButtonSound();
			AutoFade.LoadLevel("setting", 0.75f, 0.5f, Color.black);
			OnUnloadScene();
		}
	}
	
	void OnBtnAboutTouchUp(int fingerId, Vector3 touchPos, GameObject button)
	{
		if(_IsAnimating == false)
		{
			_IsAnimating = true;
			SoundManager.Instance.PlayButtonSound();
			AutoFade.LoadLevel("about", 0.75f, 0.5f, Color.black);
			OnUnloadScene();
		}
	}

	void OnBtnShopTouchUp(int fingerId, Vector3 touchPos, GameObject button)
	{
		if(_IsAnimating == false)
		{
			_IsAnimating = true;
			SoundManager.Instance.PlayButtonSound();
			AutoFade.LoadLevel("shop", 0.75f, 0.5f, Color.black);
			OnUnloadScene();
		}
	}

	void OnBtnMoreGoldTouchUp(int fingerId, Vector3 touchPos, GameObject button)
	{
		if(_IsAnimating == false)
		{
			_IsAnimating = true;
			SoundManager.Instance.PlayButtonSound();
			// More Gold opens the same shop scene as the shop button.
			AutoFade.LoadLevel("shop", 0.75f, 0.5f, Color.black);
			OnUnloadScene();
		}
	}

	// Menu Animations
	void animateMenuAppear()
	{
		_IsAnimating = true;

		// The shine stays off during the entrance and restarts in OnLeanTweenCallback.
		_Shine.GetComponent<ParticleSystem>().Stop();

		_Title.transform.position = new Vector3(_Pos_Title.x, _Pos_Title.y + 5.0f, _Pos_Title.z);
		// Scales start near zero so each button can grow to Vector3.one in its own tween.
		_BtnPlay.transform.localScale = new Vector3(0.001f, 0.001f, 0.001f);
		_TxtBestScore.GetComponent<Renderer>().material.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
		_BtnAbout.transform.localScale = new Vector3(0.001f, 0.001f, 0.001f);
		_BtnSetting.transform.localScale = new Vector3(0.001f, 0.001f, 0.001f);
		_BtnShop.transform.localScale = new Vector3(0.001f, 0.001f, 0.001f);
		_GoldBar.transform.position = new Vector3(_Pos_GoldBar.x + 5.0f, _Pos_GoldBar.y, _Pos_GoldBar.z); 

		// Invoke calls methods by their string name, so renaming a tween method silently stops it.
		// The schedule runs title at 0 s, About and Setting at 1.0 s, Shop at 1.25 s, Play at 1.75
		// s, gold bar at 2.0 s and best score text at 2.75 s. The text fade lasts 0.75 s, so the
		// entrance ends at 3.5 s.
		Invoke("animateTitle", 0.0f);
		Invoke("animateBtnAbout", 1.0f);
		Invoke("animateBtnShop", 1.25f);
		Invoke("animateBtnSetting", 1.0f);
		Invoke("animateBtnPlay", 1.75f);
		Invoke("animateGoldBar", 2.0f);
		Invoke("animateTxtBestScore", 2.75f);
	}
	
	/// <summary>
	/// This is the completion callback of the best score fade, the last entrance tween, so buttons
	/// become active only after it fires.
	/// </summary>
	void OnLeanTweenCallback()
	{
		_IsAnimating = false;
		_Shine.GetComponent<ParticleSystem>().Play();
		// The coroutine is started by name; it waits 0.1 s and then starts both endless loops.
		StartCoroutine("animateLoopElements");
	}
	
	IEnumerator animateLoopElements()
	{
		yield return new WaitForSeconds(0.1f);
		animateLoopBtnPlay();
		animateLoopShop();
	}
	
	void animateTitle()
	{
		LTDescr animate = LeanTween.moveY(_Title, _Pos_Title.y, 1.0f);
		animate.setEase(LeanTweenType.linear);
	}
	
	void animateBtnAbout()
	{
		LTDescr animate = LeanTween.scale(_BtnAbout, Vector3.one, 0.75f);
		animate.setEase(LeanTweenType.easeOutBack);
	}
	
	void animateBtnSetting()
	{
		LTDescr animate = LeanTween.scale(_BtnSetting, Vector3.one, 0.75f);
		animate.setEase(LeanTweenType.easeOutBack);
	}

	void animateBtnShop()
	{
		LTDescr animate = LeanTween.scale(_BtnShop, Vector3.one, 0.75f);
		animate.setEase(LeanTweenType.easeOutBack);
	}
	
	void animateGoldBar()
	{
		LTDescr animate = LeanTween.moveLocal(_GoldBar, _Pos_GoldBar, 1.5f);
		animate.setEase(LeanTweenType.easeOutBack);
	}
	
	void animateBtnPlay()
	{
		LTDescr animate = LeanTween.scale(_BtnPlay, Vector3.one, 1.0f);
		animate.setEase(LeanTweenType.easeOutBounce);
	}
	
	void animateLoopBtnPlay()
	{
		// Moves to the absolute y of 0.2 rather than an offset. Repeat -1 with ping-pong makes the
		// button bob forever between its y at the call and 0.2.
		LTDescr animate = LeanTween.moveY(_BtnPlay, 0.2f, 1.0f);
		animate.setEase(LeanTweenType.linear);
		animate.setRepeat(-1);
		animate.setLoopPingPong();
	}
	
	void animateTxtBestScore()
	{
		LTDescr animate = LeanTween.alpha(_TxtBestScore, 1.0f, 0.75f);
		animate.setEase(LeanTweenType.linear);
		animate.setOnComplete(OnLeanTweenCallback);
	}
	
	void animateLoopShop()
	{
		// The scale and rotate tweens run at the same time on the shop button, and each ping-pongs
		// forever with a 0.5 s half cycle.
		LTDescr animate = LeanTween.scale(_BtnShop, Vector2.one * 1.25f, 0.5f);
		animate.setEase(LeanTweenType.easeInCubic);
		animate.setRepeat(-1);
		animate.setLoopPingPong();

		LTDescr animate2 = LeanTween.rotateZ(_BtnShop, 45.0f, 0.5f);
		animate2.setEase(LeanTweenType.easeInBack);
		animate2.setRepeat(-1);
		animate2.setLoopPingPong();
	}
}
