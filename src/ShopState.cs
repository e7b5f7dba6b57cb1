/*
 * Runs a vertically scrolling shop with six characters bought with coins, three coin packs bought
 * through IAPController, a remove-ads entry and an exit button, all addressed by index through
 * shared parallel arrays. Start fills the arrays and prices in Init, restores owned and equipped
 * characters in LoadFromSave, then sets buy availability; Init has to come first because the later
 * steps read the arrays it fills. Every frame the scroll position is applied, the coin label is
 * refreshed from IAPController's gold balance and unowned items flip between Buy and CanNotBuy. A
 * touch that begins while a button is held does not start a drag.
 */
using UnityEngine;
using System;

public class ShopState : MonoBehaviour
{
	/// <summary>
	/// Index layout shared by the arrays below: 0-5 characters, 6-8 coin packs, 9 the remove-ads
	/// entry, 10 the exit button.
	/// </summary>
	private const int SHOP_ITEM_IAP_ADS_NUM = 9 + 2;
	/// <summary>
	/// Only the first six entries have coin prices, so the price, availability and equip loops stop
	/// at this count.
	/// </summary>
	private const int SHOP_ITEM_NUM = 5 + 1;

	private TextMesh _coinText;

	/// <summary>
	/// Init reads entries 0-9 from here; slot 10 takes its button from the exit-shop-button scene
	/// object instead.
	/// </summary>
	public GameObject[] _shopItemObject = new GameObject[SHOP_ITEM_IAP_ADS_NUM];
	private TODButton[] _buttonScript = new TODButton[SHOP_ITEM_IAP_ADS_NUM];
	/// <summary>
	/// Init fills entries 0-9; the rest of the class reads states 0-5 and 9.
	/// </summary>
	private TODButtonState[] _buttonStateScript = new TODButtonState[SHOP_ITEM_IAP_ADS_NUM];

	private int[] _shopItemPrice = new int[SHOP_ITEM_NUM];
	private ScrollControl _scrollControl;

	private Vector3 _prePos;
	/// <summary>
	/// Set from the touch that starts a drag until the touch that ends it; while set, touches
	/// scroll the list instead of starting a new drag.
	/// </summary>
	private bool _isDrag;

	private TextMesh _RemoveAdsTextMesh;

	void Start()
	{
		// LoadFromSave and CheckEnableBuy read the button arrays, so Init must run before them.
		Init();
		LoadFromSave();
		CheckEnableBuy();
	}

	void Update()
	{
		UpdateFrame();
		UpdateTouch();
	}

	/*
	 * Init関数
	 */
	public void Init()
	{
		_scrollControl = new ScrollControl();
		// The scroll controller starts from this object's current position and owns the list
		// position afterwards; UpdateFrame copies it back each frame.
		_scrollControl.Init(gameObject.transform.position, 15.866667f, 0.99f);

		_coinText = GameObject.Find("shop-coin").GetComponent<TextMesh>();

		// Stops before the last slot, which is the exit button and not part of _shopItemObject.
		for (int i = 0; i < SHOP_ITEM_IAP_ADS_NUM - 1; i++) {
			_buttonScript[i] = _shopItemObject[i].GetComponentInChildren<TODButton>();
			_buttonStateScript[i] = _shopItemObject[i].GetComponentInChildren<TODButtonState>();
		}

		_isDrag = false;

		// Item 0 costs nothing, so it is always affordable and LoadFromSave always marks it owned.
		_shopItemPrice[0] = 0;
		_shopItemPrice[1] = 5000;
		_shopItemPrice[2] = 15000;
		_shopItemPrice[3] = 45000;
		_shopItemPrice[4] = 100000;
		_shopItemPrice[5] = 750000;

		for (int i = 0; i < SHOP_ITEM_NUM; i++) {
			_shopItemObject[i].transform.FindChild("price").GetComponent<TextMesh>().text = _shopItemPrice[i].ToString();
		}

		// The exit button sits in the last slot so UpdateTouchButton also treats holding it as a
		// button press.
		_buttonScript[SHOP_ITEM_IAP_ADS_NUM-1] = GameObject.Find("exit-shop-button").GetComponent<TODButton>();
		_buttonScript[0].RegistryButtonEvents(null, OnClickButton1);
		_buttonScript[1].RegistryButtonEvents(null, OnClickButton2);
		_buttonScript[2].RegistryButtonEvents(null, OnClickButton3);
		_buttonScript[3].RegistryButtonEvents(null, OnClickButton4);
		_buttonScript[4].RegistryButtonEvents(null, OnClickButton5);
		_buttonScript[5].RegistryButtonEvents(null, OnClickButton6);
		// Slots 6-8 are coin packs and map to BuyIAP indices 0-2.
		_buttonScript[6].RegistryButtonEvents(null, BuyIAP1);
		_buttonScript[7].RegistryButtonEvents(null, BuyIAP2);
		_buttonScript[8].RegistryButtonEvents(null, BuyIAP3);
		_buttonScript[SHOP_ITEM_IAP_ADS_NUM-1].RegistryButtonEvents(null, OnClickBackButton);

		_RemoveAdsTextMesh = GameObject.Find("TabShop").transform.Find("ShopItemIAPChartboost").transform.Find("desc").GetComponent<TextMesh>();
	}

