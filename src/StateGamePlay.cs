/*
 * Runs one round of the game: two columns of characters, left and right, held in lists with index
 * 0 as the lowest member, which rests at OBJECT_BEGIN_Y. A click, key or touch picks a side and
 * sets the punch direction. HandleTouch then hits that side's lowest character. When it dies, a
 * new row is stacked on top, the dead one is popped and the other side's lowest is scored as gone.
 * Popping sets STATE to 2, so UpdateFrame slides both columns down until the new lowest one lands
 * at OBJECT_BEGIN_Y and the state becomes 1. The first punch starts the shared timer, each pop
 * adds time, and the timer's completion switches to game over.
 */
using UnityEngine;
using System.Collections.Generic;

public class StateGamePlay : MonoBehaviour {
	/// <summary>
	/// A new character is stacked OBJECT_HEIGHT + OBJECT_DISTANCE_Y = 0.83 above the current top
	/// one, the columns sit at x = ±0.4, and SPEED is the slide step per frame.
	/// </summary>
	private const float OBJECT_HEIGHT = 0.76f;
	private const float OBJECT_DISTANCE_Y = 0.07f;
	private const float OBJECT_DISTANCE_X = 0.4f;
	private const float OBJECT_BEGIN_Y = -1.5f;
	private const float SPEED = 0.12f;

	public static StateGamePlay Instance;
	
	/// <summary>
	/// 0 after Init or Reset, 2 while the columns slide, 1 once they have settled; no other value
	/// changes behaviour in the code shown.
	/// </summary>
	private int _state;
	/// <summary>
	/// Characters already taken out of the columns that keep updating until their STATE is -1, when
	/// they are destroyed.
	/// </summary>
	private List<Character> _effectArray;
	private List<Character> _leftArray;
	private List<Character> _rightArray;
	/// <summary>
	/// Current per-frame slide distance; it shrinks by 0.9 each frame near the end of a slide and
	/// InitSpeed restores it on every press.
	/// </summary>
	private float _translate;
	private float _translateSpeed;
	private PunchDir _punchDir;
	public int _score = 0;
	/// <summary>
	/// True while money-pack rows replace normal rows after a mini boss; _moneyCount holds how many
	/// are left.
	/// </summary>
	private bool _isBonusMoney;
	private int _moneyCount;
	private bool _canMultiTouch;
	/// <summary>
	/// Set by the first punch so that the timer is started only once per round.
	/// </summary>
	private bool _startTimer;

	// Use this for initialization
	void Awake ()
	{
		Instance = this;
	}

	public GameObject player;
	public Player PlayerController;
	/// <summary>
	/// Chooses between acting on every touch that begins in a frame and acting only when exactly
	/// one finger is down.
	/// </summary>
	public void CanMultiTouch(bool multi) {
		_canMultiTouch = multi;
	}
	/// <summary>
	/// The engine forbids its calls in a constructor, so the creator calls Init to build the field,
	/// hook the timer and register the combo callback.
	/// </summary>
	public StateGamePlay ()
	{
	}
	
	/// <summary>
	/// The setter only stores a changed value; none of its cases has any effect.
	/// </summary>
	public int STATE
	{
		get{
			return this._state;
		}
		set{
			if(_state == value) {
				return;
			}
			
			_state = value;
			switch(_state) {
			case 0:
				break;
			case 1:
				break;
			case 2:
				break;
			case 3:
				break;
			case 4:
				break;
			}
		}
	}
	
