/*
 * Runs a countdown shown as a scaled bar: each fixed interval of real time removes one unit,
 * resizes TimerBar to the remaining share of 60 and fires the completion event at zero. Other code
 * reaches it through the static Instance set in Awake, calls StartTimer after Start leaves it in
 * INIT, and can pause, resume, reset, add time or shorten the interval as the score rises. A low
 * remainder makes the bar pulse between red and white, and added time makes it flash green once.
 */
using UnityEngine;

/*
 * class TimerController
 *  - 時間を管理するクラスとする
 *  - このクラスに以下の機能を持たせる
 *  - 最大時間の管理機能
 *  - 時間の更新機能
 *  - 時間のSpriteへの表示機能
 *  - 時間切れの通知機能
 */
public class TimerController : MonoBehaviour
{
	//タイマーの制限時間
	private const float DEFAULT_MAX_TIME = 60;
	//タイマー更新間隔
	private const float LIMIT_TIME_SPAN = 0.1f;
	/// <summary>
	/// Each interval removes one unit, so 60 units last about 6 s at 0.1, 4.8 s at 0.08 and 3.6 s
	/// at 0.06.
	/// </summary>
	private const float LIMIT_TIME_SPAN_HARD = 0.08f;
	private const float LIMIT_TIME_SPAN_VERY_HARD = 0.06f;

	/// <summary>
	/// Set in Awake, so the last instance to wake is the one reached through this field.
	/// </summary>
	public static TimerController Instance;

	public GameObject TimerBar;

	/// <summary>
	/// Position of the full-size bar; every resize and reset is placed relative to it.
	/// </summary>
	Vector3 _originTimerBarPos;

	public bool IsHorizontal;

	public enum TIMER_STATE
	{
		INIT, //タイマー未始動
		RUN, //タイマー始動中
		PAUSE, //タイマー一時停止中
		RESET, //タイマーリセット中
	}

	//終了通知用のdelegate
	public delegate void OnCompleteNotification();

	//終了通知用のdelegate
	public event OnCompleteNotification OnCompleteTimerEvent;

	private TIMER_STATE _State;
	private float _MaxTime; //タイマーの制限時間
	private float _CurrentTime; //タイマーの現在時間
	/// <summary>
	/// Real time gathered toward the next tick; what is left after a tick carries into the next
	/// one.
	/// </summary>
	private float _TimeSpan; //タイマー更新の経過時間
	private float _LimitTime; //定間隔更新用の制限値
	private bool _IsLowHpAnim;
	private bool _IsLowHpToOri;
	private float _LowHpAnimTime;

	private bool _IsAddHpAnim;
	private bool _IsAddHpToOri;
	private float _AddHpAnimTime;

	public float MaxTime
	{
		get{ return _MaxTime; }
		set{ _MaxTime = value; }
	}

	public float CurrentTime
	{
		get{ return _CurrentTime; }
		set{ _CurrentTime = value; }
	}

	void Awake()
	{
		Instance = this;
	}

	/*
	 * Startメソッド
	 * 初期化に使う
	 */
	void Start()
	{
		//タイマーの初期化
		if (IsHorizontal == true) {
			// The same IsHorizontal flag also selects the axis UpdateTimer shifts the bar along.
			TimerBar.transform.rotation = new Quaternion(0, 0, 90, 90);
		} else {
			TimerBar.transform.rotation = new Quaternion(0, 0, 0, 0);
		}
		

		// Captured before any scaling, while the bar is at full size.
		_originTimerBarPos = new Vector3(TimerBar.transform.position.x, TimerBar.transform.position.y, TimerBar.transform.position.z);
		
		_MaxTime = DEFAULT_MAX_TIME;
		_CurrentTime = _MaxTime;
		_LimitTime = LIMIT_TIME_SPAN;
		_IsLowHpAnim = false;
		_IsLowHpToOri = false;
		_LowHpAnimTime = 0;
		
		_IsAddHpAnim = false;
		_IsAddHpToOri = false;
		_AddHpAnimTime = 0;
		
		// INIT matches no branch in UpdateFrame, so nothing moves until StartTimer.
		_State = TIMER_STATE.INIT;
	}