	private void LoadFromSave()
	{
		SaveManager.Load();
		// The default character needs no purchase, so it is Active on every load.
		SetButtonState(0, TODButtonState.ButtonState.Active);
		if (IAPController.Instance.IsHadSailormond())
		{
			SetButtonState(1, TODButtonState.ButtonState.Active);
		}
		if (IAPController.Instance.IsHadMetalman())
		{
			SetButtonState(2, TODButtonState.ButtonState.Active);
		}
		if (IAPController.Instance.IsHadKongoku())
		{
			SetButtonState(3, TODButtonState.ButtonState.Active);
		}
		if (IAPController.Instance.isHadZedi())
		{
			SetButtonState(4, TODButtonState.ButtonState.Active);
		}
		if (IAPController.Instance.isHadTODHero())
		{
			SetButtonState(5, TODButtonState.ButtonState.Active);
		}
		// Equip only takes effect when the saved item is already Active here, such as item 0 or an
		// owned character.
		SetButtonState(SaveManager.selectedCharacter, TODButtonState.ButtonState.Equip);
		// The label shows the saved coin count only until the next UpdateFrame replaces it with
		// IAPController's gold balance.
		SetCoinText(SaveManager.coin);

		if (IAPController.Instance.isUnlockRemoveAds())
		{
			_buttonStateScript[SHOP_ITEM_IAP_ADS_NUM - 2].STATE = TODButtonState.ButtonState.Active;
			_RemoveAdsTextMesh.text = "Remove Ads!!!";
			_RemoveAdsTextMesh.fontSize = 30;
		}
		else
		{
			_buttonStateScript[SHOP_ITEM_IAP_ADS_NUM - 2].STATE = TODButtonState.ButtonState.Buy;
			// A locked remove-ads entry is set to Buy and its state object is moved to world
			// position (100, 100, 0).
			_buttonStateScript[SHOP_ITEM_IAP_ADS_NUM - 2].transform.position = new Vector3(100, 100, 0);
		}
	}

	/*
	 * フレーム単位での呼び出し関数
	 */
	public void UpdateFrame()
	{
		//スクロールの各アップデート
		_scrollControl.Update();
		gameObject.transform.position = _scrollControl.GetPos();

		SetCoinText(IAPController.Instance.GetGoldBalance());
		// Running every frame keeps Buy and CanNotBuy in step with a balance that may change
		// outside this screen.
		CheckEnableBuy();
	}

	/*
	 * Touch入力単位での呼び出し関数
	 */
	public void UpdateTouch()
	{
		UpdateTouchDevice();
	}

	private void UpdateTouchEditor()
	{
		//選手の入れ替えでは使わないから
		if (_isDrag == false) {
			//ボタンエリアをクリックしたとき、ドラッグを開始させない
			if (UpdateTouchButton() == false) {
				if (Input.GetMouseButtonDown(0) == true) {
					// The world-space pointer position becomes the anchor that each later drag
					// step is measured from.
					_prePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
					_isDrag = true;
				}
			}
		} else {
			if (Input.GetMouseButtonUp(0) == true) {
				//ドラッグが終了したら、

				//ドラッグの距離を求める
				float dragSpan = Camera.main.ScreenToWorldPoint(Input.mousePosition).y - _prePos.y;

				//距離を渡してドラッグの処理へ
				_scrollControl.Translate(dragSpan);

				// Re-anchoring after each Translate means every call passes only the movement
				// since the previous step, e.g. anchor y 2.0 and pointer y 2.5 translate by 0.5,
				// then the anchor becomes 2.5.
				_prePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				// Slide is called only on release, after the last movement has been applied.
				_scrollControl.Slide();

				_isDrag = false;
			} else {
				//ドラッグ中は移動距離を取り続ける

				//ドラッグの距離を求める
				float dragSpan = Camera.main.ScreenToWorldPoint(Input.mousePosition).y - _prePos.y;

				//距離を渡してドラッグの処理へ
				_scrollControl.Translate(dragSpan);
				
				_prePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			}
		}
	}