	public void Init ()
	{
		_startTimer = false;
		// LoadCharacter must run first, because the next line reads the Player component from the
		// object it creates.
		LoadCharacter();
		PlayerController = player.GetComponent<Player>();
		_canMultiTouch = false;
		_score = 0;
		Instance = this;
		this._state = 0;
		this._translate = SPEED;
		_isBonusMoney = false;
		_moneyCount = 0;
		_TotalMoney = 0;
		
		this._effectArray = new List<Character>();
		this._leftArray = new List<Character>();
		this._rightArray = new List<Character>();
		
		// Seven rows fill the field before play starts; every pop adds one more row, so the stack
		// height stays the same.
		for( int i = 0; i < 7; i++)
		{
			InsertBlock();
		}
		
		//Handle Timer;
		TimerController.Instance.RegistryOnCompleteTimerEvent(OnCompleteTimer);
		TimerController.Instance.SetUpPercentTimer(PlayerController.BonusTotalTime);
		//End Timer;

		//Handle combo
		_comboManager = GameObject.Find("Combo").GetComponent<ComboManager>();
		_comboManager.RegistryComboBreakCallbackEvent(OnComboBreakCallback);
		//End Handle Combo

		AmbientController.Instance.PlayAmbientGameplay();
		_frameToMove = 0;
		_TouchTime = 0f;
		_IsLockedTouch = false;
	}
	/// <summary>
	/// Starts a new round on the same object without registering the timer and combo callbacks
	/// again, and clears the new-best highlights that CheckSave may have shown.
	/// </summary>
	public void Reset() {
		_startTimer = false;
		_canMultiTouch = false;
		_isBonusMoney = false;
		_moneyCount = 0;
		foreach(Character character in _leftArray) {
			GameObject.Destroy(character.gameObject);
		}
		foreach(Character character in _rightArray) {
			GameObject.Destroy(character.gameObject);
		}
		_leftArray.Clear();
		_rightArray.Clear();
		_score = 0;
		Instance = this;
		this._state = 0;
		this._translate = SPEED;
		for( int i = 0; i < 7; i++)
		{
			InsertBlock();
		}
		//Animations
		GameObject.Find("TextBestScore").GetComponent<ScaleMotor>().Stop();
		GameObject.Find("TextBestCombo").GetComponent<ScaleMotor>().Stop();
		GameObject.Find ("newHighSCore").GetComponent<ScaleMotor> ().Stop ();
		GameObject.Find ("newHighCombo").GetComponent<ScaleMotor> ().Stop ();
		GameObject.Find ("newHighSCore").GetComponent<SpriteRenderer> ().enabled = false;
		GameObject.Find ("newHighCombo").GetComponent<SpriteRenderer> ().enabled = false;
		//End animations
	}
	
	public void Render ( float wx, float wy	)
	{
		
	}
	
