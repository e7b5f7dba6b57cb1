/*
 * Runs the settings screen with four buttons: 0 returns to the Menu scene, 1 toggles a Facebook
 * login, and 2 and 3 are checkboxes for music and sound. The checkboxes reuse TODButtonState, with
 * Buy meaning enabled and Active meaning disabled, and each tap flips the state and the matching
 * SaveManager flag, then saves. Start loads the login and logout sprites before Init, because
 * Init's image refresh reads them.
 */
using UnityEngine;
using System;

public class StateSetting : MonoBehaviour
{
	private const int BUTTON_NUM = 4;
	public GameObject[] _button = new GameObject[BUTTON_NUM];
	private TODButton[] _buttonScript = new TODButton[BUTTON_NUM];
	/// <summary>
	/// Only entries 2 and 3 are filled, since the checkboxes are the only buttons that keep a
	/// state.
	/// </summary>
	private TODButtonState[] _buttonStateScript = new TODButtonState[BUTTON_NUM];

	private Sprite[] _FBLoginSprites;
	private Sprite[] _FBLogOutSprites;

	void Start()
	{
		_FBLoginSprites = Resources.LoadAll<Sprite>("Images/Dialog/facebook-login");
		_FBLogOutSprites = Resources.LoadAll<Sprite>("Images/Dialog/facebook-logout");

		Init();

		SaveManager.Load();
		// Restores each checkbox from the saved flag: enabled shows as Buy, disabled as Active.
		if (SaveManager.isMusicEnable == true) {
			_buttonStateScript[2].STATE = TODButtonState.ButtonState.Buy;
		} else {
			_buttonStateScript[2].STATE = TODButtonState.ButtonState.Active;
		}

		if (SaveManager.isSoundEnable == true) {
			_buttonStateScript[3].STATE = TODButtonState.ButtonState.Buy;
		} else {
			_buttonStateScript[3].STATE = TODButtonState.ButtonState.Active;
		}
	}

	private void Init()
	{
		InitButton();
		FBRefreshImage();
	}

	private void OnUnloadScene()
	{
		Resources.UnloadUnusedAssets();
		GC.Collect();
	}

	private void InitButton()
	{
		// Buttons 0 and 1 are plain buttons and get no state component.
		int i = 0;
		_buttonScript[i] = _button[i].GetComponent<TODButton>();

		i = 1;
		_buttonScript[i] = _button[i].GetComponent<TODButton>();

		i = 2;
		_buttonScript[i] = _button[i].GetComponent<TODButton>();
		_buttonStateScript[i] = _button[i].GetComponent<TODButtonState>();
		// State components are initialised here, before Start sets their STATE from the save.
		_buttonStateScript[i].Init();

		i = 3;
		_buttonScript[i] = _button[i].GetComponent<TODButton>();
		_buttonStateScript[i] = _button[i].GetComponent<TODButtonState>();
		_buttonStateScript[i].Init();

		_buttonScript[0].RegistryButtonEvents(null, OnClickButton0);
		_buttonScript[1].RegistryButtonEvents(null, OnClickButton1);
		_buttonScript[2].RegistryButtonEvents(null, OnClickButton2);
		_buttonScript[3].RegistryButtonEvents(null, OnClickButton3);
	}

	private void OnClickButton(int index)
	{
		switch(index)
		{
		case 0:
			break;
		case 1:
			break;
		}
	}

	private void OnClickCheckBox(int index)
	{
		// Flips between the two checkbox states and the matching flag; any other state changes
		// nothing but is still saved.
		if (_buttonStateScript[index].STATE == TODButtonState.ButtonState.Buy) {
			_buttonStateScript[index].STATE = TODButtonState.ButtonState.Active;
			if (index == 2) {
				SaveManager.isMusicEnable = false;
			} else if (index == 3) {
				SaveManager.isSoundEnable = false;
			}
		} else if (_buttonStateScript[index].STATE == TODButtonState.ButtonState.Active) {
			_buttonStateScript[index].STATE = TODButtonState.ButtonState.Buy;
			if (index == 2) {
				SaveManager.isMusicEnable = true;
			} else if (index == 3) {
				SaveManager.isSoundEnable = true;
			}
		}
		SaveManager.Save();
	}

	private void OnClickButton0(int fingerId, Vector3 touchPos, GameObject button)
	{
		SoundManager.Instance.PlayButtonSound();

		//シーン遷移
		AutoFade.LoadLevel("Menu", 0.75f, 0.5f, Color.black);

		// Unused assets are released after the fade to Menu has been started.
		OnUnloadScene();
	}

	private void OnClickButton1(int fingerId, Vector3 touchPos, GameObject button)
	{
		SoundManager.Instance.PlayButtonSound();

		if (FBController.Instance.isFBLogin())
		{
			//既にログインしてる場合はログアウト
			FBController.Instance.FBLogout();
			// Logout redraws at once, while login redraws only when FBLoginCallback runs.
			FBRefreshImage();
		}
		else
		{
			//ログインしてない場合はログイン
			FBController.Instance.FBLogin(FBLoginCallback);
		}
	}

	private void OnClickButton2(int fingerId, Vector3 touchPos, GameObject button)
	{
		SoundManager.Instance.PlayButtonSound();
		OnClickCheckBox(2);
	}

	private void OnClickButton3(int fingerId, Vector3 touchPos, GameObject button)
	{
		SoundManager.Instance.PlayButtonSound();
		OnClickCheckBox(3);
	}

	private void FBRefreshImage()
	{
		if (FBController.Instance.isFBLogin())
		{
			// Normal and pressed images are the same first sprite, so pressing does not change the
			// picture.
			_buttonScript[1].ButtonImage = _FBLogOutSprites[0];
			_buttonScript[1].ButtonImagePressed = _FBLogOutSprites[0];
		}
		else
		{
			_buttonScript[1].ButtonImage = _FBLoginSprites[0];
			_buttonScript[1].ButtonImagePressed = _FBLoginSprites[0];
		}
		_buttonScript[1].Reset();
	}

	/*
	 * FBLogin時のコールバック
	 */
	private void FBLoginCallback(Facebook.Unity.ILoginResult result)
	{
		//ボタンの表記をログアウトに変える
		FBRefreshImage();
	}
}