	private void UpdateTouchDevice()
	{
		// Each active touch runs through the drag logic, so with several fingers the same frame
		// can both start and move a drag.
		for (int i = 0; i < Input.touchCount; ++i) {
			Touch touch = Input.touches[i];

			//選手の入れ替えでは使わないから
			if (_isDrag == false) {
				//ボタンエリアをクリックしたとき、ドラッグを開始させない
				if (UpdateTouchButton() == false) {
					if (touch.phase == TouchPhase.Began) {
						_prePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
						_isDrag = true;
					}
				}
			} else {
				if (touch.phase == TouchPhase.Moved) {
					//ドラッグ中は移動距離を取り続ける
					//ドラッグの距離を求める
					float dragSpan = Camera.main.ScreenToWorldPoint(Input.mousePosition).y - _prePos.y;

					//距離を渡してドラッグの処理へ
					_scrollControl.Translate(dragSpan);
					
					_prePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				} else if (touch.phase == TouchPhase.Ended) {
					//ドラッグが終了したら、

					//ドラッグの距離を求める
					float dragSpan = Camera.main.ScreenToWorldPoint(Input.mousePosition).y - _prePos.y;
	
					//距離を渡してドラッグの処理へ
					_scrollControl.Translate(dragSpan);

					_prePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
					// Same order as the editor path: apply the final movement, re-anchor, then
					// Slide and leave drag mode.
					_scrollControl.Slide();

					_isDrag = false;
				}
			}
		}
	}

	private bool UpdateTouchButton()
	{
		bool isOnButton = false;
		// Returns true on the first held button, the exit button included; false means the touch
		// may start a drag.
		for (int i = 0; i < SHOP_ITEM_IAP_ADS_NUM; i++) {
			if (_buttonScript[i].isHolding() == true) {
				isOnButton = true;
				break;
			}
		}

		return isOnButton;
	}

	private bool ClickOnShop()
	{
		bool isClick = false;

		return isClick;
	}

