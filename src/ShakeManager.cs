/*
 * Shakes its game object randomly around a base position for a set time, then puts it back. Init
 * must run first to record the base position. SetInfo sets the offsets and duration, and Shake
 * starts the effect. UpdateFrame must be called every frame while shaking.
 */
using UnityEngine;

public class ShakeManager : MonoBehaviour {

	enum ShakeState{
		Idle,
		Shake,
	};

	private float 		_offsetX;
	private float 		_offsetY;
	private float 		_time;
	private float 		_currentTime;
	private Vector3		_beginPos;


	private ShakeState 	_state;

	public void Init(){
		_state		=	ShakeState.Idle;
		_beginPos	=	gameObject.transform.position;
	}

	public void UpdateFrame(){
		switch(_state){
			case ShakeState.Idle:
				break;
			case ShakeState.Shake:
				ShakeUpdate();
				break;
		};
	}

	public void SetInfo(float offsetX,float offsetY,float time){
		_offsetX	=	offsetX;
		_offsetY	=	offsetY;
		// The duration arrives in milliseconds and is stored in seconds, so 500 becomes 0.5.
		_time		=	time / 1000.0f;
	}

	public void Shake(){
		_state			=	ShakeState.Shake;
		_currentTime	=	0;
	}

	private void ShakeUpdate() {
		// Offsets are divided by 100, so an offsetX of 20 moves the object up to 0.2 world units
		// either way.
		float x	=	UnityEngine.Random.Range(-_offsetX,_offsetX) / 100;
		float y	=	UnityEngine.Random.Range(-_offsetY,_offsetY) / 100;
		gameObject.transform.position	=	_beginPos + new Vector3(x,y,0);

		_currentTime += Time.deltaTime;
		// Elapsed time is compared with a strict greater-than, so a zero duration still shakes for
		// one frame.
		if(_currentTime > _time){
			gameObject.transform.position = _beginPos;
			_state = ShakeState.Idle;
		}
	}

	public void Translate(Vector3 trans){
		// This moves only the base position, so a moving object keeps shaking around its new
		// place.
		_beginPos += trans;
	}
}
