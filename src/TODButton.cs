/*
 * Sprite button driven by touch input that swaps between normal and pressed sprites and scales. It
 * raises down and up events to registered handlers. Each frame, the first touch that begins inside
 * the renderer bounds claims the button by its finger id. Only that finger ending inside the
 * bounds fires the up event and frees the button. When every touch lifts, ownership and the held
 * state reset without firing an up event.
 */
using System;
using UnityEngine;


public class TODButton : MonoBehaviour {

	/// <summary>
	/// Handlers receive the finger id, the world position of the touch and the button's game
	/// object; the up delegate has the same shape.
	/// </summary>
	public delegate void OnButtonDown (	int fingerId,
	                                   	Vector3 position,
										GameObject button);

	public delegate void OnButtonUp ( 	int fingerId,
	                                  	Vector3 position,
										GameObject button);

	public event OnButtonDown OnButtonDownEvent;
	public event OnButtonUp OnButtonUpEvent;
	
	public Sprite ButtonImage;
	public Sprite ButtonImagePressed;
	
	public Vector3 ImageScale = Vector3.one;
	public Vector3 ImagePressScale = Vector3.one;
	
	/// <summary>
	/// True from a press inside the button until its release or until all touches are gone.
	/// </summary>
	bool _isHoldingDown;
	/// <summary>
	/// -1 means no finger owns the button; otherwise it holds the owning touch's finger id.
	/// </summary>
	int _fingerId;
	
	// Use this for initialization
	void Awake () {
		//check SpriteRenderer
		if(gameObject.GetComponent<SpriteRenderer>() == null){
			// Awake runs before Start, and ChangeButtonImage below needs a SpriteRenderer, so one
			// is added if none is attached.
			gameObject.AddComponent<SpriteRenderer>();
		}
		ChangeButtonImage();
	}
	
	void Start () {
		_isHoldingDown = false;
		_fingerId = -1;
	}
	
	// Update is called once per frame
	void Update () {
		UpdateTouch();
	}
	
	/// <summary>
	/// Null handlers are skipped, and handlers are added rather than replaced, so registering the
	/// same one twice makes it fire twice.
	/// </summary>
	public void RegistryButtonEvents(OnButtonDown onButtonDown,OnButtonUp onButtonUp){
		if(onButtonDown != null){
			OnButtonDownEvent += onButtonDown;
		}
		if(onButtonUp != null){
			OnButtonUpEvent += onButtonUp;
		}
	}

	void UpdateMouse(){
		Vector3 position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		
		if(IsInButton(position)){
			if(Input.GetMouseButtonDown(0) && _isHoldingDown == false){
				OnActionButtonDown(position,_fingerId);
				_isHoldingDown = true;
			}
			else if(Input.GetMouseButtonUp(0) && _isHoldingDown){
				OnActionButtonUp(position,_fingerId);
				_isHoldingDown = false;
			}
		}
		else{
			if(_isHoldingDown){
				ChangeButtonImage();
			}
			_isHoldingDown = false;
		}
	}
	
	void UpdateTouch(){
		for(int i = 0; i < Input.touchCount; ++i){
			Touch touch = Input.touches[i];
			
			if(touch.phase == TouchPhase.Began){
				// Began touches are considered only while no finger owns the button, or when the
				// touch's finger is the owner.
				if(touch.fingerId == _fingerId || _fingerId == -1){
					Vector3 position = Camera.main.ScreenToWorldPoint(touch.position);
					if(_isHoldingDown == false &&
					   _fingerId == -1 &&
					   IsInButton(position)){
						_fingerId = touch.fingerId;
						OnActionButtonDown(position,_fingerId);
						_isHoldingDown = true;
					}
					
					continue;
				}
			}
			else if(touch.phase == TouchPhase.Ended){
				// An owning finger that ends outside the bounds does not release here; the reset
				// below clears the state once no touches remain.
				if(touch.fingerId == _fingerId){
					Vector3 position = Camera.main.ScreenToWorldPoint(touch.position);
					
					if(_isHoldingDown && IsInButton(position)){
						OnActionButtonUp(position,_fingerId);
						
						_fingerId = -1;
						_isHoldingDown = false;
					}
				}
			}
		}
		
		// With no touches left, ownership and the holding flag are cleared and the normal image
		// comes back, so a press cannot stay stuck.
		if(Input.touchCount < 1){
			if(_isHoldingDown){
				ChangeButtonImage();
			}
			_fingerId = -1;
			_isHoldingDown = false;
		}
	}
	
	bool IsInButton(Vector3 position){
		// ScreenToWorldPoint yields the camera's z, so z is replaced with the button's own z to
		// keep the bounds test to x and y.
		Vector3 posZ = new Vector3(position.x,position.y,gameObject.transform.position.z);
		// This needs a Renderer on the object; the bounds come from the sprite's current size and
		// scale.
		return gameObject.GetComponent<Renderer>().bounds.Contains(posZ);
	}
	
	void ChangeButtonImage(){
		gameObject.GetComponent<SpriteRenderer>().sprite = ButtonImage;
		// The scale is copied per component, so the pressed and normal images can differ in size.
		gameObject.transform.localScale = new Vector3(ImageScale.x,
		                                              ImageScale.y,
		                                              ImageScale.z);
	}

	void ChangeButtonPressedImage(){
		gameObject.GetComponent<SpriteRenderer>().sprite = ButtonImagePressed;
		gameObject.transform.localScale = new Vector3(ImagePressScale.x,
		                                              ImagePressScale.y,
		                                              ImagePressScale.z);
	}
	
	void OnActionButtonDown(Vector3 position, int fingerId ){
		// The pressed look is set before handlers run, so a handler that changes sprites or calls
		// Reset wins.
		ChangeButtonPressedImage();
		
		if(OnButtonDownEvent != null){
			OnButtonDownEvent(fingerId,position,gameObject);
		}
	}
	
	void OnActionButtonUp(Vector3 position, int fingerId ){
		ChangeButtonImage();
		
		if(OnButtonUpEvent != null){
			OnButtonUpEvent(fingerId,position,gameObject);
		}
	}
	
	public void Reset()
	{
		// Restores only the normal sprite and scale; the held state and owning finger are left as
		// they are.
		ChangeButtonImage();
	}
	
	public bool isHolding(){
		return _isHoldingDown;
	}
}
