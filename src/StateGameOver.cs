/*
 * Runs the game-over dialog. Init must run first, since it finds the texts and five buttons by
 * name in the scene and wires their handlers. SetState(1) fills the coin display and shows the
 * optional reward buttons. UpdateFrame then scrolls the dialog down from y 8, credits the run's
 * money, waits 60 frames before buttons respond, and animates bonus coins counting into the
 * balance. Retry returns to gameplay after a short delay and Menu loads the menu scene. The video,
 * chest and share buttons add extra coins through AddExtraBonusCoin.
 */
using UnityEngine;
using System;

// This is a State_Game. it hold the data of game
public class StateGameOver : MonoBehaviour {

	private int _state;
	private GameObject _menu;
	private TextMesh _textCurrentScore;
	private TextMesh _textBestScore;
	private TextMesh _textBestCombo;
	private const int BUTTON_NUM = 5;
	/// <summary>
	/// Slots in order: menu, retry, share, reward video, chest. The Show and click methods rely on
	/// these indexes.
	/// </summary>
	private TODButton[] _buttonScript = new TODButton[BUTTON_NUM];
	private TextMesh _TxtCoin;
	private TextMesh _TxtCoinBonus;
	private int _oldCoin;
	private int _bonusCoin;
	private int _bonusCoinState;
	private float _waitTime;
	 
	private int _waitCanTouch;
	private bool _canTouch;
	private float _scrollSpeed;
	private int _DeathCount;

    private bool _IsBtnRetryPressed;
    private bool _IsBtnMenuPressed;

	public int STATE {
		set{_state = value;}
		get {return _state;}
	}
	
	
	public void Init(){
		// Frames to wait after the dialog lands before buttons respond; at 60 frames per second
		// that is one second.
		_waitCanTouch = 60;
		_canTouch = false;
		_state = 0;
        _menu           = GameObject.Find("MenuGameOver");
        _textCurrentScore = GameObject.Find("TextCurrentScore").GetComponent<TextMesh>();
        _textBestScore   = GameObject.Find("TextBestScore").GetComponent<TextMesh>();
        _textBestCombo = GameObject.Find("TextBestCombo").GetComponent<TextMesh>();
        _TxtCoin = GameObject.Find("TextCoin").GetComponent<TextMesh>();
        _TxtCoinBonus = GameObject.Find("TextCoinBonus").GetComponent<TextMesh>();
		
		_scrollSpeed = 0.5f;
		_DeathCount = 0;

        _IsBtnRetryPressed = false;
        _IsBtnMenuPressed = false;

		InitButton();
        ResetBonusCoin();
	}
	public void InitButton() {
        _buttonScript[0] = GameObject.Find("ButtonMenu").GetComponent<TODButton>();
        _buttonScript[1] = GameObject.Find("ButtonRetry").GetComponent<TODButton>();
        _buttonScript[2] = GameObject.Find("ButtonFB").GetComponent<TODButton>();
		_buttonScript[3] = GameObject.Find("ButtonBonusVideo").GetComponent<TODButton>();
		_buttonScript[4] = GameObject.Find("ButtonBonusChest").GetComponent<TODButton>();
		
		_buttonScript[0].RegistryButtonEvents(null, OnClickButtonMenu);
		_buttonScript[1].RegistryButtonEvents(null, OnClickButtonRetry);
        _buttonScript[2].RegistryButtonEvents(null, OnClickButtonFacebook);
        _buttonScript[3].RegistryButtonEvents(null, OnClickButtonVideoAds);
        _buttonScript[4].RegistryButtonEvents(null, OnClickButtonChestBonus);
		
	}
	public void UpdateFrame () {
		UpdateState();
	}
	public void UpdateState(){
		switch (_state){
			case 0: // idle
				break;
			case 1: // point to game over
				break;
			case 2: // scroll down gameover
				Scroll(-_scrollSpeed);
				// At 0.5 per frame from y 8, the dialog passes below 0 on the 17th frame and is
				// snapped to 0.
				if (this.gameObject.transform.position.y < 0){
					this.gameObject.transform.position = new Vector3(0, 0, -5);
					_state = 3; //can touch
					// Money is credited here, after SetBonusCoinInfo has read the old balance, so
					// the count-up ends at the new balance.
					BonusCoin();
					EarnMoney();
					onGameOverDialogCompletedScroll();
				}
				break;
			case 3:
				_waitCanTouch --;
				if (_waitCanTouch <= 0){
					_waitCanTouch = 0;
					_state = 4;
					_canTouch = true;
				}
				break;
		}

		// Runs in every state, so a coin count started by a reward keeps going while buttons are
		// active.
		UpdateBonusCoin();

		
	}
	public void ResetGame () {
		TODState.Instance.SetState(TODState.GameState.GAMEPLAY);
		// Returns the crack-glass object to (-8, -1), undoing the move made when a princess died.
		PreloadObjects.Instance.CrackGlass.transform.position = new Vector3(-8, -1, PreloadObjects.Instance.CrackGlass.transform.position.z);
		AmbientController.Instance.PlayAmbientGameplay();

        _IsBtnMenuPressed = false;
        _IsBtnRetryPressed = false;

        // Stops the endless pulse tweens started by ShowVideoAdsButton and ShowChestBonusButton.
        LeanTween.cancel(_buttonScript[3].gameObject);
        LeanTween.cancel(_buttonScript[4].gameObject);

        if(!IAPController.Instance.isUnlockRemoveAds()) {
            AdmobController.Instance.HideBanner();
        }
	}
	public void UpdateTouch () {
		
	}
	public void SetScore(int score){
		_textCurrentScore.text = score.ToString();
	}
	public void SetBestScore(int score){
		_textBestScore.text = score.ToString();
	}
	public void SetBestCombo(int combo){
		_textBestCombo.text = combo.ToString();
	}
	public void SetCoin(int coin){
		_TxtCoin.text = coin.ToString();
	}
	public void SetCoinBonus(int coin){
		_TxtCoinBonus.text = "+" + coin.ToString();
	}
	public void SetState(int state){
		if (_state == state)
			return;
		_state = state;
		switch (_state){
			case 0: // idle
				break;
			case 1: // point to game over
				_waitCanTouch = 60;
				_canTouch = false;
				// Runs before SetBonusCoinInfo reads GetTotalMoney for the bonus figure.
				TODState.Instance.GAMEPLAY.AddBonusTotalMoney();
				this.gameObject.transform.position = new Vector3(0, 8, -5);
				// State 1 is never kept: the dialog is placed above the screen at y 8 and handed
				// straight to the scroll state.
				_state = 2; // scroll down
				SetBonusCoinInfo();
				ShowVideoAdsButton();
				ShowChestBonusButton();
                ShowFBShareButton();

                if(!IAPController.Instance.isUnlockRemoveAds()) {
                    AdmobController.Instance.ShowBottomBanner();
                }
				break;
			case 2: //can touch
				break;
			
			case 3: // NONE
				break;
		}
	}
	
