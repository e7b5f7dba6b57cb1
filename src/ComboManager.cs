/*
 * Shows the current combo count as pulsing text and drives a timer that ends the combo when no new
 * hit arrives in time. PopUp raises the count, starts a grow-then-shrink scale animation and
 * refills the timer. UpdateFrame must be called every frame by its owner to advance both the
 * animation and the timer. When the timer runs out, subscribers get the final count through the
 * break event before the display resets; Break resets silently.
 */
using UnityEngine;

public class ComboManager : MonoBehaviour
{

	#region Variables

	/// <summary>
	/// Base window in seconds between hits, which the player's bonus percentage can extend.
	/// </summary>
	private const float COMBO_TIME = 0.5f;

	public delegate void OnComboBreakCallback (int numbCombo);

	//variable properties
	public float _scaleSpeed;
	public float _scaleMax;
	public float _scaleMin;

	private float _scaleLocal;

	private int _comboNum;

	private int _bestCombo;

	private bool _isCombo = false;

	public UnityEngine.Sprite[] ComboSpriteNames;

	private float _comboTime;

	private int _state;

	private TextMesh _ComboTextMesh;
	private SpriteRenderer _ComboSprite;

	public event OnComboBreakCallback ComboBreakCallbackEvent;
	#endregion

	#region Properties

	public int CurrentCombo {
		get{ return _comboNum; }
	}

	#endregion

	#region Public methods

	/// <summary>
	/// Init also runs from Start-independent construction, so the counters and scale defaults are
	/// set before any frame is processed.
	/// </summary>
	public ComboManager ()
	{
		Init ();
	}

	void Start ()
	{
		// Needs a child named "ComboName" with a SpriteRenderer and a TextMesh on this same
		// object, or the lookups fail here.
		_ComboSprite = gameObject.transform.Find ("ComboName").GetComponent<SpriteRenderer> ();
        _ComboTextMesh = gameObject.GetComponent<TextMesh> ();

        _ComboSprite.sprite = null;
	}

	public void Init ()
	{
		_scaleLocal = 1;
		_scaleSpeed = 0.1f;
		
		_scaleMax = 1.5f;
		_scaleMin = 1f;

		_state = 0; //IDLE STATE
		_comboNum = 0;
		_bestCombo = 0;

		_isCombo = false;
	}

	/// <summary>
	/// State 0 idles, 1 grows and 2 shrinks. With speed 0.1, scale climbs from 1 to 1.5 in about
	/// five calls, then falls back to 1 in about five more.
	/// </summary>
	public void UpdateFrame ()
	{
		switch (_state) {
		case 0: //IDLE
			break;
		
		case 1: //ZOOM IN
			_scaleLocal += _scaleSpeed;
			if (_scaleLocal > _scaleMax) {
				_scaleLocal = _scaleMax;
				_state = 2;
			}

			gameObject.transform.localScale = new Vector3 (_scaleLocal, _scaleLocal, 1);

			break;
		
		case 2: //ZOOM OUT
			_scaleLocal -= _scaleSpeed;
			if (_scaleLocal < _scaleMin) {
				_scaleLocal = _scaleMin;
				_state = 0;
			}
			gameObject.transform.localScale = new Vector3 (_scaleLocal, _scaleLocal, 1);

			break;
		}

		UpdateTime ();
		
	}

	private void UpdateTime ()
	{
		if (_isCombo) {
			// The countdown uses real frame time, so it runs only while UpdateFrame keeps being
			// called.
			_comboTime -= Time.deltaTime;

			if (_comboTime <= 0) {
				//On call back that combo active
				OnComboBreak ();

				_comboTime = 0;
			}
		}
	}
	

	void OnComboBreak ()
	{
		_isCombo = false;

		// The event fires before the reset so listeners receive the count that was reached, not
		// zero.
		ComboBreakCallback (_comboNum);
	
		SetComboNum (0);
	}
	
	public void PopUp ()
	{
		// Restarting at state 1 grows from the current scale, even if a shrink was halfway
		// through.
		_state=1;

		_comboNum++;

        SetComboNum (_comboNum);

		_isCombo = true;

		// Example: a bonus of 40 gives 0.5 + 0.5 * 40 / 100 = 0.7 seconds before the combo breaks.
		_comboTime = COMBO_TIME +COMBO_TIME * StateGamePlay.Instance.PlayerController.BonusPercentageDelayTimeBreakCombo/100;

		// The best combo survives breaks and is cleared only by Init.
		if (_comboNum > _bestCombo) {
			_bestCombo = _comboNum;
		}
	}

	private void SetComboNum (int num)
	{
		if (num == 0) {

			_comboNum = 0;
            _ComboTextMesh.text = string.Empty;
            _ComboSprite.sprite = null;

			_ComboTextMesh.color = new Color (0, 0, 0);
		} else {
            _ComboTextMesh.text = num.ToString ();
			// Name sprites and colours change only at exactly 20, 50, 90 and 140; counts in
			// between keep the last sprite and colour set, until a reset clears them.
			if (num >= LIMIT_COMBO_NAME_1) { //Combo >= 20
				bool flag = false;
				int _index = 0;
				Color _color = new Color (0, 0, 0);

				if (num == LIMIT_COMBO_NAME_4) {
					flag = true;
					_index = 3;

					_color.r = 255 / 255f;
					_color.g = 0 / 255f;
					_color.b = 0 / 255f;
					_color.a = 255 / 255f;
				} else if (num == LIMIT_COMBO_NAME_3) {
					flag = true;
					_index = 2;

					_color.r = 255 / 255f;
					_color.g = 0 / 255f;
					_color.b = 255 / 255f;
					_color.a = 255 / 255f;

				} else if (num == LIMIT_COMBO_NAME_2) {
					flag = true;
					_index = 1;

					_color.r = 0 / 255f;
					_color.g = 0.26667f;
					_color.b = 255 / 255f;
					_color.a = 255 / 255f;

				} else if (num == LIMIT_COMBO_NAME_1) {
					flag = true;
					_index = 0;

					_color.r = 0 / 255f;
					_color.g = 0.5764f;
					_color.b = 0.392f;
					_color.a = 255 / 255f;

				}

				if (flag) {
					// Index 0 to 3 requires ComboSpriteNames to hold at least four sprites.
					_ComboSprite.sprite = ComboSpriteNames [_index];
					_ComboTextMesh.color = _color;
				}
			}
		}
		
	}
	
	/// <summary>
	/// Unlike a timed break, this ends the combo without notifying subscribers.
	/// </summary>
	public void Break ()
	{
		_isCombo = false;

		SetComboNum (0);
	}

	public void RegistryComboBreakCallbackEvent (OnComboBreakCallback callback)
	{
		// Each registration adds one more handler, so registering the same callback twice makes it
		// run twice per break.
		ComboBreakCallbackEvent += callback.Invoke;
	}

	private void ComboBreakCallback (int numberCombo)
	{
		// With no subscribers the event is null and the break passes unannounced.
		if (ComboBreakCallbackEvent != null) {
			ComboBreakCallbackEvent (numberCombo);
		}
	}

	public int GetBestCombo ()
	{
		return this._bestCombo;
	}

	#endregion

	#region Others

	public const int LIMIT_COMBO_NAME_1 = 20; //TSUNAMI
	public const int LIMIT_COMBO_NAME_2 = 50; //MASSACRE
	public const int LIMIT_COMBO_NAME_3 = 90; //MEGAKILL
	public const int LIMIT_COMBO_NAME_4 = 140; //HOLOCAUST

	#endregion
}