	void Update()
	{
		UpdateFrame();
	}

	/*
	 * 更新メソッド
	 * Updateから呼び出す
	 * 更新間隔は定間隔
	 */
	public void UpdateFrame()
	{
		if (_State == TIMER_STATE.PAUSE) {
			UpdatePause();
		} else if (_State == TIMER_STATE.RESET) {
			UpdateReset();
		} else if (_State == TIMER_STATE.RUN) {
			UpdateRun();

			//LowHpアニメーション処理
			if (_IsLowHpAnim == true) {
				// Low-time pulsing takes priority; an added-time flash only plays while that pulse
				// is off.
				UpdateLowHpAnimation(Time.deltaTime);
			} else if (_IsAddHpAnim == true) {
				UpdateAddHpAnimation(Time.deltaTime);
			}
		}
	}

	/*
	 * タイマーの制限時間を変更
	 */
	public void SetUpTimer(float maxTime)
	{
		_MaxTime = maxTime;
		_CurrentTime = _MaxTime;

		//表示の更新
		UpdateTimer();
	}

	/*
	 * タイマーの制限時間を%指定
	 * 60秒の%分を増・減
	 */
	public void SetUpPercentTimer(float percent)
	{
		// e.g. 50 gives 60 + 30 = 90 units and -25 gives 45; the bar still scales against 60, so
		// 90 draws it above full size.
		float seconds = DEFAULT_MAX_TIME + (DEFAULT_MAX_TIME * percent / 100);
		SetUpTimer(seconds);
	}

	/*
	 * タイマーの制限時間を変更
	 */
	public void addTime(float time)
	{
		_CurrentTime = _CurrentTime + time;
		// Keeps the result within 0 to _MaxTime, e.g. 50 + 15 with a maximum of 60 gives 60.
		_CurrentTime = _CurrentTime >= _MaxTime ? _MaxTime : _CurrentTime <= 0 ? 0 : _CurrentTime;

		StartAddHpAnimation();
	}

	/*
	 * 難易度によってタイマーの間隔を変更する
	 */
	public void UpdateLimitTime(int score)
	{
		//今のところ3段階の難易度を用意
		//どの段階になっているかは、スコアで計算する
		if (score <= 150) {
			// e.g. a score of 150 keeps 0.1, 151 to 400 gives 0.08, 401 upward gives 0.06.
			_LimitTime = LIMIT_TIME_SPAN;
		} else if (score <= 400) {
			_LimitTime = LIMIT_TIME_SPAN_HARD;
		} else {
			_LimitTime = LIMIT_TIME_SPAN_VERY_HARD;
		}
	}

	//終了通知用のdelegate登録
	public void RegistryOnCompleteTimerEvent(OnCompleteNotification callback)
	{
		// Each registration adds a handler, so registering the same callback twice runs it twice.
		OnCompleteTimerEvent += new OnCompleteNotification(callback);
	}

	/*
	 * Pauseメソッド
	 * タイマーを一時停止する
	 */
	public void PauseTimer()
	{
		if (_State == TIMER_STATE.RUN) {
			_State = TIMER_STATE.PAUSE;
		}
	}

	/*
	 * Resumeメソッド
	 * タイマーを停止から再開する
	 * もし停止中でなかった場合は何もしない
	 */
	public void ResumeTimer()
	{
		if (_State == TIMER_STATE.PAUSE) {
			_State = TIMER_STATE.RUN;
		}
	}

	/*
	 * Startメソッド
	 * タイマーを停止から再開する
	 * Resetと違い、時間は変更しない
	 */
	public void StartTimer()
	{
		_State = TIMER_STATE.RUN;
	}

	/*
	 * Resetメソッド
	 * タイマーをリセットする
	 */
	public void ResetTimer()
	{
		UpdateReset();
		StopLowHpAnimation();
		// UpdateReset leaves the state at RUN; this overrides it, so a reset timer waits for
		// ResumeTimer or StartTimer.
		_State = TIMER_STATE.PAUSE;
	}