	private void Scroll(float scroll){
		this.gameObject.transform.position += new Vector3(0, scroll, 0);
	}
	
	private void onGameOverDialogCompletedScroll()
	{
	}

	private void OnClickButtonMenu(int fingerId, Vector3 touchPos, GameObject button) {
		// Every click handler ignores input until the 60-frame wait after landing has ended.
		if (! _canTouch)
			return;
        // The pressed flag stops a second click from starting another fade; ResetGame clears it.
        if (!_IsBtnMenuPressed)
        {
            SoundManager.Instance.PlayButtonSound();
            _IsBtnMenuPressed = true;
            AutoFade.LoadLevel("Menu", 0.75f, 0.5f, Color.black);
            TODState.Instance.OnUnloadScene();
        }
	}
	
	
	private void OnClickButtonRetry(int fingerId, Vector3 touchPos, GameObject button) {
		if (! _canTouch)
			return;
		
        if (! _IsBtnRetryPressed)
        {
            SoundManager.Instance.PlayButtonSound();
            _IsBtnRetryPressed = true;
            // 10 matches no case in UpdateState, so the dialog stays put until ResetGame runs.
            _state = 10;
            Resources.UnloadUnusedAssets();
            GC.Collect();
            // Invoke finds ResetGame by its name string, so renaming that method breaks retry.
            Invoke("ResetGame", 0.5f);           
        }
	}

    private void OnClickButtonFacebook(int fingerId, Vector3 touchPos, GameObject button) {
		if (! _canTouch)
			return;
		
        SoundManager.Instance.PlayButtonSound();
        // The score text was written by SetScore from an int, so it parses back to the score.
        FBController.Instance.CallFBPostStatus(int.Parse(_textCurrentScore.text));
    }

	private void OnClickButtonVideoAds(int fingerId, Vector3 touchPos, GameObject button) {
		if (! _canTouch) {
			return;
		}
		
        SoundManager.Instance.PlayButtonSound();
        // Show Video Ads
        VideoAdsManager.ShowVideo(OnVideoAdsCallback);
    }

	private void OnClickButtonChestBonus(int fingerId, Vector3 touchPos, GameObject button) {
		if (! _canTouch) {
			return;
		}
		
        SoundManager.Instance.PlayButtonSound();
		// Random.Range with ints excludes 4, giving 1 to 3, so the reward is 300, 500 or 700
		// coins.
		int resultRandomCoin = UnityEngine.Random.Range(1, 4) * 2 + 1;
		resultRandomCoin = (resultRandomCoin > 8)? resultRandomCoin+1: resultRandomCoin;
		resultRandomCoin *= 100;
		AddExtraBonusCoin(resultRandomCoin);
		// Disable Chest Bonus Button
		_buttonScript[4].gameObject.SetActive(false);
		LeanTween.cancel(_buttonScript[4].gameObject);
		// Save Last Play Time And Disable Chest Bonus
		ChestBonusController.SavePlayReceiveHour();
	}
	