	private int _frameToMove;
	/// <summary>
	/// Runs the slide when STATE is 2, then updates every character in both columns and in the
	/// effect list.
	/// </summary>
	public void UpdateFrame()
	{
		switch(_state)
		{
		case 0:
			break;
		case 1:
			break;
		case 2:
			_frameToMove++;
			// After a pop, the next character sits 0.83 above -1.5, at about -0.67, so the step
			// decays from 0.12 to 0.108, then 0.0972 and on; the steps sum to under 1.08, which
			// still covers the 0.83 gap.
			_translate = GetTopArrayPos().y <= -0.67f ? _translate * 0.9f : SPEED;
			Move(new Vector3(0f,-_translate,0f));
			if(GetTopArrayPos().y <= OBJECT_BEGIN_Y) {
				// The last step can overshoot; at y = -1.53, dis is -0.03 and the columns move up
				// 0.03, so the lowest character lands exactly on -1.5.
				float dis = GetTopArrayPos().y - OBJECT_BEGIN_Y;
				Move(new Vector3(0f,-dis,0f));
				OnMoveEnd();
				_frameToMove = 0;
			}
			break;
		case 3:
			break;
		case 4:
			break;
		}
		//Array update a frame
		bool end1 = false;
		bool end2 = false;
		int index = 0;
		// One shared index walks both lists until each runs out, so columns of different lengths
		// are both fully updated.
		while(!end1 || !end2)
		{
			if(!end1) {
				if(index < _leftArray.Count) {
					Character c1 = _leftArray[index];
					c1.UpdateFrame();
				} else {
					end1 = true;
				}
			}
			if(!end2) {
				if(index < _rightArray.Count) {
					Character c2 = _rightArray[index];
					c2.UpdateFrame();
				} else {
					end2 = true;
				}
			}
			index += 1;
		}
		for(int i = 0; i < _effectArray.Count; i++ )
		{
			Character character = _effectArray[i];
			character.UpdateFrame();
			if(character.STATE == -1) {
				// At most one finished effect is removed per frame, and the break stops the loop
				// right after the list changes.
				_effectArray.Remove(character);
				GameObject.Destroy(character.gameObject);
				break;
			}
		}
	}
	/// <summary>
	/// A mini boss is in both lists, so only the left pass moves it, and its ShakeManager is given
	/// the same offset; the right pass skips it so it isn't moved twice.
	/// </summary>
	public void Move(Vector3 translate)
	{
		for(int i = 0; i < _leftArray.Count; i++ ) {
			Character c = _leftArray[i];
			c.gameObject.transform.position += translate;
			if(c.isBoss()) {
				c.gameObject.GetComponent<ShakeManager>().Translate(translate);
			}
		}
		for(int i = 0; i < _rightArray.Count; i++ ) {
			Character c = _rightArray[i];
			if(!c.isBoss())
			{
				c.gameObject.transform.position += translate;
			}
		}
	}
	/// <summary>
	/// Returns the position of the lowest left character, which the slide uses as its reference;
	/// the left list must not be empty.
	/// </summary>
	public Vector3 GetTopArrayPos() {
		Character c = _leftArray[0];
		return c.gameObject.transform.position;
	}
	private void OnMoveEnd() {
		_state = 1;
		for(int i = 0; i < _leftArray.Count; i++) {
			Character c = _leftArray[i];
			c.PlayAnimation("idle");
		}
		for(int i = 0; i < _rightArray.Count; i++) {
			Character c = _rightArray[i];
			c.PlayAnimation("idle");
		}
	}
	private enum PunchDir
	{
		Left,
		Right,
		Center
	}
	/// <summary>
	/// Records which column the next HandleTouch acts on.
	/// </summary>
	private void SetPunch(PunchDir dir)
	{
		_punchDir = dir;
		if(!_startTimer) {
			_startTimer = true;
			TimerController.Instance.StartTimer();
		}
	}
	/// <summary>
	/// Left and right need the hit character to die before anything is removed; Center inserts a
	/// row and pops both columns at once.
	/// </summary>
	public void HandleTouch() {
		_comboManager.PopUp();
		switch(_punchDir) {
		case PunchDir.Left:
			if(CheckObjectDie(_leftArray)) {
				InsertBlock();
				if( Pop(_leftArray)) {
					Gone (_rightArray);
				}
			}
			break;
		case PunchDir.Right:
			if(CheckObjectDie(_rightArray)) {
				InsertBlock();
				if( Pop(_rightArray)) {
					Gone (_leftArray);
				}
			}
			break;
		case PunchDir.Center:
			InsertBlock();
			Pop(_rightArray);
			Pop(_leftArray);
			break;
		}
		
	}
	/// <summary>
	/// Hits the lowest character of the list with the current combo and reports whether that hit
	/// killed it.
	/// </summary>
	private bool CheckObjectDie(List<Character> array) {
		bool die = false;
		Character top = array[0];
		top.Hit(_comboManager.CurrentCombo);
		if(top.isDied()) {
			die = true;
		}
		return die;
	}
	//Touch vs Key;
	private float _TouchTime;
	private bool _IsLockedTouch = false;
	readonly float TOUCH_TIME_DELAY = 0.075f;
	/// <summary>
	/// After each press, input is ignored for 0.075 s; subtracting the delay keeps any extra time,
	/// so 0.08 leaves 0.005 toward the next lock.
	/// </summary>
	public void UpdateTouch() {
		if(_IsLockedTouch) {
			_TouchTime += Time.deltaTime;
			if(_TouchTime >= TOUCH_TIME_DELAY) {
				_TouchTime -= TOUCH_TIME_DELAY;
				_IsLockedTouch = false;
			}
		} else {
			UpdateTouchDevice();
		}
	}
	private enum ObjectType {
		Goblin,
		HighOrc,
		Princess,
		Farmer,
		MiniBoss,
		MoneyPack,
		SexyPrincess,
	}
	static bool DEBUG_KEYBOARD = true;
	/// <summary>
	/// A princess slot becomes a farmer for rolls 11 to 99 (89 in 100) and stays a princess for 0
	/// to 10, as the sexy princess when that is unlocked. Above a score of 70, a goblin becomes a
	/// high orc on rolls 91 to 99 (9 in 100).
	/// </summary>
	private ObjectType GetPrincessDesign(ObjectType type) {
		int shape = 10;
		if(type == ObjectType.Princess) {
			int random = UnityEngine.Random.Range(0,100);
			type = random > shape ? ObjectType.Farmer : ObjectType.Princess;
			if(type == ObjectType.Princess && PlayerController.UnlockSexyPrincess) {
				type = ObjectType.SexyPrincess;
			}
		} else if(type == ObjectType.Goblin && _score > 70) {
			int random = UnityEngine.Random.Range(0,100);
			type = random > 90 ? ObjectType.HighOrc : type;
		}
		return type;
	}
	/// <summary>
	/// The left half of the screen or the left arrow attacks left, and the right half or the right
	/// arrow attacks right; a world x of exactly 0 counts as right.
	/// </summary>
	void UpdateTouchEditor() {
		if(Input.GetMouseButtonDown (0)) {
			if(Camera.main.ScreenToWorldPoint(Input.mousePosition).x >= 0f) {
				PlayerAttackRight();
			} else {
				PlayerAttackLeft();
			}
			_IsLockedTouch = true;
			InitSpeed();
		} else if(DEBUG_KEYBOARD) {
			if(Input.GetKeyDown(KeyCode.LeftArrow)) {
				PlayerAttackLeft();
				InitSpeed();
				_IsLockedTouch = true;
			} else if(Input.GetKeyDown(KeyCode.RightArrow)) {
				PlayerAttackRight();
				InitSpeed();
				_IsLockedTouch = true;
			}
		}
	}
	/// <summary>
	/// Only touches in their Began phase count, so a held finger attacks once.
	/// </summary>
	void UpdateTouchDevice() {
		int fingerCount = Input.touchCount;
		if(_canMultiTouch) {
			for(int i = 0; i < fingerCount; i++) {
				Touch t = Input.touches[i];
				if(t.phase == TouchPhase.Began) {
					InitSpeed();
					if(Camera.main.ScreenToWorldPoint(new Vector3(t.position.x,t.position.y,0)).x >= 0f) {
						PlayerAttackRight();
					} else {
						PlayerAttackLeft();
					}
					_IsLockedTouch = true;
				}
			}
		} else {
			int index = 0;
			if(fingerCount == 1) {
				Touch t = Input.touches[index];
				if(t.phase == TouchPhase.Began) {
					InitSpeed();
					if(Camera.main.ScreenToWorldPoint(new Vector3(t.position.x,t.position.y,0)).x >= 0f) {
						PlayerAttackRight();
					} else {
						PlayerAttackLeft();
					}
					_IsLockedTouch = true;
				}
			}
		}
	}
	private void InitSpeed() {
		_translate = SPEED;
	}
	private void PlayerAttackLeft() {
		SetPunch(PunchDir.Left);
		PlayerController.AttackLeftSide();
	}
	private void PlayerAttackRight() {
		SetPunch(PunchDir.Right);
		PlayerController.AttackRightSide();
	}
	//End touch vs key;
	