	/*
	 * LoHPアニメーションの設定
	 */
	public void StartLowHpAnimation()
	{
		_IsLowHpAnim = true;
	}
	public void StopLowHpAnimation()
	{
		if (_IsLowHpAnim == true) {
			_IsLowHpAnim = false;
			TimerBar.GetComponent<Renderer>().material.color = new Color(1, 1, 1, 1);
		}
	}
	/*
	 * AddHPアニメーションの設定
	 */
	public void StartAddHpAnimation()
	{
		_IsAddHpAnim = true;
		TimerBar.GetComponent<Renderer>().material.color = new Color(1, 1, 1, 1);
	}
	public void StopAddHpAnimation()
	{
		if (_IsAddHpAnim == true) {
			_IsAddHpAnim = false;
			TimerBar.GetComponent<Renderer>().material.color = new Color(1, 1, 1, 1);
		}
	}

	/*
	 * OnCompleteTimerメソッド
	 * 時間切れ時のコールバック関数
	 */
	private void OnCompleteTimer()
	{
		// Leaving RUN first stops UpdateRun, so the event fires once per countdown.
		_State = TIMER_STATE.PAUSE;

		if (OnCompleteTimerEvent != null) {
			OnCompleteTimerEvent();
		}
	}

	/*
	 * 一時停止時の処理
	 */
	private void UpdatePause()
	{
	}

	/*
	 * リセット時の処理
	 */
	private void UpdateReset()
	{
		//表記位置をリセット
		Vector3 pos = new Vector3(_originTimerBarPos.x, _originTimerBarPos.y, _originTimerBarPos.z);
		TimerBar.transform.position = pos;

		//時間をリセットして、表示を更新
		_CurrentTime = _MaxTime;
		// Clearing the accumulator gives the next countdown a full first interval.
		_TimeSpan = 0;
		UpdateTimer();
		
		_State = TIMER_STATE.RUN;
	}

	/*
	 * 更新時の処理
	 * フレームを基準にしているため、高速で回る可能性あり
	 * その場合、制限時間が刻一刻と短くなることに
	 * 更新間隔を定間隔になるよう変更
	 */
	private void UpdateRun()
	{
		bool isUpdate = false;

		//フレームの間隔である、Time.deltaTimeで回す
		_TimeSpan = _TimeSpan + Time.deltaTime;
		// At most one tick per frame: a 0.25 s frame at a 0.1 interval ticks once and carries 0.15
		// into the next frame.
		if (_TimeSpan >= _LimitTime) {
			isUpdate = true;

			//超過分は次回へ持ち越す
			_TimeSpan = _TimeSpan - _LimitTime;
		}

		if (isUpdate == true) {
			//表示の更新
			UpdateTimer();
			
			//時間切れのとき、終了通知
			if (_CurrentTime <= 0) {
				OnCompleteTimer();
			}
		}
	}

	/*
	 * 表記を更新
	 */
	private void UpdateTimer()
	{
		//計算の都合上表記よりも1秒分先に進めておく
		//多めに作るのは、時間切れまでの余裕を多く残しておく
		_CurrentTime = _CurrentTime - 1 < 0 ? 0 : _CurrentTime - 1;

		// Divides by the default 60, not _MaxTime, e.g. 30 units left draw the bar at half height.
		float scale = _CurrentTime / DEFAULT_MAX_TIME;

		//Bar表示を残り時間%分表示
		Vector3 barScale = new Vector3(TimerBar.transform.localScale.x, scale, TimerBar.transform.localScale.z);
		TimerBar.transform.localScale = barScale;
		// A scale of 0.4 or less means 24 units or fewer.
		if (scale <= 0.4f) {
			StartLowHpAnimation();
		} else {
			StopLowHpAnimation();
		}

		//基点がスプライトの中心なので、座標調整
		if (_CurrentTime > 0) {
			float posX = 0;
			float posY = 0;

			if (IsHorizontal == true) {
				// Dividing by scale recovers the full length and half the missing part shifts the
				// centre so one end stays fixed, e.g. full length 10 at scale 0.5 shows 5 and
				// moves 10 × 0.5 / 2 = 2.5; at zero units this is skipped because scale would be
				// 0.
				posX = TimerBar.GetComponent<Renderer>().bounds.size.x / scale * (1.0f - scale) / 2;
			} else {
				posY = TimerBar.GetComponent<Renderer>().bounds.size.y / scale * (1.0f - scale) / 2;
			}

			Vector3 pos = new Vector3(_originTimerBarPos.x - posX, _originTimerBarPos.y - posY, _originTimerBarPos.z);
			TimerBar.transform.position = pos;
		}
	}