	private void EarnMoney() {
		IAPController.Instance.EarnGold(TODState.Instance.GAMEPLAY.GetTotalMoney());
		TODState.Instance.GAMEPLAY.ResetTotalMoney();
	}
	
	private void BonusCoin() {
		_bonusCoinState = 1; // start delay
	}
	
	private void UpdateBonusCoin() {
		// transite from _coin to _coinBonus
		if (_bonusCoinState == 2) {
			//coin up
			_oldCoin ++;
				
			//coin bonus down
			_bonusCoin --;
			// Each frame moves one coin from the bonus figure to the balance figure. For a bonus
			// of 3 the texts show +2, +1, +0; on the fourth frame the bonus reaches -1 and
			// ResetBonusCoin hides it.
			if (_bonusCoin >= 0) {
				SetCoinBonus(_bonusCoin);
				SetCoin(_oldCoin);
			}
			else {
				ResetBonusCoin();
			}
		}
		// wait a moment and start transite
		else if (_bonusCoinState == 1) {
			_waitTime += Time.deltaTime;
			// Two seconds pass before counting starts. AddExtraBonusCoin presets 0.5, so its count
			// starts after 1.5 seconds.
			if (_waitTime >= 2f) {
				_waitTime = 0;
				_bonusCoinState = 2;
			}
		}
	}
	
	private void ResetBonusCoin() {
			
		// Hiding the bonus text and zeroing the counters ends the count-up; the balance text keeps
		// its last value.
		_TxtCoinBonus.gameObject.GetComponent<MeshRenderer>().enabled = false;
	    //transite from _coin to _coinBonus
		_oldCoin = 0;
		
		//coin bonus down
		_bonusCoin = 0;
		
		//start state
		_bonusCoinState = 0;
	}
	
	private void SetBonusCoinInfo() {
		_oldCoin = IAPController.Instance.GetGoldBalance();
		_bonusCoin = TODState.Instance.GAMEPLAY.GetTotalMoney();
		
		SetCoin(_oldCoin);
		SetCoinBonus(_bonusCoin);
		_bonusCoinState = 1;
		_TxtCoinBonus.gameObject.GetComponent<MeshRenderer>().enabled = true;

	}
	
	private void ShowFBShareButton() {
        _buttonScript[2].gameObject.SetActive(true);
    }

	private void ShowVideoAdsButton()
	{
		_buttonScript[3].gameObject.SetActive(VideoAdsManager.HasVideo());
		if (_buttonScript[3].gameObject.activeSelf)
			LeanTween.scale(_buttonScript[3].gameObject, new Vector2(1.5f, 1.5f), 0.5f).setEase(LeanTweenType.easeInElastic).setRepeat(-1).setLoopPingPong();
	}
 
	private void ShowChestBonusButton()
	{
		_buttonScript[4].gameObject.SetActive(ChestBonusController.HasChestBonus());
		// The pulse starts only when the chest is available, which is also what activated the
		// button.
		if (_buttonScript[4].gameObject.activeSelf)
			LeanTween.scale(_buttonScript[4].gameObject, new Vector2(1.5f, 1.5f), 0.5f).setEase(LeanTweenType.easeInElastic).setRepeat(-1).setLoopPingPong();
	}
 
	private void OnVideoAdsCallback(object parameter)
	{
		// The callback argument is cast to a bool saying whether the video was watched to the end;
		// a completed view pays 2000 coins.
		bool bWatchComplete = (bool) parameter;
        if (bWatchComplete)
            AddExtraBonusCoin(2000);
        else Debug.Log("<>==### Video Ads Failed ###==<>");
        LeanTween.cancel(_buttonScript[3].gameObject);
        _buttonScript[3].gameObject.SetActive(false);
	}
	 
	
	 public void OnFBShareSuccessful(int extraCoin) {
        _buttonScript[2].gameObject.SetActive(false);
		AddExtraBonusCoin(extraCoin);
	}
	
	/// <summary>
	/// Credits the coins at once, then shows the new balance minus the reward so the count-up ends
	/// at the true balance. Any count already running is replaced.
	/// </summary>
	public void AddExtraBonusCoin(int extraCoin) {
        IAPController.Instance.EarnGold(extraCoin);
        int current_balance = IAPController.Instance.GetGoldBalance();
        _oldCoin = current_balance - extraCoin;
        SetCoin(_oldCoin);
        _TxtCoinBonus.gameObject.GetComponent<MeshRenderer>().enabled = true;
        _bonusCoin = extraCoin;
        SetCoinBonus(extraCoin);
        _bonusCoinState = 1;
        _waitTime = 0.5f;
    }
}