	//MAP START
	private void InsertBlock()
	{
		// A money row takes the place of a normal row and of any boss check, so no mini boss
		// appears during the 14 money rows.
		if(_isBonusMoney) {
			InsertMoneyPack();
			_moneyCount -= 1;
			if(_moneyCount <= 0) {
				_moneyCount = 0;
				_isBonusMoney = false;
			}
		} else {
			ObjectType type1 = ObjectType.Princess;
			ObjectType type2 = ObjectType.Princess;
			// Rolls of 1 to 99 give a princess for 61 to 99 (39 in 99); rows of two princesses or
			// two goblins are rolled again, so each row starts with one of each.
			while((type1 == ObjectType.Princess && type2 == ObjectType.Princess) || 
				(type1 == ObjectType.Goblin && type2 == ObjectType.Goblin)) 
			{
				int random = UnityEngine.Random.Range(1,100);
				type1 = random > 60 ? ObjectType.Princess : ObjectType.Goblin;
				random = UnityEngine.Random.Range(1,100);
				type2 = random > 60 ? ObjectType.Princess : ObjectType.Goblin;
			}
			type1 = GetPrincessDesign(type1);
			type2 = GetPrincessDesign(type2);
			InsertObject(_leftArray, type1, new Vector3(-OBJECT_DISTANCE_X, OBJECT_BEGIN_Y));
			InsertObject(_rightArray, type2, new Vector3(OBJECT_DISTANCE_X,OBJECT_BEGIN_Y));
			// A mini boss is added when the score is a nonzero multiple of 100 at insert time,
			// that is, before the Gone call in the same touch adds its point.
			if(_score % 100 == 0 && _score != 0) {
				InsertBossObject (new Vector3(0f, OBJECT_BEGIN_Y));
				OnInsertMiniBoss();
			}
		}
		
	}
	private void InsertMoneyPack() {
		InsertObject(_leftArray, ObjectType.MoneyPack, new Vector3(-OBJECT_DISTANCE_X, OBJECT_BEGIN_Y));
		InsertObject(_rightArray, ObjectType.MoneyPack, new Vector3(OBJECT_DISTANCE_X,OBJECT_BEGIN_Y));
	}
	private void OnInsertMiniBoss() {
		_isBonusMoney = true;
		_moneyCount = 14;
	}
	/// <summary>
	/// Stacks a new character of the given type at the top of one column, or at beginPos if the
	/// column is empty.
	/// </summary>
	private void InsertObject(List<Character> array, ObjectType type, Vector3 beginPos) {
		GameObject go = null;
		switch(type) {
		case ObjectType.Goblin:
			go = GameObject.Instantiate(EnemyGenerate.Instance.Orc);
			break;
		case ObjectType.Princess:
			go = GameObject.Instantiate(EnemyGenerate.Instance.Princess);
			break;
		case ObjectType.Farmer:
			go = GameObject.Instantiate(EnemyGenerate.Instance.Farmer);
			break;
		case ObjectType.HighOrc:
			go = GameObject.Instantiate(EnemyGenerate.Instance.HighOrc);
			break;
		case ObjectType.MoneyPack:
			go = GameObject.Instantiate(EnemyGenerate.Instance.MoneyPack);
			break;
		case ObjectType.SexyPrincess:
			go = GameObject.Instantiate(EnemyGenerate.Instance.SexyPrincess);
			break;
		}
		
		go.GetComponent<Character>().PlayAnimation("idle");
		if(array.Count == 0) {
			AddObject(array, go, beginPos);
		} else {
			int top = array.Count - 1;
			Vector3 pos = array[top].gameObject.transform.position + 
				new Vector3(0f,OBJECT_HEIGHT + OBJECT_DISTANCE_Y);
			// The x is set again because the top character may be the mini boss at x = 0.
			if(array.Equals(_leftArray)) {
				pos.x = -OBJECT_DISTANCE_X;
			} else {
				pos.x = OBJECT_DISTANCE_X;
			}
			// A boss on top adds 0.35 more, so the next row goes 1.18 above it.
			if(array[top].isBoss()) {
				pos += new Vector3(0f,0.35f);
			}
			AddObject(array, go, pos);
		}
	}
	