	/*
	 * HPが少ないとき、警告のアニメーションを表示
	 * 更新間隔はフレームの間隔を使って更新
	 */
	private void UpdateLowHpAnimation(float deltaTime)
	{
		Color startColor = new Color(1.0f, 0.13f, 0.0f);
		Color endColor = new Color(1.0f, 1, 1);
		Color color = TimerBar.GetComponent<Renderer>().material.color;

		//以下の処理に使っている変数
		float animTime = 0.25f;
		// Change in colour per second, so the full swing between white and red takes 0.25 s.
		Color colorSpan = (startColor - endColor) / animTime;

		//赤↔白の変化を反復するため
		//今が赤→白になる途中なのか
		//白→赤になる途中なのか、処理を分ける
		if (color == endColor) {
			//最初と最後は同じ色なので
			//beforeColorが白になる時間分
			_IsLowHpToOri = false;
			// Reaching either end colour reverses direction, which makes the bar bounce between
			// white and red.
			_LowHpAnimTime = 0;
		} else if (color == startColor) {
			_IsLowHpToOri = true;
			_LowHpAnimTime = animTime;
		}

		if (_IsLowHpToOri == true) {
			_LowHpAnimTime = _LowHpAnimTime - deltaTime < 0 ? 0 : _LowHpAnimTime - deltaTime;
		} else {
			_LowHpAnimTime = _LowHpAnimTime + deltaTime > animTime ? animTime : _LowHpAnimTime + deltaTime;
		}

		// e.g. a time of 0.125 gives the colour halfway between white and red.
		color = endColor + colorSpan * _LowHpAnimTime;
		TimerBar.GetComponent<Renderer>().material.color = new Color(color.r, color.g, color.b, 1);
	}

	//HPが増えたときのアニメーションを表示
	private void UpdateAddHpAnimation(float deltaTime)
	{
		Color startColor = new Color(0.058f, 1.0f, 0.0f);
		Color endColor = new Color(1, 1, 1);
		Color color = TimerBar.GetComponent<Renderer>().material.color;

		//以下の処理に使っている変数
		float animTime = LIMIT_TIME_SPAN;
		// The green flash lasts 0.1 s each way, the same as the normal tick interval.
		Color colorSpan = (startColor - endColor) / animTime;

		//緑↔白の変化を反復するため
		//今が緑→白になる途中なのか
		//白→緑になる途中なのか、処理を分ける
		if (color == endColor) {
			//最初と最後は同じ色なので
			//beforeColorが白になる時間分
			_IsAddHpToOri = false;
			_AddHpAnimTime = 0;
		} else if (color == startColor) {
			_IsAddHpToOri = true;
			_AddHpAnimTime = animTime;
		}

		bool isEnd = false;

		if (_IsAddHpToOri == true) {
			_AddHpAnimTime = _AddHpAnimTime - deltaTime < 0 ? 0 : _AddHpAnimTime - deltaTime;

			// The flash ends once the colour has come back to white.
			if (_AddHpAnimTime == 0) {
				isEnd = true;
			}
		} else {
			_AddHpAnimTime = _AddHpAnimTime + deltaTime > animTime ? animTime : _AddHpAnimTime + deltaTime;
		}

		if (isEnd == true) {
			// Stopping resets the colour to white and clears the flag, so the flash plays once per
			// addTime call.
			StopAddHpAnimation();
		} else {
			color = endColor + colorSpan * _AddHpAnimTime;
			TimerBar.GetComponent<Renderer>().material.color = new Color(color.r, color.g, color.b, 1);
		}
	}
}
