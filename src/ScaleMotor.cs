/*
 * Makes the object pulse. Scale starts the loop: each frame the local scale grows by _speed up to
 * _scaleMax, then shrinks back to _scaleMin, and the cycle repeats. Start and Stop hold the scale
 * at _scaleMin.
 */
using UnityEngine;

public class ScaleMotor : MonoBehaviour {

	public Vector3 _scaleMax = new Vector3(1.2f, 1.2f, 1.2f);
	public Vector3 _scaleMin = new Vector3(1f, 1f, 1f);
	public Vector3 _speed = new Vector3(0.02f,0.02f,0.02f);
	private int _state;
	// Use this for initialization
	void Start () {
	
		_state = 0; //stop
		Stop ();
	}
	
	// Update is called once per frame
	void Update () {
		switch (_state){
			case 1 : // scaling up
				this.gameObject.transform.localScale += _speed;
				// Only the x component is compared, so the limits assume x reaches them no later
				// than y and z.
				if (this.gameObject.transform.localScale.x > _scaleMax.x){
					this.gameObject.transform.localScale = _scaleMax;
					_state = 2;
				}
				break;
			case 2 : // scaling down
				this.gameObject.transform.localScale -= _speed;
				if (this.gameObject.transform.localScale.x < _scaleMin.x){
					this.gameObject.transform.localScale = _scaleMin;
					_state = 1;
				}
				break;
		}
	}
	public void Scale(){
		_state = 1;
	}
	public void Stop(){
		_state = 0;
		this.gameObject.transform.localScale = _scaleMin;
	}
}
