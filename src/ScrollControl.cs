/*
 * Tracks a vertical scroll offset clamped between 0 and a maximum. Translate applies a one-frame
 * drag step, and Slide lets the last step carry on and decay by alpha on each Update. GetPos adds
 * the offset to the starting position. Update must be called every frame for the offset to change.
 */
using UnityEngine;

public class ScrollControl {

	public enum ScrollState
	{
		Idle,
		Scroll,
		Slide
	}

	private ScrollState _state;

	public ScrollState STATE {
		get {
			return this._state;
		}
		set {
			this._state = value;
		}
	}

	private float _maxScroll;
	private float _currentScroll;

	private float _alpha;
	private float _currentSpeed;

	private Vector3 _beginPos;
	
	public ScrollControl(){
		Init(Vector3.zero, 0, 0);
	}
	
	public void Init(Vector3 begin, float scrollMax, float alpha){
		this._beginPos = begin;
		this._currentScroll = 0;
		this._maxScroll = scrollMax;
		this._alpha = alpha;
		this._currentSpeed = 0;
		this._state = ScrollState.Idle;
	}

	public void Update(){
		switch (this._state) {
		case ScrollState.Idle:
			break;
		case ScrollState.Scroll:
			// Scroll moves by the last Translate once, so a finger held still leaves the list where
			// it is.
			this._currentScroll += this._currentSpeed;
			this._currentSpeed = 0;
			break;
		case ScrollState.Slide:
			this._currentScroll += this._currentSpeed;
			// With alpha 0.9 and speed 1, the speed goes 0.9, then 0.81, and so on. It drops below
			// 0.01 after 44 frames, and then the state returns to Idle.
			this._currentSpeed *= this._alpha;
			if(Mathf.Abs(this._currentSpeed) < 0.01f){
				this._currentSpeed = 0;
				this.STATE = ScrollState.Idle;
			}
			break;
		}
		
		// Clamping runs after every state, so Translate cannot push the offset outside
		// 0..maxScroll.
		if(this._currentScroll<0){
			this._currentScroll = 0;
		}
		if(this._currentScroll > this._maxScroll){
			this._currentScroll = this._maxScroll;
		}
		
	}

	public void Translate(float translate){
		this._currentSpeed = translate;
		this.STATE = ScrollState.Scroll;
	}

	/// <summary>
	/// Slide keeps momentum only when it is called after Translate and before the next Update,
	/// because the Scroll state zeroes the speed.
	/// </summary>
	public void Slide(){
		this.STATE = ScrollState.Slide;
	}

	public float GetCurrentScroll(){
		return this._currentScroll;
	}

	public Vector3 GetPos(){
		return this._beginPos + new Vector3(0, this._currentScroll, 0);
	}

}