	private void OnClickButton(int index)
	{
		// Buy takes coins and marks ownership; Active equips; CanNotBuy and Equip fall through
		// both branches and do nothing.
		if (_buttonStateScript[index].STATE == TODButtonState.ButtonState.Buy) {
			// e.g. with a balance of 12000, item 2 at 15000 is not bought, and CheckEnableBuy will
			// already have set it to CanNotBuy.
			if (IAPController.Instance.GetGoldBalance() >= _shopItemPrice[index]) {
				SoundManager.Instance.PlayButtonSound();

				// The purchase is recorded in IAPController before the price is taken from
				// SaveManager.coin.
				OnBuyCharacter(index);

				AddCoin(-_shopItemPrice[index]);
				_buttonStateScript[index].STATE = TODButtonState.ButtonState.Active;
				_shopItemObject[index].transform.FindChild("price").GetComponent<MeshRenderer>().enabled = false;

				// Persisting the ownership flag right after the state change keeps it saved with
				// the new coin total.
				SaveManager._characterState[index] = 1;
				SaveManager.Save();

				CheckEnableBuy();
			}
		} else if (_buttonStateScript[index].STATE == TODButtonState.ButtonState.Active) {
			// Tapping an owned item equips it and saves the selection at once.
			SoundManager.Instance.PlayButtonSound();

			_buttonStateScript[index].STATE = TODButtonState.ButtonState.Equip;
			SaveManager.selectedCharacter = index;
			SaveManager.Save();

			// Stops at the first other Equip found, which keeps a single equipped item as long as
			// at most one existed before.
			for (int i = 0; i < SHOP_ITEM_NUM; i++) {
				if (i != index) {
					if (_buttonStateScript[i].STATE == TODButtonState.ButtonState.Equip) {
						_buttonStateScript[i].STATE = TODButtonState.ButtonState.Active;
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Used when restoring from save: Active also hides the price, and Equip only applies to an
	/// item that is already Active.
	/// </summary>
	private void SetButtonState(int index, TODButtonState.ButtonState state)
	{
		if (state == TODButtonState.ButtonState.Buy) {
			_buttonStateScript[index].STATE = state;
		} else if (state == TODButtonState.ButtonState.Active) {
			_buttonStateScript[index].STATE = state;
			_shopItemObject[index].transform.FindChild("price").GetComponent<MeshRenderer>().enabled = false;
		} else if (state == TODButtonState.ButtonState.Equip) {
			//Activeの物しか選択できない
			if (_buttonStateScript[index].STATE == TODButtonState.ButtonState.Active) {
				_buttonStateScript[index].STATE = TODButtonState.ButtonState.Equip;
				for (int i = 0; i < SHOP_ITEM_NUM; i++) {
					if (i != index) {
						if (_buttonStateScript[i].STATE == TODButtonState.ButtonState.Equip) {
							_buttonStateScript[i].STATE = TODButtonState.ButtonState.Active;
							break;
						}
					}
				}
			}
		}
	}

	private void OnClickBackButton(int fingerId, Vector3 touchPos, GameObject button)
	{
		SoundManager.Instance.PlayButtonSound();

		//シーン遷移
		AutoFade.LoadLevel("Menu", 0.75f, 0.5f, Color.black);

		// Unused assets are released after the fade to Menu has been started.
		OnUnloadScene();
	}

	/// <summary>
	/// Wrappers that adapt the button callback signature to a fixed item index 0-5.
	/// </summary>
	private void OnClickButton1(int fingerId, Vector3 touchPos, GameObject button)
	{
		OnClickButton(0);
	}

	private void OnClickButton2(int fingerId, Vector3 touchPos, GameObject button)
	{
		OnClickButton(1);
	}

	private void OnClickButton3(int fingerId, Vector3 touchPos, GameObject button)
	{
		OnClickButton(2);
	}

	private void OnClickButton4(int fingerId, Vector3 touchPos, GameObject button)
	{
		OnClickButton(3);
	}

	private void OnClickButton5(int fingerId, Vector3 touchPos, GameObject button)
	{
		OnClickButton(4);
	}

	private void OnClickButton6(int fingerId, Vector3 touchPos, GameObject button)
	{
		OnClickButton(5);
	}

	private void SetCoinText(int coin)
	{
		// Concatenating with an empty string turns the int into its decimal text.
		_coinText.text = coin + "";
	}

	public void SetCoin(int coin)
	{
		// Overwrites the saved coin count and redraws the label with the same value.
		SaveManager.coin = coin;
		SetCoinText(coin);
		OnCoinChange();
	}

	public void AddCoin(int coin)
	{
		// A negative amount spends coins; OnClickButton passes the negated price.
		SaveManager.coin += coin;
		SetCoinText(SaveManager.coin);
		OnCoinChange();
	}

	private void OnCoinChange()
	{
	}

	/// <summary>
	/// Only Buy and CanNotBuy are switched, so owned items in Active or Equip never change here;
	/// e.g. a balance of 5000 sets item 2 at 15000 to CanNotBuy and leaves item 1 at 5000 as Buy.
	/// </summary>
	private void CheckEnableBuy()
	{
		for (int i = 0; i < SHOP_ITEM_NUM; i++) {
			if (IAPController.Instance.GetGoldBalance() < _shopItemPrice[i]) {
				if (_buttonStateScript[i].STATE == TODButtonState.ButtonState.Buy) {
					_buttonStateScript[i].STATE = TODButtonState.ButtonState.CanNotBuy;
				}
			} else {
				if (_buttonStateScript[i].STATE == TODButtonState.ButtonState.CanNotBuy) {
					_buttonStateScript[i].STATE = TODButtonState.ButtonState.Buy;
				}
			}
		}
	}

	private void LoadSave()
	{
	}

	private void BuyIAP(int index)
	{
		SoundManager.Instance.PlayButtonSound();

		// Index 0-2 selects pack 1-3; any other index only plays the sound and rechecks
		// availability.
		switch(index)
		{
		case 0:
			IAPController.Instance.BuyPack1();
			break;
		case 1:
			IAPController.Instance.BuyPack2();
			break;
		case 2:
			IAPController.Instance.BuyPack3();
			break;
		}

		//追加されたコインで買える可能性があるから
		CheckEnableBuy();
	}

	private void OnBuyCharacter(int index)
	{
		switch(index)
		{
		// The default character has no matching IAPController purchase call.
		case 0:
			//Normal
			break;
		case 1:
			//Sailormond
			IAPController.Instance.BuySailormond();
			break;
		case 2:
			//Metalman
			IAPController.Instance.BuyMetalman();
			break;
		case 3:
			//Kongoku
			IAPController.Instance.BuyKongoku();
			break;
		case 4:
			//Zedi
			IAPController.Instance.BuyZedi();
			break;
		case 5:
			//Tod Hero
			IAPController.Instance.BuyTODHero();
			break;
		}

		//追加されたコインで買える可能性があるから
		CheckEnableBuy();
	}

	private void BuyIAP1(int fingerId, Vector3 touchPos, GameObject button)
	{
		BuyIAP(0);
	}

	private void BuyIAP2(int fingerId, Vector3 touchPos, GameObject button)
	{
		BuyIAP(1);
	}

	private void BuyIAP3(int fingerId, Vector3 touchPos, GameObject button)
	{
		BuyIAP(2);
	}

	private void OnUnloadScene()
	{
		// Releases assets no longer referenced, then forces a garbage collection.
		Resources.UnloadUnusedAssets();
		GC.Collect();
	}
}
