/*
 * Maps a shop-style button state to a pair of sprites on the sibling TODButton. Setting STATE
 * stores the value, copies that state's normal and pressed sprites, then calls Reset so the new
 * normal sprite shows at once. STATE must not be set before Init, which runs in Start and fetches
 * the TODButton.
 */
using UnityEngine;

public class TODButtonState : MonoBehaviour {
	private const int 		BUTTON_STATE 		= 3;
	private ButtonState		_state;
	private TODButton 		_buttonScript;

	public enum ButtonState{
		Buy,
		Active,
		Equip,
		CanNotBuy
	};

	/// <summary>
	/// Pairs by index: 0 and 1 for Buy, 2 and 3 for Active, 4 and 5 for Equip. CanNotBuy shows
	/// index 1 both normally and pressed.
	/// </summary>
	public Sprite[] _spriteState = new Sprite[6];

	public ButtonState STATE{
		get
		{
			return _state;
		}
		set
		{
			_state = value;

			switch (value){
				case ButtonState.Buy:
					_buttonScript.ButtonImage 			= _spriteState[0];
					_buttonScript.ButtonImagePressed	= _spriteState[1];
					break;
				case ButtonState.Active:
					_buttonScript.ButtonImage 			= _spriteState[2];
					_buttonScript.ButtonImagePressed	= _spriteState[3];
					break;
				case ButtonState.Equip:
					_buttonScript.ButtonImage 			= _spriteState[4];
					_buttonScript.ButtonImagePressed	= _spriteState[5];
					break;
				case ButtonState.CanNotBuy:
					_buttonScript.ButtonImage 			= _spriteState[1];
					_buttonScript.ButtonImagePressed	= _spriteState[1];
					break;
			};
			_buttonScript.Reset();
		}
	}

	void Start(){
		Init();
	}

	public void	Init () {
		// Assigned directly rather than through STATE, so no sprites are changed here.
		_state					=	ButtonState.Buy;
		_buttonScript			=	gameObject.GetComponent<TODButton>();
	}
}
