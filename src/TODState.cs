/*
 * Drives the game as a whole. Start loads saved data and sets up gameplay, game over, camera shake
 * and combo, then resets the timer. Update forwards each frame to the parts that are active in the
 * current state. SetState does the transition work: entering game over saves and fills the score
 * screen, and entering gameplay resets the round.
 */
using UnityEngine;

public class TODState : MonoBehaviour {
	public static TODState Instance;
	
	public enum GameState : int 
	{
		LOADING,
		MAINMENU,
		GAMEPLAY,
		GAMEPAUSE,
		GAMEOVER,
		SETTING,
	}
	
	GameState _state;
	StateGamePlay _stateGamePlay;
	StateGameOver _stateGameOver;
	public StateGamePlay GAMEPLAY {
		get {
			return _stateGamePlay;
		}
	}
	public StateGameOver GAMEOVER {
		get {
			return _stateGameOver;
		}
	}
	ShakeManager _shakeManager;
	ComboManager _comboManager;
	// Use this for initialization
	void Awake ()
	{
		Instance = this;
	}
	void Start ()
	{
		// Saved data is loaded before the gameplay state is built, because Init reads the selected
		// character.
		SaveManager.Load();
		_state = GameState.GAMEPLAY;
		
		_stateGamePlay = new StateGamePlay();
		_stateGamePlay.Init();
		
		_stateGameOver = GameObject.Find("StateGameOver").GetComponent<StateGameOver>();
		_stateGameOver.Init();
		
		_shakeManager = GameObject.Find("Main Camera").GetComponent<ShakeManager>();
		_shakeManager.Init();
		_shakeManager.SetInfo(30f,10f,200f);
		
		_comboManager = GameObject.Find("Combo").GetComponent<ComboManager>();
		_comboManager.Init();

		TimerController.Instance.ResetTimer();
	}

	// Update is called once per frame
	void Update ()
	{
		// During game over, the gameplay frame still runs so that slides and effects can finish,
		// but gameplay input is no longer read.
		switch(_state)
		{
		case GameState.GAMEPLAY:
			_stateGamePlay.UpdateFrame();
			_stateGamePlay.UpdateTouch();
			_shakeManager.UpdateFrame();
			_comboManager.UpdateFrame();
			break;
		case GameState.GAMEOVER:
			_stateGamePlay.UpdateFrame();
			_shakeManager.UpdateFrame();
			_comboManager.UpdateFrame();
			_stateGameOver.UpdateFrame();
			_stateGameOver.UpdateTouch();
			break;
		case GameState.LOADING:
			break;
		}
	}

	/// <summary>
	/// Hides the banner unless remove-ads is unlocked, then unloads unused assets and forces a
	/// garbage collection.
	/// </summary>
	public void OnUnloadScene() {
		if(!IAPController.Instance.isUnlockRemoveAds()) {
			AdmobController.Instance.HideBanner();
		}
		Resources.UnloadUnusedAssets ();
		System.GC.Collect ();
	}

	public void SetState(GameState state)
	{
		// Setting the same state again does nothing, so saving and reset never run twice.
		if(_state == state)
		{
			return;
		}
		_state = state;
		switch(_state)
		{
		case GameState.GAMEOVER:
			// CheckSave runs before the best score and best combo are read for display.
			_stateGamePlay.CheckSave();
			TimerController.Instance.PauseTimer();
			_stateGameOver.SetScore(_stateGamePlay._score);

			_stateGameOver.SetBestScore(SaveManager.bestScore);
			_stateGameOver.SetBestCombo(SaveManager.bestCombo);
			_stateGameOver.SetCoin(_stateGamePlay.GetTotalMoney());
			break;
		case GameState.GAMEPLAY:
			_stateGamePlay.Reset();
			TimerController.Instance.ResetTimer();
			_stateGameOver.SetState(0);
			// The game-over object is moved back to (0, 8, -5) after its state is set to 0.
			_stateGameOver.gameObject.transform.position = new Vector3(0f,8f,-5f);
			_stateGamePlay._score = 0;
			break;
		default:
			break;
		}
	}
}