	/// <summary>
	/// One mini boss object goes 1.24 above the left top, centred at x = 0, and is added to both
	/// lists so that either side meets it.
	/// </summary>
	private void InsertBossObject(Vector3 beginPos) {
		GameObject go = GameObject.Instantiate(EnemyGenerate.Instance.MiniBoss);
		int top = _leftArray.Count - 1;
		Vector3 pos = _leftArray[top].gameObject.transform.position + 
			new Vector3(0f,1.24f);
		pos.x = 0f;
		AddObject(_leftArray, go, pos);
		AddObject(_rightArray,go,pos);
	}
	
	private void AddObject(List<Character> array, GameObject obj, Vector3 pos) {
		obj.transform.position = pos;
		// The position is set before Character.Init runs on the object.
		obj.GetComponent<Character>().Init();
		array.Add(obj.GetComponent<Character>());
	}
	//MAP END;
	
	//Player vs Object;
	
	private bool Pop(List<Character> array) {
		// Returns true only for a normal character. A mini boss at the front is removed from both
		// lists but reports false, so the caller scores no Gone. Either way the popped character
		// goes to the effect list, starts the slide and adds Cost × (1 + bonus/100) seconds; Cost
		// 2 with a 25% bonus gives 2.5.
		bool pop = false;
		if(array.Count != 0)
		{
			Character c = array[0];
			if(!c.isBoss()) {
				array.RemoveAt(0);
				pop = true;
			} else {
				_leftArray.RemoveAt(0);
				_rightArray.RemoveAt(0);
			}
			
			_effectArray.Add(c);

			c.Die();
			// A STATE of 5 is left as it is, so no slide starts then.
			if(STATE != 5) {
				STATE = 2;
			}
			
			float OBJECT_EXTEND_TIME = c.GetComponent<Character>().Cost;
			TimerController.Instance.addTime(OBJECT_EXTEND_TIME + ((OBJECT_EXTEND_TIME * PlayerController.BonusPercentageEachPunchedMonster)/100f));
		}
		return pop;
	
	}
	
	/// <summary>
	/// Takes the lowest character off the other column with its Gone animation; this is the only
	/// step that adds to the score.
	/// </summary>
	private void Gone(List<Character> array) {
		if(array.Count != 0)
		{
			Character c = array[0];
			array.RemoveAt(0);
			_effectArray.Add(c);
			c.Gone();
			_score += 1;
			TimerController.Instance.UpdateLimitTime(_score);
		}
		
	}
	//End player vs object;

	private void OnCompleteTimer() {
		// Breaks the combo and moves to game over, whose SetState handler saves the results and
		// fills the game-over screen.
		AmbientController.Instance.StopAmbient();
		SoundManager.Instance.PlayTimeUpSound();
		GameObject.Find("Combo").GetComponent<ComboManager>().Break();
		TODState.Instance.SetState(TODState.GameState.GAMEOVER);
		TODState.Instance.GAMEOVER.SetState(1);
	}
	private void OnComboBreakCallback(int numberCombo) {
		GameObject ef = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/Particles/Combo-Break-Eff"));
		ef.transform.position = new Vector3(_comboManager.transform.position.x, _comboManager.transform.position.y, ef.transform.position.z);
		ef.GetComponent<ParticleSystem> ().Play(true);
		// The effect keeps its prefab's z and is destroyed 0.1 s after its particle duration.
		Object.DestroyObject (ef, ef.GetComponent<ParticleSystem> ().duration + .1f);
	}
	/// <summary>
	/// Shows the best-score and best-combo highlights when this run beats them, checks the
	/// remove-ads condition against the best combo, and then saves.
	/// </summary>
	public void CheckSave() {
		if(SaveManager.checkHighScore(_score)) {
			//Add Animations;
			GameObject.Find("TextBestScore").GetComponent<ScaleMotor>().Scale();
			
			GameObject.Find ("newHighSCore").GetComponent<ScaleMotor> ().Scale ();
			GameObject.Find ("newHighSCore").GetComponent<SpriteRenderer> ().enabled = true;
		} 
		if (SaveManager.checkHighCombo (_comboManager.GetBestCombo ())) {
			//AddAnimations
			GameObject.Find("TextBestCombo").GetComponent<ScaleMotor>().Scale();
			
			GameObject.Find ("newHighCombo").GetComponent<ScaleMotor> ().Scale ();
			GameObject.Find ("newHighCombo").GetComponent<SpriteRenderer> ().enabled = true;
		}

		SaveManager.CheckRemoveAds (_comboManager.GetBestCombo ());
		
		SaveManager.Save();
	}

	/// <summary>
	/// Creates the prefab of the saved character; a value outside these cases leaves player
	/// unchanged.
	/// </summary>
	public void LoadCharacter() {
		Player.PlayerType selectedCharacter = (Player.PlayerType)SaveManager.selectedCharacter;
		switch(selectedCharacter) {
		case Player.PlayerType.TODBoy:
			player = GameObject.Instantiate (Resources.Load<GameObject>("Prefabs/Animations/TODBoy"));
			break;
		case Player.PlayerType.SailorMond:
			player = GameObject.Instantiate (Resources.Load<GameObject>("Prefabs/Animations/SailorMond"));
			break;
		case Player.PlayerType.Zedi:
			player = GameObject.Instantiate (Resources.Load<GameObject>("Prefabs/Animations/Zedi"));
			break;
		case Player.PlayerType.Kongoku:
			player = GameObject.Instantiate (Resources.Load<GameObject>("Prefabs/Animations/Kongoku"));
			break;
		case Player.PlayerType.MetalMan:
			player = GameObject.Instantiate (Resources.Load<GameObject>("Prefabs/Animations/MetalMan"));
			break;
		case Player.PlayerType.TODHero:
			player = GameObject.Instantiate (Resources.Load<GameObject>("Prefabs/Animations/TODHero"));
			break;
		}
	}

	private ComboManager _comboManager;

	//Money Manager
	private int _TotalMoney = 0;
	public void ResetTotalMoney() {
		_TotalMoney = 0;
	}
	public void AddMoney(int money) {
		// The bonus is rounded up, so with money 10 and a 15% bonus, ceil(1.5) = 2 and 12 is
		// added.
		_TotalMoney += money + (Mathf.CeilToInt(money * PlayerController.BonusPercentageMoneyFromEachPunchedMonster/100f));
	}
	/// <summary>
	/// The bonus goes through AddMoney, so the per-monster bonus applies to it too: a total of 100
	/// with a 10% total bonus and a 15% monster bonus gives 10 + ceil(1.5) = 12, for 112.
	/// </summary>
	public void AddBonusTotalMoney() {
		AddMoney(Mathf.CeilToInt(_TotalMoney * PlayerController.BonusPercentageTotalMoney/100f));
	}
	public int GetTotalMoney() {
		return _TotalMoney;
	}
}
